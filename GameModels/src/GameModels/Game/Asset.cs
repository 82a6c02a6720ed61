/*
 * Describes one tradable asset, filled either from a JSON node or through setters after the empty
 * constructor. Arena sets IsActive through its internal setter, and ToString returns Title for
 * display.
 */
using System;
using System.Collections.Generic;

namespace GameModels.Game
{
    public class Asset
    {
        public Asset(JSONNode json)
        {
            ClientIconId = json["IconId"].AsInt;
            // Escaped so it equals ArenaTrade.AssetId and the trade ids Arena collects.
            Id = UnityEngine.WWW.EscapeURL(json["Id"]);
            Title = json["Title"];
            ArenaPayback = json["ArenaPayback"].AsDouble;
            ArenaPayout = json["ArenaPayout"].AsDouble;
            IsLiveOnWeekends = json["IsLiveOnWeekends"].AsBool;
            Type = json["Type"];
        }

        public Asset()
        {
            
        }

        public string Id { get; set; }

        public string Title { get; set; }

        public int ClientIconId { get; set; }

        /// <summary>
        /// The JSON constructor does not read this, so it stays null there.
        /// </summary>
        public List<ProviderData> ProviderData { get; set; }

        public double ArenaPayback { get; set; }

        public double ArenaPayout { get; set; }

        public bool IsLiveOnWeekends { get; set; }

        public string Type { get; set; }
        public bool IsActive { get; internal set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
