/*
 * Represents one trade on an asset: the bet direction and position, investment, timers, graph
 * state, double-up, forfeit and exit flags, display strings and payoff figures. It also holds the
 * command slots for selecting, winning, losing, collecting or changing the bet. Price data comes
 * in through AddTradeValues into a Feeder, and LastValue and LastKey read back the feeder's last
 * feed. Won and Tie compare that last rate with BetOnPosition at the moment they are read.
 */
using System.Windows.Input;
using Assets.MarketMadnessGame._Scripts;
using UnityEngine;
using GameModels.Game;

[DiagramInfo("MarketMadness")]
public class TradeViewModel : ViewModel
{
	/// <summary>
	/// Created by both constructors, so it is non-null after either, but as a public field it can
	/// be replaced.
	/// </summary>
	public Feeder feeder;
	#region Overrides
	/// <summary>
	/// Leaves AssetId, BetDuration, Mission and GraphState at their defaults, so Mission is null
	/// until assigned.
	/// </summary>
	public TradeViewModel ()
	{
		feeder = new Feeder ();
	}
	/// <summary>
	/// Builds a trade for the given asset: copies its Id, sets BetDuration to 30000, and gives the
	/// trade a fresh MissionViewModel whose Capital is int.MaxValue (2147483647 as a decimal), so
	/// Mission is non-null after this constructor. A null asset throws NullReferenceException on
	/// the first line.
	/// </summary>
	public TradeViewModel (Asset asset)
	{
		AssetId = asset.Id;
		BetDuration = 30000;
		feeder = new Feeder ();
		Mission = new MissionViewModel { Capital = int.MaxValue };
		// Opens the graph at once, unlike the parameterless constructor, which leaves GraphState
		// at the enum's zero value.
		GraphState = EntryStatus.Open;
	}
	#endregion

	#region Properties
	public readonly P<float> _GraphValueProperty = new P<float>();
	public virtual float GraphValue
	{
		get
		{
			return _GraphValueProperty.Value;
		}
		set
		{
			_GraphValueProperty.Value = value;
		}
	}

	public readonly P<decimal> _InvestmentProperty = new P<decimal>();
	public virtual decimal Investment
	{
		get
		{
			return _InvestmentProperty.Value;
		}
		set
		{
			_InvestmentProperty.Value = value;
		}
	}

	public readonly P<Bet> _BetProperty = new P<Bet>();
	public virtual Bet Bet
	{
		get
		{
			return _BetProperty.Value;
		}
		set
		{
			_BetProperty.Value = value;
		}
	}

	public readonly P<float> _BetDurationProperty = new P<float>();
	public virtual float BetDuration
	{
		get
		{
			return _BetDurationProperty.Value;
		}
		set
		{
			_BetDurationProperty.Value = value;
		}
	}

	public readonly P<float> _BetTimerProperty = new P<float>();
	public virtual float BetTimer
	{
		get
		{
			return _BetTimerProperty.Value;
		}
		set
		{
			_BetTimerProperty.Value = value;
		}
	}

	public readonly P<EntryStatus> _GraphStateProperty = new P<EntryStatus>();
	public virtual EntryStatus GraphState
	{
		get
		{
			return _GraphStateProperty.Value;
		}
		set
		{
			_GraphStateProperty.Value = value;
		}
	}

	public readonly P<bool> _IsZoomedInProperty = new P<bool>();
	public virtual bool IsZoomedIn
	{
		get
		{
			return _IsZoomedInProperty.Value;
		}
		set
		{
			_IsZoomedInProperty.Value = value;
		}
	}

	/// <summary>
	/// The rate that Won and Tie compare the feeder's last rate against.
	/// </summary>
	public readonly P<float> _BetOnPositionProperty = new P<float>();
	public virtual float BetOnPosition
	{
		get
		{
			return _BetOnPositionProperty.Value;
		}
		set
		{
			_BetOnPositionProperty.Value = value;
		}
	}

	public readonly P<bool> _HideProperty = new P<bool>();
	public virtual bool Hide 
	{ 
		get 
		{ 
			return _HideProperty.Value;
		} 
		set 
		{
			_HideProperty.Value = value;
		}
	}

