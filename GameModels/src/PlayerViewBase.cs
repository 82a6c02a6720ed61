/*
 * Connects a Unity view component to a PlayerViewModel by wiring inspector toggles to property and
 * collection bindings. The hidden inspector fields come in groups. Bind reads the _BindX and
 * _XIsTwoWay flags and, for each enabled property, passes ViewBindings.BindProperty a lambda that
 * reads the property from Player, plus the matching virtual XChanged hook. For the PowerUps and
 * Achievements collections, Bind sets up a collection binding whose add, remove and create
 * handlers keep _PowerUpsList and _AchievementsList in step. The "View Model Properties" fields
 * are only seed values, which InitializeViewModel copies into the view model. Subclasses override
 * the empty Changed hooks to react to updates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract partial class PlayerViewBase : ViewBase
{
	/// <summary>
	/// Bind reads this flag: when true, the Name property is bound with NameChanged as its handler.
	/// The other _BindX fields down to _BindTopBarStar follow the same pattern, and
	/// UFRequireInstanceMethod names the hook that each one depends on.
	/// </summary>
	[HideInInspector]
	[UFRequireInstanceMethod("NameChanged")]
	[UFToggleGroup("Name")]
	public bool _BindName;

	/// <summary>
	/// This flag only matters when _BindName is true. It makes Bind use the BindProperty overload
	/// that also passes GetNameTwoWayValue, rather than the one-way overload. The other _XIsTwoWay
	/// fields work the same way for their properties.
	/// </summary>
	[UFGroup("Name")]
	[UFRequireInstanceMethod("GetNameTwoWayValue"), HideInInspector]
	public bool _NameIsTwoWay;

	[HideInInspector]
	[UFRequireInstanceMethod("FacebookIDChanged")]
	[UFToggleGroup("FacebookID")]
	public bool _BindFacebookID;

	[UFGroup("FacebookID")]
	[UFRequireInstanceMethod("GetFacebookIDTwoWayValue")]
	[HideInInspector]
	public bool _FacebookIDIsTwoWay;

	/// <summary>
	/// The handler for this binding takes a decimal, matching the type of _PersonalCapital and of
	/// the view model property.
	/// </summary>
	[UFRequireInstanceMethod("PersonalCapitalChanged")]
	[HideInInspector]
	[UFToggleGroup("PersonalCapital")]
	public bool _BindPersonalCapital;

	[UFGroup("PersonalCapital")]
	[UFRequireInstanceMethod("GetPersonalCapitalTwoWayValue")]
	[HideInInspector]
	public bool _PersonalCapitalIsTwoWay;

	[UFRequireInstanceMethod("LevelChanged")]
	[HideInInspector]
	[UFToggleGroup("Level")]
	public bool _BindLevel;

	[UFGroup("Level")]
	[UFRequireInstanceMethod("GetLevelTwoWayValue")]
	[HideInInspector]
	public bool _LevelIsTwoWay;

	[UFRequireInstanceMethod("XPChanged")]
	[HideInInspector]
	[UFToggleGroup("XP")]
	public bool _BindXP;

	[UFGroup("XP")]
	[UFRequireInstanceMethod("GetXPTwoWayValue")]
	[HideInInspector]
	public bool _XPIsTwoWay;

	/// <summary>
	/// OnCollect is the only bool property bound here, so OnCollectChanged receives a bool.
	/// </summary>
	[UFRequireInstanceMethod("OnCollectChanged")]
	[HideInInspector]
	[UFToggleGroup("OnCollect")]
	public bool _BindOnCollect;

	[UFGroup("OnCollect")]
	[UFRequireInstanceMethod("GetOnCollectTwoWayValue")]
	[HideInInspector]
	public bool _OnCollectIsTwoWay;

	[UFRequireInstanceMethod("BonusTimeChanged")]
	[HideInInspector]
	[UFToggleGroup("BonusTime")]
	public bool _BindBonusTime;

	[UFGroup("BonusTime")]
	[UFRequireInstanceMethod("GetBonusTimeTwoWayValue")]
	[HideInInspector]
	public bool _BonusTimeIsTwoWay;

	[UFRequireInstanceMethod("CashEarnedForHimselfChanged")]
	[HideInInspector]
	[UFToggleGroup("CashEarnedForHimself")]
	public bool _BindCashEarnedForHimself;

	[UFGroup("CashEarnedForHimself")]
	[UFRequireInstanceMethod("GetCashEarnedForHimselfTwoWayValue")]
	[HideInInspector]
	public bool _CashEarnedForHimselfIsTwoWay;

	[UFRequireInstanceMethod("DoubleUsedChanged")]
	[HideInInspector]
	[UFToggleGroup("DoubleUsed")]
	public bool _BindDoubleUsed;

	[UFGroup("DoubleUsed")]
	[UFRequireInstanceMethod("GetDoubleUsedTwoWayValue")]
	[HideInInspector]
	public bool _DoubleUsedIsTwoWay;

	[UFRequireInstanceMethod("ForfeitUsedChanged")]
	[HideInInspector]
	[UFToggleGroup("ForfeitUsed")]
	public bool _BindForfeitUsed;

	[UFGroup("ForfeitUsed")]
	[UFRequireInstanceMethod("GetForfeitUsedTwoWayValue")]
	[HideInInspector]
	public bool _ForfeitUsedIsTwoWay;

	[UFRequireInstanceMethod("MaxStreakChanged")]
	[HideInInspector]
	[UFToggleGroup("MaxStreak")]
	public bool _BindMaxStreak;

	[UFGroup("MaxStreak")]
	[UFRequireInstanceMethod("GetMaxStreakTwoWayValue")]
	[HideInInspector]
	public bool _MaxStreakIsTwoWay;

	[UFRequireInstanceMethod("SuccessfulMissionsChanged")]
	[HideInInspector]
	[UFToggleGroup("SuccessfulMissions")]
	public bool _BindSuccessfulMissions;

	[UFGroup("SuccessfulMissions")]
	[UFRequireInstanceMethod("GetSuccessfulMissionsTwoWayValue")]
	[HideInInspector]
	public bool _SuccessfulMissionsIsTwoWay;

	[UFRequireInstanceMethod("SuccessfulTradesChanged")]
	[HideInInspector]
	[UFToggleGroup("SuccessfulTrades")]
	public bool _BindSuccessfulTrades;

	[UFRequireInstanceMethod("GetSuccessfulTradesTwoWayValue")]
	[HideInInspector]
	[UFGroup("SuccessfulTrades")]
	public bool _SuccessfulTradesIsTwoWay;

	[UFRequireInstanceMethod("TotalStarsCountChanged")]
	[HideInInspector]
	[UFToggleGroup("TotalStarsCount")]
	public bool _BindTotalStarsCount;

	[UFGroup("TotalStarsCount")]
	[UFRequireInstanceMethod("GetTotalStarsCountTwoWayValue")]
	[HideInInspector]
	public bool _TotalStarsCountIsTwoWay;

	[UFRequireInstanceMethod("SuccessPercntChanged")]
	[HideInInspector]
	[UFToggleGroup("SuccessPercnt")]
	public bool _BindSuccessPercnt;

	[UFGroup("SuccessPercnt")]
	[UFRequireInstanceMethod("GetSuccessPercntTwoWayValue")]
	[HideInInspector]
	public bool _SuccessPercntIsTwoWay;

	[UFRequireInstanceMethod("CashMadeForMentorsChanged")]
	[HideInInspector]
	[UFToggleGroup("CashMadeForMentors")]
	public bool _BindCashMadeForMentors;

	[UFGroup("CashMadeForMentors")]
	[UFRequireInstanceMethod("GetCashMadeForMentorsTwoWayValue")]
	[HideInInspector]
	public bool _CashMadeForMentorsIsTwoWay;

	[UFRequireInstanceMethod("ExitUsedChanged")]
	[HideInInspector]
	[UFToggleGroup("ExitUsed")]
	public bool _BindExitUsed;

	[UFGroup("ExitUsed")]
	[UFRequireInstanceMethod("GetExitUsedTwoWayValue")]
	[HideInInspector]
	public bool _ExitUsedIsTwoWay;

	[UFRequireInstanceMethod("XPStringChanged")]
	[HideInInspector]
	[UFToggleGroup("XPString")]
	public bool _BindXPString;

	[UFGroup("XPString")]
	[UFRequireInstanceMethod("GetXPStringTwoWayValue")]
	[HideInInspector]
	public bool _XPStringIsTwoWay;

	[UFRequireInstanceMethod("CachEarnedStringChanged")]
	[HideInInspector]
	[UFToggleGroup("CachEarnedString")]
	public bool _BindCachEarnedString;

	[UFGroup("CachEarnedString")]
	[UFRequireInstanceMethod("GetCachEarnedStringTwoWayValue")]
	[HideInInspector]
	public bool _CachEarnedStringIsTwoWay;

	[UFRequireInstanceMethod("CachMadeStringChanged")]
	[HideInInspector]
	[UFToggleGroup("CachMadeString")]
	public bool _BindCachMadeString;

	[UFGroup("CachMadeString")]
	[UFRequireInstanceMethod("GetCachMadeStringTwoWayValue")]
	[HideInInspector]
	public bool _CachMadeStringIsTwoWay;

	[UFRequireInstanceMethod("PersonalCapitalStringChanged")]
	[HideInInspector]
	[UFToggleGroup("PersonalCapitalString")]
	public bool _BindPersonalCapitalString;

	[UFGroup("PersonalCapitalString")]
	[UFRequireInstanceMethod("GetPersonalCapitalStringTwoWayValue")]
	[HideInInspector]
	public bool _PersonalCapitalStringIsTwoWay;

	[UFRequireInstanceMethod("NextXpStringChanged")]
	[HideInInspector]
	[UFToggleGroup("NextXpString")]
	public bool _BindNextXpString;

	[UFGroup("NextXpString")]
	[UFRequireInstanceMethod("GetNextXpStringTwoWayValue")]
	[HideInInspector]
	public bool _NextXpStringIsTwoWay;

	[UFRequireInstanceMethod("PlayerBarToChanged")]
	[HideInInspector]
	[UFToggleGroup("PlayerBarTo")]
	public bool _BindPlayerBarTo;

	[UFGroup("PlayerBarTo")]
	[UFRequireInstanceMethod("GetPlayerBarToTwoWayValue")]
	[HideInInspector]
	public bool _PlayerBarToIsTwoWay;

	/// <summary>
	/// This is the last per-property toggle that Bind checks before it sets up the two collection
	/// bindings.
	/// </summary>
	[UFRequireInstanceMethod("TopBarStarChanged")]
	[HideInInspector]
	[UFToggleGroup("TopBarStar")]
	public bool _BindTopBarStar;

	[UFRequireInstanceMethod("GetTopBarStarTwoWayValue")]
	[HideInInspector]
	[UFGroup("TopBarStar")]
	public bool _TopBarStarIsTwoWay;

	/// <summary>
	/// When true, Bind creates a collection binding for Player._PowerUpsProperty. This toggle has
	/// no UFRequireInstanceMethod, because its handlers are the virtual PowerUps methods defined in
	/// this class.
	/// </summary>
	[HideInInspector]
	[UFToggleGroup("PowerUps")]
	public bool _BindPowerUps;

	/// <summary>
	/// PowerUpsAdded and PowerUpsRemoved update this list through the binding. Both call it without
	/// a null check, so the list must exist before any power-up arrives.
	/// </summary>
	[HideInInspector]
	public List<PowerUpViewBase> _PowerUpsList;

	/// <summary>
	/// When true, Bind calls ViewFirst on the power-up binding after the handlers and parent have
	/// been set.
	/// </summary>
	[HideInInspector]
	[UFGroup("PowerUps")]
	public bool _PowerUpsSceneFirst;

	/// <summary>
	/// Bind passes this to SetParent only when it is not null, so leaving it empty simply skips
	/// that step.
	/// </summary>
	[HideInInspector]
	[UFGroup("PowerUps")]
	public Transform _PowerUpsContainer;

	/// <summary>
	/// This is the same toggle as _BindPowerUps, but for Player._AchievementsProperty and the
	/// Achievements handlers.
	/// </summary>
	[HideInInspector]
	[UFToggleGroup("Achievements")]
	public bool _BindAchievements;

	/// <summary>
	/// AchievementsAdded and AchievementsRemoved keep this list in step with the bound collection.
	/// It must be non-null before the first item arrives.
	/// </summary>
	[HideInInspector]
	public List<AchievementViewBase> _AchievementsList;

	/// <summary>
	/// When true, Bind calls ViewFirst on the achievements binding.
	/// </summary>
	[HideInInspector]
	[UFGroup("Achievements")]
	public bool _AchievementsSceneFirst;

	/// <summary>
	/// This is the optional parent for achievement views. When it is null, Bind skips SetParent.
	/// </summary>
	[HideInInspector]
	[UFGroup("Achievements")]
	public Transform _AchievementsContainer;

	/// <summary>
	/// This starts the seed values. InitializeViewModel copies each of them into the matching
	/// PlayerViewModel property, and Bind never reads them.
	/// </summary>
	[HideInInspector]
	[UFGroup("View Model Properties")]
	public string _Name;

	[HideInInspector]
	[UFGroup("View Model Properties")]
	public string _FacebookID;

	/// <summary>
	/// This is a decimal so that it can be assigned to PersonalCapital without conversion.
	/// </summary>
	[HideInInspector]
	[UFGroup("View Model Properties")]
	public decimal _PersonalCapital;

	[HideInInspector]
	[UFGroup("View Model Properties")]
	public int _Level;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public int _XP;

	[HideInInspector]
	[UFGroup("View Model Properties")]
	public bool _OnCollect;

	[HideInInspector]
	[UFGroup("View Model Properties")]
	public string _BonusTime;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public int _CashEarnedForHimself;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public int _DoubleUsed;

	[HideInInspector]
	[UFGroup("View Model Properties")]
	public int _ForfeitUsed;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public int _MaxStreak;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public int _SuccessfulMissions;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public int _SuccessfulTrades;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public int _TotalStarsCount;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public int _SuccessPercnt;

	[HideInInspector]
	[UFGroup("View Model Properties")]
	public int _CashMadeForMentors;

	[HideInInspector]
	[UFGroup("View Model Properties")]
	public int _ExitUsed;

	[HideInInspector]
	[UFGroup("View Model Properties")]
	public string _XPString;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public string _CachEarnedString;

	[HideInInspector]
	[UFGroup("View Model Properties")]
	public string _CachMadeString;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public string _PersonalCapitalString;

	[UFGroup("View Model Properties")]
	[HideInInspector]
	public string _NextXpString;

	/// <summary>
	/// This is the only Vector3 seed. It is copied to PlayerBarTo and is the type delivered to
	/// PlayerBarToChanged.
	/// </summary>
	[HideInInspector]
	[UFGroup("View Model Properties")]
	public Vector3 _PlayerBarTo;

	[HideInInspector]
	[UFGroup("View Model Properties")]
	public string _TopBarStar;

	/// <summary>
	/// Reports PlayerViewModel as the view model type this view works with. That matches the casts
	/// in Player and InitializeViewModel.
	/// </summary>
	public override Type ViewModelType
	{
		get
		{
			return typeof(PlayerViewModel);
		}
	}

	/// <summary>
	/// Returns a constant false, which marks this view as not multi-instance.
	/// </summary>
	public override bool IsMultiInstance
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// Typed access to ViewModelObject. The getter casts, so it throws InvalidCastException if
	/// another view model type was stored, and it returns null when nothing is set. The setter
	/// stores the value without a type check.
	/// </summary>
	public PlayerViewModel Player
	{
		get
		{
			return (PlayerViewModel)ViewModelObject;
		}
		set
		{
			ViewModelObject = value;
		}
	}

	/// <summary>
	/// An empty hook that Bind passes as the handler for Name. Override it to react to Name
	/// updates. The other XChanged methods are equally empty, and each takes its property's type.
	/// </summary>
	public virtual void NameChanged(string value)
	{
	}

	public virtual void FacebookIDChanged(string value)
	{
	}

	/// <summary>
	/// This receives a decimal, unlike the int-based counters that follow.
	/// </summary>
	public virtual void PersonalCapitalChanged(decimal value)
	{
	}

	public virtual void LevelChanged(int value)
	{
	}

	public virtual void XPChanged(int value)
	{
	}

	public virtual void OnCollectChanged(bool value)
	{
	}

	public virtual void BonusTimeChanged(string value)
	{
	}

	public virtual void CashEarnedForHimselfChanged(int value)
	{
	}

	public virtual void DoubleUsedChanged(int value)
	{
	}

	public virtual void ForfeitUsedChanged(int value)
	{
	}

	public virtual void MaxStreakChanged(int value)
	{
	}

	public virtual void SuccessfulMissionsChanged(int value)
	{
	}

	public virtual void SuccessfulTradesChanged(int value)
	{
	}

	public virtual void TotalStarsCountChanged(int value)
	{
	}

	public virtual void SuccessPercntChanged(int value)
	{
	}

	public virtual void CashMadeForMentorsChanged(int value)
	{
	}

	public virtual void ExitUsedChanged(int value)
	{
	}

	public virtual void XPStringChanged(string value)
	{
	}

	public virtual void CachEarnedStringChanged(string value)
	{
	}

	public virtual void CachMadeStringChanged(string value)
	{
	}

	public virtual void PersonalCapitalStringChanged(string value)
	{
	}

	public virtual void NextXpStringChanged(string value)
	{
	}

	/// <summary>
	/// This receives the Vector3 from the PlayerBarTo binding.
	/// </summary>
	public virtual void PlayerBarToChanged(Vector3 value)
	{
	}

	/// <summary>
	/// This is the last property hook. Its binding is the final per-property block in Bind.
	/// </summary>
	public virtual void TopBarStarChanged(string value)
	{
	}

	/// <summary>
	/// Called through the add handler set in Bind, which converts the item with "as". If the item
	/// is not a PowerUpViewBase, null is added to the list.
	/// </summary>
	public virtual void PowerUpsAdded(PowerUpViewBase powerUp)
	{
		_PowerUpsList.Add(powerUp);
	}

	/// <summary>
	/// Removes the view from the list and then destroys its GameObject. A null argument throws at
	/// powerUp.gameObject after the Remove call, and Remove on a view not in the list returns false
	/// without effect.
	/// </summary>
	public virtual void PowerUpsRemoved(PowerUpViewBase powerUp)
	{
		_PowerUpsList.Remove(powerUp);
		UnityEngine.Object.Destroy(powerUp.gameObject);
	}

	/// <summary>
	/// The create handler in Bind calls this to build a view for each power-up view model, using
	/// the base InstantiateView. Override it to choose a different view.
	/// </summary>
	public virtual ViewBase CreatePowerUpsView(PowerUpViewModel powerUp)
	{
		return InstantiateView(powerUp);
	}

	/// <summary>
	/// This mirrors PowerUpsAdded. An item that is not an AchievementViewBase is added as null.
	/// </summary>
	public virtual void AchievementsAdded(AchievementViewBase achievement)
	{
		_AchievementsList.Add(achievement);
	}

	/// <summary>
	/// This mirrors PowerUpsRemoved: list removal first, then Destroy on the GameObject. A null
	/// argument throws.
	/// </summary>
	public virtual void AchievementsRemoved(AchievementViewBase achievement)
	{
		_AchievementsList.Remove(achievement);
		UnityEngine.Object.Destroy(achievement.gameObject);
	}

	/// <summary>
	/// This builds the view for each achievement view model through InitializeView, via the create
	/// handler set in Bind.
	/// </summary>
	public virtual ViewBase CreateAchievementsView(AchievementViewModel achievement)
	{
		return InstantiateView(achievement);
	}

	/// <summary>
	/// Checks each toggle in a fixed order and sets up only the enabled bindings. The property
	/// blocks run first, then PowerUps, then Achievements. Each lambda defers reading Player until
	/// the binding evaluates it, so Player only needs to be set by that time.
	/// </summary>
	public override void Bind()
	{
		if (_BindName)
		{
			if (_NameIsTwoWay)
			{
				// The two-way form adds GetNameTwoWayValue as a fourth argument. The one-way form
				// in the else branch passes only the lambda and NameChanged.
				ViewBindings.BindProperty(this, () => { return Player._NameProperty; }, NameChanged, GetNameTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._NameProperty; }, NameChanged);
			}
		}

		if (_BindFacebookID)
		{
			if (_FacebookIDIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._FacebookIDProperty; }, FacebookIDChanged, GetFacebookIDTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._FacebookIDProperty; }, FacebookIDChanged);
			}
		}

		if (_BindPersonalCapital)
		{
			if (_PersonalCapitalIsTwoWay)
			{
				// The decimal PersonalCapital follows the same one-way or two-way choice as the
				// other properties.
				ViewBindings.BindProperty(this, () => { return Player._PersonalCapitalProperty; }, PersonalCapitalChanged, GetPersonalCapitalTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._PersonalCapitalProperty; }, PersonalCapitalChanged);
			}
		}

		if (_BindLevel)
		{
			if (_LevelIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._LevelProperty; }, LevelChanged, GetLevelTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._LevelProperty; }, LevelChanged);
			}
		}

		if (_BindXP)
		{
			if (_XPIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._XPProperty; }, XPChanged, GetXPTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._XPProperty; }, XPChanged);
			}
		}

		if (_BindOnCollect)
		{
			if (_OnCollectIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._OnCollectProperty; }, OnCollectChanged, GetOnCollectTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._OnCollectProperty; }, OnCollectChanged);
			}
		}

		if (_BindBonusTime)
		{
			if (_BonusTimeIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._BonusTimeProperty; }, BonusTimeChanged, GetBonusTimeTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._BonusTimeProperty; }, BonusTimeChanged);
			}
		}

		if (_BindCashEarnedForHimself)
		{
			if (_CashEarnedForHimselfIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._CashEarnedForHimselfProperty; }, CashEarnedForHimselfChanged, GetCashEarnedForHimselfTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._CashEarnedForHimselfProperty; }, CashEarnedForHimselfChanged);
			}
		}

		if (_BindDoubleUsed)
		{
			if (_DoubleUsedIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._DoubleUsedProperty; }, DoubleUsedChanged, GetDoubleUsedTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._DoubleUsedProperty; }, DoubleUsedChanged);
			}
		}

		if (_BindForfeitUsed)
		{
			if (_ForfeitUsedIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._ForfeitUsedProperty; }, ForfeitUsedChanged, GetForfeitUsedTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._ForfeitUsedProperty; }, ForfeitUsedChanged);
			}
		}

		if (_BindMaxStreak)
		{
			if (_MaxStreakIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._MaxStreakProperty; }, MaxStreakChanged, GetMaxStreakTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._MaxStreakProperty; }, MaxStreakChanged);
			}
		}

		if (_BindSuccessfulMissions)
		{
			if (_SuccessfulMissionsIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._SuccessfulMissionsProperty; }, SuccessfulMissionsChanged, GetSuccessfulMissionsTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._SuccessfulMissionsProperty; }, SuccessfulMissionsChanged);
			}
		}

		if (_BindSuccessfulTrades)
		{
			if (_SuccessfulTradesIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._SuccessfulTradesProperty; }, SuccessfulTradesChanged, GetSuccessfulTradesTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._SuccessfulTradesProperty; }, SuccessfulTradesChanged);
			}
		}

		if (_BindTotalStarsCount)
		{
			if (_TotalStarsCountIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._TotalStarsCountProperty; }, TotalStarsCountChanged, GetTotalStarsCountTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._TotalStarsCountProperty; }, TotalStarsCountChanged);
			}
		}

		if (_BindSuccessPercnt)
		{
			if (_SuccessPercntIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._SuccessPercntProperty; }, SuccessPercntChanged, GetSuccessPercntTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._SuccessPercntProperty; }, SuccessPercntChanged);
			}
		}

		if (_BindCashMadeForMentors)
		{
			if (_CashMadeForMentorsIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._CashMadeForMentorsProperty; }, CashMadeForMentorsChanged, GetCashMadeForMentorsTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._CashMadeForMentorsProperty; }, CashMadeForMentorsChanged);
			}
		}

		if (_BindExitUsed)
		{
			if (_ExitUsedIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._ExitUsedProperty; }, ExitUsedChanged, GetExitUsedTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._ExitUsedProperty; }, ExitUsedChanged);
			}
		}

		if (_BindXPString)
		{
			if (_XPStringIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._XPStringProperty; }, XPStringChanged, GetXPStringTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._XPStringProperty; }, XPStringChanged);
			}
		}

		if (_BindCachEarnedString)
		{
			if (_CachEarnedStringIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._CachEarnedStringProperty; }, CachEarnedStringChanged, GetCachEarnedStringTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._CachEarnedStringProperty; }, CachEarnedStringChanged);
			}
		}

		if (_BindCachMadeString)
		{
			if (_CachMadeStringIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._CachMadeStringProperty; }, CachMadeStringChanged, GetCachMadeStringTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._CachMadeStringProperty; }, CachMadeStringChanged);
			}
		}

		if (_BindPersonalCapitalString)
		{
			if (_PersonalCapitalStringIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._PersonalCapitalStringProperty; }, PersonalCapitalStringChanged, GetPersonalCapitalStringTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._PersonalCapitalStringProperty; }, PersonalCapitalStringChanged);
			}
		}

		if (_BindNextXpString)
		{
			if (_NextXpStringIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._NextXpStringProperty; }, NextXpStringChanged, GetNextXpStringTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._NextXpStringProperty; }, NextXpStringChanged);
			}
		}

		if (_BindPlayerBarTo)
		{
			if (_PlayerBarToIsTwoWay)
			{
				// The binding carries a Vector3, so GetPlayerBarToTwoWayValue must supply that
				// type.
				ViewBindings.BindProperty(this, () => { return Player._PlayerBarToProperty; }, PlayerBarToChanged, GetPlayerBarToTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._PlayerBarToProperty; }, PlayerBarToChanged);
			}
		}

		if (_BindTopBarStar)
		{
			if (_TopBarStarIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => { return Player._TopBarStarProperty; }, TopBarStarChanged, GetTopBarStarTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => { return Player._TopBarStarProperty; }, TopBarStarChanged);
			}
		}

		if (_BindPowerUps)
		{
			// This obtains the collection binding for power-up view models. The handlers below are
			// attached to it before the parent and ViewFirst options are applied.
			ModelViewModelCollectionBinding powerUps = ViewBindings.BindToViewCollection<PowerUpViewModel>(this, () => { return Player._PowerUpsProperty; }, false);
			// The item is converted with "as", so a view of another type reaches PowerUpsAdded as
			// null.
			powerUps.SetAddHandler(item => PowerUpsAdded(item as PowerUpViewBase));
			powerUps.SetRemoveHandler(item => PowerUpsRemoved(item as PowerUpViewBase));
			// This routes view creation to CreatePowerUpsView. If the view model is not a
			// PowerUpViewModel, the "as" conversion passes null.
			powerUps.SetCreateHandler(viewModel => CreatePowerUpsView(viewModel as PowerUpViewModel));
			// SetParent is called only when a container has been assigned.
			if (_PowerUpsContainer != null)
			{
				powerUps.SetParent(_PowerUpsContainer);
			}
			// ViewFirst is called only when the SceneFirst toggle is set.
			if (_PowerUpsSceneFirst)
			{
				powerUps.ViewFirst();
			}
		}

		if (_BindAchievements)
		{
			// This is the same setup as PowerUps, but for Player._AchievementsProperty, with
			// achievement handlers and the achievements container.
			ModelViewModelCollectionBinding achievements = ViewBindings.BindToViewCollection<AchievementViewModel>(this, () => { return Player._AchievementsProperty; }, false);
			achievements.SetAddHandler(item => AchievementsAdded(item as AchievementViewBase));
			achievements.SetRemoveHandler(item => AchievementsRemoved(item as AchievementViewBase));
			achievements.SetCreateHandler(viewModel => CreateAchievementsView(viewModel as AchievementViewModel));
			// An empty container skips SetParent for achievement views.
			if (_AchievementsContainer != null)
			{
				achievements.SetParent(_AchievementsContainer);
			}
			if (_AchievementsSceneFirst)
			{
				achievements.ViewFirst();
			}
		}
	}

	/// <summary>
	/// Resolves PlayerController from GameManager.Container and passes it to RequestViewModel. The
	/// result is whatever that call returns.
	/// </summary>
	public override ViewModel CreateModel()
	{
		return RequestViewModel(GameManager.Container.Resolve<PlayerController>());
	}

	/// <summary>
	/// Runs the UpdateUI command through ExecuteCommand. Player must already be set, or reading
	/// Player.UpdateUI fails.
	/// </summary>
	public virtual void ExecuteUpdateUI()
	{
		ExecuteCommand(Player.UpdateUI);
	}

	/// <summary>
	/// Copies every seed field into the view model through its property setters. The cast throws
	/// InvalidCastException for any type other than PlayerViewModel. The PowerUps and Achievements
	/// collections are not touched here.
	/// </summary>
	protected override void InitializeViewModel(ViewModel viewModel)
	{
		PlayerViewModel casted = (PlayerViewModel)viewModel;
		// Strings are assigned as they are, so an empty or null _Name reaches the view model
		// unchanged.
		casted.Name = _Name;
		casted.FacebookID = _FacebookID;
		casted.PersonalCapital = _PersonalCapital;
		casted.Level = _Level;
		casted.XP = _XP;
		casted.OnCollect = _OnCollect;
		casted.BonusTime = _BonusTime;
		casted.CashEarnedForHimself = _CashEarnedForHimself;
		casted.DoubleUsed = _DoubleUsed;
		casted.ForfeitUsed = _ForfeitUsed;
		casted.MaxStreak = _MaxStreak;
		casted.SuccessfulMissions = _SuccessfulMissions;
		casted.SuccessfulTrades = _SuccessfulTrades;
		casted.TotalStarsCount = _TotalStarsCount;
		casted.SuccessPercnt = _SuccessPercnt;
		casted.CashMadeForMentors = _CashMadeForMentors;
		casted.ExitUsed = _ExitUsed;
		casted.XPString = _XPString;
		casted.CachEarnedString = _CachEarnedString;
		casted.CachMadeString = _CachMadeString;
		casted.PersonalCapitalString = _PersonalCapitalString;
		casted.NextXpString = _NextXpString;
		// PlayerBarTo receives the Vector3 from _PlayerBarTo. An unset field gives Vector3.zero.
		casted.PlayerBarTo = _PlayerBarTo;
		casted.TopBarStar = _TopBarStar;
	}
}
