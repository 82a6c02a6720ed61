/*
 * Holds two strings, PproviderName and AssetName, making up one entry of an asset's provider data
 * collection.
 */
using UnityEngine;

[DiagramInfo("MarketMadness")]
public class ProviderDataViewModel : ViewModel
{
	public readonly P<string> _PproviderNameProperty = new P<string>();
	public readonly P<string> _AssetNameProperty = new P<string>();

	public ProviderDataViewModel()
	{
	}
	
	public virtual string PproviderName { get { return _PproviderNameProperty.Value; } set { _PproviderNameProperty.Value = value; } }
	public virtual string AssetName { get { return _AssetNameProperty.Value; } set { _AssetNameProperty.Value = value; } }
}
