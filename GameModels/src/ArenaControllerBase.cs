/*
 * Abstract controller base for the arena that builds ArenaViewModel instances, wires their
 * AssetChange command to a string handler, and routes Initialize to InitializeArena.
 */
using UnityEngine;

public abstract class ArenaControllerBase : Controller
{

	[Inject]
	public MarketMadnessGameController MarketMadnessGameController { get; set; }

	[Inject]
	public MissionController MissionController { get; set; }

	public virtual ArenaViewModel Arena {
		get { return this.Container.Resolve<ArenaViewModel>(); }
	}

	public override void WireCommands (ViewModel viewModel)
	{
		// With as, a view model of another type becomes null and the assignment below throws.
		var castedViewModel = viewModel as ArenaViewModel;

		//You can Override this to change the command initialization

		castedViewModel.AssetChange = new CommandWith<string> (this.AssetChange);
	}

	public override ViewModel CreateEmpty ()
	{

		return new ArenaViewModel ();

	}

	public virtual ArenaViewModel CreateArena ()
	{

		return (ArenaViewModel)this.Create ();
	}

	public override void Initialize (ViewModel viewModel)
	{

		this.InitializeArena ((ArenaViewModel)viewModel);
	}

	/// <summary>
	/// Empty by default; subclasses override it to react to the AssetChange string.
	/// </summary>
	public virtual void AssetChange (string arg)
	{

	}

	public abstract void InitializeArena (ArenaViewModel arena);
}
