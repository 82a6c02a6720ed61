/*
 * Pairs a profit sum, fixed at construction, with a list of friends' user info that starts empty.
 */
using System.Collections.Generic;

namespace NetworkApi.DataObjects
{
    public class FriendsProfitCollection
    {
        public FriendsProfitCollection(ulong sum)
        {
            Sum = sum;
            FriendIds = new List<UserInfo>();
        }
        public ulong Sum { get; private set; }
        public List<UserInfo> FriendIds { get; private set; }
    }
}
