/*
 * Holds a highscore table: a total count, the current user's position and a collection of score
 * rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[DiagramInfo("MarketMadness")]
public class HighscoreTableViewModel : ViewModel
{
	public readonly P<int> _TotalProperty = new P<int>();
	public readonly P<int> _CurrentUserPositionProperty = new P<int>();
	
	public readonly ModelCollection<HighscoreViewModel> _ScoresProperty = new ModelCollection<HighscoreViewModel>();

	public HighscoreTableViewModel()
	{
	}
	
	public virtual int Total { get { return _TotalProperty.Value; } set { _TotalProperty.Value = value; } }
	public virtual int CurrentUserPosition { get { return _CurrentUserPositionProperty.Value; } set { _CurrentUserPositionProperty.Value = value; } }
	/// <summary>
	/// Setting Scores copies the given rows via ToList, and reading returns the collection itself.
	/// A null assignment throws ArgumentNullException.
	/// </summary>
	public virtual ICollection<HighscoreViewModel> Scores { get { return _ScoresProperty; } set { _ScoresProperty.Value = value.ToList(); } }
}
