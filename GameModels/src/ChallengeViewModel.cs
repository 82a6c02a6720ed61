
/// <summary>
/// Holds a challenge's capital, time and commission as strings plus a nested GoalViewModel. Each
/// one sits in the Value of its own P field and is reached through a virtual property. Nothing here
/// parses the strings or checks the goal for null.
/// </summary>
[DiagramInfo("MarketMadness")]
public class ChallengeViewModel : ViewModel
{
	public readonly P<string> _CapitalProperty = new P<string>();
	public virtual string Capital
	{
		get
		{
			return _CapitalProperty.Value;
		}
		set
		{
			_CapitalProperty.Value = value;
		}
	}


	public readonly P<string> _TimeProperty = new P<string>();
	public virtual string Time
	{
		get
		{
			return _TimeProperty.Value;
		}
		set
		{
			_TimeProperty.Value = value;
		}
	} 

	public readonly P<string> _CommissionProperty = new P<string>();
	public virtual string Commission
	{
		get
		{
			return _CommissionProperty.Value;
		}
		set
		{
			_CommissionProperty.Value = value;
		}
	}

	public readonly P<GoalViewModel> _GoalProperty = new P<GoalViewModel>();
	public virtual GoalViewModel Goal
	{
		get
		{
			return _GoalProperty.Value;
		}
		set
		{
			_GoalProperty.Value = value;
		}
	}
}
