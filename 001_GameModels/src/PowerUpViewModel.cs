using Reactor.ViewModel;
using System.Windows.Input;
using System;

/// <summary>
/// One power-up stack of the player: its type, how many remain, and the commands to use or add one.
/// </summary>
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

	public readonly P<int> _AmountProperty = new P<int>();
	/// <summary>
	/// Count of this power-up type that the player holds, as shown on the player's power-up list.
	/// </summary>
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
}
