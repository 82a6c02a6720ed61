/*
 * Top lobby bar that shows the player's capital and star-bar fill and opens the profile popup. The
 * overrides from PlayerViewBase react to capital and bar-target changes. AddPersonalCapitalCR
 * animates a capital change by writing the player's PersonalCapital in 25 equal steps with a
 * counter sound. Start also derives AppData.TradeScaleTo from the bar's width, and MissionView
 * later uses that value to scale its graphs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using GameAnalyticsSDK.Events;
using DarkTonic.MasterAudio;
using Math = System.Math;

public class LobbyTopBar : PlayerViewBase
{
	public UITexture face;
	public UILabel starLabel;
	public UILabel moneyLabel;
	public UISprite starBarFill;
	public GameObject playerDetails;
	public TweenScale fillStart;
	public GameObject blockColider;
	public LabelLanguage Storelbl;
	public LabelLanguage Sharelbl;
	public UIWidget animationMoneyContainer;

	public override void Bind()
	{
		base.Bind();
	}

	public override void Start()
	{
		base.Start();
		// WebGLArena relabels the store button through its language key. WebGLFacebook blanks both
		// the key and the text, so the label shows nothing. Every other product keeps the key set
		// in the scene.
		switch(AppData.instance.ProductName)
		{
			case ProductName.WebGLArena:
				Storelbl.Key = "ArenaLbl";
				break;
			case ProductName.WebGLFacebook:
				Storelbl.Key = string.Empty;
				Storelbl.text = string.Empty;
				break;
		}
		// Scales trades against a 1900 wide reference.
		AppData.instance.TradeScaleTo = Vector3.one * (this.gameObject.GetComponent<UIWidget>().width/1900f);
	}

	public void SetFacePic()
	{
		// Non-Facebook users get no picture, and the face texture keeps its scene state. The
		// download coroutine starts only while this object is active, because Unity cannot run
		// coroutines on an inactive GameObject.
		if (!MarketMadnessFacebook.instance.IsFBUser) return;

		face.gameObject.SetActive(true);
		if (this.gameObject.activeSelf)
		{
			StartCoroutine(MarketMadnessFacebook.instance.GetFacebookPic(AppData.instance.playerData.Id, face));
		}
	}

	public override void PersonalCapitalChanged(decimal value)
	{
		// A pending IgnoreCapitalOnce flag swallows exactly one change. The flag is cleared, and
		// neither the base handler nor the label runs for this value.
		if (Player.IgnoreCapitalOnce)
		{
			Player.IgnoreCapitalOnce = false;
			return;
		}
		base.PersonalCapitalChanged(value);
		// The value is rounded first, then formatted as currency with no decimals, so 1234.6 shows
		// as 1,235 with the current culture's symbol.
		moneyLabel.text = Math.Round(value).ToString("C0");
	}

	public void OnProfileClicked()
	{
		if(AppData.instance.IsArenaOnly)
			return;
		// Each AchievementView refreshes its stars before the popup opens, so the popup shows
		// current values.
		playerDetails.gameObject.GetComponentsInChildren<AchievementView>().ToList<AchievementView>().ForEach(x=>x.SetStarts());

		playerDetails.gameObject.GetComponent<PopupBase>().Show();
		if(Application.platform != RuntimePlatform.WebGLPlayer)
		{
			GA_Design.NewEvent("Lobby_Profile");
		}
		MarketMadnessGameView.instance.googleAnalytics.LogEvent("TopBar", "ProfileClicked", string.Empty, 0);
	}

	public void AddPersonalCapital(decimal oldCapital, decimal value,Action action = null)
	{
		StartCoroutine(AddPersonalCapitalCR(oldCapital,value, action));
	}

	public IEnumerator AddPersonalCapitalCR(decimal oldCapital, decimal value , Action action = null)
	{
		// With no callback, the money-container tweens play during the count and are reset
		// afterwards. A supplied callback runs in place of that reset.
		if(action == null)
			animationMoneyContainer.GetComponentsInChildren<TweenPosition>().ToList<TweenPosition>().ForEach(t=>t.enabled = true);
		
		// The 25 steps, 0.08 s apart, spread the change over about 2 seconds. For a value of -500,
		// each step adds -20 to the capital written to the player.
		decimal step = value/25;
		
		for(var i = 0; i<25; i++)
		{
			MasterAudio.PlaySound("Counter Loop");

			oldCapital = oldCapital + step;
			MarketMadnessGameView.instance.MarketMadnessGame.Player.PersonalCapital = oldCapital;
			yield return new WaitForSeconds(0.08f);
		}
		MasterAudio.StopEverything();
		MasterAudio.PlaySound("Money Loaded back in (Cash Register)");
		
		if(action!=null)
		{
			action();
		}
		else
		{
			animationMoneyContainer.GetComponentsInChildren<TweenPosition>().ToList<TweenPosition>().ForEach(t=>
			                                                                                                 {
				t.ResetToBeginning();
				t.enabled = false;
			});
		}
	}

	public override void PlayerBarToChanged(Vector3 value)
	{
		base.PlayerBarToChanged(value);
		fillStart.to = value;
		fillStart.ResetToBeginning();
		fillStart.PlayForward();
	}

	public override void ExecuteUpdateUI ()
	{
		base.ExecuteUpdateUI ();
	}
}
