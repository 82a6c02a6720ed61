/*
 * Holds plain profile data: a country's code and phone prefix, a player's game statistics, and
 * per-asset-type achievements. UserGameStats reads its counters and exactly four Achievement
 * entries from one JSON node. Each Achievement reads three fields from its own node; the remaining
 * Achievement properties are left for setters.
 */
using System.Collections.Generic;

namespace GameModels.Game
{
    public class Country
    {
        public Country()
        {
        }

        public string CountryCode { get; set; }
        /// <summary>
        /// RateUsLeaveDetails puts this in its phone prefix label when it is non-empty.
        /// </summary>
        public string CountryPhoneCode { get; set; }
    }

    public class UserGameStats
    {
        public UserGameStats(JSONNode jSONNode)
        {
            Achievements = new List<Achievement>();
            this.CashEarnedForHimself = jSONNode["CashEarnedForHimself"].AsInt;
            this.CashMadeForMentors = jSONNode["CashMadeForMentors"].AsInt;
            this.DoubleUsed = jSONNode["DoubleUsed"].AsInt;
            this.ForfeitUsed = jSONNode["ForfeitUsed"].AsInt;
            this.MaxStreak = jSONNode["MaxStreak"].AsInt;
            this.SuccessfulMissions = jSONNode["SuccessfulMissions"].AsInt;
            this.SuccessfulTrades = jSONNode["SuccessfulTrades"].AsInt;
            this.TotalStarsCount = jSONNode["TotalStarsCount"].AsInt;
            this.TotalTrades = jSONNode["TotalTrades"].AsInt;
            // Indexes 0 to 3 are read whatever the array's length, so the list always ends up with
            // four entries.
            for (int i = 0; i < 4; i++)
            {
                Achievements.Add(new Achievement(jSONNode["Achievements"][i]));
            }
        }
        public int CashMadeForMentors { get; set; }
        public int DoubleUsed { get; set; }
        public int ExitUsed { get; set; }
        public int ForfeitUsed { get; set; }
        public int SuccessfulMissions { get; set; }
        public int SuccessfulTrades { get; set; }
        public int TotalTrades { get; set; }
        public int CashEarnedForHimself { get; set; }
        public int MaxStreak { get; set; }
        public List<Achievement> Achievements { get; set; }
        public int TotalStarsCount { get; set; }
    }
    public class Achievement
    {
        public Achievement(JSONNode jSONNode)
        {
            AssetType = jSONNode["AssetType"];
            WinCount = jSONNode["WinCount"].AsInt;
            AchievementLevel = jSONNode["AchievementLevel"].AsInt;
        }

        public string AssetType { get; set; }
        public int WinCount { get; set; }
        public int AchievementLevel { get; set; }

        /// <summary>
        /// The JSON constructor does not set these; the nullable ones stay null until assigned.
        /// </summary>
        public int AchievementType { get; set; }
        public bool? IsActive { get; set; }
        public bool? IsCompleted { get; set; }
        public int? Value { get; set; }
        public int? GoalValue { get; set; }
    }
}
