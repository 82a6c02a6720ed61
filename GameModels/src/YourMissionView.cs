/*
 * Mission briefing popup that fills its labels from a MissionViewModel and switches between a
 * trade-limit layout and a time-limit layout. When personal capital is below the mission capital,
 * it shows Back instead of Next and swaps the title key. Otherwise Next shows and Back and Buy
 * Cash are hidden. Hide runs Close, which hides Next and invokes the Show callback, before the
 * base hide. Disabling calls the base hide directly without the callback. OpenStore opens the coin
 * panel and hides this popup after a purchase.
 */
using GameModels;
using System;
using UnityEngine;

public class YourMissionView : PopupBase
{
    public UILabel get;
    public UILabel make;
    public UILabel win;
    public UILabel missionTime;
    public UILabel timeTitle;
    public UILabel counterlbl;
    public GameObject IconMissionTime;
    public GameObject TradesCounter;
    public GameObject NextBtn;
    public GameObject BackBtn;
    public GameObject BuyCashBtn;
    public UISprite MentorSprite;
    public GameObject[] IconsTradeTime;
    public Transform missionTimerLabelTransform { get; set; }
    public Transform mentorCapitalLabelTransform { get; set; }
    public Transform tradesCounterLabelTransform { get; set; }
    public MissionViewModel Mission;
    public LabelLanguage title;
    System.Action action;

    public void Show(MissionViewModel mission, decimal personalCapital, System.Action action = null)
    {
        base.Show();
        this.action = action;
        Mission = mission;
        if (mission.IsTreadeLimit)
        {
            counterlbl.text = mission.RemainsTradesCount.ToString();
            timeTitle.GetComponent<LabelLanguage>().Key = "TradelimitLbl";
        }
        else
        {
            // Mission time is in milliseconds, so 90000 becomes a 1.5-minute TimeSpan before
            // formatting.
            missionTime.text = Extensions.ToString(TimeSpan.FromMilliseconds(mission.Time));
            timeTitle.GetComponent<LabelLanguage>().Key = "TimelimitLbl";
        }

        IconMissionTime.SetActive(!mission.IsTreadeLimit);
        TradesCounter.SetActive(mission.IsTreadeLimit);

        // Capital below the mission requirement counts as out of money; equal capital is enough.
        bool noCapital = personalCapital < Mission.Capital;
        if(noCapital)
        {
            NextBtn.SetActive(false);
            BackBtn.SetActive(true);
            // On WebGL the buy-cash button is hidden; elsewhere its state is left as it was.
            if (Application.platform == RuntimePlatform.WebGLPlayer)
                BuyCashBtn.SetActive(false);
            title.Key = "misTopFOutOfMoneyBtn";
        }
        else
        {
            NextBtn.SetActive(true);
            BackBtn.SetActive(false);
            BuyCashBtn.SetActive(false);

        }

        get.text = mission.InitCapital.ToString("C0");
        make.text = mission.Goal.ToString("C0");
        MentorSprite.spriteName = "mentor" + mission.TradeCenterVM.ClientIconId.ToString();
        TweenAlpha.Begin(this.gameObject, .2f, 1);
    }

    public void OnDisable()
    {
        base.Hide();
    }

    public override void Hide()
    {
        Close();
        base.Hide();
    }
    public void Close()
    {
        if (action != null)
        {
            NextBtn.SetActive(false);
            action();
        }
    }

    public void Return()
    {
        Mission.Retrun.Execute();
        MarketMadnessGameView.instance.ExecuteReturn();
    }

    #region properties

    public override bool DestroyInHide
    {
        get
        {
            return true;
        }
    }

    #endregion properties

    public void OpenStore()
    {
        // Only Android and the Windows editor open the store; every other platform returns here.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.WindowsEditor)
            return;
        var store = MarketMadnessGameView.instance.ShowPopup<StoreView>();
        store.Show(() =>
        {
            Hide();
        });
        store.SetCoinsPnlActive();
    }
}
