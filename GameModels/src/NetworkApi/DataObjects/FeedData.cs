/*
 * One feed point with a time in milliseconds and a rate, plus down and up guesses that default to
 * zero when omitted.
 */
namespace NetworkApi.DataObjects
{
    public class FeedData
    {
        public FeedData(long timeMsec, float rate, float GuessDown = 0, float GuessUp = 0)
        {
            this.TimeMsec = timeMsec;
            this.Rate = rate;
            this.GuessDown = GuessDown;
            this.GuessUp = GuessUp;
        }

        public long TimeMsec { get; set; }
        public float GuessUp { get; set; }
        public float GuessDown { get; set; }
        public float Rate { get; set; }
    }
}
