/*
 * Holds a Facebook user's profile fields and friend lists. The id is fixed at construction, and an
 * AllFriends collection is always created; its Friends list starts null and LastUsedIndex starts
 * at -1. InstalledFriends is also left null until set.
 */
using System.Collections.Generic;

namespace GameModels.Users
{
    public class FacebookData
    {
        public FacebookData(ulong fbUserId)
        {
            FacebookId = fbUserId;
            AllFriends = new FacebookFriendsCollection();
        }

        public ulong FacebookId { get; private set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Gender { get; set; }
        public string Email { get; set; }
        public float Timezone { get; set; }
        public List<ulong> InstalledFriends { get; set; }

        public FacebookFriendsCollection AllFriends { get; private set; }

        /// <summary>
        /// Joins the names with a space; a null name becomes empty, so setting only LastName gives
        /// a leading space.
        /// </summary>
        public string FullName { get { return (this.FirstName + " " + this.LastName); } }
    }

    public class FacebookFriendsCollection
    {
        public FacebookFriendsCollection()
        {
            LastUsedIndex = -1;
        }
        public List<ulong> Friends { get; set; }
        public int LastUsedIndex { get; set; }
    }

}
