
/// <summary>
/// Describes a mentor by id, client id, name and integer quote count, each kept in the Value of a P
/// field behind a virtual property; IconName is a plain auto-property with no P field behind it.
/// </summary>
[DiagramInfo("MarketMadness")]
public class MentorViewModel : ViewModel
{
	public readonly P<string> _IdProperty = new P<string>();

	public virtual string Id
	{
		get
		{
			return _IdProperty.Value;
		}
		set
		{
			_IdProperty.Value = value;
		}
	}

	public readonly P<string> _ClientIdProperty = new P<string>();
	public virtual string ClientId
	{
		get
		{
			return _ClientIdProperty.Value;
		}
		set
		{
			_ClientIdProperty.Value = value;
		}
	}

	public readonly P<string> _NameProperty = new P<string>();
	public virtual string Name
	{
		get
		{
			return _NameProperty.Value;
		}
		set
		{
			_NameProperty.Value = value;
		}
	}

	public readonly P<int> _QuotesProperty = new P<int>();
	public virtual int Quotes
	{
		get
		{
			return _QuotesProperty.Value;
		}
		set
		{
			_QuotesProperty.Value = value;
		}
	}

	public string IconName { get; set; }
}
