/*
 * Holds one highscore row as strings behind virtual properties: ids for the entry, trade center,
 * mission and user, plus the user's display name, score and rank.
 */
using UnityEngine;

[DiagramInfo("MarketMadness")]
public class HighscoreViewModel : ViewModel
{
	public readonly P<string> _IdProperty = new P<string>();
	public readonly P<string> _TradeCenterIdProperty = new P<string>();
	/// <summary>
	/// MissionIndex is a string, so it must be parsed before it can be used as a number.
	/// </summary>
	public readonly P<string> _MissionIndexProperty = new P<string>();
	public readonly P<string> _UserIdProperty = new P<string>();
	public readonly P<string> _UserFbIdProperty = new P<string>();
	public readonly P<string> _UserDisplayNameProperty = new P<string>();
	public readonly P<string> _ScoreProperty = new P<string>();
	public readonly P<string> _RankProperty = new P<string>();

	public HighscoreViewModel()
	{
	}
	
	public virtual string Id { get { return _IdProperty.Value; } set { _IdProperty.Value = value; } }
	public virtual string TradeCenterId { get { return _TradeCenterIdProperty.Value; } set { _TradeCenterIdProperty.Value = value; } }
	public virtual string MissionIndex { get { return _MissionIndexProperty.Value; } set { _MissionIndexProperty.Value = value; } }
	public virtual string UserId { get { return _UserIdProperty.Value; } set { _UserIdProperty.Value = value; } }
	public virtual string UserFbId { get { return _UserFbIdProperty.Value; } set { _UserFbIdProperty.Value = value; } }
	public virtual string UserDisplayName { get { return _UserDisplayNameProperty.Value; } set { _UserDisplayNameProperty.Value = value; } }
	/// <summary>
	/// Score and Rank are strings too. Sorting rows by them compares text and puts "10" before "9",
	/// so numeric order needs parsing.
	/// </summary>
	public virtual string Score { get { return _ScoreProperty.Value; } set { _ScoreProperty.Value = value; } }
	public virtual string Rank { get { return _RankProperty.Value; } set { _RankProperty.Value = value; } }
}
