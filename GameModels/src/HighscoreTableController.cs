/// <summary>
/// Highscore table controller whose constructor and initialization hook add nothing to the base
/// class.
/// </summary>
public class HighscoreTableController : HighscoreTableControllerBase
{
	public HighscoreTableController() : base()
	{
	}

	public override void InitializeHighscoreTable(HighscoreTableViewModel highscoreTable) {
	}

}
