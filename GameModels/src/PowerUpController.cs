/// <summary>
/// Adds each initialized power-up to the player's power-up list and stores itself in the public
/// instance field.
/// </summary>
public class PowerUpController : PowerUpControllerBase
{
    public PowerUpController instance;
    /// <summary>
    /// Power up started.
    /// </summary>
    /// <param name="powerUp"></param>
    public override void InitializePowerUp(PowerUpViewModel powerUp)
    {
        MarketMadnessGameController.instance.PlayerController.Player.PowerUps.Add(powerUp);
        instance = this;
    }
}
