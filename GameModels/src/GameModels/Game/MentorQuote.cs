/*
 * Holds a quote's text and whether it counts as positive.
 */
namespace GameModels.Game
{
    public class MentorQuote
    {
        public MentorQuote()
        {
            
        }

        public string Text { get; set; }
        public bool IsPositive { get; set; }
    }
}
