/*
 * Models one trade center read from a JSON node, together with its missions and their trades. The
 * parameterless constructor only creates an empty mission list. The JSON constructor reads the
 * scalar fields, URL-escapes the center and asset ids, and builds each mission with its mentor and
 * a capped list of trades. Neither constructor sets Code or Order, so they keep their defaults
 * until assigned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameModels.Game
{
    using System;

    [Serializable]
    public class TradeCenter
    {
        JSONNode tradeCenterJSON;

        public TradeCenter()
        {
            Missions = new List<Mission>();
        }

        public TradeCenter(JSONNode tradeCenterJSON)
        {
            BonusWhenOpened = tradeCenterJSON["BonusWhenOpened"].AsInt;

            // NameInStore is read from the "GooglePlayId" key, not from a key named after the
            // property.
            NameInStore = (string)tradeCenterJSON["GooglePlayId"];

            Missions = new List<Mission>();
            ClientIconId = tradeCenterJSON["iconId"].AsInt;
            Name = (string)tradeCenterJSON["name"];
            MinimumStars = (uint)tradeCenterJSON["minStars"].AsInt;
            TotalStars = tradeCenterJSON["totalStars"].AsInt;
            
            // Id holds the escaped form, so any id compared with it must be escaped the same way.
            Id = WWW.EscapeURL((string)tradeCenterJSON["id"]);
            Price = (uint)tradeCenterJSON["mon"].AsInt;
            RelevantGameState = (GameState)tradeCenterJSON["relevantGameState"].AsInt;
            Specialize = (string)tradeCenterJSON["spec"];
            TradeCenterType = (TradeCenterTypes)tradeCenterJSON["tcType"].AsInt;

            var missionsJSON = tradeCenterJSON["missions"];
            for (int i = 0; i < missionsJSON.Count; i++)
            {
                var missionJSON = missionsJSON[i];
                var m = new Mission(missionJSON);
                
                // The mentor is read from a nested "mentor" object and overwrites any Mentor the
                // Mission constructor set.
                var type = (MentorTypes)missionJSON["mentor"]["type"].AsInt; 
                var id = missionJSON["mentor"]["id"];
                m.Mentor = new MissionMentorData(type, (string)id);

                var tradesJSON = missionJSON["trades"];
                // Trades are read from last to first. With an empty Trades list, a mission with
                // six trades keeps JSON entries 5, 4, 3 and 2, in that order.
                for (int j = tradesJSON.Count - 1; j >= 0; j--)
                {
                    var tradeJSON = tradesJSON[j];
                    var trade = new Trade
                    {
                        AssetId = WWW.EscapeURL((string)tradeJSON["assetId"]),
                        Id = (uint)tradeJSON["id"].AsInt,
                        Payoff = (uint)tradeJSON["payoff"].AsInt,
                        PayBackPercent = (uint)tradeJSON["Payback"].AsInt,
                        Time = (uint)tradeJSON["time"].AsInt,
                        Status = (uint)tradeJSON["status"].AsInt
                    };

                    // This uses continue, not break, so the remaining entries are still built as
                    // Trade objects and then dropped.
                    if (m.Trades.Count == 4)
                    {
                        continue;
                    }
                    m.Trades.Add(trade);
                }
                Missions.Add(m);
            }
        }

        public int BonusWhenOpened { get; set; }
        public string NameInStore { get; set; }
        public string Id { get; set; }
        public int ClientIconId { get; set; }
        public string Name { get; set; }
        public string Specialize { get; set; }
        public uint MinimumStars { get; set; }
        public int TotalStars { get; set; }
        public List<Mission> Missions { get; private set; }
        /// <summary>
        /// Order is not read from the JSON and stays 0 unless assigned elsewhere.
        /// </summary>
        public uint Order { get; set; }
        public uint Price { get; set; }
        public GameState RelevantGameState { get; set; }
        public TradeCenterTypes TradeCenterType { get; set; }
        /// <summary>
        /// Not read from the JSON; its digits give the mentor's number in GameDataSync.
        /// </summary>
        public string Code { get; set; }
    }
}
