/*
 * Sign-in popup that is destroyed on hide and can't be closed with back. OnLogin logs analytics
 * and starts the backend's first Facebook login, OnGuestLogin only logs analytics, and both then
 * hide the popup; OnQuit exits the application.
 */
using UnityEngine;

public class FacebookDialog : PopupBase
{
	public UILabel titlelbl1,titlelbl2;
	public UISprite pic;
	public override void Show ()
	{
		base.Show ();
		// For Arabic, both titles are mirrored by negating their local x, and the picture switches
		// to the logo_R sprite.
		if (MonoSingleton<LanguageManager>.instance.currentLanguage == LanguageManager.Language.ar) {
			titlelbl1.transform.localPosition = new Vector2(-1f*titlelbl1.transform.localPosition.x, titlelbl1.transform.localPosition.y);
			titlelbl2.transform.localPosition = new Vector2(-1f*titlelbl2.transform.localPosition.x, titlelbl2.transform.localPosition.y);
			pic.spriteName = "logo_R";
		}
	}

	public override bool DestroyInHide {
		get
		{
			return true;
		}
	}
	public override bool isCloseableFromBack {
		get
		{
			return false;
		}
	}

	public void OnQuit()
	{
		print ("Quitting");
		Application.Quit ();
	}

	public void OnLogin()
	{
		// GameAnalytics design events are skipped on WebGL, while the Google Analytics event below
		// is logged on every platform.
		if (Application.platform != RuntimePlatform.WebGLPlayer)
		{
			GameAnalyticsSDK.Events.GA_Design.NewEvent ("Signup_FB_Click");
		}
		MarketMadnessGameView.instance.googleAnalytics.LogEvent ("FB", "Signup_FB_Click", string.Empty, 0);
		MonoSingleton<BackEnd>.instance.FirstLoginToFacbook();
		Hide ();
	}


	public void OnGuestLogin()
	{
		if (Application.platform != RuntimePlatform.WebGLPlayer)
		{
			GameAnalyticsSDK.Events.GA_Design.NewEvent ("Signup_Guest_Click");

		}
		MarketMadnessGameView.instance.googleAnalytics.LogEvent ("Guest", "Signup_Guest_Click", string.Empty, 0);
		Hide ();
	}
}
