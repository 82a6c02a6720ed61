/*
 * Abstract base that binds a scene view to a FriendProfitViewModel through five scalar properties
 * and no collections. For each of Id, FromFbUserId, ToFbUserId, FriendProfitStatus and Amount, an
 * inspector toggle decides whether Bind hooks the property to its Changed callback. A second flag
 * adds the matching Get...TwoWayValue getter. CreateModel obtains the view model from the resolved
 * FriendProfitController, and InitializeViewModel fills it from the inspector fields. Subclasses
 * override the empty Changed callbacks, and any getter whose two-way flag they enable.
 */
using UnityEngine;
using System;

public abstract class FriendProfitViewBase : ViewBase {

	/// <summary>
	/// Toggles and two-way flags come in pairs per property; Bind reads the two-way flag only when
	/// its toggle is on.
	/// </summary>
	[HideInInspector]
	[UFRequireInstanceMethod ("IdChanged")]
	[UFToggleGroup ("Id")]
	public bool _BindId;
	[HideInInspector]
	[UFRequireInstanceMethod ("GetIdTwoWayValue")]
	[UFGroup ("Id")]
	public bool _IdIsTwoWay;
	[HideInInspector]
	[UFRequireInstanceMethod ("FromFbUserIdChanged")]
	[UFToggleGroup ("FromFbUserId")]
	public bool _BindFromFbUserId;
	[HideInInspector]
	[UFRequireInstanceMethod ("GetFromFbUserIdTwoWayValue")]
	[UFGroup ("FromFbUserId")]
	public bool _FromFbUserIdIsTwoWay;
	[HideInInspector]
	[UFRequireInstanceMethod ("ToFbUserIdChanged")]
	[UFToggleGroup ("ToFbUserId")]
	public bool _BindToFbUserId;
	[HideInInspector]
	[UFRequireInstanceMethod ("GetToFbUserIdTwoWayValue")]
	[UFGroup ("ToFbUserId")]
	public bool _ToFbUserIdIsTwoWay;
	[HideInInspector]
	[UFRequireInstanceMethod ("FriendProfitStatusChanged")]
	[UFToggleGroup ("FriendProfitStatus")]
	public bool _BindFriendProfitStatus;
	[HideInInspector]
	[UFRequireInstanceMethod ("GetFriendProfitStatusTwoWayValue")]
	[UFGroup ("FriendProfitStatus")]
	public bool _FriendProfitStatusIsTwoWay;
	[HideInInspector]
	[UFRequireInstanceMethod ("AmountChanged")]
	[UFToggleGroup ("Amount")]
	public bool _BindAmount;
	[HideInInspector]
	[UFRequireInstanceMethod ("GetAmountTwoWayValue")]
	[UFGroup ("Amount")]
	public bool _AmountIsTwoWay;

	/// <summary>
	/// Inspector-set values written into a new view model by InitializeViewModel; _Amount is a
	/// string, matching the string callbacks for Amount.
	/// </summary>
	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public string _Id;
	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public string _FromFbUserId;
	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public string _ToFbUserId;
	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public FriendProfitStatus _FriendProfitStatus;
	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public string _Amount;

	public override Type ViewModelType {
		get {
			return typeof(FriendProfitViewModel);
		}
	}

	public override bool IsMultiInstance {
		get {
			return false;
		}
	}

	/// <summary>
	/// Typed access to ViewModelObject; the getter's cast throws if the stored object is not a
	/// FriendProfitViewModel.
	/// </summary>
	public FriendProfitViewModel FriendProfit {
		get {
			return (FriendProfitViewModel)this.ViewModelObject;
		}
		set {
			this.ViewModelObject = value;
		}
	}

	/// <summary>
	/// Empty by default; Bind registers it as the change callback, so nothing reacts until a
	/// subclass overrides it.
	/// </summary>
	public virtual void IdChanged(string value) {
		
	}

	/// <summary>
	/// Passed to BindProperty only when _IdIsTwoWay is set; the base throws
	/// NotImplementedException, so enabling the flag without an override makes it throw if called.
	/// </summary>
	public virtual string GetIdTwoWayValue() {
		throw new NotImplementedException();
	}

