/*
 * Abstract controller base for provider data that creates empty ProviderDataViewModel instances,
 * has an AssetController injected, and routes Initialize to the subclass's InitializeProviderData.
 */
using UnityEngine;

public abstract class ProviderDataControllerBase : Controller
{

	[Inject]
	public AssetController AssetController { get; set; }

	public override void WireCommands (ViewModel viewModel)
	{

	}

	public override ViewModel CreateEmpty ()
	{

		return new ProviderDataViewModel ();

	}

	public virtual ProviderDataViewModel CreateProviderData ()
	{

		// Throws if Create yields a view model of another type.
		return (ProviderDataViewModel)this.Create ();
	}

	public override void Initialize (ViewModel viewModel)
	{

		this.InitializeProviderData ((ProviderDataViewModel)viewModel);
	}

	public abstract void InitializeProviderData (ProviderDataViewModel providerData);
}
