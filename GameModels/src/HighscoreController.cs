/// <summary>
/// Highscore controller whose constructor and initialization hook add nothing to the base class.
/// </summary>
public class HighscoreController : HighscoreControllerBase
{
	public HighscoreController() : base()
	{
	}

	public override void InitializeHighscore(HighscoreViewModel highscore) {
	}

}
