/*
 * Base for a view over a single LeadDataViewModel holding sixteen values: eleven strings, four
 * ints (SessSecCount, UserXp, SuccessfulTrades, Capital) and one DateTime (Created). Each value
 * has a hidden bind flag and a two-way flag that Bind reads to choose whether and how to register
 * it, plus a hidden field whose contents InitializeViewModel copies into a new model. CreateModel
 * gets that model by resolving LeadDataController from GameManager.Container and passing it to
 * RequestViewModel. The LeadData property reads and writes the shared ViewModelObject as that
 * type. Subclasses fill in the empty ...Changed hooks, and override Get...TwoWayValue for any
 * value they mark two-way.
 */
using System;
using UnityEngine;

/// <summary>
/// Abstract, so a concrete subclass is what gets used. It inherits every hook and getter below and
/// overrides only those its enabled flags call for.
/// </summary>
public abstract class LeadDataViewBase : ViewBase
{
	/// <summary>
	/// Same scheme for all sixteen values: _BindX gates registration in Bind, and _XIsTwoWay, read
	/// only when _BindX is true, adds the GetXTwoWayValue getter to the call.
	/// </summary>
	[UFToggleGroup("Username"), HideInInspector, UFRequireInstanceMethod("UsernameChanged")]
	public bool _BindUsername;	
	[HideInInspector, UFRequireInstanceMethod("GetUsernameTwoWayValue"), UFGroup("Username")]
	public bool _UsernameIsTwoWay;
	[UFToggleGroup("FacebookId"), HideInInspector, UFRequireInstanceMethod("FacebookIdChanged")]
	public bool _BindFacebookId;	
	[HideInInspector, UFRequireInstanceMethod("GetFacebookIdTwoWayValue"), UFGroup("FacebookId")]
	public bool _FacebookIdIsTwoWay;
	[UFToggleGroup("PhoneNumber"), HideInInspector, UFRequireInstanceMethod("PhoneNumberChanged")]
	public bool _BindPhoneNumber;	
	[HideInInspector, UFRequireInstanceMethod("GetPhoneNumberTwoWayValue"), UFGroup("PhoneNumber")]
	public bool _PhoneNumberIsTwoWay;
	[UFToggleGroup("PopupEncounter"), HideInInspector, UFRequireInstanceMethod("PopupEncounterChanged")]
	public bool _BindPopupEncounter;	
	[HideInInspector, UFRequireInstanceMethod("GetPopupEncounterTwoWayValue"), UFGroup("PopupEncounter")]
	public bool _PopupEncounterIsTwoWay;
	/// <summary>
	/// SessSecCount is the first value that is not a string. Its flags work like the others, but
	/// its hook takes an int and its getter returns one.
	/// </summary>
	[UFToggleGroup("SessSecCount"), HideInInspector, UFRequireInstanceMethod("SessSecCountChanged")]
	public bool _BindSessSecCount;	
	[HideInInspector, UFRequireInstanceMethod("GetSessSecCountTwoWayValue"), UFGroup("SessSecCount")]
	public bool _SessSecCountIsTwoWay;
	[UFToggleGroup("OriginalCC"), HideInInspector, UFRequireInstanceMethod("OriginalCCChanged")]
	public bool _BindOriginalCC;	
	[HideInInspector, UFRequireInstanceMethod("GetOriginalCCTwoWayValue"), UFGroup("OriginalCC")]
	public bool _OriginalCCIsTwoWay;
	[UFToggleGroup("Country"), HideInInspector, UFRequireInstanceMethod("CountryChanged")]
	public bool _BindCountry;	
	[HideInInspector, UFRequireInstanceMethod("GetCountryTwoWayValue"), UFGroup("Country")]
	public bool _CountryIsTwoWay;
	[UFToggleGroup("Suffix"), HideInInspector, UFRequireInstanceMethod("SuffixChanged")]
	public bool _BindSuffix;	
	[HideInInspector, UFRequireInstanceMethod("GetSuffixTwoWayValue"), UFGroup("Suffix")]
	public bool _SuffixIsTwoWay;
	[UFToggleGroup("UserEmail"), HideInInspector, UFRequireInstanceMethod("UserEmailChanged")]
	public bool _BindUserEmail;	
	[HideInInspector, UFRequireInstanceMethod("GetUserEmailTwoWayValue"), UFGroup("UserEmail")]
	public bool _UserEmailIsTwoWay;
	[UFToggleGroup("UserXp"), HideInInspector, UFRequireInstanceMethod("UserXpChanged")]
	public bool _BindUserXp;	
	[HideInInspector, UFRequireInstanceMethod("GetUserXpTwoWayValue"), UFGroup("UserXp")]
	public bool _UserXpIsTwoWay;
	[UFToggleGroup("LeadSource"), HideInInspector, UFRequireInstanceMethod("LeadSourceChanged")]
	public bool _BindLeadSource;	
	[HideInInspector, UFRequireInstanceMethod("GetLeadSourceTwoWayValue"), UFGroup("LeadSource")]
	public bool _LeadSourceIsTwoWay;
	[UFToggleGroup("SuccessfulTrades"), HideInInspector, UFRequireInstanceMethod("SuccessfulTradesChanged")]
	public bool _BindSuccessfulTrades;	
	[HideInInspector, UFRequireInstanceMethod("GetSuccessfulTradesTwoWayValue"), UFGroup("SuccessfulTrades")]
	public bool _SuccessfulTradesIsTwoWay;
	[UFToggleGroup("BrokersList"), HideInInspector, UFRequireInstanceMethod("BrokersListChanged")]
	public bool _BindBrokersList;	
	[HideInInspector, UFRequireInstanceMethod("GetBrokersListTwoWayValue"), UFGroup("BrokersList")]
	public bool _BrokersListIsTwoWay;
	[UFToggleGroup("Gender"), HideInInspector, UFRequireInstanceMethod("GenderChanged")]
	public bool _BindGender;	
	[HideInInspector, UFRequireInstanceMethod("GetGenderTwoWayValue"), UFGroup("Gender")]
	public bool _GenderIsTwoWay;
	[UFToggleGroup("Capital"), HideInInspector, UFRequireInstanceMethod("CapitalChanged")]
	public bool _BindCapital;	
	[HideInInspector, UFRequireInstanceMethod("GetCapitalTwoWayValue"), UFGroup("Capital")]
	public bool _CapitalIsTwoWay;
	[UFToggleGroup("Created"), HideInInspector, UFRequireInstanceMethod("CreatedChanged")]
	public bool _BindCreated;	
	[HideInInspector, UFRequireInstanceMethod("GetCreatedTwoWayValue"), UFGroup("Created")]
	public bool _CreatedIsTwoWay;
	
