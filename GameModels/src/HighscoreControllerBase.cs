/*
 * Abstract controller base for highscores that creates empty HighscoreViewModel instances, has a
 * HighscoreTableController injected, and routes Initialize to the subclass's InitializeHighscore.
 */
using UnityEngine;

public abstract class HighscoreControllerBase : Controller
{
	public override void WireCommands (ViewModel viewModel)
	{ 

	}

	public override ViewModel CreateEmpty ()
	{
		return new HighscoreViewModel();
	}

	[Inject]
	public HighscoreTableController HighscoreTableController { get; set; }

	public virtual HighscoreViewModel CreateHighscore ()
	{
		// Throws if Create yields another type.
		return (HighscoreViewModel)this.Create ();
	}

	public override void Initialize (ViewModel viewModel)
	{
		this.InitializeHighscore ((HighscoreViewModel)viewModel);
	}

	public abstract void InitializeHighscore (HighscoreViewModel highscore);
}
