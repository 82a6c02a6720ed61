/*
 * Base class for popups. Show logs analytics, blocks the game view, activates the object, and
 * tweens its scale and alpha in. Hide unblocks, deactivates the object, and destroys it when
 * DestroyInHide is true. The show flag drives Toggle and IsOpen.
 */
using UnityEngine;

public class PopupBase : MonoBehaviour 
{
	protected bool show;

	private bool HasInputButton
	{
		get {
			return (FindObjectOfType(typeof(UIInput)) != null);
		}
	}

	public virtual bool isCloseableFromBack 
	{
		get
		{
			return true;
		}
	}

	public virtual bool DestroyInHide {
		get {
			return false;
		}
	}

	public void Toggle()
	{
		if(show)Hide();
		else Show();
	}

	public virtual void Show()
	{
		if (Application.platform != RuntimePlatform.WebGLPlayer)
		{
			GameAnalyticsSDK.Events.GA_Design.NewEvent("PopupShow:" + this.ToString());
		}

		MarketMadnessGameView.instance.googleAnalytics.LogEvent ("Popup", "Show", this.ToString (), 0);
		MarketMadnessGameView.instance.googleAnalytics.LogScreen (this.ToString ().Split ('(')[0]);
		MarketMadnessGameView.instance.Block (true, this);
		show = true;
		this.gameObject.SetActive (true);
		// A ScaleTo with x of zero is treated as unset and replaced by one, so the scale tween
		// doesn't target zero.
		if (AppData.instance.ScaleTo.x == 0)AppData.instance.ScaleTo = Vector2.one;
		TweenScale.Begin (this.gameObject, 0.1f, AppData.instance.ScaleTo);
		TweenAlpha.Begin (this.gameObject, 0.3f, 1);
	}


	public virtual void Hide()
	{
		
		MarketMadnessGameView.instance.Block (false);
		show = false;
		// Destroying the TweenScale component stops a running scale tween before the object is
		// disabled.
		Destroy (this.GetComponent<TweenScale> ());
		if (Application.platform != RuntimePlatform.WebGLPlayer) {
			GameAnalyticsSDK.Events.GA_Design.NewEvent ("PopupHide:" + this.ToString ());
		}
		this.gameObject.SetActive (false);
		if (DestroyInHide) {
			Destroy(this.gameObject);
		}
	}

	public bool IsOpen()
	{
		return show;
	}

}
