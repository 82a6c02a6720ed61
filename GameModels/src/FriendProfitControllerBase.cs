/*
 * Abstract controller base for friend profit that creates empty FriendProfitViewModel instances,
 * exposes the container's FriendProfitViewModel, and routes Initialize to the subclass's
 * InitializeFriendProfit.
 */
using UnityEngine;

public abstract class FriendProfitControllerBase : Controller
{

	public virtual FriendProfitViewModel FriendProfit {
		get { return this.Container.Resolve<FriendProfitViewModel>(); }
	}

	public override void WireCommands (ViewModel viewModel)
	{

	}

	public override ViewModel CreateEmpty ()
	{

		return new FriendProfitViewModel ();

	}

	public virtual FriendProfitViewModel CreateFriendProfit ()
	{

		return (FriendProfitViewModel)this.Create ();
	}

	public override void Initialize (ViewModel viewModel)
	{

		// A direct cast, so another view model type throws InvalidCastException.
		this.InitializeFriendProfit ((FriendProfitViewModel)viewModel);
	}

	public abstract void InitializeFriendProfit (FriendProfitViewModel friendProfit);
}
