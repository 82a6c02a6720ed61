/*
 * Gives the player view one virtual getter per two-way property, each throwing
 * NotImplementedException, so binding a property two-way without overriding its getter fails on
 * the first read. Each getter takes no arguments and returns the property's type.
 */
using System;
using UnityEngine;

/// <summary>
/// The two-way getters of the player view. Each throws unless a subclass overrides it.
/// </summary>
public abstract partial class PlayerViewBase : ViewBase
{
	public virtual string GetNameTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual string GetFacebookIDTwoWayValue()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// Decimal, while the counters and stats below are int; overriding it does not supply the
	/// string form, which has its own getter.
	/// </summary>
	public virtual decimal GetPersonalCapitalTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual int GetLevelTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual int GetXPTwoWayValue()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// A bool, unlike the counters around it.
	/// </summary>
	public virtual bool GetOnCollectTwoWayValue()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// BonusTime comes back as a string, not as a time value.
	/// </summary>
	public virtual string GetBonusTimeTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual int GetCashEarnedForHimselfTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual int GetDoubleUsedTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual int GetForfeitUsedTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual int GetMaxStreakTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual int GetSuccessfulMissionsTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual int GetSuccessfulTradesTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual int GetTotalStarsCountTwoWayValue()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// An int, so the percentage is a whole number.
	/// </summary>
	public virtual int GetSuccessPercntTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual int GetCashMadeForMentorsTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual int GetExitUsedTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual string GetXPStringTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual string GetCachEarnedStringTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual string GetCachMadeStringTwoWayValue()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// The text form of PersonalCapital; this getter and the decimal one above are overridden
	/// separately.
	/// </summary>
	public virtual string GetPersonalCapitalStringTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual string GetNextXpStringTwoWayValue()
	{
		throw new NotImplementedException();
	}

	/// <summary>
	/// The only Vector3 getter, and the reason UnityEngine is imported.
	/// </summary>
	public virtual Vector3 GetPlayerBarToTwoWayValue()
	{
		throw new NotImplementedException();
	}

	public virtual string GetTopBarStarTwoWayValue()
	{
		throw new NotImplementedException();
	}
}
