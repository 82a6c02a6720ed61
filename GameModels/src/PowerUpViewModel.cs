/*
 * Describes one power-up: its type and amount in P fields, command slots to use and add it, and a
 * block of plain properties for catalogue data such as prices, description, waiting time and
 * timers.
 */
using System.Windows.Input;
using System;

[DiagramInfo("MarketMadness")]
public class PowerUpViewModel : ViewModel
{
	#region Properties
	public readonly P<PowerUpType> _TypeProperty = new P<PowerUpType>();
	public virtual PowerUpType Type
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

	/// <summary>
	/// Amount changes only when assigned; this class doesn't update it from ActionExecutionCounter
	/// or from either command.
	/// </summary>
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
	#endregion

	#region Commands
	/// <summary>
	/// Both command fields are null until assigned, and each getter returns whatever was last set.
	/// </summary>
	private ICommand _UsePowerUP;
	public virtual ICommand UsePowerUP
	{
		get
		{
			return _UsePowerUP;
		}
		set
		{
			_UsePowerUP = value;
		}
	}

	private ICommand _AddPowerUp;
	public virtual ICommand AddPowerUp
	{
		get
		{
			return _AddPowerUp;
		}
		set
		{
			_AddPowerUp = value;
		}
	}
	#endregion

	#region Profile sync
	// Plain fields that GameDataSync copies from the catalogue's power-ups.
	public int PowerUpBaseId { get; set; }
	public bool IsReal { get; set; }
	public string AssetType { get; set; }
	public string Description { get; set; }
	public bool IsActive { get; set; }
	public bool IsPlayerPurchaseEnabled { get; set; }
	public decimal PowerUpOldPrice { get; set; }
	public decimal PowerUpPrice { get; set; }
	public string PowerUpRelativeParamsDefenition { get; set; }
	/// <summary>
	/// The same value as Type.
	/// </summary>
	public PowerUpType PowerUpType { get { return Type; } set { Type = value; } }
	public int WaitingTime { get; set; }
	public string Label { get; set; }
	public int ActionExecutionCounter { get; set; }
	/// <summary>
	/// TimeStarted and Timer are independent values; no code here advances the timer from the start
	/// time.
	/// </summary>
	public long TimeStarted { get; set; }
	public float Timer { get; set; }
	#endregion
}
