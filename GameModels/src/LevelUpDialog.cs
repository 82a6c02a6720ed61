/*
 * Level-up popup driven by its tweener. Show plays the tween forward and fills the item count and
 * power-up sprite, and Hide plays it in reverse.
 */
using UnityEngine;

public class LevelUpDialog : MonoSingleton<LevelUpDialog>
{
	public UISprite powerUpSprite;
	public UILabel label;

	public void Show(string PowerUpPicName, int numItems)
	{
		GetComponent<UITweener> ().PlayForward ();
		label.text = numItems.ToString ();
		powerUpSprite.spriteName = PowerUpPicName;
	}

	public void Hide()
	{
		GetComponent<UITweener> ().PlayReverse ();
	}

	public void OnShare()
	{
		print ("OnShare");
	}
}
