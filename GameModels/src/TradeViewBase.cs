using System;
using UnityEngine;



public abstract partial class TradeViewBase : ViewBase
{

	#region Component Accessors
	
	/// <summary>
	/// May be left empty in the Inspector; the ValueGenerator property then finds the component on
	/// the same GameObject.
	/// </summary>
	[SerializeField]
	private ValueGenerator _ValueGenerator;


	[SerializeField]
	private LineGenerator _LineGenerator;


	[SerializeField]
	private GraphIcon _GraphIcon;
	
	public virtual ValueGenerator ValueGenerator
	{
		get
		{
			// The ?? lookup runs only while the field is null, so a reference assigned in the
			// Inspector wins over GetComponent. If neither exists, the getter returns null and
			// keeps retrying GetComponent on every access.
			return this._ValueGenerator ?? (this._ValueGenerator = this.GetComponent<ValueGenerator>());
		}
		set
		{
			// The setter accepts null, which makes the next get fall back to GetComponent again.
			this._ValueGenerator = value;
		}
	}
	
	public virtual LineGenerator LineGenerator
	{
		get
		{
			// Same lazy lookup as ValueGenerator: an assigned reference wins, and a missing
			// component keeps the field null so each read searches again.
			return this._LineGenerator ?? (this._LineGenerator = this.GetComponent<LineGenerator>());
		}
		set
		{
			this._LineGenerator = value;
		}
	}
	
	public virtual GraphIcon GraphIcon
	{
		get
		{
			// Same lazy lookup: an Inspector reference takes priority, otherwise the first
			// GraphIcon on this GameObject is cached.
			return this._GraphIcon ?? (this._GraphIcon = this.GetComponent<GraphIcon>());
		}
		set
		{
			this._GraphIcon = value;
		}
	}
	
	#endregion Component Accessors
	
	/// <summary>
	/// True lets several trade views exist at once, each with its own view model, instead of
	/// sharing one instance.
	/// </summary>
	public override bool IsMultiInstance { get { return true;} }
	
			
	#region View Model Properties / Bind-Flags
	
	/// <summary>
	/// The hidden bind flags are set through uFrame's grouped editor, not the default Inspector,
	/// because HideInInspector hides them.
	/// </summary>
	[UFToggleGroup("GraphValue"), HideInInspector, UFRequireInstanceMethod("GraphValueChanged")]
	public bool _BindGraphValue;
		
	[UFGroup("GraphValue"), UFRequireInstanceMethod("GetGraphValueTwoWayValue"), HideInInspector]
	public bool _GraphValueIsTwoWay;


	[UFToggleGroup("Investment"), HideInInspector, UFRequireInstanceMethod("InvestmentChanged")]
	public bool _BindInvestment;
		
	[UFGroup("Investment"), UFRequireInstanceMethod("GetInvestmentTwoWayValue"), HideInInspector]
	public bool _InvestmentIsTwoWay;


	[UFToggleGroup("Bet"), HideInInspector, UFRequireInstanceMethod("BetChanged")]
	public bool _BindBet;
		
	[UFGroup("Bet"), UFRequireInstanceMethod("GetBetTwoWayValue"), HideInInspector]
	public bool _BetIsTwoWay;


	[UFToggleGroup("BetDuration"), HideInInspector, UFRequireInstanceMethod("BetDurationChanged")]
	public bool _BindBetDuration;
		
	[UFGroup("BetDuration"), UFRequireInstanceMethod("GetBetDurationTwoWayValue"), HideInInspector]
	public bool _BetDurationIsTwoWay;


	[UFToggleGroup("BetTimer"), HideInInspector, UFRequireInstanceMethod("BetTimerChanged")]
	public bool _BindBetTimer;
		
	[UFGroup("BetTimer"), UFRequireInstanceMethod("GetBetTimerTwoWayValue"), HideInInspector]
	public bool _BetTimerIsTwoWay;


	[UFToggleGroup("GraphState"), HideInInspector, UFRequireInstanceMethod("GraphStateChanged")]
	public bool _BindGraphState;
		
