/// <summary>
/// Base for location controllers: WireCommands binds a location view model's GoToLocation command
/// to the virtual GoToLocation handler, which does nothing unless overridden. CreateLocation and
/// Initialize cast to LocationViewModel. The Mission, game and main menu controllers are injected.
/// </summary>
public abstract class LocationControllerBase : Controller
{
   [Inject]
   public MissionController MissionController {get;set;} 

   [Inject]
   public MarketMadnessGameController MarketMadnessGameController {get;set;} 

   [Inject]
   public MarketMadnessMainMenuController MarketMadnessMainMenuController {get;set;} 

	public override void WireCommands(ViewModel viewModel)
	{
		LocationViewModel vm = viewModel as LocationViewModel;
		vm.GoToLocation = new CommandWithSender<LocationViewModel>(vm, GoToLocation);
	}

	public override ViewModel CreateEmpty()
	{
		return new LocationViewModel();
	}
	
	public virtual LocationViewModel CreateLocation()
	{
		return (LocationViewModel)Create();
	}
	
	public abstract void InitializeLocation(LocationViewModel location);
	
	public override void Initialize(ViewModel viewModel)
	{
		InitializeLocation((LocationViewModel)viewModel);
	}

	public virtual void GoToLocation(LocationViewModel location) { }
}
