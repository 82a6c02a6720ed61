/*
 * Abstract controller base for the main menu that builds MarketMadnessMainMenuViewModel instances,
 * wires their Play command to Play, and routes Initialize to the subclass's
 * InitializeMarketMadnessMainMenu.
 */
using UnityEngine;

public abstract class MarketMadnessMainMenuControllerBase : Controller
{
	[Inject]
	public PlayerController PlayerController { get; set; }

	[Inject]
	public LocationController LocationController { get; set; }

	public virtual MarketMadnessMainMenuViewModel MarketMadnessMainMenu {
		get { return this.Container.Resolve<MarketMadnessMainMenuViewModel>(); }
	}

	public override void WireCommands (ViewModel viewModel)
	{
		// With as, a view model of another type becomes null and the Play assignment throws
		// NullReferenceException.
		var castedViewModel = viewModel as MarketMadnessMainMenuViewModel;

		//You can Override this to change the command initialization

		castedViewModel.Play = new Command (this.Play);
	}

	public override ViewModel CreateEmpty ()
	{

		return new MarketMadnessMainMenuViewModel ();

	}

	public virtual MarketMadnessMainMenuViewModel CreateMarketMadnessMainMenu ()
	{

		return (MarketMadnessMainMenuViewModel)this.Create ();
	}

	public override void Initialize (ViewModel viewModel)
	{

		this.InitializeMarketMadnessMainMenu ((MarketMadnessMainMenuViewModel)viewModel);
	}

	public abstract void InitializeMarketMadnessMainMenu (MarketMadnessMainMenuViewModel marketMadnessMainMenu);

	public virtual void Play ()
	{
		// Raises a game event named Play; override to change the command's effect.
		this.GameEvent ("Play");
	}
}
