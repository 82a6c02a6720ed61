/*
 * Per-user game progress. UserGameData holds capital, level, XP, the tutorial flag, the next bonus
 * time, power-ups, stats, and open trade centers keyed by their Guid. UserGameStats holds lifetime
 * totals and used power-ups.
 */
using System;
using System.Collections.Generic;
using GameModels.Game;

namespace GameModels.Users
{
    public class UserGameData
    {
        /// <summary>
        /// The constructor creates the power-ups, stats and trade center dictionary, and these have
        /// private setters, so a newly built object has none of the three set to null.
        /// </summary>
        public UserGameData()
        {
            UserPowerUps = new PowerUps();
            GameStats = new UserGameStats();
            OpenTradeCenters = new Dictionary<Guid, UserOpenTradeCenter>();
        }

        public ulong Capital { get; set; }
        public uint Level { get; set; }
        public ulong Xp { get; set; }
        public bool IsTutorial { get; set; }

        public DateTime NextBonusCollectedTime { get; set; }

        public PowerUps UserPowerUps { get; private set; }

        public UserGameStats GameStats { get; private set; }

        public Dictionary<Guid, UserOpenTradeCenter> OpenTradeCenters { get; private set; }

    }


    public class UserGameStats
    {
        /// <summary>
        /// PowerUpsUsed is created here and can't be replaced from outside the class.
        /// </summary>
        public UserGameStats()
        {
           PowerUpsUsed = new PowerUps();
        }
        public uint TotalStarsCount { get; set; }
        public ulong CashMade { get; set; }
        public PowerUps PowerUpsUsed { get; private set; }
        public ulong SuccessfulMissions { get; set; }
        public ulong SuccessfulTrades { get; set; }
        public ulong SuccessPercnt { get; set; }
        public ulong CashEarned { get; set; }
        public uint MaxStreak { get; set; }
    }
}
