/*
 * Abstract controller base for the highscore table that creates empty HighscoreTableViewModel
 * instances, exposes the container's instance, and routes Initialize to the subclass's
 * InitializeHighscoreTable.
 */
using UnityEngine;

public abstract class HighscoreTableControllerBase : Controller
{

	/// <summary>
	/// Supplied by the container through the Inject attribute rather than created here.
	/// </summary>
	[Inject]
	public HighscoreController HighscoreController { get; set; }

	public virtual HighscoreTableViewModel HighscoreTable {
		get { return this.Container.Resolve<HighscoreTableViewModel>(); }
	}

	public override void WireCommands (ViewModel viewModel)
	{

	}

	public override ViewModel CreateEmpty ()
	{

		return new HighscoreTableViewModel ();

	}

	public virtual HighscoreTableViewModel CreateHighscoreTable ()
	{

		return (HighscoreTableViewModel)this.Create ();
	}

	public override void Initialize (ViewModel viewModel)
	{

		this.InitializeHighscoreTable ((HighscoreTableViewModel)viewModel);
	}

	public abstract void InitializeHighscoreTable (HighscoreTableViewModel highscoreTable);
}
