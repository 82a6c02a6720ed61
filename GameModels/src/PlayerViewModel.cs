/*
 * Gathers everything about the player: name and Facebook id, capital, level and XP, lifetime
 * counters for missions, trades, stars and power-up uses, preformatted display strings, a bar
 * target position, and collections of power-ups and achievements. Bindable values live in P fields
 * behind virtual properties, while the profile-sync section holds plain auto-properties and
 * fields. Several values exist in both halves under different names and types, such as
 * PersonalCapital and Capital or XP and XPPoints, and no code here copies one to the other.
 */
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[DiagramInfo("MarketMadness")]
public class PlayerViewModel : ViewModel
{
	#region Properties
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

	public readonly P<string> _FacebookIDProperty = new P<string>();
	public virtual string FacebookID
	{
		get
		{
			return _FacebookIDProperty.Value;
		}
		set
		{
			_FacebookIDProperty.Value = value;
		}
	}

	/// <summary>
	/// Decimal, while the synced Capital below is ulong; setting one leaves the other unchanged.
	/// </summary>
	public readonly P<decimal> _PersonalCapitalProperty = new P<decimal>();
	public virtual decimal PersonalCapital
	{
		get
		{
			return _PersonalCapitalProperty.Value;
		}
		set
		{
			_PersonalCapitalProperty.Value = value;
		}
	}

	/// <summary>
	/// Level here and CurrentLevel below are separate stores.
	/// </summary>
	public readonly P<int> _LevelProperty = new P<int>();
	public virtual int Level
	{
		get
		{
			return _LevelProperty.Value;
		}
		set
		{
			_LevelProperty.Value = value;
		}
	}

	public readonly P<int> _XPProperty = new P<int>();
	public virtual int XP
	{
		get
		{
			return _XPProperty.Value;
		}
		set
		{
			_XPProperty.Value = value;
		}
	}

	/// <summary>
	/// P-backed; TradeViewModel's lowercase onCollect is a separate plain property and doesn't
	/// touch this.
	/// </summary>
	public readonly P<bool> _OnCollectProperty = new P<bool>();
	public virtual bool OnCollect
	{
		get
		{
			return _OnCollectProperty.Value;
		}
		set
		{
			_OnCollectProperty.Value = value;
		}
	}

	/// <summary>
	/// BonusTime is kept as text, and nothing here parses it into a duration or time.
	/// </summary>
	public readonly P<string> _BonusTimeProperty = new P<string>();
	public virtual string BonusTime
	{
		get 
		{
			return _BonusTimeProperty.Value;
		}
		set
		{
			_BonusTimeProperty.Value = value;
		}
	}

	public readonly P<int> _CashEarnedForHimselfProperty = new P<int>();
	public virtual int CashEarnedForHimself
	{
		get
		{
			return _CashEarnedForHimselfProperty.Value;
		}
		set
		{
			_CashEarnedForHimselfProperty.Value = value;
		}
	}

	public readonly P<int> _DoubleUsedProperty = new P<int>();
	public virtual int DoubleUsed
	{
		get
		{
			return _DoubleUsedProperty.Value;
		}
		set
		{
			_DoubleUsedProperty.Value = value;
		}
	}

	public readonly P<int> _ForfeitUsedProperty = new P<int>();
	public virtual int ForfeitUsed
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

	public readonly P<int> _MaxStreakProperty = new P<int>();
	public virtual int MaxStreak
	{
		get
		{
			return _MaxStreakProperty.Value;
		}
		set
		{
			_MaxStreakProperty.Value = value;
		}
	}

	public readonly P<int> _SuccessfulMissionsProperty = new P<int>();
	public virtual int SuccessfulMissions
	{
		get
		{
			return _SuccessfulMissionsProperty.Value;
		}
		set
		{
			_SuccessfulMissionsProperty.Value = value;
		}
	}

	public readonly P<int> _SuccessfulTradesProperty = new P<int>();
	public virtual int SuccessfulTrades
	{
		get
		{
			return _SuccessfulTradesProperty.Value;
		}
		set
		{
			_SuccessfulTradesProperty.Value = value;
		}
	}

	public readonly P<int> _TotalStarsCountProperty = new P<int>();
	public virtual int TotalStarsCount
	{
		get
		{
			return _TotalStarsCountProperty.Value;
		}
		set
		{
			_TotalStarsCountProperty.Value = value;
		}
	}

	/// <summary>
	/// SuccessPercnt is stored, not computed here from SuccessfulMissions or SuccessfulTrades, so
	/// it changes only when assigned.
	/// </summary>
	public readonly P<int> _SuccessPercntProperty = new P<int>();
	public virtual int SuccessPercnt
	{
		get
		{
			return _SuccessPercntProperty.Value;
		}
		set
		{
			_SuccessPercntProperty.Value = value;
		}
	}

	public readonly P<int> _CashMadeForMentorsProperty = new P<int>();
	public virtual int CashMadeForMentors
	{
		get
		{
			return _CashMadeForMentorsProperty.Value;
		}
		set
		{
			_CashMadeForMentorsProperty.Value = value;
		}
	}

	public readonly P<int> _ExitUsedProperty = new P<int>();
	public virtual int ExitUsed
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

