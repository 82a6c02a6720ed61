/*
 * Popup shown while connecting. Show hides the try-again button and animates three dots, and
 * TryAgain only hides the popup.
 */
using UnityEngine;
using System.Collections;

public class ConnectDialog : PopupBase 
{
	public UIButton tryAgain;
	public UISprite  wait1,wait2,wait3;

	public override void Show ()
	{
		base.Show ();
		ShowTryAgain (false);
		StartCoroutine(WaitAnimation());
	}

	public void ShowTryAgain(bool show)
	{
		tryAgain.gameObject.SetActive (show);
	}

	public void TryAgain()
	{
		Hide ();
	}

	IEnumerator WaitAnimation()
	{
		// Each pass clears the three dots and then lights them in turn, taking 0.3 + 0.4 + 0.4 +
		// 0.4 = 1.5 seconds, and the loop repeats until show becomes false.
		while (show) {
			wait1.alpha = wait3.alpha = wait2.alpha = 0;
			yield return new WaitForSeconds(0.3f);
			wait1.alpha =1;
			yield return new WaitForSeconds(0.4f);
			wait2.alpha =1;
			yield return new WaitForSeconds(0.4f);
			wait3.alpha =1;
			yield return new WaitForSeconds(0.4f);
		}
	}
}
