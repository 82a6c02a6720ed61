/// <summary>
/// Base for challenge controllers: CreateEmpty supplies a blank ChallengeViewModel and
/// CreateChallenge casts what Create returns. Initialize casts directly, throwing
/// InvalidCastException on another type, then hands the view model to the abstract
/// InitializeChallenge. The Mission and Goal controllers are injected.
/// </summary>
public abstract class ChallengeControllerBase : Controller
{
   [Inject]
   public MissionController MissionController {get;set;} 

   [Inject]
   public GoalController GoalController {get;set;} 

	public override void WireCommands(ViewModel viewModel)
	{
	}

	public override ViewModel CreateEmpty()
	{
		return new ChallengeViewModel();
	}
	
	public virtual ChallengeViewModel CreateChallenge()
	{
		return (ChallengeViewModel)Create();
	}
	
	public abstract void InitializeChallenge(ChallengeViewModel challenge);
	
	public override void Initialize(ViewModel viewModel)
	{
		InitializeChallenge((ChallengeViewModel)viewModel);
	}

}
