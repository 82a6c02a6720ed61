/// <summary>
/// Base for prize controllers: Prize resolves a PrizeViewModel from the container on each read and
/// CreatePrize casts Create's result. Initialize forwards to the abstract InitializePrize. No
/// commands are wired.
/// </summary>
public abstract class PrizeControllerBase : Controller
{
	public virtual PrizeViewModel Prize { get { return Container.Resolve<PrizeViewModel>(); } }

	public override void WireCommands(ViewModel viewModel)
	{
	}

	public override ViewModel CreateEmpty()
	{
		return new PrizeViewModel();
	}
	
	public virtual PrizeViewModel CreatePrize()
	{
		return (PrizeViewModel)Create();
	}
	
	public abstract void InitializePrize(PrizeViewModel prize);
	
	public override void Initialize(ViewModel viewModel)
	{
		InitializePrize((PrizeViewModel)viewModel);
	}

}
