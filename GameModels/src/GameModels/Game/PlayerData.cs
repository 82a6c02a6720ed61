/*
 * Holds the player's profile. The JSON constructor maps short keys such as "c" and "dn" onto named
 * properties and builds the nested UserGameStats from its own node. It leaves Email and
 * PhoneNumber null when the server sends the text "null". RateUsLeaveDetails prefills its form
 * from Id, Email and PhoneNumber, and TradeCenterWindow reads IsTutorialMode, LeftLead and the
 * contact fields.
 */
using System;
using System.Collections.Generic;

namespace GameModels.Game
{
    [Serializable]
    public class PlayerData
    {
        public PlayerData(JSONNode playerJSON)
        {
            BonusCollectUtc = playerJSON["bonusCollectUtc"].AsLong;
            Capital = playerJSON["c"].AsULong;
            // These int-to-uint casts wrap negative values, e.g. -1 becomes 4294967295.
            DoubleUpCount =(uint) playerJSON["dc"].AsInt;
            ExitCount = (uint)playerJSON["ec"].AsInt;
            ForfeitCount = (uint)playerJSON["fc"].AsInt;
            Id = playerJSON["Id"];
            Level = (uint)playerJSON["l"].AsInt;
            Xp = (uint)playerJSON["xp"].AsInt;
            Name = playerJSON["dn"];
            // Without this check the literal text "null" would be stored, and the IsNullOrEmpty
            // tests in RateUsLeaveDetails would then prefill the form with it.
            if (playerJSON["Email"].Value != "null")
            {
                this.Email = playerJSON["Email"].Value;
            }
            if (playerJSON["PhoneNumber"].Value != "null")
            {
                this.PhoneNumber = playerJSON["PhoneNumber"].Value;
            }
            UserId = playerJSON["userId"];
            // UserGameStats is always constructed, so its node needs an Achievements array, which
            // is read at indexes 0 to 3.
            this.UserGameStats = new UserGameStats(playerJSON["UserGameStats"]);
            IsTutorialMode = playerJSON["tutorial"].AsBool;
            DebugTraceMode = playerJSON["DebugTraceMode"].AsBool;
            LeftLead = playerJSON["LeftLead"].AsBool;
            Campaign = playerJSON["Campaign"].Value;
            MediaSource = playerJSON["MediaSource"].Value;
            IsFbUser = playerJSON["IsFbUser"].AsBool;
        }

        public string PhoneNumber { get; set; }
        public string Email { get; set; }
        public bool Receivedonlostbonus { get; set; }
        public bool DebugTraceMode { get; set; }
        public UserGameStats UserGameStats { get; set; }
        public long BonusCollectUtc { get; set; }
        public ulong Capital { get; set; }
        public uint DoubleUpCount { get; set; }
        public uint ForfeitCount { get; set; }
        public uint ExitCount { get; set; }
        public string Id { get; set; }
        public string UserId { get; set; }
        public uint Level { get; set; }
        public uint Xp { get; set; }
        public string Name { get; set; }
        public bool IsTutorialMode
        {
            get { return isTutorialMode; }
            set { isTutorialMode = value; }
        }
        private bool isTutorialMode;

        public string Campaign { get; set; }

        /// <summary>
        /// This can only be set within the assembly; TradeCenterWindow offers the welcome-lead
        /// popup only while it is false.
        /// </summary>
        public bool LeftLead { get; internal set; }

        public string MediaSource { get; internal set; }

        /// <summary>
        /// Only the JSON constructor sets this.
        /// </summary>
        public bool IsFbUser { get; private set; }

        // Not read from the JSON; the profile service's answer would carry them (see GameDataSync).
        public float Commission { get; set; }
        public string CurrentLocationId { get; set; }
        public string Gender { get; set; }
        public int GraphExposureDuration { get; set; }
        public bool IsAuthorized { get; set; }
        public bool IsSoundOn { get; set; }
        public float RelativeChange { get; set; }
        public int Rounds { get; set; }
        public int RoundScore { get; set; }
        public int Score { get; set; }
        public int CurrentLevel { get; set; }
        public string UserName { get; set; }
        public bool AddCommissionToCapital { get; set; }
        public long NextLevelXpPoints { get; set; }
        public long XpPoints { get; set; }
        public long LastUpdateTime { get; set; }
        public int HighestScore { get; set; }
        public string AlgoName { get; set; }
        public List<Setting> Settings { get; set; }
        public List<Achievement> Achievements { get; set; }
        public List<RuntimeAssetParam> RuntimeAssetParams { get; set; }
        public List<TradeCenter> TradeCenters { get; set; }
        public List<TradeCenter> GalmelorTradeCenters { get; set; }
    }
}
