/*
 * Renders one mission entry in a trade center list. Init copies the view model's capital, goal,
 * stars and time or trade limit onto labels and sprites, and picks a scale or animation from the
 * mission's status. OnClick opens the mission unless it is locked.
 */
using GameModels.Game;
using System;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class MissionHUD : MonoBehaviour
{
    public UILabel GetLabel, MakeLabel, nowTrading;
    public UILabel MissionTime;
    public UILabel misisonTradeLimit;
    public MissionViewModel _missionViewModel;
    public List<UISprite> Starts;
    public UISprite LockSprite, activeSprite, TimeSprite, TradeLimitSprite, nowTradeSprite,againSprite;





    public void OnClick()
    {
        // Locked entries ignore clicks. Otherwise the trade center window closes before the
        // mission command runs.
        if (_missionViewModel.Status == EntryStatus.Locked)
            return;
        MonoSingleton<TradeCenterWindow>.instance.CloseWindow();
        _missionViewModel.GoToMission.Execute();
        if (Application.platform != RuntimePlatform.WebGLPlayer)
            GameAnalyticsSDK.Events.GA_Design.NewEvent("GoToMission:" + _missionViewModel.TradeCenterVM.Name+":"+_missionViewModel.Id);
        MarketMadnessGameView.instance.googleAnalytics.LogEvent("Mission", "GoToMission", _missionViewModel.TradeCenterVM.Name + ":" + _missionViewModel.Id);
    }
    public void Init(MissionViewModel missionViewModel)
    {
        _missionViewModel = missionViewModel;
        transform.localScale = new Vector2(1.5f, 1.5f);
        GetLabel.text = _missionViewModel.InitCapital.GetKNotation() + "$";
        MakeLabel.text = ((decimal)_missionViewModel.Goal).GetKNotation() + "$";
        // The entry counts as just unlocked when the trade center's pending unlock number equals
        // this mission's Id.
        missionViewModel.IsNowUnlock = missionViewModel.TradeCenterVM.NumberMissionToUnlock == missionViewModel.Id;
        if (missionViewModel.Status == EntryStatus.Locked)
        {
            LockSprite.gameObject.SetActive(true);
            transform.localScale = AppData.instance.ScaleTo * 1.5f;
        }
        else if (missionViewModel.Star == 0)
        {
            // Unplayed entries grow by tween. The parent grid, if any, is repositioned on each
            // update so neighbours follow the changing size.
            transform.scaleTo(1f, 2f * AppData.instance.ScaleTo).setOnUpdateHandler(e =>
            {
                if(transform.parent.GetComponent<UIGrid>())
                    transform.parent.GetComponent<UIGrid>().ResetPosition();
            });
        }
        else
        {
            againSprite.gameObject.SetActive(true);
            transform.localScale = AppData.instance.ScaleTo * 1.5f;
        }
        if (missionViewModel.IsNowUnlock)
        {
            LockSprite.gameObject.SetActive(true);
            TweenAlpha.Begin(LockSprite.gameObject, 2, 0);
            LockSprite.GetComponent<TweenAlpha>().PlayForward();
            // Clearing the pending number makes the lock fade play only once, on the first Init
            // after unlocking.
            missionViewModel.TradeCenterVM.NumberMissionToUnlock = null;
        }
        // Starts must hold at least as many sprites as the mission's Star count.
        for (int i = 0; i < missionViewModel.Star; i++)
        {
            Starts[i].gameObject.SetActive(true);
        }
        var isNowRun = missionViewModel.Status == EntryStatus.Running;
        // A running mission shows only the now-trading sprite. Otherwise the trade-limit or timer
        // sprite shows, matching whichever label is filled below.
        TimeSprite.gameObject.SetActive(!isNowRun && !missionViewModel.IsTreadeLimit);
        TradeLimitSprite.gameObject.SetActive(!isNowRun && missionViewModel.IsTreadeLimit);
        nowTradeSprite.gameObject.SetActive(isNowRun);
        if (missionViewModel.IsTreadeLimit)
        {
            misisonTradeLimit.text = missionViewModel.RemainsTradesCount.ToString();
        }
        else
        {
            MissionTime.text = Extensions.ToString(TimeSpan.FromMilliseconds(_missionViewModel.Time));
        }
    }


}
