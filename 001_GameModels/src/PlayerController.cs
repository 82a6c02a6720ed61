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
}
