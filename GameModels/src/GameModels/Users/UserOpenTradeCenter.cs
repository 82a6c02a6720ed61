/*
 * Tracks a user's progress in one opened trade center. The constructor fixes the center id and
 * type and starts the done-missions count, money and stars at zero with an empty mission list.
 */
using GameModels.Game;
using System;
using System.Collections.Generic;
namespace GameModels.Users
{
    public class UserOpenTradeCenter
    {
        public UserOpenTradeCenter(Guid tradeCenterId, TradeCenterTypes tradeCenterType)
        {
            TradeCenterId = tradeCenterId;
            DoneMissionsCount = 0;
            Money = 0;
            TotalStars = 0u;
            Missions = new List<UserMission>();
            TradeCenterType = tradeCenterType;
        }

        public Guid TradeCenterId { get; private set; }
        public uint DoneMissionsCount { get; set; }
        public uint Money { get; set; }
        public uint TotalStars { get; set; }
        public List<UserMission> Missions { get; private set; }
        public TradeCenterTypes TradeCenterType { get; set; }
    }
}