	[UFGroup("GraphState"), UFRequireInstanceMethod("GetGraphStateTwoWayValue"), HideInInspector]
	public bool _GraphStateIsTwoWay;


	[UFToggleGroup("IsZoomedIn"), HideInInspector, UFRequireInstanceMethod("IsZoomedInChanged")]
	public bool _BindIsZoomedIn;
		
	[UFGroup("IsZoomedIn"), UFRequireInstanceMethod("GetIsZoomedInTwoWayValue"), HideInInspector]
	public bool _IsZoomedInIsTwoWay;


	[UFToggleGroup("BetOnPosition"), HideInInspector, UFRequireInstanceMethod("BetOnPositionChanged")]
	public bool _BindBetOnPosition;
		
	[UFGroup("BetOnPosition"), UFRequireInstanceMethod("GetBetOnPositionTwoWayValue"), HideInInspector]
	public bool _BetOnPositionIsTwoWay;


	[UFToggleGroup("Hide"), HideInInspector, UFRequireInstanceMethod("HideChanged")]
	public bool _BindHide;
		
	[UFGroup("Hide"), UFRequireInstanceMethod("GetHideTwoWayValue"), HideInInspector]
	public bool _HideIsTwoWay;


	[UFToggleGroup("DoubleUpUsed"), HideInInspector, UFRequireInstanceMethod("DoubleUpUsedChanged")]
	public bool _BindDoubleUpUsed;
		
	[UFGroup("DoubleUpUsed"), UFRequireInstanceMethod("GetDoubleUpUsedTwoWayValue"), HideInInspector]
	public bool _DoubleUpUsedIsTwoWay;


	[UFToggleGroup("ForfeitUsed"), HideInInspector, UFRequireInstanceMethod("ForfeitUsedChanged")]
	public bool _BindForfeitUsed;
		
	[UFGroup("ForfeitUsed"), UFRequireInstanceMethod("GetForfeitUsedTwoWayValue"), HideInInspector]
	public bool _ForfeitUsedIsTwoWay;


	[UFToggleGroup("ExitUsed"), HideInInspector, UFRequireInstanceMethod("ExitUsedChanged")]
	public bool _BindExitUsed;
		
	[UFGroup("ExitUsed"), UFRequireInstanceMethod("GetExitUsedTwoWayValue"), HideInInspector]
	public bool _ExitUsedIsTwoWay;


	[UFToggleGroup("CollectWindowOpen"), HideInInspector, UFRequireInstanceMethod("CollectWindowOpenChanged")]
	public bool _BindCollectWindowOpen;
		
	[UFGroup("CollectWindowOpen"), UFRequireInstanceMethod("GetCollectWindowOpenTwoWayValue"), HideInInspector]
	public bool _CollectWindowOpenIsTwoWay;


	[UFToggleGroup("BetValueString"), HideInInspector, UFRequireInstanceMethod("BetValueStringChanged")]
	public bool _BindBetValueString;
		
	[UFGroup("BetValueString"), UFRequireInstanceMethod("GetBetValueStringTwoWayValue"), HideInInspector]
	public bool _BetValueStringIsTwoWay;


	[UFToggleGroup("PayOffstring"), HideInInspector, UFRequireInstanceMethod("PayOffstringChanged")]
	public bool _BindPayOffstring;
		
	[UFGroup("PayOffstring"), UFRequireInstanceMethod("GetPayOffstringTwoWayValue"), HideInInspector]
	public bool _PayOffstringIsTwoWay;


	[UFToggleGroup("TotalString"), HideInInspector, UFRequireInstanceMethod("TotalStringChanged")]
	public bool _BindTotalString;
		
	[UFGroup("TotalString"), UFRequireInstanceMethod("GetTotalStringTwoWayValue"), HideInInspector]
	public bool _TotalStringIsTwoWay;


	[UFToggleGroup("ScaleTo"), HideInInspector, UFRequireInstanceMethod("ScaleToChanged")]
	public bool _BindScaleTo;
		
