/// <summary>
/// Goal controller whose constructor and initialization hook add nothing to the base class.
/// </summary>
public class GoalController : GoalControllerBase
{
	public GoalController() : base()
	{
	}

	public override void InitializeGoal(GoalViewModel goal) {
	}

}
