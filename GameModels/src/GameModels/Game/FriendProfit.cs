/*
 * Records an amount from one Facebook user id to another; the constructor fixes the ids and
 * amount, always starts Status at Created, and leaves Id unassigned.
 */
using System;

namespace GameModels.Game
{
    public class FriendProfit
    {
        public Guid Id { get; private set; }
        public ulong FromFbUserId { get; private set; }
        public ulong ToFbUserId { get; private set; }
        public FriendProfitStatus Status { get; private set; }
        public ulong Amount { get; private set; }

        public FriendProfit(ulong fromFbUserId, ulong toFbUserId, ulong amount)
        {
            this.FromFbUserId = fromFbUserId;
            this.ToFbUserId = toFbUserId;
            this.Amount = amount;
            this.Status = FriendProfitStatus.Created;
        }
    }
}