	[UFGroup("ScaleTo"), UFRequireInstanceMethod("GetScaleToTwoWayValue"), HideInInspector]
	public bool _ScaleToIsTwoWay;


	[UFToggleGroup("AssetId"), HideInInspector, UFRequireInstanceMethod("AssetIdChanged")]
	public bool _BindAssetId;
		
	[UFGroup("AssetId"), UFRequireInstanceMethod("GetAssetIdTwoWayValue"), HideInInspector]
	public bool _AssetIdIsTwoWay;


	[UFToggleGroup("Payoff"), HideInInspector, UFRequireInstanceMethod("PayoffChanged")]
	public bool _BindPayoff;
		
	[UFGroup("Payoff"), UFRequireInstanceMethod("GetPayoffTwoWayValue"), HideInInspector]
	public bool _PayoffIsTwoWay;


	[UFToggleGroup("Id"), HideInInspector, UFRequireInstanceMethod("IdChanged")]
	public bool _BindId;
		
	[UFGroup("Id"), UFRequireInstanceMethod("GetIdTwoWayValue"), HideInInspector]
	public bool _IdIsTwoWay;


	[UFToggleGroup("PayBackString"), HideInInspector, UFRequireInstanceMethod("PayBackStringChanged")]
	public bool _BindPayBackString;
		
	[UFGroup("PayBackString"), UFRequireInstanceMethod("GetPayBackStringTwoWayValue"), HideInInspector]
	public bool _PayBackStringIsTwoWay;


	[UFToggleGroup("PayBackPercent"), HideInInspector, UFRequireInstanceMethod("PayBackPercentChanged")]
	public bool _BindPayBackPercent;
		
	[UFGroup("PayBackPercent"), UFRequireInstanceMethod("GetPayBackPercentTwoWayValue"), HideInInspector]
	public bool _PayBackPercentIsTwoWay;


	[UFToggleGroup("IsReady"), HideInInspector, UFRequireInstanceMethod("IsReadyChanged")]
	public bool _BindIsReady;
		
	[UFGroup("IsReady"), UFRequireInstanceMethod("GetIsReadyTwoWayValue"), HideInInspector]
	public bool _IsReadyIsTwoWay;


	#endregion


	#region View Model Properties
	
	/// <summary>
	/// The starting values below are hidden too and are copied into a fresh model only in
	/// InitializeViewModel.
	/// </summary>
	[UFGroup("View Model Properties"), HideInInspector]
	public float _GraphValue;


	/// <summary>
	/// Unity does not serialize decimal, so this starting value is lost between sessions and
	/// InitializeViewModel passes 0.
	/// </summary>
	[UFGroup("View Model Properties"), HideInInspector]
	public decimal _Investment;


	/// <summary>
	/// Passed by reference into the model, so the model and this view point at the same Bet object.
	/// </summary>
	[UFGroup("View Model Properties"), HideInInspector]
	public Bet _Bet;


	[UFGroup("View Model Properties"), HideInInspector]
	public float _BetDuration;


	[UFGroup("View Model Properties"), HideInInspector]
	public float _BetTimer;


	[UFGroup("View Model Properties"), HideInInspector]
	public EntryStatus _GraphState;


	[UFGroup("View Model Properties"), HideInInspector]
	public bool _IsZoomedIn;


	[UFGroup("View Model Properties"), HideInInspector]
	public float _BetOnPosition;


	[UFGroup("View Model Properties"), HideInInspector]
	public bool _Hide;


	[UFGroup("View Model Properties"), HideInInspector]
	public bool _DoubleUpUsed;


	[UFGroup("View Model Properties"), HideInInspector]
	public bool _ForfeitUsed;


	[UFGroup("View Model Properties"), HideInInspector]
	public bool _ExitUsed;


	[UFGroup("View Model Properties"), HideInInspector]
	public bool _CollectWindowOpen;


	[UFGroup("View Model Properties"), HideInInspector]
	public string _BetValueString;


