/// <summary>
/// Base for trade controllers: WireCommands gives a trade view model fourteen commands, each built
/// from that view model and the same-named virtual handler, so overriding a handler changes what
/// its command runs. Twelve pass only the view model; SelectBet also carries a Bet argument and
/// MissionCapitalProprtyChange a decimal. Every default handler is empty. Given another type, the
/// as-cast in WireCommands yields null and the first assignment throws NullReferenceException.
/// CreateTrade and Initialize use direct casts that throw InvalidCastException. MissionController
/// is injected.
/// </summary>
public abstract class TradeControllerBase : Controller
{
   [Inject]
   public MissionController MissionController {get;set;} 

	public override void WireCommands(ViewModel viewModel)
	{
		TradeViewModel vm = viewModel as TradeViewModel;
		vm.SelectBet = new CommandWithSenderAndArgument<TradeViewModel, Bet>(vm, SelectBet);
		vm.WinBet = new CommandWithSender<TradeViewModel>(vm, WinBet);
		vm.LoseBet = new CommandWithSender<TradeViewModel>(vm, LoseBet);
		vm.ResetBet = new CommandWithSender<TradeViewModel>(vm, ResetBet);
		vm.HideGraph = new CommandWithSender<TradeViewModel>(vm, HideGraph);
		vm.Collect = new CommandWithSender<TradeViewModel>(vm, Collect);
		vm.DoubleUp = new CommandWithSender<TradeViewModel>(vm, DoubleUp);
		vm.Forfeit = new CommandWithSender<TradeViewModel>(vm, Forfeit);
		vm.Exit = new CommandWithSender<TradeViewModel>(vm, Exit);
		vm.Zoom = new CommandWithSender<TradeViewModel>(vm, Zoom);
		vm.StartProgressBet = new CommandWithSender<TradeViewModel>(vm, StartProgressBet);
		vm.IncInvestment = new CommandWithSender<TradeViewModel>(vm, IncInvestment);
		vm.DecInvestment = new CommandWithSender<TradeViewModel>(vm, DecInvestment);
		vm.MissionCapitalProprtyChange = new CommandWithSenderAndArgument<TradeViewModel, decimal>(vm, MissionCapitalProprtyChange);
	}

	public override ViewModel CreateEmpty()
	{
		return new TradeViewModel();
	}
	
	public virtual TradeViewModel CreateTrade()
	{
		return (TradeViewModel)Create();
	}
	
	public abstract void InitializeTrade(TradeViewModel trade);
	
	public override void Initialize(ViewModel viewModel)
	{
		InitializeTrade((TradeViewModel)viewModel);
	}

	public virtual void SelectBet(TradeViewModel trade, Bet arg) { }
	public virtual void WinBet(TradeViewModel trade) { }
	public virtual void LoseBet(TradeViewModel trade) { }
	public virtual void ResetBet(TradeViewModel trade) { }
	public virtual void HideGraph(TradeViewModel trade) { }
	public virtual void Collect(TradeViewModel trade) { }
	public virtual void DoubleUp(TradeViewModel trade) { }
	public virtual void Forfeit(TradeViewModel trade) { }
	public virtual void Exit(TradeViewModel trade) { }
	public virtual void Zoom(TradeViewModel trade) { }
	public virtual void StartProgressBet(TradeViewModel trade) { }
	public virtual void IncInvestment(TradeViewModel trade) { }
	public virtual void DecInvestment(TradeViewModel trade) { }
	public virtual void MissionCapitalProprtyChange(TradeViewModel trade, decimal arg) { }
}
