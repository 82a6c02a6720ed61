using UnityEngine;

/// <summary>
/// Lobby panel of the special offer in AppData: its texts and the seconds left, and a button that
/// buys the offered bundle.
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
		timerLabel.text = Extensions.ToString(System.TimeSpan.FromSeconds(offer.timer));
		gameObject.SetActive(true);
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
