/*
 * Holds a mentor challenge's capital and an array with one mentor trade slot per mission trade.
 */
namespace GameModels.Users
{
    public class MentorChallengeData
    {
        public MentorChallengeData(ulong initCapital, int missionTradeCount)
        {
            this.Capital = initCapital;
            // The array length is fixed at missionTradeCount, and its slots start at their default
            // value.
            this.MentorTrades = new UserTrade[missionTradeCount];
        }

        public ulong Capital { get; set; }
        public UserTrade[] MentorTrades { get; private set; }
    }
}
