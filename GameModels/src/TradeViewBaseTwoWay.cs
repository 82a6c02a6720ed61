/*
 * Gives the trade view one virtual getter per two-way property, each throwing
 * NotImplementedException, so a two-way binding without an override fails on its first read. Each
 * body is one line, and each getter returns its property's type.
 */
using System;
using UnityEngine;

/// <summary>
/// The two-way getters of the trade view. Each throws unless a subclass overrides it.
/// </summary>
public abstract partial class TradeViewBase : ViewBase
{
	public virtual float GetGraphValueTwoWayValue() { throw new NotImplementedException(); }

	/// <summary>
	/// Decimal for the money amount, while the graph value, durations, timers and position below
	/// are float.
	/// </summary>
	public virtual decimal GetInvestmentTwoWayValue() { throw new NotImplementedException(); }

	public virtual Bet GetBetTwoWayValue() { throw new NotImplementedException(); }

	public virtual float GetBetDurationTwoWayValue() { throw new NotImplementedException(); }

	public virtual float GetBetTimerTwoWayValue() { throw new NotImplementedException(); }

	public virtual EntryStatus GetGraphStateTwoWayValue() { throw new NotImplementedException(); }

	public virtual bool GetIsZoomedInTwoWayValue() { throw new NotImplementedException(); }

	public virtual float GetBetOnPositionTwoWayValue() { throw new NotImplementedException(); }

	public virtual bool GetHideTwoWayValue() { throw new NotImplementedException(); }

	public virtual bool GetDoubleUpUsedTwoWayValue() { throw new NotImplementedException(); }

	public virtual bool GetForfeitUsedTwoWayValue() { throw new NotImplementedException(); }

	public virtual bool GetExitUsedTwoWayValue() { throw new NotImplementedException(); }

	public virtual bool GetCollectWindowOpenTwoWayValue() { throw new NotImplementedException(); }

	/// <summary>
	/// The display texts have their own getters, so overriding a number's getter does not supply
	/// its string.
	/// </summary>
	public virtual string GetBetValueStringTwoWayValue() { throw new NotImplementedException(); }

	public virtual string GetPayOffstringTwoWayValue() { throw new NotImplementedException(); }

	public virtual string GetTotalStringTwoWayValue() { throw new NotImplementedException(); }

	/// <summary>
	/// The only Vector3 getter, which needs the UnityEngine import.
	/// </summary>
	public virtual Vector3 GetScaleToTwoWayValue() { throw new NotImplementedException(); }

	/// <summary>
	/// AssetId is a string, while Id below is an int.
	/// </summary>
	public virtual string GetAssetIdTwoWayValue() { throw new NotImplementedException(); }

	/// <summary>
	/// Payoff and PayBackPercent are int, so both hold whole numbers.
	/// </summary>
	public virtual int GetPayoffTwoWayValue() { throw new NotImplementedException(); }

	public virtual int GetIdTwoWayValue() { throw new NotImplementedException(); }

	public virtual string GetPayBackStringTwoWayValue() { throw new NotImplementedException(); }

	public virtual int GetPayBackPercentTwoWayValue() { throw new NotImplementedException(); }

	public virtual bool GetIsReadyTwoWayValue() { throw new NotImplementedException(); }
}