	[UFGroup("View Model Properties"), HideInInspector]
	public string _PayOffstring;


	[UFGroup("View Model Properties"), HideInInspector]
	public string _TotalString;


	[UFGroup("View Model Properties"), HideInInspector]
	public Vector3 _ScaleTo;


	[UFGroup("View Model Properties"), HideInInspector]
	public string _AssetId;


	[UFGroup("View Model Properties"), HideInInspector]
	public int _Payoff;


	[UFGroup("View Model Properties"), HideInInspector]
	public int _Id;


	[UFGroup("View Model Properties"), HideInInspector]
	public string _PayBackString;


	[UFGroup("View Model Properties"), HideInInspector]
	public int _PayBackPercent;


	[UFGroup("View Model Properties"), HideInInspector]
	public bool _IsReady;


	#endregion
	
	#region View Model Reference Property

	public TradeViewModel Trade
	{
		get
		{
			// A hard cast, so assigning a view model of another type throws here rather than
			// returning null. ViewModelType below must stay in step with this cast.
			return (TradeViewModel)this.ViewModelObject;

		}

		set
		{
			// Setting the view model goes through the base class, which owns the object; this
			// property only adds typing on top.
			this.ViewModelObject = value;
		}
	}

	#endregion
	
	#region View Model Type
	
	/// <summary>
	/// The type of the view model expected by this view.
	/// </summary>
	public override Type ViewModelType
	{
		get
		{
			return typeof(TradeViewModel);
		}
	}
	
	#endregion
	
	#region Bind-on-change Callbacks
	
