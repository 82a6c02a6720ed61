/*
 * Collects the contact, game and origin details of one lead. Everything except Id and Created is
 * settable; Created is stamped in UTC when the object is constructed, not when its fields are
 * filled in.
 */
using System;

namespace GameModels.Game
{
    public class LeadData
    {
        public Guid Id { get; private set; }
        public string Username { get; set; }
        public ulong FacebookId { get; set; }
        public string PhoneNumber { get; set; }
        public string PopupEncounter { get; set; }
        public int SessSecCount { get; set; }
        public string OriginalCC { get; set; }
        public string Country { get; set; }
        public string Suffix { get; set; }
		public string UserEmail { get; set; }
		public ulong UserXp { get; set; }
		public string LeadSource { get; set; }

		public ulong SuccessfulTrades { get; set; }

		public string BrokersList { get; set; }


		public string Gender { get; set; }

		public ulong Capital { get; set; }
        public DateTime Created { get; private set; }

        public LeadData()
        {
            this.Created = DateTime.UtcNow;
        }
    }
}
