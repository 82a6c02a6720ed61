/// <summary>
/// Returns the owning view's view model with an explicit cast to MarketMadnessMainMenuViewModel, so
/// a different model type throws.
/// </summary>
public class BackEndSync : ViewComponent
    {
        public virtual MarketMadnessMainMenuViewModel MarketMadnessMainMenu
        {
            get
            {
                return ((MarketMadnessMainMenuViewModel)(this.View.ViewModelObject));
            }
        }
    }