	/// <summary>
	/// These string properties hold text already formatted for display; they don't follow XP,
	/// CashEarnedForHimself, CashMadeForMentors or PersonalCapital and change only when assigned.
	/// </summary>
	public readonly P<string> _XPStringProperty = new P<string>();
	public virtual string XPString
	{
		get
		{
			return _XPStringProperty.Value;
		}
		set
		{
			_XPStringProperty.Value = value;
		}
	}
	
	public readonly P<string> _CachEarnedStringProperty = new P<string>();
	public virtual string CachEarnedString
	{
		get
		{
			return _CachEarnedStringProperty.Value;
		}
		set
		{
			_CachEarnedStringProperty.Value = value;
		}
	}

	public readonly P<string> _CachMadeStringProperty = new P<string>();
	public virtual string CachMadeString
	{
		get
		{
			return _CachMadeStringProperty.Value;
		}
		set
		{
			_CachMadeStringProperty.Value = value;
		}
	}

	public readonly P<string> _PersonalCapitalStringProperty = new P<string>();
	public virtual string PersonalCapitalString
	{
		get
		{
			return _PersonalCapitalStringProperty.Value;
		}
		set
		{
			_PersonalCapitalStringProperty.Value = value;
		}
	}

	public readonly P<string> _NextXpStringProperty = new P<string>();
	public virtual string NextXpString
	{
		get
		{
			return _NextXpStringProperty.Value;
		}
		set
		{
			_NextXpStringProperty.Value = value;
		}
	}

	/// <summary>
	/// A Vector3 target for the player bar; it is the zero vector until set.
	/// </summary>
	public readonly P<Vector3> _PlayerBarToProperty = new P<Vector3>();
	public virtual Vector3 PlayerBarTo
	{
		get
		{
			return _PlayerBarToProperty.Value;
		}
		set
		{
			_PlayerBarToProperty.Value = value;
		}
	}

	public readonly P<string> _TopBarStarProperty = new P<string>();
	public virtual string TopBarStar {
		get {
			return _TopBarStarProperty.Value;
		}
		set {
			_TopBarStarProperty.Value = value;
		}
	}

	public readonly ModelCollection<PowerUpViewModel> _PowerUpsProperty = new ModelCollection<PowerUpViewModel>();
	public virtual ICollection<PowerUpViewModel> PowerUps
	{
		get
		{
			return _PowerUpsProperty;
		}
		set
		{
			// ToList snapshots the incoming sequence into the collection's Value, so later changes
			// to the source aren't seen and a null value throws ArgumentNullException; the getter
			// returns the collection object itself.
			_PowerUpsProperty.Value = value.ToList();
		}
	}

	public readonly ModelCollection<AchievementViewModel> _AchievementsProperty = new ModelCollection<AchievementViewModel>();
	public virtual ICollection<AchievementViewModel> Achievements
	{
		get
		{
			return _AchievementsProperty;
		}
		set 
		{
			// Same rule as PowerUps: the setter copies, the getter returns the live collection.
			_AchievementsProperty.Value = value.ToList();
		}
	}
	#endregion

	#region Commands
	/// <summary>
	/// Null until assigned; the getter returns whatever was last set.
	/// </summary>
	private ICommand _UpdateUI;
	public virtual ICommand UpdateUI
	{
		get
		{
			return _UpdateUI;
		}
		set
		{
			_UpdateUI = value;
		}
	}
	#endregion

	/// <summary>
	/// A plain public field that starts false; assigning it goes through no P field.
	/// </summary>
	public bool IgnoreCapitalOnce = false;

	#region Profile sync
	// Plain fields that GameDataSync fills from the server profile; no view binds them.
	public ulong Capital { get; set; }
	/// <summary>
	/// Commission is a float, while Capital just above is a ulong, so Capital can't hold a negative
	/// amount or a fraction.
	/// </summary>
	public float Commission { get; set; }
	public string CurrentLocationId { get; set; }
	public string Gender { get; set; }
	public int GraphExposureDuration { get; set; }
	public string Id { get; set; }
	public bool IsAuthorized { get; set; }
	public bool IsSoundOn { get; set; }
	public float RelativeChange { get; set; }
	public int Rounds { get; set; }
	public int RoundScore { get; set; }
	public int Score { get; set; }
	public int CurrentLevel { get; set; }
	public string UserName { get; set; }
	public bool AddCommissionToCapital { get; set; }
	/// <summary>
	/// NextLevelXPPoints and XPPoints are separate from the P-backed XP and NextXpString, and
	/// nothing here derives a level from them.
	/// </summary>
	public int NextLevelXPPoints { get; set; }
	public int XPPoints { get; set; }
	/// <summary>
	/// A long that stays 0 until set.
	/// </summary>
	public long LastUpdateTime { get; set; }
	public int HighestScore { get; set; }
	public string AlgoName { get; set; }
	public int XpCapIndex { get; set; }
	/// <summary>
	/// Created with the player, so it is non-null at construction, but as a public field it can be
	/// replaced, including with null.
	/// </summary>
	public PlayerSettings PlayerSettings = new PlayerSettings();
	#endregion
}
