/*
 * Shows one store bundle. Assigning Item fills the count, bonus and price labels. purchaseProduct
 * buys the bundle, then hides the store popup and reports the success to the game view.
 */
using UnityEngine;

public class BundelItemView : MonoBehaviour {

	public UILabel Countlbl,Bunoslbl,Pricelbl;
	public UIPanel StorePnl,congratulationsPnl;
	private ItemsBundle item;
	public System.Action action;

	public ItemsBundle Item{
		get{return item;}
		set
		{
			item = value;
			Countlbl.text = item.Base>1000?item.Base/1000+"K" : item.Base.ToString();
			Bunoslbl.text = item.Bonus>1000?item.Bonus/1000+"K" : item.Bonus.ToString();
			Pricelbl.text = item.GooglePrice;
		}
	}

	public void purchaseProduct(){
		item.purchaseProduct(()=>{
			StorePnl.GetComponent<PopupBase> ().Hide ();
			MarketMadnessGameView.instance.purchaseSucceededEvent (item,action);
		});
	}

}
