
/// <summary>
/// Describes a prize by id, a Type string, a PrizeType string, a minimum requirement and an amount,
/// each in a P field behind a virtual property. Type and PrizeType are separate fields, and nothing
/// here checks an amount against MinimumRequirment.
/// </summary>
[DiagramInfo("MarketMadness")]
public class PrizeViewModel : ViewModel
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

	public readonly P<string> _TypeProperty = new P<string>();
	public virtual string Type
	{
		get
		{
			return _TypeProperty.Value;
		}
		set
		{
			_TypeProperty.Value = value;
		}
	}


	public readonly P<string> _PrizeTypeProperty = new P<string>();
	public virtual string PrizeType
	{
		get
		{
			return _PrizeTypeProperty.Value;
		}
		set
		{
			_PrizeTypeProperty.Value = value;
		}
	}

	public readonly P<int> _MinimumRequirmentProperty = new P<int>();
	public virtual int MinimumRequirment
	{
		get
		{
			return _MinimumRequirmentProperty.Value;
		}
		set
		{
			_MinimumRequirmentProperty.Value = value;
		}
	}


	public readonly P<int> _AmountProperty = new P<int>();
	public virtual int Amount
	{
		get
		{
			return _AmountProperty.Value;
		}
		set
		{
			_AmountProperty.Value = value;
		}
	}
}
