/*
 * Top-level game state: the player, running state, ready flag, arena and a collection of
 * locations, each kept in its own P or ModelCollection field, plus three command slots. Mission is
 * the one member that stores nothing; it reads the current mission through the game controller's
 * static instance on every call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using UnityEngine;
using System.Collections;
using Assets.MarketMadnessGame._Scripts;

[DiagramInfo("MarketMadness")]
public class MarketMadnessGameViewModel : ViewModel
{
	public readonly P<PlayerViewModel> _PlayerProperty = new P<PlayerViewModel>();
	public readonly P<RunningGameState> _RunningGameStateProperty = new P<RunningGameState>();
	public readonly P<bool> _IsReadeyProperty = new P<bool> ();
	public readonly P<ArenaViewModel> _ArenaProperty = new P<ArenaViewModel>();
	public readonly ModelCollection<LocationViewModel> _LocationsProperty = new ModelCollection<LocationViewModel>();

	#region Properties
	public virtual PlayerViewModel Player
	{
		get
		{
			return _PlayerProperty.Value;
		}
		set
		{
			_PlayerProperty.Value = value;
		}
	}

	public virtual RunningGameState RunningGameState
	{
		get
		{
			return _RunningGameStateProperty.Value;
		}
		set
		{
			_RunningGameStateProperty.Value = value;
		}
	}

	public virtual bool IsReadey
	{
		get
		{
			return _IsReadeyProperty.Value;
		}
		set
		{
			_IsReadeyProperty.Value =  value;
		}
	}

	public virtual ArenaViewModel Arena
	{
		get
		{
			return _ArenaProperty.Value;
		}
		set
		{
			_ArenaProperty.Value = value;
		}
	}

	public virtual ICollection<LocationViewModel> Locations
	{
		get
		{
			return _LocationsProperty;
		}
		set
		{
			// The getter hands out the ModelCollection itself, while the setter snapshots the
			// incoming sequence with ToList into its Value, so later changes to the source aren't
			// seen and a null value throws ArgumentNullException.
			_LocationsProperty.Value = value.ToList();
		}
	}

	public  MissionViewModel Mission{
		get{			
			// Every link in this chain must be non-null at call time or a NullReferenceException
			// follows; with no setter, the mission can't be assigned through this class.
			return MarketMadnessGameController.instance.LocationController.MissionController.CurrentMission;
		}
	}
	#endregion

	#region Commands
	/// <summary>
	/// Each command field stays null until assigned, and its getter returns whatever was last set.
	/// </summary>
	private ICommand _Quit;
	public virtual ICommand Quit
	{
		get
		{
			return _Quit;
		}
		set
		{
			_Quit = value;
		}
	}

	private ICommand _Return;
	public virtual ICommand Return
	{
		get
		{
			return _Return;
		}
		set
		{
			_Return = value;
		}
	}

	private ICommand _Sync;
	public virtual ICommand Sync
	{
		get
		{
			return _Sync;
		}
		set
		{
			_Sync = value;
		}
	}
	#endregion
}
