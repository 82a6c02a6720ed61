/*
 * Describes one tradable asset: id, title and icon number in wrapper fields, plus a collection of
 * provider data entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[DiagramInfo("MarketMadness")]
public class AssetViewModel : ViewModel
{
	public readonly P<string> _IdProperty = new P<string>();
	public readonly P<string> _TitleProperty = new P<string>();
	public readonly P<int> _ClientIconIdProperty = new P<int>();
	
	public readonly ModelCollection<ProviderDataViewModel> _ProviderDataProperty = new ModelCollection<ProviderDataViewModel>();

	public AssetViewModel()
	{
	}
	
	public virtual string Id { get { return _IdProperty.Value; } set { _IdProperty.Value = value; } }
	public virtual string Title { get { return _TitleProperty.Value; } set { _TitleProperty.Value = value; } }
	public virtual int ClientIconId { get { return _ClientIconIdProperty.Value; } set { _ClientIconIdProperty.Value = value; } }
	/// <summary>
	/// The getter returns the collection object itself. The setter copies the given items with
	/// ToList, so later edits to the caller's collection don't carry over. A null value throws
	/// ArgumentNullException.
	/// </summary>
	public virtual ICollection<ProviderDataViewModel> ProviderData { get { return _ProviderDataProperty; } set { _ProviderDataProperty.Value = value.ToList(); } }
}
