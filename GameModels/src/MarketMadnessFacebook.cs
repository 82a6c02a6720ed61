using System;
using System.Collections;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// The game's side of Facebook sign-in: whether the player is signed in, profile pictures and
/// inviting friends.
/// </summary>
public class MarketMadnessFacebook : MonoSingleton<MarketMadnessFacebook>
{
	public bool IsFBUser
	{
		get { return FB.IsLoggedIn; }
	}

	public IEnumerator GetFacebookPic(string userId, UITexture target)
	{
		WWW www = new WWW("https://graph.facebook.com/" + userId + "/picture?type=large");
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			target.mainTexture = www.texture;
		}
	}

	/// <summary>
	/// Lets the player send the game's Facebook page to friends.
	/// </summary>
	public void CallAppRequestAsFriendSelector()
	{
		FB.ShareLink(new Uri("http://apps.facebook.com/" + FB.AppId), "Market Madness", "Market Madness", null, result => { });
	}
}
