public class MainMenuView : MarketMadnessMainMenuViewBase
{

}
