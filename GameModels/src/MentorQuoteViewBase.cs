/*
 * Abstract base binding a scene view to a MentorQuoteViewModel's Text and IsPositive properties,
 * both strings. Bind hooks each enabled property to its Changed callback, and passes the
 * Get...TwoWayValue getter when the two-way flag is set. CreateModel goes through the resolved
 * MentorQuoteController, and InitializeViewModel copies _Text and _IsPositive into the new view
 * model.
 */
using UnityEngine;
using System;

public abstract class MentorQuoteViewBase : ViewBase {

	[HideInInspector]
	[UFRequireInstanceMethod ("TextChanged")]
	[UFToggleGroup ("Text")]
	public bool _BindText;
	[HideInInspector]
	[UFRequireInstanceMethod ("GetTextTwoWayValue")]
	[UFGroup ("Text")]
	public bool _TextIsTwoWay;
	[HideInInspector]
	[UFRequireInstanceMethod ("IsPositiveChanged")]
	[UFToggleGroup ("IsPositive")]
	public bool _BindIsPositive;
	[HideInInspector]
	[UFRequireInstanceMethod ("GetIsPositiveTwoWayValue")]
	[UFGroup ("IsPositive")]
	public bool _IsPositiveIsTwoWay;

	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public string _Text;
	/// <summary>
	/// Kept as a string, matching the string type of IsPositiveChanged and its getter.
	/// </summary>
	[HideInInspector]
	[UFGroup ("View Model Properties")]
	public string _IsPositive;

	public override Type ViewModelType {
		get {
			return typeof(MentorQuoteViewModel);
		}
	}

	public override bool IsMultiInstance {
		get {
			return false;
		}
	}

	public MentorQuoteViewModel MentorQuote {
		get {
			return (MentorQuoteViewModel)this.ViewModelObject;
		}
		set {
			this.ViewModelObject = value;
		}
	}

	public virtual void TextChanged(string value) {
		
	}

	/// <summary>
	/// Used only when _TextIsTwoWay is set; the base throws, so a subclass enabling the flag must
	/// override it.
	/// </summary>
	public virtual string GetTextTwoWayValue() {
		throw new NotImplementedException();
	}

	public virtual void IsPositiveChanged(string value) {
		
	}

	public virtual string GetIsPositiveTwoWayValue() {
		throw new NotImplementedException();
	}




	/// <summary>
	/// With both toggles off, Bind registers nothing and the view only holds its view model.
	/// </summary>
	public override void Bind() {
		if (this._BindText) {
			if (this._TextIsTwoWay) {
				ViewBindings.BindProperty (this, () => this.MentorQuote._TextProperty, this.TextChanged, this.GetTextTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.MentorQuote._TextProperty, this.TextChanged);
			}
		}
		if (this._BindIsPositive) {
			if (this._IsPositiveIsTwoWay) {
				ViewBindings.BindProperty (this, () => this.MentorQuote._IsPositiveProperty, this.IsPositiveChanged, this.GetIsPositiveTwoWayValue);
			} else {
				ViewBindings.BindProperty (this, () => this.MentorQuote._IsPositiveProperty, this.IsPositiveChanged);
			}
		}

	}

	public override ViewModel CreateModel() {
		return this.RequestViewModel (GameManager.Container.Resolve<MentorQuoteController>());
	}

	/// <summary>
	/// The cast throws if the view model is not a MentorQuoteViewModel.
	/// </summary>
	protected override void InitializeViewModel(ViewModel viewModel) {
		MentorQuoteViewModel mentorQuote = (MentorQuoteViewModel)viewModel;
		mentorQuote.Text = this._Text;
		mentorQuote.IsPositive = this._IsPositive;
	}

}
