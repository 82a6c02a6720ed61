/*
 * User record holding identity, Facebook data, game data, client variables, last login, login
 * version, IP info and last country code. Only FacebookData and LastCountryCode can be set from
 * outside.
 */
using GameModels.Game;
using System;
using System.Collections.Generic;

namespace GameModels.Users
{
    public class User
    {
        public const string DefaultCountryCode =  "___";
        // load from server
        public User()
        {
        }

        public Guid Id { get; private set; }
        public string Name { get; private set; }
        public FacebookData FacebookData { get; set; }

        /// <summary>
        /// user data in game if disconnect to nwt is still accessable 
        /// </summary>
        public UserGameData GameData { get; private set; }

        public Dictionary<string, string> ClientVars { get; private set; }

        public DateTime LastLogin { get; private set; }
        public uint LoginVersion { get; private set; }

        public Dictionary<string, uint> IpInfo { get; private set; }

        public string LastCountryCode { get; set; }
        /// <summary>
        /// Returns DefaultCountryCode when LastCountryCode is null or empty, so callers get a
        /// non-empty code in every case.
        /// </summary>
        public string LastCountryCodeOrDefault
        {
            get { return String.IsNullOrEmpty(LastCountryCode) ? DefaultCountryCode : LastCountryCode; }
        }
    }
}
