/// <summary>
/// Base for the main game controller: the MarketMadnessGame property resolves its view model from
/// the container on each read. WireCommands points Quit, Return and Sync at the matching virtual
/// handlers, and only Quit has a default body, which sends "Quit" to GameEvent. Initialize casts
/// and forwards to InitializeMarketMadnessGame.
/// </summary>
public abstract class MarketMadnessGameControllerBase : Controller
{
   [Inject]
   public PlayerController PlayerController {get;set;} 

   [Inject]
   public ArenaController ArenaController {get;set;} 

   [Inject]
   public LocationController LocationController {get;set;} 

	public virtual MarketMadnessGameViewModel MarketMadnessGame { get { return Container.Resolve<MarketMadnessGameViewModel>(); } }

	public override void WireCommands(ViewModel viewModel)
	{
		MarketMadnessGameViewModel vm = viewModel as MarketMadnessGameViewModel;
		vm.Quit = new Command(Quit);
		vm.Return = new Command(Return);
		vm.Sync = new Command(Sync);
	}

	public override ViewModel CreateEmpty()
	{
		return new MarketMadnessGameViewModel();
	}
	
	public virtual MarketMadnessGameViewModel CreateMarketMadnessGame()
	{
		return (MarketMadnessGameViewModel)Create();
	}
	
	public abstract void InitializeMarketMadnessGame(MarketMadnessGameViewModel marketMadnessGame);
	
	public override void Initialize(ViewModel viewModel)
	{
		InitializeMarketMadnessGame((MarketMadnessGameViewModel)viewModel);
	}

	public virtual void Quit() { GameEvent("Quit"); }
	public virtual void Return() { }
	public virtual void Sync() { }
}
