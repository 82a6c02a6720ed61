/*
 * Runs the arena screen for one asset at a time. AssetChange builds a fresh mission holding a
 * single ten-second trade, shows its graph scaled to fit the arena panel and starts value updates.
 * It then asks the backend for an arena trade already open on that asset and restores that trade's
 * state. Selecting a bet or collecting flips the asset's IsActive flag and refreshes the panel
 * sprites. Collecting with under 1000 personal capital offers a capital reset through a popup, and
 * capital changes on the mission are pushed back to the displayed personal capital.
 */
using System;
using System.Collections.Generic;
using GameModels.Game;
using Assets.MarketMadnessGame._Scripts;
using System.Linq;
using UnityEngine;

public class ArenaController : ArenaControllerBase
{
    /// <summary>
    /// Mission of the most recent AssetChange; each call replaces it with a new one.
    /// </summary>
    private MissionViewModel missionViewModel;

    public ArenaController() : base()
    {
    }

    public override void InitializeArena(ArenaViewModel arena) {
	}

    /// <summary>
    /// Copies a new capital into the current mission; value must be a boxed decimal or the cast
    /// throws.
    /// </summary>
    private void _PersonalCapitalProperty_PropertyChanged(object value)
    {

        missionViewModel.Capital = (decimal) value;

    }

    /// <summary>
    /// Set by AssetChange and read by the bet and collect handlers, so those handlers depend on
    /// AssetChange having run first.
    /// </summary>
    private ArenaView arenaView;
    public override void AssetChange(string id)
    {
        // Stops the update and progress coroutines this controller started for the previous asset,
        // so they stop driving a trade that is no longer shown.
        StopAllCoroutines();
        Asset asset = AppData.instance.Arena.Assets[id];
        // Clears the shared guard that LineGenerator sets while fetching values, so the new graph
        // can request data even if an earlier fetch ended before resetting it.
        AppData.instance.IsGetDataCalled = false;
        missionViewModel = MissionController.CreateMission();
        TradeViewModel tradeViewModel = MarketMadnessGameController.instance.LocationController.MissionController.TradeController.CreateTrade();
        tradeViewModel.Id = 0;
        tradeViewModel.AssetId = id;
        tradeViewModel.IsZoomedIn = true;
        tradeViewModel.BetDuration = 10f;
        tradeViewModel.BetTimer = 10f;
        tradeViewModel.feeder = new Feeder();
        tradeViewModel.Payoff = (int)asset.ArenaPayout;
        tradeViewModel.PayBackPercent = (int)asset.ArenaPayback;
        tradeViewModel.Mission = missionViewModel;
        // LineGenerator checks this name to fetch values for this single trade instead of a whole
        // mission's trade list.
        tradeViewModel.Mission.TradeCenterVM = new LocationViewModel
        {
            Name = "Arena",
            TradCenterId = "16d2afef-8261-472c-bc1a-68174ff82a96"
        };
        missionViewModel.Trades.Add(tradeViewModel);
        missionViewModel.Capital = MarketMadnessGameController.instance.MarketMadnessGame.Player.PersonalCapital;
        tradeViewModel.GraphState = EntryStatus.Open;
        missionViewModel.InitCapital = missionViewModel.Capital;

        missionViewModel.RemainsTradesCount = 100000;
        missionViewModel.IsTreadeLimit = true;

        missionViewModel.RemainsTradesCount = int.MaxValue;
        arenaView = MarketMadnessGameView.instance.arenaPanel.GetComponent<ArenaView>();
        List<TradeViewModel> trades = new List<TradeViewModel>() {tradeViewModel};
        var graphView = (GraphView)arenaView.TradeContainer.transform.InstantiateView("ArenaTrade", tradeViewModel);
        float widthGraphView = graphView.GetComponent<UIPanel>().width;
        // The scale is the smaller of the two container-to-graph ratios, with the bet button
        // counted in the height: an 800x450 container and a 400-wide graph that is 250+50 high
        // give ratios 2 and 1.5, so the graph scales to 1.5.
        float widthRatio = arenaView.TradeContainer.width / widthGraphView;
        float heightGraphView = graphView.GetComponent<UIPanel>().height + graphView.ButonBet.height;
        float heightRatio = arenaView.TradeContainer.height / heightGraphView;
        float ratio = Mathf.Min(widthRatio, heightRatio);
        TweenScale tweener = graphView.GetComponent<TweenScale>();
        tweener.from = graphView.transform.localScale;
        tweener.to = new Vector3(ratio, ratio, ratio);
        tweener.ResetToBeginning();
        tweener.PlayForward();
        graphView.gameObject.transform.localPosition = new Vector2(0, 30);
        graphView.ButonBetPowerUp.gameObject.SetActive(false);
        StartCoroutine(MonoSingleton<BackEnd>.instance.UpdateTradeValues(trades, 100));
        tradeViewModel.Mission._CapitalProperty.PropertyChanged += x => _CapitalProperty_PropertyChanged(x, tradeViewModel.Mission);
        tradeViewModel.Collect.OnCommandExecuted += () => Collect_OnCommandExecuted(tradeViewModel);
        tradeViewModel.SelectBet.OnCommandExecuted += () => SelectBet_OnCommandExecuted(tradeViewModel);
        MonoSingleton<BackEnd>.instance.GetArenaStatus((response) =>
        {
            Dictionary<string,ArenaTrade> arenaTrades = new Dictionary<string, ArenaTrade>();
            JSONNode json = JSON.Parse(response)["Trades"];
            for (int i = 0; i < json.Count; i++) {
                // Keys are URL-escaped here, as Asset.Id is, which the trade's AssetId comes from.
                arenaTrades[WWW.EscapeURL((string)json[i]["AssetId"])] = new ArenaTrade(json[i]);
            }
            // If the backend has no arena trade for this asset, the trade keeps the Open state and
            // the default values set above.
            if (!arenaTrades.ContainsKey(tradeViewModel.AssetId)) {
                return;
            }
            var arenaTrade = arenaTrades[tradeViewModel.AssetId];
            tradeViewModel.GraphState = arenaTrade.Status;
            tradeViewModel.Investment = (decimal) arenaTrade.Investment;
            tradeViewModel.BetTimer = arenaTrade.MilisecondsRemaining / 1000;
            tradeViewModel.Bet = arenaTrade.Bet;
            tradeViewModel.BetOnPosition = arenaTrade.StartValue;
            if (tradeViewModel.GraphState == EntryStatus.Running)
            {
                StartCoroutine(this.MarketMadnessGameController.LocationController.MissionController.TradeController.StartProgressBetCR(tradeViewModel));
            }
        });
        // A player already under 1000 capital goes straight to the collect path, which offers the
        // out-of-money popup.
        if (MarketMadnessGameController.instance.MarketMadnessGame.Player.PersonalCapital < 1000) {
            Collect_OnCommandExecuted(tradeViewModel);
        }
    }