	/// <summary>
	/// Starting values copied into a new model. A string left unset stays null and reaches the
	/// model as null.
	/// </summary>
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_Username;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_FacebookId;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_PhoneNumber;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_PopupEncounter;
	/// <summary>
	/// An unset int field stays 0, so the model starts with SessSecCount 0 rather than any marker
	/// for "not set"; the same holds for _UserXp, _SuccessfulTrades and _Capital.
	/// </summary>
	[HideInInspector, UFGroup("View Model Properties")]
	public int	_SessSecCount;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_OriginalCC;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_Country;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_Suffix;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_UserEmail;
	[HideInInspector, UFGroup("View Model Properties")]
	public int	_UserXp;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_LeadSource;
	[HideInInspector, UFGroup("View Model Properties")]
	public int	_SuccessfulTrades;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_BrokersList;
	[HideInInspector, UFGroup("View Model Properties")]
	public string	_Gender;
	[HideInInspector, UFGroup("View Model Properties")]
	public int	_Capital;
	/// <summary>
	/// Left unset, this is default(DateTime), equal to DateTime.MinValue, and that value is what
	/// InitializeViewModel assigns to Created.
	/// </summary>
	[HideInInspector, UFGroup("View Model Properties")]
	public DateTime	_Created;
	/// <summary>
	/// Names LeadDataViewModel, the type that both LeadData and InitializeViewModel cast to.
	/// </summary>
	public override Type ViewModelType { get { return typeof(LeadDataViewModel); } }
	/// <summary>
	/// Returns false, the reverse of HighscoreViewBase.
	/// </summary>
	public override bool IsMultiInstance { get { return false; } }
	/// <summary>
	/// Typed access to ViewModelObject: reading casts and throws InvalidCastException if the held
	/// model is of another type, and writing assigns it directly.
	/// </summary>
	public LeadDataViewModel LeadData { get { return (LeadDataViewModel)ViewModelObject; } set { ViewModelObject = value; } }
	/// <summary>
	/// Empty change hook that Bind passes as the callback when _BindUsername is set; each
	/// ...Changed method below plays the same role for its own value.
	/// </summary>
	public virtual void UsernameChanged(string value)
	{
	}	
	/// <summary>
	/// Passed by Bind only when _UsernameIsTwoWay is also set. Since it throws
	/// NotImplementedException unless overridden, turning that flag on requires an override; every
	/// Get...TwoWayValue here follows the same rule.
	/// </summary>
	public virtual string GetUsernameTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void FacebookIdChanged(string value)
	{
	}	
	public virtual string GetFacebookIdTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void PhoneNumberChanged(string value)
	{
	}	
	public virtual string GetPhoneNumberTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void PopupEncounterChanged(string value)
	{
	}	
	public virtual string GetPopupEncounterTwoWayValue()
	{
		throw new NotImplementedException();
	}
	/// <summary>
	/// The hook and getter types follow the value's type: int here and for UserXp, SuccessfulTrades
	/// and Capital. An override must keep that signature to stay a valid method group for
	/// BindProperty.
	/// </summary>
	public virtual void SessSecCountChanged(int value)
	{
	}	
	public virtual int GetSessSecCountTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void OriginalCCChanged(string value)
	{
	}	
	public virtual string GetOriginalCCTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void CountryChanged(string value)
	{
	}	
	public virtual string GetCountryTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void SuffixChanged(string value)
	{
	}	
	public virtual string GetSuffixTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void UserEmailChanged(string value)
	{
	}	
	public virtual string GetUserEmailTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void UserXpChanged(int value)
	{
	}	
	public virtual int GetUserXpTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void LeadSourceChanged(string value)
	{
	}	
	public virtual string GetLeadSourceTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void SuccessfulTradesChanged(int value)
	{
	}	
	public virtual int GetSuccessfulTradesTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void BrokersListChanged(string value)
	{
	}	
	public virtual string GetBrokersListTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void GenderChanged(string value)
	{
	}	
	public virtual string GetGenderTwoWayValue()
	{
		throw new NotImplementedException();
	}
	public virtual void CapitalChanged(int value)
	{
	}	
	public virtual int GetCapitalTwoWayValue()
	{
		throw new NotImplementedException();
	}
	/// <summary>
	/// Created uses DateTime throughout, matching the _Created field and the model's Created
	/// property.
	/// </summary>
	public virtual void CreatedChanged(DateTime value)
	{
	}	
	/// <summary>
	/// Like the other getters, it throws NotImplementedException unless overridden, so
	/// _CreatedIsTwoWay needs an override before Bind can pass it.
	/// </summary>
	public virtual DateTime GetCreatedTwoWayValue()
	{
		throw new NotImplementedException();
	}
	/// <summary>
	/// Checks all sixteen values in declaration order, Username first and Created last, each
	/// independent of the others. Example: with only _BindUserXp and _UserXpIsTwoWay set, exactly
	/// one call is made, passing UserXpChanged and GetUserXpTwoWayValue, and the other fifteen are
	/// skipped.
	/// </summary>
	public override void Bind()
	{
		if (_BindUsername)
		{
			if (_UsernameIsTwoWay)
			{
				// The lambda defers reading LeadData, so the cast of ViewModelObject happens only
				// when the expression is evaluated, not when this line runs.
				ViewBindings.BindProperty(this, () => LeadData._UsernameProperty, UsernameChanged, GetUsernameTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._UsernameProperty, UsernameChanged);
			}
		}
		if (_BindFacebookId)
		{
			if (_FacebookIdIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._FacebookIdProperty, FacebookIdChanged, GetFacebookIdTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._FacebookIdProperty, FacebookIdChanged);
			}
		}
		if (_BindPhoneNumber)
		{
			if (_PhoneNumberIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._PhoneNumberProperty, PhoneNumberChanged, GetPhoneNumberTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._PhoneNumberProperty, PhoneNumberChanged);
			}
		}
		if (_BindPopupEncounter)
		{
			if (_PopupEncounterIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._PopupEncounterProperty, PopupEncounterChanged, GetPopupEncounterTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._PopupEncounterProperty, PopupEncounterChanged);
			}
		}
		if (_BindSessSecCount)
		{
			if (_SessSecCountIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._SessSecCountProperty, SessSecCountChanged, GetSessSecCountTwoWayValue);
			}
			else
			{
				// One-way branch: only the int hook is passed, so GetSessSecCountTwoWayValue is
				// never handed to BindProperty from here and its throwing base body does not
				// matter.
				ViewBindings.BindProperty(this, () => LeadData._SessSecCountProperty, SessSecCountChanged);
			}
		}
		if (_BindOriginalCC)
		{
			if (_OriginalCCIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._OriginalCCProperty, OriginalCCChanged, GetOriginalCCTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._OriginalCCProperty, OriginalCCChanged);
			}
		}
		if (_BindCountry)
		{
			if (_CountryIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._CountryProperty, CountryChanged, GetCountryTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._CountryProperty, CountryChanged);
			}
		}
		if (_BindSuffix)
		{
			if (_SuffixIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._SuffixProperty, SuffixChanged, GetSuffixTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._SuffixProperty, SuffixChanged);
			}
		}
		if (_BindUserEmail)
		{
			if (_UserEmailIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._UserEmailProperty, UserEmailChanged, GetUserEmailTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._UserEmailProperty, UserEmailChanged);
			}
		}
		if (_BindUserXp)
		{
			if (_UserXpIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._UserXpProperty, UserXpChanged, GetUserXpTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._UserXpProperty, UserXpChanged);
			}
		}
		if (_BindLeadSource)
		{
			if (_LeadSourceIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._LeadSourceProperty, LeadSourceChanged, GetLeadSourceTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._LeadSourceProperty, LeadSourceChanged);
			}
		}
		if (_BindSuccessfulTrades)
		{
			if (_SuccessfulTradesIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._SuccessfulTradesProperty, SuccessfulTradesChanged, GetSuccessfulTradesTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._SuccessfulTradesProperty, SuccessfulTradesChanged);
			}
		}
		if (_BindBrokersList)
		{
			if (_BrokersListIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._BrokersListProperty, BrokersListChanged, GetBrokersListTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._BrokersListProperty, BrokersListChanged);
			}
		}
		if (_BindGender)
		{
			if (_GenderIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._GenderProperty, GenderChanged, GetGenderTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._GenderProperty, GenderChanged);
			}
		}
		if (_BindCapital)
		{
			if (_CapitalIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._CapitalProperty, CapitalChanged, GetCapitalTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._CapitalProperty, CapitalChanged);
			}
		}
		if (_BindCreated)
		{
			if (_CreatedIsTwoWay)
			{
				ViewBindings.BindProperty(this, () => LeadData._CreatedProperty, CreatedChanged, GetCreatedTwoWayValue);
			}
			else
			{
				ViewBindings.BindProperty(this, () => LeadData._CreatedProperty, CreatedChanged);
			}
		}
	}
	/// <summary>
	/// Resolves LeadDataController from GameManager.Container and returns whatever RequestViewModel
	/// produces from it.
	/// </summary>
	public override ViewModel CreateModel()
	{
		return RequestViewModel(GameManager.Container.Resolve<LeadDataController>());
	}
	/// <summary>
	/// Copies all sixteen inspector fields into the new model, one assignment per property, in
	/// declaration order. The cast throws InvalidCastException if the model is not a
	/// LeadDataViewModel.
	/// </summary>
	protected override void InitializeViewModel(ViewModel viewModel)
	{
		var model = (LeadDataViewModel)viewModel;
		model.Username = _Username;
		model.FacebookId = _FacebookId;
		model.PhoneNumber = _PhoneNumber;
		model.PopupEncounter = _PopupEncounter;
		// An int left at its default sets SessSecCount to 0 here; the same applies to UserXp,
		// SuccessfulTrades and Capital below.
		model.SessSecCount = _SessSecCount;
		model.OriginalCC = _OriginalCC;
		model.Country = _Country;
		model.Suffix = _Suffix;
		model.UserEmail = _UserEmail;
		model.UserXp = _UserXp;
		model.LeadSource = _LeadSource;
		model.SuccessfulTrades = _SuccessfulTrades;
		model.BrokersList = _BrokersList;
		model.Gender = _Gender;
		model.Capital = _Capital;
		// Receives DateTime.MinValue when _Created was never set.
		model.Created = _Created;
	}
}
