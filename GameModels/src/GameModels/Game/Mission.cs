/*
 * Holds one mission's settings and its trades. The JSON constructor maps short keys such as "cap"
 * and "initCap" onto typed properties. Its assignment to Time runs the setter's ten-minute check,
 * so a longer mission cannot be constructed. Both constructors start Trades as an empty list
 * behind a private setter, so it is never null.
 */
using System;
using System.Collections.Generic;

namespace GameModels.Game
{
    [Serializable]
    public class Mission
    {
        public Mission()
        {
            Trades = new List<Trade>();
        }
        public Mission(JSONNode missionJSON)
        {
            Trades = new List<Trade>();
            // Each AsInt result is cast to uint without a range check, so a negative value wraps
            // in the default unchecked context, e.g. -1 becomes 4294967295; Capital then stores
            // that uint as a decimal.
            Capital = (uint)missionJSON["cap"].AsInt;
            HighestCapital = (uint)missionJSON["highestCapital"].AsInt;
            InitCapital = (uint)missionJSON["initCap"].AsInt;
            Commission = missionJSON["comm"].AsFloat;
            Goal =(uint) missionJSON["goal"].AsInt;
            Star = (uint)missionJSON["star"].AsInt;
            Star2MinVal = (uint)missionJSON["star2MinVal"].AsInt;
            Star3MinVal = (uint)missionJSON["star3MinVal"].AsInt;
            Status = (uint)missionJSON["status"].AsInt;
            // This goes through the Time setter, so the constructor throws here when the value is
            // over 600000 ms.
            Time = (uint)missionJSON["time"].AsInt;
            // Read as an int and cast to ulong; a negative number wraps to a huge limit, e.g. -1
            // becomes 18446744073709551615.
            TradeLimit = (ulong)missionJSON["MaxTrades"].AsInt;
            this.Id = missionJSON["id"].AsInt;
            this.IsTradeLimit = missionJSON["IsTradeLimit"].AsBool;
            this.OnUserCapital = missionJSON["OnUserCapital"].AsBool;
            this.TradesCount = missionJSON["TradesCount"].AsInt;
        }

        public MissionMentorData Mentor { get; set; }

        public decimal Capital { get; set; }

        private uint _TimeProperty;

        public virtual uint Time
        {
            get
            {
                return _TimeProperty;
            }
            set
            {
                // 600000 ms (10 min) passes while 660000 ms throws.
                if (TimeSpan.FromMilliseconds(value).TotalMinutes > 10)
                {
                    throw new Exception("The Mission is up to 10 minuts!!!!!!!!!");
                }
                _TimeProperty = value;
            }
        }

        public float Commission { get; set; }

        public uint Goal { get; set; }

        public int Id { get; set; }

        public uint HighestCapital { get; set; }

        public decimal InitCapital { get; set; }

        public uint Star { get; set; }

        public uint Status { get; set; }

        public uint Star2MinVal { get; set; }
        public uint Star3MinVal { get; set; }

        public long CompleteLevelXp { get; set; }

        public ulong TradeLimit { get; set; }

        public List<Trade> Trades { get; private set; }

        public bool TutorialAvailable { get; set; }

        public bool IsTradeLimit { get; set; }

        public bool OnUserCapital { get; set; }

        public int TradesCount { get; set; }
    }

    /// <summary>
    /// Holds three star thresholds, all fixed at construction.
    /// </summary>
    public class MissionGoal
    {
        public MissionGoal(uint star1, uint star2, uint star3)
        {
            Star1MinVal = star1;
            Star2MinVal = star2;
            Star3MinVal = star3;
        }
        public uint Star1MinVal { get; private set; }

        public uint Star2MinVal { get; private set; }

        public uint Star3MinVal { get; private set; }
    }
}
