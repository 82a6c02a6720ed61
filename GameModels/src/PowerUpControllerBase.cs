/// <summary>
/// Base for power-up controllers: WireCommands binds UsePowerUP and AddPowerUp to the same-named
/// virtual handlers, with the power-up view model as sender, and both handlers are empty by
/// default. CreatePowerUp and Initialize cast to PowerUpViewModel. PlayerController is injected.
/// </summary>
public abstract class PowerUpControllerBase : Controller
{
   [Inject]
   public PlayerController PlayerController {get;set;} 

	public override void WireCommands(ViewModel viewModel)
	{
		PowerUpViewModel vm = viewModel as PowerUpViewModel;
		vm.UsePowerUP = new CommandWithSender<PowerUpViewModel>(vm, UsePowerUP);
		vm.AddPowerUp = new CommandWithSender<PowerUpViewModel>(vm, AddPowerUp);
	}

	public override ViewModel CreateEmpty()
	{
		return new PowerUpViewModel();
	}
	
	public virtual PowerUpViewModel CreatePowerUp()
	{
		return (PowerUpViewModel)Create();
	}
	
	public abstract void InitializePowerUp(PowerUpViewModel powerUp);
	
	public override void Initialize(ViewModel viewModel)
	{
		InitializePowerUp((PowerUpViewModel)viewModel);
	}

	public virtual void UsePowerUP(PowerUpViewModel powerUp) { }
	public virtual void AddPowerUp(PowerUpViewModel powerUp) { }
}