	/// <summary>
	/// <para>Called when the <see cref="Trade.GraphValue"/> property value changes, but only if
	/// <see cref="_BindGraphValue"/> is set to true.</para>
	/// </summary>
	public virtual void GraphValueChanged(float value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.Investment"/> property value changes, but only if
	/// <see cref="_BindInvestment"/> is set to true.</para>
	/// </summary>
	public virtual void InvestmentChanged(decimal value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.Bet"/> property value changes, but only if
	/// <see cref="_BindBet"/> is set to true.</para>
	/// </summary>
	public virtual void BetChanged(Bet value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.BetDuration"/> property value changes, but only if
	/// <see cref="_BindBetDuration"/> is set to true.</para>
	/// </summary>
	public virtual void BetDurationChanged(float value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.BetTimer"/> property value changes, but only if
	/// <see cref="_BindBetTimer"/> is set to true.</para>
	/// </summary>
	public virtual void BetTimerChanged(float value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.GraphState"/> property value changes, but only if
	/// <see cref="_BindGraphState"/> is set to true.</para>
	/// </summary>
	public virtual void GraphStateChanged(EntryStatus value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.IsZoomedIn"/> property value changes, but only if
	/// <see cref="_BindIsZoomedIn"/> is set to true.</para>
	/// </summary>
	public virtual void IsZoomedInChanged(bool value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.BetOnPosition"/> property value changes, but only if
	/// <see cref="_BindBetOnPosition"/> is set to true.</para>
	/// </summary>
	public virtual void BetOnPositionChanged(float value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.Hide"/> property value changes, but only if
	/// <see cref="_BindHide"/> is set to true.</para>
	/// </summary>
	public virtual void HideChanged(bool value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.DoubleUpUsed"/> property value changes, but only if
	/// <see cref="_BindDoubleUpUsed"/> is set to true.</para>
	/// </summary>
	public virtual void DoubleUpUsedChanged(bool value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.ForfeitUsed"/> property value changes, but only if
	/// <see cref="_BindForfeitUsed"/> is set to true.</para>
	/// </summary>
	public virtual void ForfeitUsedChanged(bool value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.ExitUsed"/> property value changes, but only if
	/// <see cref="_BindExitUsed"/> is set to true.</para>
	/// </summary>
	public virtual void ExitUsedChanged(bool value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.CollectWindowOpen"/> property value changes, but only if
	/// <see cref="_BindCollectWindowOpen"/> is set to true.</para>
	/// </summary>
	public virtual void CollectWindowOpenChanged(bool value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.BetValueString"/> property value changes, but only if
	/// <see cref="_BindBetValueString"/> is set to true.</para>
	/// </summary>
	public virtual void BetValueStringChanged(string value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.PayOffstring"/> property value changes, but only if
	/// <see cref="_BindPayOffstring"/> is set to true.</para>
	/// </summary>
	public virtual void PayOffstringChanged(string value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.TotalString"/> property value changes, but only if
	/// <see cref="_BindTotalString"/> is set to true.</para>
	/// </summary>
	public virtual void TotalStringChanged(string value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.ScaleTo"/> property value changes, but only if
	/// <see cref="_BindScaleTo"/> is set to true.</para>
	/// </summary>
	public virtual void ScaleToChanged(Vector3 value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.AssetId"/> property value changes, but only if
	/// <see cref="_BindAssetId"/> is set to true.</para>
	/// </summary>
	public virtual void AssetIdChanged(string value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.Payoff"/> property value changes, but only if
	/// <see cref="_BindPayoff"/> is set to true.</para>
	/// </summary>
	public virtual void PayoffChanged(int value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.Id"/> property value changes, but only if
	/// <see cref="_BindId"/> is set to true.</para>
	/// </summary>
	public virtual void IdChanged(int value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.PayBackString"/> property value changes, but only if
	/// <see cref="_BindPayBackString"/> is set to true.</para>
	/// </summary>
	public virtual void PayBackStringChanged(string value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.PayBackPercent"/> property value changes, but only if
	/// <see cref="_BindPayBackPercent"/> is set to true.</para>
	/// </summary>
	public virtual void PayBackPercentChanged(int value) {}

	/// <summary>
	/// <para>Called when the <see cref="Trade.IsReady"/> property value changes, but only if
	/// <see cref="_BindIsReady"/> is set to true.</para>
	/// </summary>
	public virtual void IsReadyChanged(bool value) {}

	#endregion

	#region Binding
	
	/// <summary>
	/// Each property is wired only when its bind flag is set, and its two-way flag picks the
	/// three-argument overload that also passes a Get...TwoWayValue getter. The attributes on each
	/// flag pair require the matching Changed callback and getter to exist by name, so renaming one
	/// of them breaks its binding. Unticked flags leave the view deaf to that property, with no
	/// error.
	/// </summary>
	public override void Bind()
	{
		if (this._BindGraphValue)
		{
			if (this._GraphValueIsTwoWay)
			{
				// Two-way: besides pushing model changes into GraphValueChanged, the getter's
				// value is read back into the model.
				this.BindProperty(() => this.Trade._GraphValueProperty, this.GraphValueChanged, this.GetGraphValueTwoWayValue);
			}
			else
			{
				// One-way: only model changes reach the callback; the view never writes back.
				this.BindProperty(() => this.Trade._GraphValueProperty, this.GraphValueChanged);
			}
		}

		if (this._BindInvestment)
		{
			if (this._InvestmentIsTwoWay)
			{
				this.BindProperty(() => this.Trade._InvestmentProperty, this.InvestmentChanged, this.GetInvestmentTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._InvestmentProperty, this.InvestmentChanged);
			}
		}

		if (this._BindBet)
		{
			if (this._BetIsTwoWay)
			{
				this.BindProperty(() => this.Trade._BetProperty, this.BetChanged, this.GetBetTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._BetProperty, this.BetChanged);
			}
		}

		if (this._BindBetDuration)
		{
			if (this._BetDurationIsTwoWay)
			{
				this.BindProperty(() => this.Trade._BetDurationProperty, this.BetDurationChanged, this.GetBetDurationTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._BetDurationProperty, this.BetDurationChanged);
			}
		}

		if (this._BindBetTimer)
		{
			if (this._BetTimerIsTwoWay)
			{
				this.BindProperty(() => this.Trade._BetTimerProperty, this.BetTimerChanged, this.GetBetTimerTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._BetTimerProperty, this.BetTimerChanged);
			}
		}

		if (this._BindGraphState)
		{
			if (this._GraphStateIsTwoWay)
			{
				this.BindProperty(() => this.Trade._GraphStateProperty, this.GraphStateChanged, this.GetGraphStateTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._GraphStateProperty, this.GraphStateChanged);
			}
		}

		if (this._BindIsZoomedIn)
		{
			if (this._IsZoomedInIsTwoWay)
			{
				this.BindProperty(() => this.Trade._IsZoomedInProperty, this.IsZoomedInChanged, this.GetIsZoomedInTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._IsZoomedInProperty, this.IsZoomedInChanged);
			}
		}

		if (this._BindBetOnPosition)
		{
			if (this._BetOnPositionIsTwoWay)
			{
				this.BindProperty(() => this.Trade._BetOnPositionProperty, this.BetOnPositionChanged, this.GetBetOnPositionTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._BetOnPositionProperty, this.BetOnPositionChanged);
			}
		}

		if (this._BindHide)
		{
			if (this._HideIsTwoWay)
			{
				this.BindProperty(() => this.Trade._HideProperty, this.HideChanged, this.GetHideTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._HideProperty, this.HideChanged);
			}
		}

		if (this._BindDoubleUpUsed)
		{
			if (this._DoubleUpUsedIsTwoWay)
			{
				this.BindProperty(() => this.Trade._DoubleUpUsedProperty, this.DoubleUpUsedChanged, this.GetDoubleUpUsedTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._DoubleUpUsedProperty, this.DoubleUpUsedChanged);
			}
		}

		if (this._BindForfeitUsed)
		{
			if (this._ForfeitUsedIsTwoWay)
			{
				this.BindProperty(() => this.Trade._ForfeitUsedProperty, this.ForfeitUsedChanged, this.GetForfeitUsedTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._ForfeitUsedProperty, this.ForfeitUsedChanged);
			}
		}

		if (this._BindExitUsed)
		{
			if (this._ExitUsedIsTwoWay)
			{
				this.BindProperty(() => this.Trade._ExitUsedProperty, this.ExitUsedChanged, this.GetExitUsedTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._ExitUsedProperty, this.ExitUsedChanged);
			}
		}

		if (this._BindCollectWindowOpen)
		{
			if (this._CollectWindowOpenIsTwoWay)
			{
				this.BindProperty(() => this.Trade._CollectWindowOpenProperty, this.CollectWindowOpenChanged, this.GetCollectWindowOpenTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._CollectWindowOpenProperty, this.CollectWindowOpenChanged);
			}
		}

		if (this._BindBetValueString)
		{
			if (this._BetValueStringIsTwoWay)
			{
				this.BindProperty(() => this.Trade._BetValueStringProperty, this.BetValueStringChanged, this.GetBetValueStringTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._BetValueStringProperty, this.BetValueStringChanged);
			}
		}

		if (this._BindPayOffstring)
		{
			if (this._PayOffstringIsTwoWay)
			{
				this.BindProperty(() => this.Trade._PayOffstringProperty, this.PayOffstringChanged, this.GetPayOffstringTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._PayOffstringProperty, this.PayOffstringChanged);
			}
		}

		if (this._BindTotalString)
		{
			if (this._TotalStringIsTwoWay)
			{
				this.BindProperty(() => this.Trade._TotalStringProperty, this.TotalStringChanged, this.GetTotalStringTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._TotalStringProperty, this.TotalStringChanged);
			}
		}

		if (this._BindScaleTo)
		{
			if (this._ScaleToIsTwoWay)
			{
				this.BindProperty(() => this.Trade._ScaleToProperty, this.ScaleToChanged, this.GetScaleToTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._ScaleToProperty, this.ScaleToChanged);
			}
		}

		if (this._BindAssetId)
		{
			if (this._AssetIdIsTwoWay)
			{
				this.BindProperty(() => this.Trade._AssetIdProperty, this.AssetIdChanged, this.GetAssetIdTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._AssetIdProperty, this.AssetIdChanged);
			}
		}

		if (this._BindPayoff)
		{
			if (this._PayoffIsTwoWay)
			{
				this.BindProperty(() => this.Trade._PayoffProperty, this.PayoffChanged, this.GetPayoffTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._PayoffProperty, this.PayoffChanged);
			}
		}

		if (this._BindId)
		{
			if (this._IdIsTwoWay)
			{
				this.BindProperty(() => this.Trade._IdProperty, this.IdChanged, this.GetIdTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._IdProperty, this.IdChanged);
			}
		}

		if (this._BindPayBackString)
		{
			if (this._PayBackStringIsTwoWay)
			{
				this.BindProperty(() => this.Trade._PayBackStringProperty, this.PayBackStringChanged, this.GetPayBackStringTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._PayBackStringProperty, this.PayBackStringChanged);
			}
		}

		if (this._BindPayBackPercent)
		{
			if (this._PayBackPercentIsTwoWay)
			{
				this.BindProperty(() => this.Trade._PayBackPercentProperty, this.PayBackPercentChanged, this.GetPayBackPercentTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._PayBackPercentProperty, this.PayBackPercentChanged);
			}
		}

		if (this._BindIsReady)
		{
			if (this._IsReadyIsTwoWay)
			{
				this.BindProperty(() => this.Trade._IsReadyProperty, this.IsReadyChanged, this.GetIsReadyTwoWayValue);
			}
			else
			{
				this.BindProperty(() => this.Trade._IsReadyProperty, this.IsReadyChanged);
			}
		}
	}
	
	#endregion

	#region Create View Model
	
	/// <summary>
	/// The view model comes from the TradeController resolved out of the shared container, so a
	/// controller must be registered before this view creates its model.
	/// </summary>
	public override ViewModel CreateModel()
	{
		return this.RequestViewModel(GameManager.Container.Resolve<TradeController>());
	}
	
	#endregion
	
	#region Command Callbacks
	
	/// <summary>
	/// Calls the <see cref="TradeViewModel.SelectBet"/> method.
	/// </summary>
	public virtual void ExecuteSelectBet(Bet arg)
	{
		// Runs the command through the base class rather than calling the model directly, so
		// command handling in ExecuteCommand applies.
		this.ExecuteCommand(this.Trade.SelectBet, arg);
	}


	/// <summary>
	/// Calls the <see cref="TradeViewModel.WinBet"/> method.
	/// </summary>
	public virtual void ExecuteWinBet()
	{
		// Commands with no argument take the plain overload; the player actions below (double,
		// forfeit, collect, exit, zoom) all follow this shape.
		this.ExecuteCommand(this.Trade.WinBet);
	}


	/// <summary>
	/// Calls the <see cref="TradeViewModel.LoseBet"/> method.
	/// </summary>
	public virtual void ExecuteLoseBet()
	{
		this.ExecuteCommand(this.Trade.LoseBet);
	}


	/// <summary>
	/// Calls the <see cref="TradeViewModel.ResetBet"/> method.
	/// </summary>
	public virtual void ExecuteResetBet()
	{
		this.ExecuteCommand(this.Trade.ResetBet);
	}


	/// <summary>
	/// Calls the <see cref="TradeViewModel.HideGraph"/> method.
	/// </summary>
	public virtual void ExecuteHideGraph()
	{
		this.ExecuteCommand(this.Trade.HideGraph);
	}


	/// <summary>
	/// Calls the <see cref="TradeViewModel.Collect"/> method.
	/// </summary>
	public virtual void ExecuteCollect()
	{
		this.ExecuteCommand(this.Trade.Collect);
	}


	/// <summary>
	/// Calls the <see cref="TradeViewModel.DoubleUp"/> method.
	/// </summary>
	public virtual void ExecuteDoubleUp()
	{
		this.ExecuteCommand(this.Trade.DoubleUp);
	}


	/// <summary>
	/// Calls the <see cref="TradeViewModel.Forfeit"/> method.
	/// </summary>
	public virtual void ExecuteForfeit()
	{
		this.ExecuteCommand(this.Trade.Forfeit);
	}


	/// <summary>
	/// Calls the <see cref="TradeViewModel.Exit"/> method.
	/// </summary>
	public virtual void ExecuteExit()
	{
		this.ExecuteCommand(this.Trade.Exit);
	}


	/// <summary>
	/// Calls the <see cref="TradeViewModel.Zoom"/> method.
	/// </summary>
	public virtual void ExecuteZoom()
	{
		this.ExecuteCommand(this.Trade.Zoom);
	}


	/// <summary>
	/// Calls the <see cref="TradeViewModel.StartProgressBet"/> method.
	/// </summary>
	public virtual void ExecuteStartProgressBet()
	{
		this.ExecuteCommand(this.Trade.StartProgressBet);
	}


	/// <summary>
	/// Calls the <see cref="TradeViewModel.IncInvestment"/> method.
	/// </summary>
	public virtual void ExecuteIncInvestment()
	{
		this.ExecuteCommand(this.Trade.IncInvestment);
	}


	/// <summary>
	/// Calls the <see cref="TradeViewModel.DecInvestment"/> method.
	/// </summary>
	public virtual void ExecuteDecInvestment()
	{
		this.ExecuteCommand(this.Trade.DecInvestment);
	}


	/// <summary>
	/// Calls the <see cref="TradeViewModel.MissionCapitalProprtyChange"/> method.
	/// </summary>
	public virtual void ExecuteMissionCapitalProprtyChange(decimal arg)
	{
		// The decimal argument is handed to the command unchanged; any range check is up to the
		// command's handler.
		this.ExecuteCommand(this.Trade.MissionCapitalProprtyChange, arg);
	}


	#endregion

	#region Initialize View Model
	
	/// <summary>
	/// Copies the serialized starting values into a new model one by one. A property added to the
	/// view model gets no starting value from the Inspector until it is also assigned here.
	/// </summary>
	protected override void InitializeViewModel(ViewModel viewModel)
	{
		// A hard cast, so passing any other view model type throws rather than leaving fields
		// unset.
		var currentModel = (TradeViewModel)viewModel;
	
		currentModel.GraphValue = this._GraphValue;

		// A decimal field does not show in the Unity Inspector by default, so this value usually
		// stays at 0 unless set from code.
		currentModel.Investment = this._Investment;

		// Bet is a reference type, so when nothing is serialized the model starts with whatever
		// default the field holds.
		currentModel.Bet = this._Bet;

		currentModel.BetDuration = this._BetDuration;

		currentModel.BetTimer = this._BetTimer;

		currentModel.GraphState = this._GraphState;

		currentModel.IsZoomedIn = this._IsZoomedIn;

		currentModel.BetOnPosition = this._BetOnPosition;

		currentModel.Hide = this._Hide;

		currentModel.DoubleUpUsed = this._DoubleUpUsed;

		currentModel.ForfeitUsed = this._ForfeitUsed;

		currentModel.ExitUsed = this._ExitUsed;

		currentModel.CollectWindowOpen = this._CollectWindowOpen;

		// The string fields may be null when unset in the Inspector, and are passed on unchanged;
		// Changed callbacks for strings should expect null.
		currentModel.BetValueString = this._BetValueString;

		currentModel.PayOffstring = this._PayOffstring;

		currentModel.TotalString = this._TotalString;

		// An unset Vector3 is (0,0,0), so a zero scale reaches the model unless the Inspector
		// gives a value.
		currentModel.ScaleTo = this._ScaleTo;

		currentModel.AssetId = this._AssetId;

		currentModel.Payoff = this._Payoff;

		currentModel.Id = this._Id;

		currentModel.PayBackString = this._PayBackString;

		currentModel.PayBackPercent = this._PayBackPercent;

		currentModel.IsReady = this._IsReady;


	}
	
	#endregion
}
