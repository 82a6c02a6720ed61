using System.Linq;

/// <summary>
/// Controller for player.
/// </summary>
public class PlayerController : PlayerControllerBase
{
    /// <summary>
    /// When player start.
    /// </summary>
    /// <param name="player"></param>
    public override void InitializePlayer(PlayerViewModel player)
    {
    }

    /// <summary>
    /// Initialization.
    /// </summary>
    /// <param name="viewModel">Player view model.</param>
    public override void Initialize(ViewModel viewModel)
    {
        // Passes the model on to the typed initializer.
        this.InitializePlayer((PlayerViewModel)viewModel);
    }

    /// <summary>
    /// Sprite of the mentor of the last location the player has unlocked.
    /// </summary>
    public string GamePlayCap { get; set; }

    public string GetLocationIcon()
    {
        return "mentor" + MarketMadnessGameController.MarketMadnessGame.Locations.Last(l => l.IsUnlocked).ClientIconId;
    }

    /// <summary>
    /// Moves the synced XP and level into the fields the views show.
    /// </summary>
    public void UpdatePlayerXp()
    {
        Player.XP = Player.XPPoints;
        Player.Level = Player.CurrentLevel;
    }
}
