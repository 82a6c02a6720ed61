/*
 * Tracks one open trade for a user. The user and entity ids are fixed at construction. The trade
 * center, mission and trade ids and both end times are set afterwards, one as a millisecond
 * timestamp and one as a DateTime.
 */
using System;

namespace GameModels.Game
{
    public class OpenTrade
    {
        public Guid Id { get; private set; }

        public Guid UserId { get; private set; }

        public Guid EntityId { get; private set; }

        public Guid TradeCenterId { get; set; }

        public int MissionId { get; set; }

        public int TradeId { get; set; }

        public long TradeEndTimestempMsec { get; set; }

        public DateTime AutoServerEndTime { get; set; }

        public OpenTrade(Guid userId, Guid entityId)
        {
            this.UserId = userId;
            this.EntityId = entityId;
        }
    }
}
