/*
 * Holds one user's score in one mission of a trade center. The identity fields have private
 * setters and are fixed at construction, while Score and Rank stay publicly settable so they can
 * be filled in afterwards; the constructor does not assign Id.
 */
using System;

namespace GameModels.Game
{
    public class Highscore
    {
        public Guid Id { get; private set; }
        public Guid TradeCenterId { get; private set; }
        public int MissionIndex { get; private set; }
        public Guid UserId { get; private set; }
        public ulong UserFbId { get; private set; }
        public string UserDisplayName { get; private set; }
        public uint Score { get; set; }
        public ulong Rank { get; set; }

        public Highscore(Guid tradeCenterId, int missionIndex, Guid userId, ulong fbUserId, string userName)
        {
            this.TradeCenterId = tradeCenterId;
            this.MissionIndex = missionIndex;
            this.UserId = userId;
            this.UserFbId = fbUserId;
            this.UserDisplayName = userName;
        }
    }
}