	/// <summary>
	/// These three flags are per-trade bools; PlayerViewModel keeps matching int counters, and
	/// nothing here increments those when a flag is set.
	/// </summary>
	public readonly P<bool> _DoubleUpUsedProperty = new P<bool>();
	public virtual bool DoubleUpUsed
	{
		get
		{
			return _DoubleUpUsedProperty.Value;
		}
		set
		{
			_DoubleUpUsedProperty.Value = value;
		}
	}

	public readonly P<bool> _ForfeitUsedProperty = new P<bool>();
	public virtual bool ForfeitUsed
	{
		get
		{
			return _ForfeitUsedProperty.Value;
		}
		set
		{
			_ForfeitUsedProperty.Value = value;
		}
	}

	public readonly P<bool> _ExitUsedProperty = new P<bool>();
	public virtual bool ExitUsed
	{
		get
		{
			return _ExitUsedProperty.Value;
		}
		set
		{
			_ExitUsedProperty.Value = value;
		}
	}

	public readonly P<bool> _CollectWindowOpenProperty = new P<bool>();
	public virtual bool CollectWindowOpen
	{
		get
		{
			return _CollectWindowOpenProperty.Value;
		}
		set
		{
			_CollectWindowOpenProperty.Value = value;
		}
	}

	public readonly P<string> _BetValueStringProperty = new P<string>();
	public virtual string BetValueString
	{
		get
		{
			return _BetValueStringProperty.Value;
		}
		set
		{
			_BetValueStringProperty.Value = value;
		}
	}

	public readonly P<string> _PayOffstringProperty = new P<string>();
	public virtual string PayOffstring
	{
		get
		{
			return _PayOffstringProperty.Value;
		}
		set
		{
			_PayOffstringProperty.Value = value;
		}
	}

	public readonly P<string> _TotalStringProperty = new P<string>();
	public virtual string TotalString
	{
		get
		{
			return _TotalStringProperty.Value;
		}
		set
		{
			_TotalStringProperty.Value = value;
		}
	}

	public readonly P<Vector3> _ScaleToProperty = new P<Vector3>();
	public virtual Vector3 ScaleTo
	{
		get
		{
			return _ScaleToProperty.Value;
		}
		set
		{
			_ScaleToProperty.Value = value;
		}
	}

	/// <summary>
	/// MissionViewModel.GetTrade compares this value with a URL-escaped id, so the text stored here
	/// decides whether that lookup finds the trade.
	/// </summary>
	public readonly P<string> _AssetIdProperty = new P<string>();
	public virtual string AssetId
	{
		get
		{
			return _AssetIdProperty.Value;
		}
		set
		{
			_AssetIdProperty.Value = value;
		}
	}

	public readonly P<int> _PayoffProperty = new P<int> ();
	public virtual int Payoff {
		get {
			return _PayoffProperty.Value;
		}
		set {
			_PayoffProperty.Value = value;
		}
	}

	public readonly P<int> _IdProperty = new P<int> ();
	public virtual int Id {
		get {
			return _IdProperty.Value;
		}
		set {
			_IdProperty.Value = value;
		}
	}

	public readonly P<string> _PayBackStringProperty = new P<string> ();
	public virtual string PayBackString {
		get {
			return _PayBackStringProperty.Value;
		}
		set {
			_PayBackStringProperty.Value = value;
		}
	}

	public readonly P<int> _PayBackPercentProperty = new P<int> ();
	public virtual int PayBackPercent {
		get {
			return _PayBackPercentProperty.Value;
		}
		set {
			_PayBackPercentProperty.Value = value;
		}
	}

	public readonly P<bool> _IsReadyProperty = new P<bool>();
	public virtual bool IsReady
	{
		get
		{
			return _IsReadyProperty.Value;
		}
		set
		{
			_IsReadyProperty.Value = value;
		}
	}

	/// <summary>
	/// Always 1000 and read-only; it reads no other member.
	/// </summary>
	public int InvestedInterval { 
		get {
			return 1000;
		} 
	}

	/// <summary>
	/// Plain auto-property, not tied by any code here to the mission that
	/// MarketMadnessGameViewModel.Mission reads.
	/// </summary>
	public MissionViewModel Mission {
		get;
		set;
	}
	#endregion

