/*
 * Holds the arena's current mission in a wrapper field, plus an AssetChange command kept in a
 * plain private field that stays null until assigned.
 */
using UnityEngine;

[DiagramInfo("MarketMadness")]
public class ArenaViewModel : ViewModel
{
	public readonly P<MissionViewModel> _MissionProperty = new P<MissionViewModel>();
	private ICommand _AssetChange;

	public ArenaViewModel()
	{
	}
	
	public virtual MissionViewModel Mission { get { return _MissionProperty.Value; } set { _MissionProperty.Value = value; } }

	public virtual ICommand AssetChange { get { return _AssetChange; } set { _AssetChange = value; } }
}
