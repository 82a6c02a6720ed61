/// <summary>
/// Base for goal controllers: a blank GoalViewModel comes from CreateEmpty and CreateGoal casts
/// Create's result. Initialize casts and forwards to the abstract InitializeGoal.
/// ChallengeController is injected.
/// </summary>
public abstract class GoalControllerBase : Controller
{
   [Inject]
   public ChallengeController ChallengeController {get;set;} 

	public override void WireCommands(ViewModel viewModel)
	{
	}

	public override ViewModel CreateEmpty()
	{
		return new GoalViewModel();
	}
	
	public virtual GoalViewModel CreateGoal()
	{
		return (GoalViewModel)Create();
	}
	
	public abstract void InitializeGoal(GoalViewModel goal);
	
	public override void Initialize(ViewModel viewModel)
	{
		InitializeGoal((GoalViewModel)viewModel);
	}

}
