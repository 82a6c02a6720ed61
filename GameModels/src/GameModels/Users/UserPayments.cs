/*
 * Holds a running payment total for the user identified by Id.
 */
using System;

namespace GameModels.Users
{
    public class UserPayments
    {
        public UserPayments(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; private set; }
        public ulong PaymentSummary { get; set; }
    }
}
