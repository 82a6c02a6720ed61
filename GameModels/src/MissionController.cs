/*
 * Drives one mission screen from entry to exit. GoToMission resets each trade's data feed, creates
 * the MissionHUD view and marks the game InMission; when the mission is already under way it
 * restores state from the backend through ShowMissionCR. StartBet and the per-second
 * StartProgressBetCR keep capital, remaining trades and the mission clock current. For
 * trade-limited missions, graph-state change handlers decide when to collect or offer more trades.
 * CollectAllTrades opens the end window, and Retrun tears everything down. CurrentMission and
 * MissionView are shared by all of these, so GoToMission must run first.
 */
using System;
using System.Collections;
using System.Linq;
using DarkTonic.MasterAudio;
using GameAnalyticsSDK.Events;
using UnityEngine;

/// <summary>
/// Controller for current mission.
/// </summary>
public class MissionController : MissionControllerBase
{
    public MissionView MissionView;

    /// <summary>
    /// Init mission.
    /// </summary>
    /// <param name="mission"></param>
    public override void InitializeMission(MissionViewModel mission)
    {
    }

    /// <summary>
    /// Started mission.
    /// </summary>
    /// <param name="mission"></param>
    public override void GoToMission(MissionViewModel mission)
    {
        // Each trade gets a fresh feeder and is marked not ready, so graph data is fetched again
        // for this visit.
        base.GoToMission(mission);
        mission.Trades.ToList().ForEach(t => { t.feeder = new Assets.MarketMadnessGame._Scripts.Feeder(); t.IsReady = false; AppData.instance.IsGetDataCalled = false;
        });

        // CurrentMission is taken from the created view rather than from the argument, so later
        // handlers read the model the view is bound to.
        this.MissionView = MarketMadnessGameView.instance.transform.InstantiateView("MissionHUD", mission) as MissionView;

        this.CurrentMission = this.MissionView.Mission;

        // TradeController.StartProgressBetCR stops unless the game state is InMission or Arena, so
        // this must be set before any trade countdown runs.
        MarketMadnessGameController.instance.MarketMadnessGame.RunningGameState = RunningGameState.InMission;
        // Every trade's countdown starts at its full duration; ShowMissionCR may overwrite it for
        // trades already running on the server.
        mission.Trades.ToList().ForEach(t => t.BetTimer = t.BetDuration);


        // A mission that is not Open has been played before, so its status, capital, clock and
        // trades are reloaded from the backend.
        if (mission.Status != EntryStatus.Open)
        StartCoroutine(this.ShowMissionCR(this.MissionView.Mission));

        if (mission.IsTreadeLimit)
        {
            foreach (var t in mission.Trades)
            {
                // Subscribed here and unsubscribed in Retrun, so the handler runs only while this
                // mission screen exists.
                t._GraphStateProperty.PropertyChanged += _GraphStateProperty_PropertyChanged;
            }
            // Runs the check once right away, with a value the handler ignores, so a mission that
            // is already settled is handled without waiting for a change.
            this._GraphStateProperty_PropertyChanged(EntryStatus.Open);
        }
    }

    void _GraphStateProperty_PropertyChanged(object value)
    {
        // Acts only when every trade is either Close or Open, that is, when none is still in play.
        if (!CurrentMission.Trades.All(t => t.GraphState.MatchOne(EntryStatus.Close, EntryStatus.Open)))
            return;

        // More trades remain and capital is at least 2000, so the player can keep trading.
        if (CurrentMission.RemainsTradesCount > 0 && CurrentMission.Capital >= 2000)
            return;

        // collect automatically on platforms other than Android
        if (Application.platform != RuntimePlatform.Android)
        {
            this.MissionView.ExecuteCollectAllTrades();
            return;
        }

        // On Android, a mission out of trades with capital above 2000 but below its goal gets a
        // BuyTrades offer; for example capital 3000 against goal 10000 shows it, and capital 12000
        // collects instead.
        if (CurrentMission.RemainsTradesCount == 0 && CurrentMission.Capital > 2000 && CurrentMission.Capital < CurrentMission.Goal)
        {
            var buyTrade = NGUITools.AddChild(this.MissionView.gameObject, UFrame.ViewManager.FindView("BuyTrades"));
            var buyTradesView = buyTrade.GetComponent<BuyTradesView>();
        
            buyTradesView.Show(CurrentMission);
      
        }
        else if (!this.MissionView.IsFinishClicked)
        {
            this.MissionView.ExecuteCollectAllTrades();
        }
    }

    /// <summary>
    /// Return from hibernation.
    /// </summary>
    /// <param name="mission"></param>
    public override void ReturnFromHibarnaet(MissionViewModel mission)
    {
        StartCoroutine(this.ReturnFromHibarnaetCR(mission));
    }

