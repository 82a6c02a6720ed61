/*
 * Abstract base for a view of a ProviderDataViewModel with two string properties, PproviderName
 * and AssetName, each bound per inspector toggle. Bind follows the same toggle and two-way pattern
 * as the other view bases here. Unlike them it reports IsMultiInstance as true. AssetViewBase
 * keeps views of this type in its _ProviderDataList and destroys them when their items are
 * removed. CreateModel goes through the resolved ProviderDataController.
 */
using UnityEngine;
using System;

public abstract class ProviderDataViewBase : ViewBase {

	[HideInInspector]
	[UFRequireInstanceMethod ("PproviderNameChanged")]
	[UFToggleGroup ("PproviderName")]
	public bool _BindPproviderName;
	[HideInInspector]
	[UFRequireInstanceMethod ("GetPproviderNameTwoWayValue")]
	[UFGroup ("PproviderName")]
	public bool _PproviderNameIsTwoWay;
	[HideInInspector]
	[UFRequireInstanceMethod ("AssetNameChanged")]
	[UFToggleGroup ("AssetName")]
	public bool _BindAssetName;
	[HideInInspector]
	[UFRequireInstanceMethod ("GetAssetNameTwoWayValue")]
	[UFGroup ("AssetName")]
	public bool _AssetNameIsTwoWay;

	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public string _PproviderName;
	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public string _AssetName;

	public override Type ViewModelType {
		get {
			return typeof(ProviderDataViewModel);
		}
	}

	public override bool IsMultiInstance {
		get {
			return true;
		}
	}

	public ProviderDataViewModel ProviderData {
		get {
			return (ProviderDataViewModel)this.ViewModelObject;
		}
		set {
			this.ViewModelObject = value;
		}
	}

	public virtual void PproviderNameChanged(string value) {
		
	}

	/// <summary>
	/// Passed to BindProperty only when _PproviderNameIsTwoWay is set; the base throws, so enabling
	/// the flag needs an override.
	/// </summary>
	public virtual string GetPproviderNameTwoWayValue() {
		throw new NotImplementedException();
	}

	public virtual void AssetNameChanged(string value) {
		
	}

	public virtual string GetAssetNameTwoWayValue() {
		throw new NotImplementedException();
	}




	/// <summary>
	/// Each property is bound only if its toggle is on; for example, _BindAssetName off leaves
	/// AssetNameChanged uncalled by any binding set up here.
	/// </summary>
	public override void Bind() {
		if (this._BindPproviderName) {
			if (this._PproviderNameIsTwoWay) {
				ViewBindings.BindProperty (this, () => this.ProviderData._PproviderNameProperty, this.PproviderNameChanged, this.GetPproviderNameTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.ProviderData._PproviderNameProperty, this.PproviderNameChanged);
			}
		}
		if (this._BindAssetName) {
			if (this._AssetNameIsTwoWay) {
				ViewBindings.BindProperty (this, () => this.ProviderData._AssetNameProperty, this.AssetNameChanged, this.GetAssetNameTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.ProviderData._AssetNameProperty, this.AssetNameChanged);
			}
		}

	}

	/// <summary>
	/// The view model comes from RequestViewModel, given the ProviderDataController resolved from
	/// GameManager.Container.
	/// </summary>
	public override ViewModel CreateModel() {
		return this.RequestViewModel (GameManager.Container.Resolve<ProviderDataController>());
	}

	/// <summary>
	/// The cast throws for any other view model type; both inspector strings are then copied
	/// across.
	/// </summary>
	protected override void InitializeViewModel(ViewModel viewModel) {
		ProviderDataViewModel providerData = (ProviderDataViewModel)viewModel;
		providerData.PproviderName = this._PproviderName;
		providerData.AssetName = this._AssetName;
	}

}
