
/// <summary>
/// Keeps three integer star values, each in its own P field, behind virtual properties that read
/// and write that field's Value; nothing here orders the three or relates them to any capital.
/// </summary>
[DiagramInfo("MarketMadness")]
public class GoalViewModel : ViewModel
{
	public readonly P<int> _Star1ValueProperty = new P<int>();
	public virtual int Star1Value
	{
		get
		{
			return _Star1ValueProperty.Value;
		}
		set
		{
			_Star1ValueProperty.Value = value;
		}
	}


	public readonly P<int> _Star2ValueProperty = new P<int>();
	public virtual int Star2Value
	{
		get
		{
			return _Star2ValueProperty.Value;
		}
		set
		{
			_Star2ValueProperty.Value = value;
		}
	} 

	public readonly P<int> _Star3ValueProperty = new P<int>();
	public virtual int Star3Value
	{
		get
		{
			return _Star3ValueProperty.Value;
		}
		set
		{
			_Star3ValueProperty.Value = value;
		}
	}
}
