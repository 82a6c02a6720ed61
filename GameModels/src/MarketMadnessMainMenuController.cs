/// <summary>
/// Main menu controller that publishes itself as the static instance on initialization; Initialize
/// sends every view switch through that initializer, so instance is set again each time.
/// </summary>
public class MarketMadnessMainMenuController : MarketMadnessMainMenuControllerBase
{
    public static  MarketMadnessMainMenuController instance;

    public MarketMadnessMainMenuController() : base()
	{
        
	}

    public override void InitializeMarketMadnessMainMenu(MarketMadnessMainMenuViewModel marketMadnessMainMenu)
    {

        
        instance = this;
         
    }

    /// <summary>
    /// called when view is switched
    /// </summary>
    public override void Initialize(ViewModel viewModel)
    {
        this.InitializeMarketMadnessMainMenu((MarketMadnessMainMenuViewModel)viewModel);
    }

}
