/// <summary>
/// Main menu view with no members of its own beyond its base class.
/// </summary>
public class MainMenuView : MarketMadnessMainMenuViewBase
{

}