	#region Commands
	/// <summary>
	/// Each command field is null until assigned, and its getter returns whatever was last set.
	/// </summary>
	private ICommand _SelectBet;
	public virtual ICommand SelectBet
	{
		get
		{
			return _SelectBet;
		}
		set
		{
			_SelectBet = value;
		}
	}

	private ICommand _WinBet;
	public virtual ICommand WinBet
	{
		get{
			return _WinBet;
		}
		set{
			_WinBet = value;
		}
	}

	private ICommand _LoseBet;
	public virtual ICommand LoseBet
	{
		get
		{
			return _LoseBet;
		}
		set
		{
			_LoseBet = value;
		}
	}

	private ICommand _ResetBet;
	public virtual ICommand ResetBet
	{
		get
		{
			return _ResetBet;
		}
		set
		{
			_ResetBet = value;
		}
	}

	private ICommand _HideGraph;
	public virtual ICommand HideGraph
	{
		get
		{
			return _HideGraph;
		}
		set
		{
			_HideGraph = value;
		}
	}

	private ICommand _Collect;
	public virtual ICommand Collect
	{
		get
		{
			return _Collect;
		}
		set
		{
			_Collect = value;
		}
	}

	private ICommand _DoubleUp;
	public virtual ICommand DoubleUp
	{
		get
		{
			return _DoubleUp;
		}
		set
		{
			_DoubleUp = value;
		}
	}

	private ICommand _Forfeit;
	public virtual ICommand Forfeit
	{
		get
		{
			return _Forfeit;
		}
		set
		{
			_Forfeit = value;
		}
	}

	private ICommand _Exit;
	public virtual ICommand Exit
	{
		get
		{
			return _Exit;
		}
		set
		{
			_Exit = value;
		}
	}

	private ICommand _Zoom;
	public virtual ICommand Zoom
	{
		get {
			return _Zoom;
		}
		set {
			_Zoom = value;
		}
	}

	private ICommand _StartProgressBet;
	public virtual ICommand StartProgressBet
	{
		get
		{
			return _StartProgressBet;
		}
		set
		{
			_StartProgressBet = value;
		}
	}

	private ICommand _IncInvestment;
	public virtual ICommand IncInvestment
	{
		get
		{
			return _IncInvestment;
		}
		set
		{
			_IncInvestment = value;
		}
	}

	private ICommand _DecInvestment;
	public virtual ICommand DecInvestment
	{
		get
		{
			return _DecInvestment;
		}
		set
		{
			_DecInvestment = value;
		}
	}

	private ICommand _MissionCapitalProprtyChange;
	public virtual ICommand MissionCapitalProprtyChange
	{
		get
		{
			return _MissionCapitalProprtyChange;
		}
		set{
			_MissionCapitalProprtyChange = value;
		}
	}
	#endregion

	/// <summary>
	/// Passes the JSON array straight to the feeder; this class keeps no copy of the values.
	/// </summary>
	public void AddTradeValues(SimpleJSON.JSONArray arr){
		feeder.AddValues (arr);
	}

	public bool onCollect { get; set; }

	/// <summary>
	/// Reads the Rate of the feeder's lastFeed on every call; nothing is cached here.
	/// </summary>
	public float LastValue{
		get {
			return feeder.lastFeed.Rate;
		}
	}
	public long LastKey{
		get{ 
			return feeder.lastFeed.TimeMsec;
		}
	}

	/// <summary>
	/// True when GraphState is already Won, or when the last rate has moved past BetOnPosition in
	/// the bet's direction; the || chain short-circuits, so a Won state returns before LastValue is
	/// read. Example: with Bet Up, BetOnPosition 1.20 and a last rate of 1.25, the trade wins; at
	/// exactly 1.20 neither comparison holds, so Won is false and Tie is true. global:: names the
	/// Bet type rather than the Bet property.
	/// </summary>
	public bool Won{
		get{ 
			return GraphState == EntryStatus.Won || (Bet == global::Bet.Up && LastValue > BetOnPosition) || (Bet == global::Bet.Down && LastValue < BetOnPosition);
		}
	}
	/// <summary>
	/// Exact float equality, checked regardless of Bet or GraphState, so a trade can report Tie
	/// while Won is true through a Won GraphState.
	/// </summary>
	public bool Tie{
		get{
			return LastValue == BetOnPosition;
		}
	}
}
