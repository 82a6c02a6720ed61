/// <summary>
/// Achievement controller whose constructor and initialization hook add nothing to the base class.
/// </summary>
public class AchievementController : AchievementControllerBase
{
	public AchievementController() : base()
	{
	}

	public override void InitializeAchievement(AchievementViewModel achievement) {
	}

}
