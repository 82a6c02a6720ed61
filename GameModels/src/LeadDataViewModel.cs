/*
 * Holds a flat record about one user: names, contact details, location, counters, capital and a
 * creation time. Each value is stored in its own wrapper field and exposed by a virtual property.
 */
using System;
using UnityEngine;

[DiagramInfo("MarketMadness")]
public class LeadDataViewModel : ViewModel
{
	public readonly P<string> _UsernameProperty = new P<string>();
	public readonly P<string> _FacebookIdProperty = new P<string>();
	/// <summary>
	/// PhoneNumber is a string, so leading zeros and symbols such as "+" are kept where an int
	/// would drop them.
	/// </summary>
	public readonly P<string> _PhoneNumberProperty = new P<string>();
	public readonly P<string> _PopupEncounterProperty = new P<string>();
	public readonly P<int> _SessSecCountProperty = new P<int>();
	public readonly P<string> _OriginalCCProperty = new P<string>();
	public readonly P<string> _CountryProperty = new P<string>();
	public readonly P<string> _SuffixProperty = new P<string>();
	public readonly P<string> _UserEmailProperty = new P<string>();
	public readonly P<int> _UserXpProperty = new P<int>();
	public readonly P<string> _LeadSourceProperty = new P<string>();
	public readonly P<int> _SuccessfulTradesProperty = new P<int>();
	/// <summary>
	/// BrokersList is one string rather than a collection, and nothing here splits it.
	/// </summary>
	public readonly P<string> _BrokersListProperty = new P<string>();
	public readonly P<string> _GenderProperty = new P<string>();
	/// <summary>
	/// Capital is an int, so it holds whole values only, up to int.MaxValue (2147483647);
	/// fractional amounts can't be stored here.
	/// </summary>
	public readonly P<int> _CapitalProperty = new P<int>();
	/// <summary>
	/// System.DateTime is written in full even though System is imported; both forms name the same
	/// type.
	/// </summary>
	public readonly P<System.DateTime> _CreatedProperty = new P<System.DateTime>();

	public LeadDataViewModel()
	{
	}
	
	/// <summary>
	/// Each getter and setter goes straight through to the matching field's Value, with no checks
	/// or conversion in between.
	/// </summary>
	public virtual string Username { get { return _UsernameProperty.Value; } set { _UsernameProperty.Value = value; } }
	public virtual string FacebookId { get { return _FacebookIdProperty.Value; } set { _FacebookIdProperty.Value = value; } }
	public virtual string PhoneNumber { get { return _PhoneNumberProperty.Value; } set { _PhoneNumberProperty.Value = value; } }
	public virtual string PopupEncounter { get { return _PopupEncounterProperty.Value; } set { _PopupEncounterProperty.Value = value; } }
	public virtual int SessSecCount { get { return _SessSecCountProperty.Value; } set { _SessSecCountProperty.Value = value; } }
	public virtual string OriginalCC { get { return _OriginalCCProperty.Value; } set { _OriginalCCProperty.Value = value; } }
	public virtual string Country { get { return _CountryProperty.Value; } set { _CountryProperty.Value = value; } }
	public virtual string Suffix { get { return _SuffixProperty.Value; } set { _SuffixProperty.Value = value; } }
	public virtual string UserEmail { get { return _UserEmailProperty.Value; } set { _UserEmailProperty.Value = value; } }
	/// <summary>
	/// UserXp, SessSecCount and SuccessfulTrades are ints with no range enforced here, so negatives
	/// are accepted.
	/// </summary>
	public virtual int UserXp { get { return _UserXpProperty.Value; } set { _UserXpProperty.Value = value; } }
	public virtual string LeadSource { get { return _LeadSourceProperty.Value; } set { _LeadSourceProperty.Value = value; } }
	public virtual int SuccessfulTrades { get { return _SuccessfulTradesProperty.Value; } set { _SuccessfulTradesProperty.Value = value; } }
	public virtual string BrokersList { get { return _BrokersListProperty.Value; } set { _BrokersListProperty.Value = value; } }
	public virtual string Gender { get { return _GenderProperty.Value; } set { _GenderProperty.Value = value; } }
	public virtual int Capital { get { return _CapitalProperty.Value; } set { _CapitalProperty.Value = value; } }
	public virtual System.DateTime Created { get { return _CreatedProperty.Value; } set { _CreatedProperty.Value = value; } }
}
