/*
 * Abstract controller base for assets that creates empty AssetViewModel instances, exposes the
 * container's AssetViewModel, and routes Initialize to the subclass's InitializeAsset.
 */
using UnityEngine;

public abstract class AssetControllerBase : Controller
{
	[Inject]
	public ProviderDataController ProviderDataController { get; set; }

	/// <summary>
	/// Each read resolves from the container again rather than caching the view model.
	/// </summary>
	public virtual AssetViewModel Asset {

		get { return this.Container.Resolve<AssetViewModel>(); }

	}

	public override void WireCommands (ViewModel viewModel)
	{

	}

	public override ViewModel CreateEmpty ()	
	{

		return new AssetViewModel ();

	}

	public virtual AssetViewModel CreateAsset ()
	{

		return (AssetViewModel)this.Create ();
	}

	public override void Initialize (ViewModel viewModel)
	{

		this.InitializeAsset ((AssetViewModel)viewModel);
	}

	public abstract void InitializeAsset (AssetViewModel asset);
}
