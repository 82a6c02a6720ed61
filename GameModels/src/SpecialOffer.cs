using System.Collections;
using UnityEngine;

/// <summary>
/// Lobby panel of the special offer in AppData: its texts and the seconds left, counting down while
/// shown, and a button that buys the offered bundle.
/// </summary>
public class SpecialOffer : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel contentLabel;
	public UILabel buttonLabel;
	public UILabel timerLabel;

	public void Show()
	{
		SpecialItemsBundle offer = AppData.instance.SpecialItemsBundle;
		titleLabel.text = offer.Title;
		contentLabel.text = offer.content;
		buttonLabel.text = offer.BtnText;
		gameObject.SetActive(true);
		StartCoroutine(CountDown(offer));
	}

	// A second off the offer each second shown; its date moves to now, so the lobby's next visit takes
	// off only the seconds since. At zero the offer is hidden and cleared.
	IEnumerator CountDown(SpecialItemsBundle offer)
	{
		while (offer.timer > 0)
		{
			timerLabel.text = Extensions.ToString(System.TimeSpan.FromSeconds(offer.timer));
			yield return new WaitForSeconds(1);
			offer.timer--;
			offer.Date = System.DateTime.Now;
		}
		gameObject.SetActive(false);
		PlayerPrefs.SetString("SpecialOfferItem", null);
	}

	public void purchaseProduct()
	{
		ItemsBundle item = AppData.instance.SpecialItemsBundle.item;
		item.purchaseProduct(() => {
			gameObject.SetActive(false);
			MarketMadnessGameView.instance.purchaseSucceededEvent(item);
		});
	}
}
