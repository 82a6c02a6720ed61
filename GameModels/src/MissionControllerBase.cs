/// <summary>
/// Base for mission controllers: WireCommands gives a mission view model five commands, each built
/// from that view model and the same-named virtual handler, so an override changes what the command
/// runs. Every default handler is empty. CreateMission and Initialize cast to MissionViewModel.
/// WireCommands uses an as-cast and throws NullReferenceException if handed another type. The
/// Location, Challenge, Trade and Arena controllers are injected.
/// </summary>
public abstract class MissionControllerBase : Controller
{
   [Inject]
   public LocationController LocationController {get;set;} 

   [Inject]
   public ChallengeController ChallengeController {get;set;} 

   [Inject]
   public TradeController TradeController {get;set;} 

   [Inject]
   public ArenaController ArenaController {get;set;} 

	public override void WireCommands(ViewModel viewModel)
	{
		MissionViewModel vm = viewModel as MissionViewModel;
		vm.CollectAllTrades = new CommandWithSender<MissionViewModel>(vm, CollectAllTrades);
		vm.Retrun = new CommandWithSender<MissionViewModel>(vm, Retrun);
		vm.GoToMission = new CommandWithSender<MissionViewModel>(vm, GoToMission);
		vm.EndMission = new CommandWithSender<MissionViewModel>(vm, EndMission);
		vm.ReturnFromHibarnaet = new CommandWithSender<MissionViewModel>(vm, ReturnFromHibarnaet);
	}

	public override ViewModel CreateEmpty()
	{
		return new MissionViewModel();
	}
	
	public virtual MissionViewModel CreateMission()
	{
		return (MissionViewModel)Create();
	}
	
	public abstract void InitializeMission(MissionViewModel mission);
	
	public override void Initialize(ViewModel viewModel)
	{
		InitializeMission((MissionViewModel)viewModel);
	}

	public virtual void CollectAllTrades(MissionViewModel mission) { }
	public virtual void Retrun(MissionViewModel mission) { }
	public virtual void GoToMission(MissionViewModel mission) { }
	public virtual void EndMission(MissionViewModel mission) { }
	public virtual void ReturnFromHibarnaet(MissionViewModel mission) { }
}
