/*
 * Holds one mission's settings and progress: its type, challenge, mentor, capital, time limit,
 * commission, goal and star thresholds, a collection of trades, status and star counts. It also
 * has command slots for collecting trades, Retrun, GoToMission, EndMission and
 * ReturnFromHibarnaet. Most values sit in P fields behind virtual properties, and a few plain
 * auto-properties carry extra state. GetTrade is the only logic, a lookup into Trades by asset id.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Like-named values use different types here and in ChallengeViewModel (Capital is decimal here
/// and string there, Time int against string, Commission float against string), and no code in this
/// class converts between them.
/// </summary>
[DiagramInfo("MarketMadness")]
public class MissionViewModel : ViewModel
{
	#region Properties
	public readonly P<MissionType> _TypeProperty = new P<MissionType>();
	public virtual MissionType Type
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

	public readonly P<ChallengeViewModel> _ChallengeProperty = new P<ChallengeViewModel>();
	public virtual ChallengeViewModel Challenge
	{
		get
		{
			return _ChallengeProperty.Value;
		}
		set
		{
			_ChallengeProperty.Value = value;
		}
	}

	public readonly P<string> _MentorProperty = new P<string>();
	public virtual string Mentor
	{
		get
		{
			return _MentorProperty.Value;
		}
		set
		{
			_MentorProperty.Value = value;
		}
	}

	/// <summary>
	/// InitCapital and HighestCapital sit beside this field, and no code here updates them from it;
	/// HighestCapital is an int, so copying a decimal capital into it needs an explicit cast that
	/// drops the fraction.
	/// </summary>
	public readonly P<decimal> _CapitalProperty = new P<decimal>();
	public virtual decimal Capital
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

	public readonly P<int> _TimeProperty = new P<int>();
	public virtual int Time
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

	public readonly P<float> _CommissionProperty = new P<float>();
	public virtual float Commission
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

	public readonly ModelCollection<TradeViewModel> _TradesProperty = new ModelCollection<TradeViewModel>();
	public virtual ICollection<TradeViewModel> Trades
	{
		get
		{
			return _TradesProperty;
		}
		set
		{
			// The setter copies the incoming sequence with ToList, and a null value throws
			// ArgumentNullException; GetTrade scans whatever this collection holds.
			_TradesProperty.Value = value.ToList();
		}
	}

	public readonly P<int> _GoalProperty = new P<int>();
	public virtual int Goal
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

	/// <summary>
	/// Nothing in this class compares Capital or Goal against Star2MinVal and Star3MinVal; Star and
	/// CurrStars are stored values, not computed from them.
	/// </summary>
	public readonly P<int> _Star2MinValProperty = new P<int>();
	public virtual int Star2MinVal
	{
		get
		{
			return _Star2MinValProperty.Value;
		}
		set
		{
			_Star2MinValProperty.Value = value;
		}
	}

	public readonly P<int> _Star3MinValProperty = new P<int>();
	public virtual int Star3MinVal
	{
		get
		{
			return _Star3MinValProperty.Value;
		}
		set
		{
			_Star3MinValProperty.Value = value;
		}
	}

	/// <summary>
	/// Stored, not derived: nothing here changes it when Trades gains or loses an item.
	/// </summary>
	public readonly P<int> _RemainsTradesCountProperty = new P<int>();

	public virtual int RemainsTradesCount
	{
		get
		{
			return _RemainsTradesCountProperty.Value;
		}
		set
		{
			_RemainsTradesCountProperty.Value = value;
		}
	}

	public readonly P<bool> _TutorialAvailableProperty = new P<bool>();
	public virtual bool TutorialAvailable
	{
		get
		{
			return _TutorialAvailableProperty.Value;
		}
		set
		{
			_TutorialAvailableProperty.Value = value;
		}
	}

	public readonly P<int> _StarProperty = new P<int>();
	public virtual int Star
	{
		get
		{
			return _StarProperty.Value;
		}
		set
		{
			_StarProperty.Value = value;
		}
	}

	public readonly P<EntryStatus> _StatusProperty = new P<EntryStatus>();
	public virtual EntryStatus Status
	{
		get
		{
			return _StatusProperty.Value;
		}
		set
		{
			_StatusProperty.Value = value;
		}
	}

	public readonly P<int> _IdProperty = new P<int>();
	public virtual int Id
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

	public readonly P<int> _HighestCapitalProperty = new P<int>();
	public virtual int HighestCapital
	{
		get
		{
			return _HighestCapitalProperty.Value;
		}
		set
		{
			_HighestCapitalProperty.Value = value;
		}
	}

	public readonly P<decimal> _InitCapitalProperty = new P<decimal>();
	public virtual decimal InitCapital
	{
		get
		{
			return _InitCapitalProperty.Value;
		}
		set
		{
			_InitCapitalProperty.Value = value;
		}
	}

	public readonly P<float> _MissionTimerProperty = new P<float>();
	public virtual float MissionTimer
	{
		get
		{
			return _MissionTimerProperty.Value;
		}
		set
		{
			_MissionTimerProperty.Value = value;
		}
	}

	public readonly P<int> _CurrStarsProperty = new P<int>();
	public virtual int CurrStars
	{
		get
		{
			return _CurrStarsProperty.Value;
		}
		set
		{
			_CurrStarsProperty.Value = value;
		}
	}

	public readonly P<string> _MentorIconNameProperty = new P<string> ();
	public virtual string MentorIconName{
		get{
			return _MentorIconNameProperty.Value;
		}
		set{
			_MentorIconNameProperty.Value = value;
		}
	}

	public readonly P<bool> _IsTreadeLimitProperty = new P<bool> ();
	public virtual bool IsTreadeLimit{
		get{
			return _IsTreadeLimitProperty.Value;
		}
		set{
			_IsTreadeLimitProperty.Value = value;
		}
	}
	#endregion

	#region Commands
	/// <summary>
	/// Each command field is null until assigned, and its getter returns whatever was last set.
	/// </summary>
	private ICommand _CollectAllTrades;
	public virtual ICommand CollectAllTrades
	{
		get
		{
			return _CollectAllTrades;
		}
		set
		{
			_CollectAllTrades = value;
		}
	}

	private ICommand _Retrun;
	public virtual ICommand Retrun
	{
		get
		{
			return _Retrun;
		}
		set
		{
			_Retrun = value;
		}
	}

	private ICommand _GoToMission;
	public virtual ICommand GoToMission
	{
		get
		{
			return _GoToMission;
		}
		set
		{
			_GoToMission = value;
		}
	}

	private ICommand _EndMission;
	public virtual ICommand EndMission
	{
		get
		{
			return _EndMission;
		}
		set
		{
			_EndMission = value;
		}
	}

	private ICommand _ReturnFromHibarnaet;

	public virtual ICommand ReturnFromHibarnaet
	{
		get
		{
			return _ReturnFromHibarnaet;
		}
		set
		{
			_ReturnFromHibarnaet = value;
		}
	}
	#endregion
	/// <summary>
	/// IsNowUnlock, TradeCenterVM and HibarnateTime are plain auto-properties with no P field;
	/// HibarnateTime holds default(DateTime) until set.
	/// </summary>
	public bool IsNowUnlock { get; set; }

	public LocationViewModel TradeCenterVM { get; set; }

	#region Functions

	/// <summary>
	/// Walks Trades in order and returns the first trade whose AssetId equals the URL-escaped form
	/// of assetId, or null when none matches or Trades is empty. Only the argument is escaped, so a
	/// stored AssetId matches only if it already holds the escaped text; for ids that escaping
	/// leaves unchanged, the plain id matches.
	/// </summary>
	public TradeViewModel GetTrade(string assetId){
		foreach(var trade in Trades)
			if(trade.AssetId == UnityEngine.WWW.EscapeURL(assetId))
				return trade;
		return null;
	}

	public System.DateTime HibarnateTime { get; set; }
	#endregion
}
