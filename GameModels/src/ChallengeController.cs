/// <summary>
/// Challenge controller whose constructor and initialization hook add nothing to the base class.
/// </summary>
public class ChallengeController : ChallengeControllerBase
{
	public ChallengeController() : base()
	{
	}

	public override void InitializeChallenge(ChallengeViewModel challenge) {
	}

}
