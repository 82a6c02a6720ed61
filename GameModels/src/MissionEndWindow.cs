/*
 * Shows the result of a finished mission. Show decides win or loss by comparing capital with the
 * goal, sets colours, texts and the game state, then reports the mission to the backend. Once the
 * backend answers, ShowWindowCR counts up successful trades, the balance, the stars and, on a win,
 * the commission reward. The same answer supplies a lead form kept in leadFormJSON, which
 * ButtonClicked hands to the game view before returning to the mission view. OnShareClicked logs
 * into Facebook if needed and posts a link naming the mission's capital and traded assets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameModels.Game;
using UnityEngine;
using Facebook.Unity;
using DarkTonic.MasterAudio;

public class MissionEndWindow : PopupBase
{
    public UISprite greenBackground, redBackground, mentorSprite;
    public LabelLanguage titleLabel, qouteLabel;
    public UILabel rewardLabel, succesTradeNuberlbl, missionBalanselbl, totallbl;
    public GameObject shareBtn;
    public GameObject waitGO, ContentGO;
    public GameObject NextBtb;
    private MissionViewModel _mission;
    public UISprite[] stars;
    private JSONNode leadFormJSON;
    public MissionView missionView { get; set; }

    /// <summary>
    /// Velocity fields are passed by ref to Mathf.SmoothDamp and persist between frames, one per
    /// counter.
    /// </summary>
    private float  yVelocity, yVelocity2, smoothTime = 0.3F, smoothTime2 = 0.3f;
    public override bool isCloseableFromBack
    {
        get
        {
            return false;
        }
    }
    public override bool DestroyInHide
    {
        get
        {
            return true;
        }
    }
    public void Show(MissionView missionView)
    {
        base.Show();
        TweenScale.Begin(gameObject, 0.1f, 1.5f * AppData.instance.ScaleTo);
        this.missionView = missionView;
        _mission = missionView.Mission;
        int numStars = _mission.CurrStars;
        mentorSprite.spriteName = "mentor" + _mission.TradeCenterVM.ClientIconId;
        // Reaching the goal exactly counts as a win.
        bool won = _mission.Capital >= _mission.Goal;
        if (won)
        {
            if (Application.platform != RuntimePlatform.WebGLPlayer)
                GameAnalyticsSDK.Events.GA_Design.NewEvent("Mission_Succses:" + _mission.TradeCenterVM.Name + ":" + _mission.Id);
            MarketMadnessGameView.instance.googleAnalytics.LogEvent("Mission", "Succses", _mission.TradeCenterVM.Name + ":" + _mission.Id);
        }
        else
        {
            if (Application.platform != RuntimePlatform.WebGLPlayer)
                GameAnalyticsSDK.Events.GA_Design.NewEvent("Mission_Failed:" + _mission.TradeCenterVM.Name + ":" + _mission.Id);
            MarketMadnessGameView.instance.googleAnalytics.LogEvent("Mission", "Failed", _mission.TradeCenterVM.Name + ":" + _mission.Id);
        }
        greenBackground.enabled = won;
        redBackground.enabled = !won;
        titleLabel.Key = won ? "misEndWinStatus" : "misEndLoseStatus";
        qouteLabel.Key = MonoSingleton<LanguageManager>.instance.GetRandomQouteKey(won);
        qouteLabel.SetLabelValue();

        MarketMadnessGameController.instance.MarketMadnessGame.RunningGameState = won ? RunningGameState.PopUpMissionWin : RunningGameState.PopUpMissionLoss;
        // Capital is captured before the backend call, so the animation counts to the value
        // reported to the backend.
        decimal missionEndCapital = _mission.Capital;
        StartCoroutine(MonoSingleton<BackEnd>.instance.FinishMission(_mission.Id, _mission.TradeCenterVM.TradCenterId, _mission.Capital, response =>
        {
            shareBtn.gameObject.SetActive(won);
            waitGO.SetActive(false);
            NextBtb.SetActive(true);
            TweenAlpha.Begin(ContentGO, 0.3f, 1);
            JSONNode node = JSON.Parse(response);
            leadFormJSON = node["LeadForm"];
            // The content stays hidden behind waitGO until the backend answers. The animation then
            // starts from the response's trade count.
            var totalSuccTrades = node["totalSuccTrades"].AsInt;
            StartCoroutine(ShowWindowCR(_mission, won, totalSuccTrades, missionEndCapital, numStars));
        }));
    }

    private IEnumerator ShowWindowCR(MissionViewModel mission, bool won, int totalSuccTrades, decimal missionEndCapital, int numStars)
    {
        rewardLabel.text = "0";
        // The i-th trade waits 0.1*i seconds, so delays grow. For example, 5 trades take
        // 0.1+0.2+0.3+0.4+0.5 = 1.5 seconds before the balance starts.
        for (int i = 1; i <= totalSuccTrades; i++)
        {
            yield return new WaitForSeconds((0.1f*i));
            MasterAudio.PlaySound("bet_up");
            succesTradeNuberlbl.text = i.ToString();
        }
        yield return new WaitForSeconds(0.3f);
        float counter = 0;
        // SmoothDamp only approaches the target, so the loop stops within 0.51 of it. The exact
        // value is then written to both labels.
        while (counter < Convert.ToDouble(missionEndCapital) - 0.51)
        {
            yield return new WaitForEndOfFrame();
            MasterAudio.PlaySound("collectMoney");
            counter = Mathf.SmoothDamp(counter, Convert.ToSingle(missionEndCapital), ref yVelocity, smoothTime);
            missionBalanselbl.text = counter.ToString("C0");
            totallbl.text = counter.ToString("C0");
        }
        totallbl.text = missionEndCapital.ToString("C0");
        missionBalanselbl.text = missionEndCapital.ToString("C0");
        yield return StartCoroutine(ShowStars(numStars));
        if (won)
        {
            float counter2 = 0f;
            // Commission is a percentage of the end capital. For example, 20000 at 5 gives 1000,
            // shown as reward, and the total becomes 21000.
            float target = Convert.ToSingle(missionEndCapital) * (mission.Commission/100f);
            while (counter2 < target - 0.51)
            {
                yield return new WaitForEndOfFrame();
                MasterAudio.PlaySound("collectMoney");
                counter2 = Mathf.SmoothDamp(counter2, target, ref yVelocity2, smoothTime2);
                totallbl.text = (counter+ counter2).ToString("C0");
                rewardLabel.text = counter2.ToString("C0");
            }
            rewardLabel.text = target.ToString("C0");
            totallbl.text = ((float)missionEndCapital + target).ToString("C0");
        }
        
    }

    /// <summary>
    /// Reveals one star every 0.5 seconds and plays "bar_star_1", "bar_star_2" and so on. The stars
    /// array needs at least numOfStars entries.
    /// </summary>
    private IEnumerator ShowStars(int numOfStars)
    {
        for (int i = 0; i < numOfStars; i++)
        {
            yield return new WaitForSeconds(0.5f);
            stars[i].gameObject.SetActive(true);
            MasterAudio.PlaySound("bar_star_" + (i + 1));
        }
    }

    public void ButtonClicked()
    {
        Hide();
        if (missionView == null)
        {
            return;
        }
        if (Application.platform != RuntimePlatform.WebGLPlayer)
            GameAnalyticsSDK.Events.GA_Design.NewEvent("CollectMissionClick:" + missionView.Mission.TradeCenterVM.Name+":"+missionView.Mission.Id);
        MarketMadnessGameView.instance.googleAnalytics.LogEvent("Mission", "Collect", _mission.TradeCenterVM.Name + ":" + _mission.Id);


        // When the JSON node's Value is empty, a RealMoneyLeadForm is built from it. A
        // construction failure is logged to analytics rather than stopping the return to the
        // mission view.
        if (string.IsNullOrEmpty(leadFormJSON.Value))
        {
            try
            {
                MarketMadnessGameView.instance.LeadToShowAfterMission = new RealMoneyLeadForm(leadFormJSON);
            }
            catch (Exception e)
            {
                MarketMadnessGameView.instance.googleAnalytics.LogException(e.Message,false);
            }
        }
        missionView.buttonBackClick();
        int rateUs = PlayerPrefs.GetInt("RateUs", 0);
        // The rate-us popup is flagged only if it was never recorded in PlayerPrefs and this
        // mission's Id equals the count minus one. With 10 missions, that is Id 9.
        MarketMadnessGameView.instance.ShowRateUsPopUp = rateUs == 0 && missionView.Mission.Id == missionView.Mission.TradeCenterVM.Missions.Count-1;
    }

    public void MissionEndTrayAgainButtonClicked()
    {
    }

    public void OnShareClicked()
    {
        if (!MonoSingleton<MarketMadnessFacebook>.instance.IsFBUser)
        {
            MonoSingleton<BackEnd>.instance.FirstLoginToFacbook(() =>
            {
                share();

            });
        }
        else share();
    }


    private void share()
    {
        string placmentsComment = string.Empty;
        Mentor mentor; string title; string imgUrl;
        // Random.Range with integers excludes the maximum, so the mentor id is 1 to 19.
        int mentorId = UnityEngine.Random.Range(1, 20);
        mentor = MonoSingleton<BackEnd>.instance.GetMentor(mentorId.ToString());
        imgUrl = "https://media.example/facebook/fbPosts/mentor" + mentor.Id + ".png";
        if (Application.platform != RuntimePlatform.WebGLPlayer)
            GameAnalyticsSDK.Events.GA_Design.NewEvent("shareMissionClick:" + missionView.Mission.TradeCenterVM.Name + ":" + missionView.Mission.Id);

        MarketMadnessGameView.instance.googleAnalytics.LogEvent("Mission", "shareMissionClick", missionView.Mission.TradeCenterVM.Name + ":" + missionView.Mission.Id);
        // Each traded asset title is prefixed with ", " and a period closes the list. Two trades
        // give "trading, Gold, Oil.", and none gives "trading.".
        foreach (var item in _mission.Trades)
        {
            placmentsComment += ", " + AppData.instance.assets[item.AssetId].Title;
        }
        placmentsComment += ".";
        title = "I made $" + _mission.Capital + " with "+mentor.Name+" trading"+placmentsComment;
        Uri imgUrlUri = new Uri(imgUrl);
        // The callback only records the outcome in analytics: cancelled, success when there is no
        // error text, otherwise failure with the error.
        FB.ShareLink(new Uri("http://apps.facebook.com/" + FB.AppId),title, "Market Madness", imgUrlUri, s =>
        {
            if (s.Cancelled)
            {
                if (Application.platform != RuntimePlatform.WebGLPlayer)
                    GameAnalyticsSDK.Events.GA_Design.NewEvent("shareMissioncanselled:" + missionView.Mission.TradeCenterVM.Name + ":" + missionView.Mission.Id);
                MarketMadnessGameView.instance.googleAnalytics.LogEvent("Mission", "shareMissioncanselled", _mission.TradeCenterVM.Name + ":" + _mission.Id);
            }
            else if (string.IsNullOrEmpty(s.Error))
            {
                if (Application.platform != RuntimePlatform.WebGLPlayer)
                    GameAnalyticsSDK.Events.GA_Design.NewEvent("shareMissionSuccess:" + missionView.Mission.TradeCenterVM.Name + ":" + missionView.Mission.Id);
                MarketMadnessGameView.instance.googleAnalytics.LogEvent("Mission", "shareMissionSuccess", _mission.TradeCenterVM.Name + ":" + _mission.Id);
            }
            else
            {
                if (Application.platform != RuntimePlatform.WebGLPlayer)
                    GameAnalyticsSDK.Events.GA_Design.NewEvent("shareMissionFail:" + missionView.Mission.TradeCenterVM.Name + ":" + missionView.Mission.Id+":"+s.Error);
                MarketMadnessGameView.instance.googleAnalytics.LogEvent("Mission", "shareMissionFail", _mission.TradeCenterVM.Name + ":" + _mission.Id);
            }
        } );
    }

}
