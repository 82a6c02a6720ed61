/// <summary>
/// Mentor quote controller whose constructor and initialization hook add nothing to the base class.
/// </summary>
public class MentorQuoteController : MentorQuoteControllerBase
{
	public MentorQuoteController() : base()
	{
	}

    public override void InitializeMentorQuote(MentorQuoteViewModel mentorQuote)
    {
   }

}
