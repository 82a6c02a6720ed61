/*
 * Fills each bundle panel with the power-up bundles sorted by ascending price, with the cheapest
 * in the first panel. ExitBtnClick just deactivates the store.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PowerUpStoreView : MonoBehaviour {

	public List<UIPanel> Bundlespnl;

	void Start ()
	{
		var index = 0;
		var BundlesList = AppData.instance.ItemsBundle.Where(item => item.StoreType == BundleStoreType.PowerUp).OrderBy(x=>x.Price).ToList();

		for(index = 0 ; index < Bundlespnl.Count() ; index++)
		{
			BundelItemView b = (BundelItemView)Bundlespnl[index].GetComponent (typeof(BundelItemView));
			b.Item = BundlesList[index];
		}
	}

	public void ExitBtnClick()
	{
		gameObject.SetActive(false);
	}
}