	public virtual void FromFbUserIdChanged(string value) {
		
	}

	public virtual string GetFromFbUserIdTwoWayValue() {
		throw new NotImplementedException();
	}

	public virtual void ToFbUserIdChanged(string value) {
		
	}

	public virtual string GetToFbUserIdTwoWayValue() {
		throw new NotImplementedException();
	}

	public virtual void FriendProfitStatusChanged(FriendProfitStatus value) {
		
	}

	/// <summary>
	/// Same contract as the other getters: this enum value is used only when
	/// _FriendProfitStatusIsTwoWay is set.
	/// </summary>
	public virtual FriendProfitStatus GetFriendProfitStatusTwoWayValue() {
		throw new NotImplementedException();
	}

	public virtual void AmountChanged(string value) {
		
	}

	/// <summary>
	/// Returns a string, since Amount is a string in both the view model and this view.
	/// </summary>
	public virtual string GetAmountTwoWayValue() {
		throw new NotImplementedException();
	}




	/// <summary>
	/// Each block is independent: with _BindAmount on and _AmountIsTwoWay off, only the
	/// three-argument BindProperty runs for Amount, and GetAmountTwoWayValue is never handed to the
	/// binding.
	/// </summary>
	public override void Bind() {
		if (this._BindId) {
			if (this._IdIsTwoWay) {
				// The lambda reads this.FriendProfit each time it runs rather than capturing the
				// view model present at Bind time.
				ViewBindings.BindProperty (this, () => this.FriendProfit._IdProperty, this.IdChanged, this.GetIdTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.FriendProfit._IdProperty, this.IdChanged);
			}
		}
		if (this._BindFromFbUserId) {
			if (this._FromFbUserIdIsTwoWay) {
				ViewBindings.BindProperty (this, () => this.FriendProfit._FromFbUserIdProperty, this.FromFbUserIdChanged, this.GetFromFbUserIdTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.FriendProfit._FromFbUserIdProperty, this.FromFbUserIdChanged);
			}
		}
		if (this._BindToFbUserId) {
			if (this._ToFbUserIdIsTwoWay) {
				ViewBindings.BindProperty (this, () => this.FriendProfit._ToFbUserIdProperty, this.ToFbUserIdChanged, this.GetToFbUserIdTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.FriendProfit._ToFbUserIdProperty, this.ToFbUserIdChanged);
			}
		}
		if (this._BindFriendProfitStatus) {
			if (this._FriendProfitStatusIsTwoWay) {
				ViewBindings.BindProperty (this, () => this.FriendProfit._FriendProfitStatusProperty, this.FriendProfitStatusChanged, this.GetFriendProfitStatusTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.FriendProfit._FriendProfitStatusProperty, this.FriendProfitStatusChanged);
			}
		}
		if (this._BindAmount) {
			if (this._AmountIsTwoWay) {
				ViewBindings.BindProperty (this, () => this.FriendProfit._AmountProperty, this.AmountChanged, this.GetAmountTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.FriendProfit._AmountProperty, this.AmountChanged);
			}
		}

	}

	/// <summary>
	/// The view model comes from RequestViewModel, given the FriendProfitController resolved from
	/// GameManager.Container.
	/// </summary>
	public override ViewModel CreateModel() {
		return this.RequestViewModel (GameManager.Container.Resolve<FriendProfitController>());
	}

	/// <summary>
	/// The cast throws if the view model is of another type; all five inspector values are then
	/// copied across.
	/// </summary>
	protected override void InitializeViewModel(ViewModel viewModel) {
		FriendProfitViewModel friendProfit = (FriendProfitViewModel)viewModel;
		friendProfit.Id = this._Id;
		friendProfit.FromFbUserId = this._FromFbUserId;
		friendProfit.ToFbUserId = this._ToFbUserId;
		friendProfit.FriendProfitStatus = this._FriendProfitStatus;
		friendProfit.Amount = this._Amount;
	}

}
