/// <summary>
/// Base for lead-data controllers: the LeadData property resolves a LeadDataViewModel from the
/// container on every read rather than caching it. CreateLeadData casts Create's result, and
/// Initialize forwards to the abstract InitializeLeadData. No commands are wired.
/// </summary>
public abstract class LeadDataControllerBase : Controller
{
	public virtual LeadDataViewModel LeadData { get { return Container.Resolve<LeadDataViewModel>(); } }

	public override void WireCommands(ViewModel viewModel)
	{
	}

	public override ViewModel CreateEmpty()
	{
		return new LeadDataViewModel();
	}
	
	public virtual LeadDataViewModel CreateLeadData()
	{
		return (LeadDataViewModel)Create();
	}
	
	public abstract void InitializeLeadData(LeadDataViewModel leadData);
	
	public override void Initialize(ViewModel viewModel)
	{
		InitializeLeadData((LeadDataViewModel)viewModel);
	}

}