    private void SelectBet_OnCommandExecuted(TradeViewModel tradeViewModel)
    {
        AppData.instance.Arena.Assets[tradeViewModel.AssetId].IsActive = true;
        arenaView.initActiveSprites();
    }

    private void Collect_OnCommandExecuted(TradeViewModel tradeViewModel)
    {
        AppData.instance.Arena.Assets[tradeViewModel.AssetId].IsActive = false;
        arenaView.initActiveSprites();
        if (MarketMadnessGameController.instance.MarketMadnessGame.Player.PersonalCapital < 1000) {
            NGUITools.AddChild(MarketMadnessGameView.instance.arenaPanel.gameObject, Resources.Load<GameObject>("OutOfMoneyPopup")).
                GetComponent<OutOfMoneyPopupView>().Show(() =>
            {
                // On Android and in the Windows editor, the popup action only reapplies the
                // current personal capital. On other platforms the backend resets capital, and its
                // integer reply becomes the new personal capital.
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) {
                    tradeViewModel.Mission.Capital = MarketMadnessGameController.instance.MarketMadnessGame.Player.PersonalCapital;
                    tradeViewModel.MissionCapitalProprtyChange.Execute();
                }else{
                    MonoSingleton<BackEnd>.instance.ResetCapital((x) => {
                        MarketMadnessGameController.instance.MarketMadnessGame.Player.PersonalCapital = int.Parse(x);
                        tradeViewModel.Mission.Capital = MarketMadnessGameController.instance.MarketMadnessGame.Player.PersonalCapital;
                        tradeViewModel.MissionCapitalProprtyChange.Execute();
                    });
                }
            });
        }
    }

    void _CapitalProperty_PropertyChanged(object value, MissionViewModel missionViewModel)
    {
        try
        {
            missionViewModel.InitCapital = missionViewModel.Capital;
            StartCoroutine(MarketMadnessGameView.instance.ChangePersonalCapitalCR(Math.Round((decimal)value)));
        }
        catch (Exception)
        {
        }
    }

}
