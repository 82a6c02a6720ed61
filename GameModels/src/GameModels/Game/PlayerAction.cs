/*
 * Logs one named action by a Facebook user together with a suffix. Every value is fixed at
 * construction, Created is stamped in UTC at that moment, and Id is left unassigned.
 */
using System;

namespace GameModels.Game
{
    public class PlayerAction
    {
        public System.Guid Id { get; private set; }
        public ulong FacebookId { get; private set; }
        public string Action { get; private set; }
        public string Suffix { get; private set; }
        public DateTime Created { get; private set; }

        public PlayerAction(ulong fbId, string action, string suffix)
        {
            this.FacebookId = fbId;
            this.Action = action;
            this.Suffix = suffix;
            this.Created = DateTime.UtcNow;
        }
    }
}
