/// <summary>
/// Base for player controllers: the Player property resolves a PlayerViewModel from the container
/// on every read, and both scene setups register the one built by CreatePlayer. WireCommands binds
/// UpdateUI to an empty virtual handler. Initialize casts and forwards to InitializePlayer.
/// </summary>
public abstract class PlayerControllerBase : Controller
{
   [Inject]
   public MarketMadnessGameController MarketMadnessGameController {get;set;} 

   [Inject]
   public PowerUpController PowerUpController {get;set;} 

   [Inject]
   public AchievementController AchievementController {get;set;} 

   [Inject]
   public MarketMadnessMainMenuController MarketMadnessMainMenuController {get;set;} 

	public virtual PlayerViewModel Player { get { return Container.Resolve<PlayerViewModel>(); } }

	public override void WireCommands(ViewModel viewModel)
	{
		PlayerViewModel vm = viewModel as PlayerViewModel;
		vm.UpdateUI = new Command(UpdateUI);
	}

	public override ViewModel CreateEmpty()
	{
		return new PlayerViewModel();
	}
	
	public virtual PlayerViewModel CreatePlayer()
	{
		return (PlayerViewModel)Create();
	}
	
	public abstract void InitializePlayer(PlayerViewModel player);
	
	public override void Initialize(ViewModel viewModel)
	{
		InitializePlayer((PlayerViewModel)viewModel);
	}

	public virtual void UpdateUI() { }
}
