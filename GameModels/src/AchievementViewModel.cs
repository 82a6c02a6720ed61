/*
 * Holds one achievement's display and progress state: three values sit in readonly wrapper fields
 * reached through virtual properties, while type, flags and progress numbers are plain
 * auto-properties.
 */
using UnityEngine;

[DiagramInfo("MarketMadness")]
public class AchievementViewModel : ViewModel
{
	public readonly P<string> _AssetTypeProperty = new P<string>();
	public readonly P<int> _WinCountProperty = new P<int>();
	public readonly P<string> _AchievementLevelKeyProperty = new P<string>();

	public AchievementViewModel()
	{
	}
	
	public virtual string AssetType { get { return _AssetTypeProperty.Value; } set { _AssetTypeProperty.Value = value; } }
	public virtual int WinCount { get { return _WinCountProperty.Value; } set { _WinCountProperty.Value = value; } }
	public virtual string AchievementLevelKey { get { return _AchievementLevelKeyProperty.Value; } set { _AchievementLevelKeyProperty.Value = value; } }

	/// <summary>
	/// These auto-properties keep their values directly, not in a wrapper field like the three
	/// above.
	/// </summary>
	public AchievementTypeENUM AchievementType { get; set; }
	public bool IsActive { get; set; }
	public bool IsCompleted { get; set; }
	public int Value { get; set; }
	public int GoalValue { get; set; }
}
