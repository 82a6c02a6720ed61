/*
 * Abstract base that ties a scene view to an AssetViewModel: inspector fields choose which of its
 * properties to bind and hold starting values for them. Bind wires each enabled scalar property
 * (Id, Title, ClientIconId) to its Changed callback. When that property's two-way flag is set, it
 * also passes the matching Get...TwoWayValue getter. Bind wires the ProviderData collection to
 * add, remove and create handlers, which keep _ProviderDataList in step and build child views.
 * CreateModel asks the resolved AssetController for a view model, and InitializeViewModel seeds it
 * from _Id, _Title and _ClientIconId.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public abstract class AssetViewBase : ViewBase {

	/// <summary>
	/// Each scalar property has a bind toggle and a two-way flag; Bind reads the two-way flag only
	/// when the toggle is on, so a two-way flag alone binds nothing.
	/// </summary>
	[HideInInspector]
	[UFToggleGroup ("Id")]
	[UFRequireInstanceMethod ("IdChanged")]
	public bool _BindId;
	[HideInInspector]
	[UFRequireInstanceMethod ("GetIdTwoWayValue")]
	[UFGroup ("Id")]
	public bool _IdIsTwoWay;
	[HideInInspector]
	[UFToggleGroup ("Title")]
	[UFRequireInstanceMethod ("TitleChanged")]
	public bool _BindTitle;
	[HideInInspector]
	[UFRequireInstanceMethod ("GetTitleTwoWayValue")]
	[UFGroup ("Title")]
	public bool _TitleIsTwoWay;
	[HideInInspector]
	[UFRequireInstanceMethod ("ClientIconIdChanged")]
	[UFToggleGroup ("ClientIconId")]
	public bool _BindClientIconId;
	[HideInInspector]
	[UFRequireInstanceMethod ("GetClientIconIdTwoWayValue")]
	[UFGroup ("ClientIconId")]
	public bool _ClientIconIdIsTwoWay;
	/// <summary>
	/// ProviderData has no two-way flag; its group instead holds the list of live child views, a
	/// scene-first flag and an optional parent transform for them.
	/// </summary>
	[HideInInspector]
	[UFToggleGroup ("ProviderData")]
	public bool _BindProviderData;
	[HideInInspector]
	public List<ProviderDataViewBase> _ProviderDataList;
	[HideInInspector]
	[UFGroup ("ProviderData")]
	public bool _ProviderDataSceneFirst;
	[HideInInspector]
	[UFGroup ("ProviderData")]
	public Transform _ProviderDataContainer;

	/// <summary>
	/// Values copied into a new view model by InitializeViewModel.
	/// </summary>
	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public string _Id;
	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public string _Title;
	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public int _ClientIconId;

	public override Type ViewModelType {
		get {
			return typeof(AssetViewModel);
		}
	}

	public override bool IsMultiInstance {
		get {
			return false;
		}
	}

	/// <summary>
	/// Typed access to ViewModelObject; the getter's cast throws InvalidCastException if the stored
	/// object is not an AssetViewModel.
	/// </summary>
	public AssetViewModel Asset {
		get {
			return (AssetViewModel)this.ViewModelObject;
		}
		set {
			this.ViewModelObject = value;
		}
	}

	public virtual void IdChanged(string value) {
		
	}

	/// <summary>
	/// Handed to BindProperty only when _IdIsTwoWay is set; this base version throws, so a subclass
	/// that sets the flag must override it.
	/// </summary>
	public virtual string GetIdTwoWayValue() {
		throw new NotImplementedException();
	}

	public virtual void TitleChanged(string value) {
		
	}

	public virtual string GetTitleTwoWayValue() {
		throw new NotImplementedException();
	}

	public virtual void ClientIconIdChanged(int value) {
		
	}

	public virtual int GetClientIconIdTwoWayValue() {
		throw new NotImplementedException();
	}

	/// <summary>
	/// Called from the collection binding's add handler; needs _ProviderDataList to be non-null at
	/// that point.
	/// </summary>
	public virtual void ProviderDataAdded(ProviderDataViewBase providerData) {
		this._ProviderDataList.Add (providerData);
	}

	/// <summary>
	/// Drops the view from the list first, then destroys its GameObject.
	/// </summary>
	public virtual void ProviderDataRemoved(ProviderDataViewBase providerData) {
		this._ProviderDataList.Remove (providerData);
		GameObject.Destroy (providerData.gameObject);
	}

	/// <summary>
	/// Default creation hands the item's view model to InstantiateView; override to build the child
	/// view another way.
	/// </summary>
	public virtual ViewBase CreateProviderDataView(ProviderDataViewModel providerData) {
		return this.InstantiateView (providerData);
	}

	public override void Bind() {
		if (this._BindId) {
			if (this._IdIsTwoWay) {
				ViewBindings.BindProperty (this, () => this.Asset._IdProperty, this.IdChanged, this.GetIdTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.Asset._IdProperty, this.IdChanged);
			}
		}
		if (this._BindTitle) {
			if (this._TitleIsTwoWay) {
				ViewBindings.BindProperty (this, () => this.Asset._TitleProperty, this.TitleChanged, this.GetTitleTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.Asset._TitleProperty, this.TitleChanged);
			}
		}
		if (this._BindClientIconId) {
			if (this._ClientIconIdIsTwoWay) {
				ViewBindings.BindProperty (this, () => this.Asset._ClientIconIdProperty, this.ClientIconIdChanged, this.GetClientIconIdTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.Asset._ClientIconIdProperty, this.ClientIconIdChanged);
			}
		}
		if (this._BindProviderData) {
			// The handlers route the binding's add, remove and create events to the virtual
			// ProviderData methods; `as` yields null when the view or view model is of another
			// type.
			ModelViewModelCollectionBinding binding = ViewBindings.BindToViewCollection (this, () => this.Asset._ProviderDataProperty, false);
			binding.SetAddHandler((ViewBase item) => {
				this.ProviderDataAdded (item as ProviderDataViewBase);
			});
			binding.SetRemoveHandler((ViewBase item) => {
				this.ProviderDataRemoved (item as ProviderDataViewBase);
			});
			binding.SetCreateHandler((ViewModel viewModel) => {
				return this.CreateProviderDataView (viewModel as ProviderDataViewModel);
			});
			// With no container assigned, SetParent is skipped and the binding's own parent choice
			// stands.
			if (this._ProviderDataContainer != null) {
				binding.SetParent (this._ProviderDataContainer);
			}
			if (this._ProviderDataSceneFirst) {
				binding.ViewFirst ();
			}
				
		}

	}

	/// <summary>
	/// The view model comes from RequestViewModel, given the AssetController resolved from
	/// GameManager.Container.
	/// </summary>
	public override ViewModel CreateModel() {
		return this.RequestViewModel (GameManager.Container.Resolve<AssetController>());
	}

	/// <summary>
	/// The cast throws if the view model is not an AssetViewModel; the three inspector values are
	/// then written in turn.
	/// </summary>
	protected override void InitializeViewModel(ViewModel viewModel) {
		AssetViewModel asset = (AssetViewModel)viewModel;
		asset.Id = this._Id;
		asset.Title = this._Title;
		asset.ClientIconId = this._ClientIconId;
	}

}