    private IEnumerator ReturnFromHibarnaetCR(MissionViewModel mission)
    {
        // Waits two frames before rebuilding the feeds.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        mission.Trades.ToList().ForEach(t => t.feeder = new Assets.MarketMadnessGame._Scripts.Feeder());

        // Stops this controller's running coroutines, including the mission countdown, so that
        // ShowMissionCR can start a fresh one.
        StopAllCoroutines();
        StartCoroutine(BackEnd.instance.UpdateTradeValues(mission.Trades.ToList(), 100));
        if (mission.Status != EntryStatus.Open)
            StartCoroutine(this.ShowMissionCR(this.MissionView.Mission));
        this.MissionView.initGraphs();

    }

    /// <summary>
    /// Called by TradeController when a bet is placed: it uses up one allowed trade, takes the
    /// stake from capital and starts the mission on its first bet.
    /// </summary>
    public void StartBet(MissionViewModel mission, decimal invested)
    {
        if (mission.IsTreadeLimit)
            mission.RemainsTradesCount--;

        mission.Capital -= invested;

        if (mission.Status == EntryStatus.Open)
        {
            mission.Status = EntryStatus.Running;
            // Trade-limited missions have no mission clock; their end is decided by the
            // graph-state handler.
            if (!mission.IsTreadeLimit)
                StartCoroutine(this.StartProgressBetCR(mission));
        }
    }

    /// <summary>
    /// Return form mission.
    /// </summary>
    /// <param name="mission"></param>
    public override void Retrun(MissionViewModel mission)
    {
        MarketMadnessGameView.instance.googleAnalytics.LogEvent("Mission", "BackMissionClick", mission.TradeCenterVM.Name + ":" + mission.Id, 0);

        if (Application.platform != RuntimePlatform.WebGLPlayer)
            GA_Design.NewEvent("BackMissionClick:" + mission.TradeCenterVM.Name + ":" + mission.Id);

            // When a popup is open that is not a YourMissionView, or is a NetworkDialog, the back
            // action closes it (if allowed) and stays in the mission.
            if (MarketMadnessGameView.instance.popupBase != null)
            {
                if (!((MarketMadnessGameView.instance.popupBase as YourMissionView) != null) || (MarketMadnessGameView.instance.popupBase as NetworkDialog) != null)
                {
                    if (MarketMadnessGameView.instance.popupBase.isCloseableFromBack)
                        MarketMadnessGameView.instance.popupBase.Hide();
                    return;
                }
            }
        
        // Stops the mission and status coroutines before the view they use is destroyed.
        StopAllCoroutines();

        mission.Trades.ToList().ForEach(t => { t.feeder = new Assets.MarketMadnessGame._Scripts.Feeder(); t.IsReady = false;});
        this.MissionView.Destroy();
        this.MissionView = null;

        if (CurrentMission.IsTreadeLimit)
        {
            foreach (var t in CurrentMission.Trades)
            {
                t._GraphStateProperty.PropertyChanged -= _GraphStateProperty_PropertyChanged;
            }
        }

        // Only the first location marked CanUnlock is synced with the backend.
        var unlockedLocation = MarketMadnessGameView.instance.MarketMadnessGame.Locations.Where(l => l.CanUnlock).FirstOrDefault();
        if( unlockedLocation!= null)
        GameDataSync.instance.SyncTradeCenter(AppData.instance.tradeCenters[unlockedLocation.TradCenterId]);
        MarketMadnessGameController.instance.ReturnHelper();
    }

