/// <summary>
/// Lead data controller whose constructor and initialization hook add nothing to the base class.
/// </summary>
public class LeadDataController : LeadDataControllerBase
{
	public LeadDataController() : base()
	{
	}

	public override void InitializeLeadData(LeadDataViewModel leadData) {
	}

}
