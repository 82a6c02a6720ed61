/*
 * Holds the main menu state: the player, a ready flag, a collection of locations and a Play
 * command.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[DiagramInfo("MarketMadness")]
public class MarketMadnessMainMenuViewModel : ViewModel
{
	public readonly P<PlayerViewModel> _PlayerProperty = new P<PlayerViewModel>();
	public readonly P<bool> _IsReadyProperty = new P<bool>();
	
	public readonly ModelCollection<LocationViewModel> _LocationsProperty = new ModelCollection<LocationViewModel>();
	private ICommand _Play;

	public MarketMadnessMainMenuViewModel()
	{
	}
	
	public virtual PlayerViewModel Player { get { return _PlayerProperty.Value; } set { _PlayerProperty.Value = value; } }
	public virtual bool IsReady { get { return _IsReadyProperty.Value; } set { _IsReadyProperty.Value = value; } }
	/// <summary>
	/// Setting Locations copies the items with ToList, and getting returns the collection itself.
	/// </summary>
	public virtual ICollection<LocationViewModel> Locations { get { return _LocationsProperty; } set { _LocationsProperty.Value = value.ToList(); } }

	/// <summary>
	/// Play lives in a plain field, so it stays null until something assigns it.
	/// </summary>
	public virtual ICommand Play { get { return _Play; } set { _Play = value; } }
}
