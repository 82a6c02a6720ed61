/*
 * Network record pairing a user name with that user's list of trades.
 */
using System.Collections.Generic;
using GameModels.Users;

namespace NetworkApi.DataObjects
{
    public class UserForCydeno
    {
        public UserForCydeno()
        {
        }

        public string Name { get; set; }
        public List<UserTrade> Trades { get; set; } 
    }
}