    public IEnumerator ShowMissionCR(MissionViewModel mission)
    {
        // Input is blocked until the status reply arrives, and unblocked at the end of the
        // callback.
        this.MissionView.BlockColider.SetActive(true);

        yield return StartCoroutine(BackEnd.instance.StatusMission(mission.Id
            , mission.TradeCenterVM.TradCenterId, response =>
            {
                // The reply can arrive after the player has left, so a missing CurrentMission
                // means the result is discarded.
                if (this.CurrentMission == null)
                    return;

                var jsonResult = JSON.Parse(response);
                JSONNode tradesJSON = jsonResult["TradeStatuses"];

                mission.Status = (EntryStatus)jsonResult["Status"].AsInt;
                string capital = jsonResult["Capital"];
                // The server sends the text "null" when no capital is stored yet, and the mission
                // then starts from InitCapital.
                mission.Capital = (capital == "null") ? mission.InitCapital : (decimal)jsonResult["Capital"].AsInt;
  
                // The server gives milliseconds; for example "90000" becomes a MissionTimer of 90
                // seconds.
                mission.MissionTimer = (float)(double.Parse(jsonResult["MiliSecondsRemaining"], System.Globalization.CultureInfo.InvariantCulture) / 1000.0);

                if (mission.Status == EntryStatus.Running && !mission.IsTreadeLimit)
                    StartCoroutine(this.StartProgressBetCR(mission));

                for (int i = tradesJSON.Count - 1; i >= 0; i--)
                {

                    // Trades are matched by Id; ids not in this mission are skipped.
                    var trade = this.CurrentMission.Trades.Where(a => a.Id == tradesJSON[i]["Id"].AsInt).FirstOrDefault();
                    if (trade != null)
                    {
                        trade.GraphState = (EntryStatus)tradesJSON[i]["Status"].AsInt;
                        // Timers, stake and direction are restored only for trades in play, not
                        // for Close, NoTime or Open ones.
                        if (!trade.GraphState.MatchOne(EntryStatus.Close, EntryStatus.NoTime, EntryStatus.Open))
                        {
                            // The double is cast to long before dividing, so whole seconds remain:
                            // 1500.7 ms becomes 1500, then 1.
                            trade.BetTimer = (long)(double.Parse(tradesJSON[i]["MiliSecondsRemaining"], System.Globalization.CultureInfo.InvariantCulture)) / 1000;
                            trade.BetOnPosition = tradesJSON[i]["StartValue"].AsFloat;
                            trade.Investment = tradesJSON[i]["Investment"].AsInt;

                            if (tradesJSON[i].Contains("PlayDirection") && !string.IsNullOrEmpty(tradesJSON[i]["PlayDirection"]))
                            {
                                // A PlayDirection of 1 means Up; any other value means Down.
                                trade.Bet = tradesJSON[i]["PlayDirection"].AsInt == 1 ? Bet.Up : Bet.Down;
                            }

                            if (trade.GraphState == EntryStatus.Running)
                            {
                                StartCoroutine(TradeController.StartProgressBetCR(trade));
                            }

                        }

                    }
                }

                    // The view may have been destroyed by Retrun while the request was pending.
                    if (this.MissionView != null)
                        this.MissionView.BlockColider.SetActive(false);
            }));
    }

    /// <summary>
    /// Returns false while any trade can still change the outcome, and on true it collects all
    /// trades as a side effect. With no trades it collects at once.
    /// </summary>
    private bool IsMissionFinished() 
    {
        foreach (var t in CurrentMission.Trades)
        {
            if (t == null)
                return false;

            if (t.GraphState == EntryStatus.Close)
                continue;

            if (t.GraphState == EntryStatus.Running)
                return false;

            // A trade that is no longer Open still keeps the mission going while the clock has
            // more time than the trade's duration.
            if (t.GraphState != EntryStatus.Open && CurrentMission.MissionTimer > t.BetDuration)
                return false;
            // An Open trade keeps the mission going while it still fits in the remaining time and
            // there is capital left.
            if (CurrentMission.MissionTimer > t.BetDuration && CurrentMission.Capital > 0)
                return false;

        }
        this.MissionView.ExecuteCollectAllTrades();
        return true;
    }

    /// <summary>
    /// The mission clock runs only while IsMissionFinished is false; that check collects the trades
    /// when it ends the loop.
    /// </summary>
    private IEnumerator StartProgressBetCR(MissionViewModel mission)
    {
        while (!IsMissionFinished())
        {
            yield return new WaitForSeconds(1.0f);
            mission.MissionTimer--;
            foreach (var Trade in mission.Trades.Where(t => t.GraphState == EntryStatus.Open))
            {
                // An Open trade that no longer fits in the remaining time is closed out: with the
                // timer at 30 after the tick and a duration of 30, 30 > 29 sets NoTime.
                if (Trade.BetDuration > mission.MissionTimer - 1.0f)
                {
                    Trade.GraphState = EntryStatus.NoTime;
                }
            }
        }
    }

    public override void CollectAllTrades(MissionViewModel missionViewModel)
    {
        MissionView.BlockColiderForAnimation.SetActive(false);
        // Time is in milliseconds; for example 120000 resets the clock to 120 seconds.
        missionViewModel.MissionTimer = missionViewModel.Time / 1000;
        // Looks for the next mission by Id + 1 that is still Close; a won mission records its Id
        // as the one to unlock.
        var m = missionViewModel.TradeCenterVM.Missions.Where(t => t.Id == missionViewModel.Id + 1 &&
                t.Status == EntryStatus.Close).FirstOrDefault();

        if (m != null && missionViewModel.Status == EntryStatus.Won)
        {
            missionViewModel.TradeCenterVM.NumberMissionToUnlock = m.Id;
        }

        // The player's capital is stored before the end window opens, so the old value stays
        // available once it changes.
        MarketMadnessGameController.instance.OldPersonalCapital = MarketMadnessGameController.instance.MarketMadnessGame.Player.PersonalCapital;
        var missionEnd = NGUITools.AddChild(this.MissionView.gameObject, UFrame.ViewManager.FindView("EndMissionWindow"));

        var missionEndWindow = missionEnd.GetComponent<MissionEndWindow>();

        missionEndWindow.Show(this.MissionView);


    }

    public MissionViewModel CurrentMission { get; set; }
}
