/*
 * A user's trade: its details, start feed values and end times, plus the player's nullable choices
 * such as investment, doubling count and direction.
 */
using GameModels.Game;
using System;

namespace GameModels.Users
{
    public class UserTrade
    {
        private Guid entityId;
        public UserTrade()
        {
        }

        public EntryStatus Status { get; set; }
        public Trade TradeDetails { get; set; }
        public TradeStartParams TradeFeedData { get; set; }
        public long EndTimestempMsec { get; set; }
        public DateTime ServerEndTime { get; set; }
        //player options 
        public uint? Investment { get; set; }
        public uint? Monetary { get; set; }
        public uint? DoubleCounter { get; set; }
        public int? PlayDirection { get; set; }
        /// <summary>
        /// EntityId is read and written through the private entityId field.
        /// </summary>
        public Guid EntityId
        {
            get { return entityId; }
            set { entityId = value; }
        }

    }
}
