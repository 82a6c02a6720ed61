/*
 * Mentor record whose id and name can be set only inside the class, while the quote counts are
 * public.
 */
namespace NetworkApi.DataObjects
{
    public class MentorData
    {
        public MentorData()
        {
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public uint PositiveQuotes { get; set; }
        public uint NegativeQuotes { get; set; }
    }
}
