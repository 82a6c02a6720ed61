/*
 * Holds one rating: the user, a numeric rate, a comment, and a contact email and phone, all set
 * through setters.
 */
using System;

namespace GameModels.Game
{
    public class RateUs
    {
        public RateUs()
        {
        }


        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public int Rate { get; set; }
        public string Comment { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
    }

}
