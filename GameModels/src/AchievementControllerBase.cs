/*
 * Abstract controller base for achievements that creates empty AchievementViewModel instances and
 * routes Initialize to the subclass's InitializeAchievement.
 */
using UnityEngine;

public abstract class AchievementControllerBase : Controller
{
	[Inject]
	public PlayerController PlayerController { get; set; }

	public override void WireCommands (ViewModel viewModel)
	{

	}

	public override ViewModel CreateEmpty ()
	{

		return new AchievementViewModel ();

	}

	public virtual AchievementViewModel CreateAchievement ()
	{

		return (AchievementViewModel)this.Create ();
	}

	public override void Initialize (ViewModel viewModel)
	{

		// A direct cast, so a view model of another type throws here.
		this.InitializeAchievement ((AchievementViewModel)viewModel);
	}

	public abstract void InitializeAchievement (AchievementViewModel achievement);
}
