/// <summary>
/// Mentor controller whose constructor and initialization hook add nothing to the base class.
/// </summary>
public class MentorController : MentorControllerBase
{
	public MentorController() : base()
	{
	}

    

    public override void InitializeMentor(MentorViewModel mentor) {

	}

}
