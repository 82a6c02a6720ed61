/*
 * Mission-level user data. UserMission holds a mission's stars, goals, capital, timing, mentor and
 * trades. TradeEndStatData records how one trade ended. UserMissionStats gathers those records in
 * StreaksCollector and turns them into MaxWinStreak through CalcWinningStreak.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameModels.Users
{
    public class UserMission
    {
        public UserMission()
        {
        }
        
        public uint Stars { get; set; }
        public uint HighestCapital { get; set; }
        public uint? InitCapital { get; set; }
        public EntryStatus Status { get; set; }
        [Obsolete]
        public Guid MentorId { get; set; }
        public GameModels.Game.MissionMentorData Mentor { get; set; }
        public uint WinsCounter { get; set; }

        public uint? Goal { get; set; }
        public uint? Star2MinVal { get; set; }
        public uint? Star3MinVal { get; set; }

        public uint? Capital { get; set; }
        public uint? Time { get; set; }

        public long EndTimestempMsec { get; set; }

        public float? Commission { get; set; }

        public UserMissionStats CurrentMissionStats { get; set; }

        public List<UserTrade> Trades { get; set; }
       
    }

    public class TradeEndStatData
    {
        public TradeEndStatData(long endTimestamp, bool endWinStatus)
        {
            EndTradeTimestamp = endTimestamp;
            EndWinStatus = endWinStatus;
            // CreatedTimestamp comes from UTC ticks at construction, so records with equal end
            // times are sorted in creation order.
            CreatedTimestamp = DateTime.UtcNow.Ticks;
        }

        public long EndTradeTimestamp { get; private set; }
        public long CreatedTimestamp { get; private set; }
        public bool EndWinStatus { get; private set; }
    }


    public class UserMissionStats
    {

        public UserMissionStats()
        {
            SuccessfulTrades = 0;
            PowerUpsUsed = new GameModels.Game.PowerUps();
            StreaksCollector = new List<TradeEndStatData>();
        }

        public uint SuccessfulTrades { get; set; }
        public GameModels.Game.PowerUps PowerUpsUsed { get; private set; }
        [Obsolete]
        public SortedList<long, bool> CompleteTradeList { get; private set; }

        public List<TradeEndStatData> StreaksCollector { get; private set; }

        public uint MaxWinStreak { get; private set; }

        /// <summary>
        /// Sorts the records by end time and then by creation time, counts consecutive wins and
        /// keeps the longest run; for example, win, win, loss, win gives 2. Afterwards
        /// StreaksCollector is null, so CreateCollector must be called before adding more records.
        /// </summary>
        public void CalcWinningStreak()
        {
            uint tmpMaxStreak = 0;
            uint currStreak = 0;

            if (StreaksCollector != null)
            {
                var sortedstreaksCollector = StreaksCollector.OrderBy(c => c.EndTradeTimestamp).ThenBy(c => c.CreatedTimestamp); ;
                foreach (var win in sortedstreaksCollector)
                {
                    if (win.EndWinStatus)
                        currStreak++;
                    else
                    {
                        // A loss closes the current run. The final Math.Max below catches a run
                        // still open at the end; for example, loss, win, win, win gives 3.
                        tmpMaxStreak = Math.Max(currStreak, tmpMaxStreak);
                        currStreak = 0;
                    }
                }
            }

            // With a null or empty collector, MaxWinStreak becomes 0.
            MaxWinStreak = Math.Max(currStreak, tmpMaxStreak);
            StreaksCollector = null;
        }

        /// <summary>
        /// Allocates only when the list is null, so records already collected are kept.
        /// </summary>
        public void CreateCollector()
        {
            if (StreaksCollector == null)
            {
                StreaksCollector = new List<TradeEndStatData>();
            }
        }

        public void DeleteList()
        {
            CompleteTradeList = null;
        }

    }
}
