/*
 * Holds one mission's state. The id is fixed at construction, Trades starts as an empty list and
 * Mentor as null. Capital, the optional goal, time, commission, stars, star thresholds, trade
 * limit, status and end time are set afterwards.
 */
using System.Collections.Generic;
using GameModels.Game;

namespace NetworkApi.DataObjects
{
    public class CurrMissionId
    {
        public CurrMissionId(string id)
        {
            Id = id;
            Trades = new List<Trade>();
            Mentor = null;
        }

        public string Id { get; private set; }
        public MissionMentorData Mentor { get; set; }
        public uint Capital { get; set; }
        public uint InitCapital { get; set; }
        /// <summary>
        /// The nullable values stay null until set, while Capital and InitCapital default to zero.
        /// </summary>
        public uint? Goal { get; set; }
        public uint? Time { get; set; }
        public float? Commission { get; set; }
        public uint? Stars { get; set; }
        public uint? HighestCapital { get; set; }
        public EntryStatus Status { get; set; }
        public long EndTime { get; set; }
        public uint? Star2MinVal { get; set; }
        public uint? Star3MinVal { get; set; }
        public ulong? TradeLimit { get; set; }
        public List<Trade> Trades { get; set; }
    }
}
