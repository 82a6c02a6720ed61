/*
 * Handles one trade's life inside a mission: setting the default stake from capital, placing a
 * bet, counting it down and settling it as Won, Tie or Lose. It also handles the Exit, Forfeit and
 * DoubleUp power-ups and stake changes. SelectBet tells MissionController.StartBet to deduct the
 * stake and then starts either StartProgressBetCR or, for one fixed trade-center id,
 * StartArenaProgressBetCR. The countdowns end themselves when the trade leaves Running or the game
 * leaves InMission/Arena, which is how Exit and Forfeit cut a bet short. Each action reports to
 * the backend and to analytics.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using GameAnalyticsSDK.Events;
using UnityEngine;

/// <summary>
/// Controller for Trade.
/// </summary>
public class TradeController : TradeControllerBase
{
    /// <summary>
    /// Init Trade.
    /// </summary>
    /// <param name="trade"></param>
    public override void InitializeTrade(TradeViewModel trade)
    {
    }

    /// <summary>
    /// While a trade is open, its default stake follows mission capital, rounded down to hundreds:
    /// capital 5000 gives 2500, 5500 gives 2700.
    /// </summary>
    public override void MissionCapitalProprtyChange(TradeViewModel trade, decimal arg)
    {
        base.MissionCapitalProprtyChange(trade, arg);

        if (trade.GraphState == EntryStatus.Open)
        {
            trade.Investment = (decimal.Truncate(trade.Mission.Capital / 2 / 100) * 100);
            // For this fixed trade-center id the stake is always 1000, whatever the capital.
            if (trade.Mission.TradeCenterVM.TradCenterId == "16d2afef-8261-472c-bc1a-68174ff82a96")
            {
                trade.Investment = 1000;
            }
        }

    }

    public override void SelectBet(TradeViewModel trade, Bet bet)
    {
        
        MarketMadnessGameView.instance.googleAnalytics.LogEvent("Trade", "StartTrade", trade.Mission.TradeCenterVM.Name + ":" + "mission" + trade.Mission.Id + ":" + AppData.instance.assets[trade.AssetId].Title, 0);

        if (Application.platform != RuntimePlatform.WebGLPlayer)
            GA_Design.NewEvent("StartTrade:" + trade.Mission.TradeCenterVM.Name + ":" + "mission" + trade.Mission.Id + ":" + AppData.instance.assets[trade.AssetId].Title, 0f);

        base.SelectBet(trade, bet);
        trade.Bet = bet;
        // Read before the state is set to Running below, because the capital deduction and backend
        // call depend on whether the trade was Open.
        var openFlag = trade.GraphState == EntryStatus.Open;
        // The value when the bet is placed is the reference the result is later compared against.
        trade.BetOnPosition = trade.LastValue;

        trade.GraphState = EntryStatus.Running;
        // Power-up flags are cleared for each new bet, so each one can be used once per bet.
        trade.DoubleUpUsed = false;
        trade.ForfeitUsed = false;
        trade.ExitUsed = false;

        var tradeCenterId = trade.Mission.TradeCenterVM.TradCenterId;
        if (openFlag || tradeCenterId == "16d2afef-8261-472c-bc1a-68174ff82a96")
        {
            this.MissionController.StartBet(trade.Mission, trade.Investment);
            // The backend gets 1 for Up and -1 for Down.
            var playBetDiraction = (trade.Bet == Bet.Up) ? 1 : -1;
            if (Debug.isDebugBuild)
            {
                Debug.Log("start trade on :time:" + trade.LastKey + ". value:" + trade.LastValue);
            }

            StartCoroutine(BackEnd.instance.PlayTrade(trade.Investment, trade.Id, trade.Mission.Id, tradeCenterId, trade.LastKey, playBetDiraction, trade.BetOnPosition, trade.AssetId));
        }

        // Trades in this trade center are settled locally by StartArenaProgressBetCR; all others
        // use StartProgressBetCR and the trade's Won/Tie flags.
        if (trade.Mission.TradeCenterVM.TradCenterId == "16d2afef-8261-472c-bc1a-68174ff82a96")
        {
            this.StartCoroutine(this.StartArenaProgressBetCR(trade));
        }
        else
        {
            this.StartCoroutine(this.StartProgressBetCR(trade));
        }
    }

    public IEnumerator StartArenaProgressBetCR(TradeViewModel trade)
    {
        // Stake, payoff, payback, direction and start value are copied before ResetBet runs, and
        // the settlement below uses only these copies.
        var sec = (int)trade.BetDuration;
        var Investment = trade.Investment;
        var Payoff = trade.Payoff;
        var PayBackPercent = trade.PayBackPercent;
        var bet = trade.Bet;
        var BetOnPosition = trade.BetOnPosition;

        trade.ResetBet.Execute();
        while (sec > 0)
        {
            // Leaving the Arena state abandons the bet without a result or payout.
            if (!MarketMadnessGameController.instance.MarketMadnessGame.RunningGameState.MatchOne(RunningGameState.Arena))
            {
                yield break;
            }
            yield return new WaitForSeconds(1);
            sec--;
        }

        trade.GraphState = EntryStatus.Running;
		trade.GraphState = EntryStatus.Open;
        decimal MoneyToAdd = 0;
        var won = ((bet == Bet.Up && trade.LastValue > BetOnPosition)
            || (bet == Bet.Down && trade.LastValue < BetOnPosition));
        EntryStatus status;
        string AudioClipName = "Collect (Win)";
        if (won)
        {
			// A win returns the stake plus payoff percent: 1000 at Payoff 80 gives 1000 × 1.8 =
			// 1800.
			MoneyToAdd += Investment * (decimal)(Payoff / 100.0f + 1.0f);
            status = EntryStatus.Won;

        }
        else if (trade.LastValue == BetOnPosition)
        {
            // An exact tie returns the stake unchanged.
            MoneyToAdd += Investment;
            status = EntryStatus.Tie;
        }
        else
        {
            status = EntryStatus.Lose;
            AudioClipName = "lose_trade_1";
            // A loss returns only the payback percent: 1000 at PayBackPercent 10 gives 100.
            MoneyToAdd += (decimal)(PayBackPercent / 100.0f) * Investment;
        }
        MasterAudio.PlaySound(AudioClipName);

        // End trade.
        MonoSingleton<BackEnd>.instance.StartCoroutine(MonoSingleton<BackEnd>.instance.EndTrade(trade, (int)status));

        // The graph view is found by its instantiated object name, and the animation gets the
        // payout cast to int.
        GraphView graphView = (GameObject.Find("ArenaTrade(Clone)")).GetComponent<GraphView>();
        graphView.StartArenaCapitalAnimation((int)MoneyToAdd);
        // Capital is credited two seconds later in updateCapital, not right away.
        StartCoroutine(updateCapital(trade, MoneyToAdd));
    }

    private IEnumerator updateCapital(TradeViewModel trade, decimal MoneyToAdd)
    {
        yield return new WaitForSeconds(2);
        trade.Mission.Capital += MoneyToAdd;
    }

    public IEnumerator StartProgressBetCR(TradeViewModel trade)
    {
        while (trade.BetTimer > 0)
        {
            // Any state other than Running ends the countdown without settling; Exit and Forfeit
            // set such states.
            if (trade.GraphState != EntryStatus.Running ||
                !MarketMadnessGameController.instance.MarketMadnessGame.RunningGameState.MatchOne(RunningGameState.InMission, RunningGameState.Arena))
            {
                yield break;
            }
            yield return new WaitForSeconds(1);
            trade.BetTimer--;
        }

        // A forfeited bet is not settled or reported here, since Forfeit has already told the
        // backend.
        if (trade.ForfeitUsed)
        {
            yield break;
        }
        if (trade.Won)
        {
            trade.GraphState = EntryStatus.Won;

            if (Application.platform != RuntimePlatform.WebGLPlayer)
                GA_Design.NewEvent("EndBet:Won", 0f);

            MarketMadnessGameView.instance.googleAnalytics.LogEvent("Trade", "won", trade.Mission.TradeCenterVM.Name + ":" + "mission" + trade.Mission.Id + ":" + AppData.instance.assets[trade.AssetId].Title, (long)trade.Investment);
            
        }
        else if (trade.Tie)
        {            
            trade.GraphState = EntryStatus.Tie;

            if (Application.platform != RuntimePlatform.WebGLPlayer)
                GA_Design.NewEvent("EndBet:Tie", 0f);

            MarketMadnessGameView.instance.googleAnalytics.LogEvent("Trade", "Tie", trade.Mission.TradeCenterVM.Name + ":" + "mission" + trade.Mission.Id + ":" + AppData.instance.assets[trade.AssetId].Title, (long)trade.Investment);
        }
        else
        {            
            trade.GraphState = EntryStatus.Lose;
            if (Application.platform != RuntimePlatform.WebGLPlayer)
                GA_Design.NewEvent("EndBet:Lose", 0f);

            MarketMadnessGameView.instance.googleAnalytics.LogEvent("Trade", "Lose", trade.Mission.TradeCenterVM.Name + ":" + "mission" + trade.Mission.Id + ":" + AppData.instance.assets[trade.AssetId].Title, (long)trade.Investment);
        }
        
        // End trade.
        MonoSingleton<BackEnd>.instance.StartCoroutine(MonoSingleton<BackEnd>.instance.EndTrade(trade,0));
    }

    /// <summary>
    /// Closes a running bet early at its current result, using one Exit power-up.
    /// </summary>
    public override void Exit(TradeViewModel trade)
    {
        base.Exit(trade);
        PowerUpViewModel p = MarketMadnessGameController.instance.GetPlayerPowerUp(PowerUpType.Exit);
        // With no Exit power-up, or a zero amount, the shop opens instead.
        if (p == null || p.Amount < 1)
        {
            MarketMadnessGameView.instance.OpenShop("Exit:" + trade.Mission.TradeCenterVM.Name + ":" + "mission" + trade.Mission.Id + ":");
            return;
        }

        if (trade.ForfeitUsed || trade.ExitUsed || trade.GraphState != EntryStatus.Running)
        {
            return;
        }

        // The bet must have run for at least one second: with a duration of 30, a timer of 30
        // gives 0 and is ignored, and 29 gives 1 and is allowed.
        if (trade.BetDuration - trade.BetTimer < 1)
        {
            return;
        }

        trade.ExitUsed = true;
        
        if (Debug.isDebugBuild)
        {
            Debug.Log("exit trade on :time:" + trade.LastKey + ". value:" + trade.LastValue);
        }

        // The result is fixed from the trade's current Won/Tie flags; since the state leaves
        // Running, StartProgressBetCR stops on its next tick.
        if (trade.Won)
        {
            trade.GraphState = EntryStatus.Won;
            if (Application.platform != RuntimePlatform.WebGLPlayer)
                GA_Design.NewEvent("UsePowerUp:Exit:Won");
        }
        else if (trade.Tie)
        {
            trade.GraphState = EntryStatus.Tie;
            if (Application.platform != RuntimePlatform.WebGLPlayer)
                GA_Design.NewEvent("UsePowerUp:Exit:Tie");
        }
        else
        {
            trade.GraphState = EntryStatus.Lose;
            if (Application.platform != RuntimePlatform.WebGLPlayer)
                GA_Design.NewEvent("UsePowerUp:Exit:Lose");
        }

        #region backend
        StartCoroutine(BackEnd.instance.UseExit(trade));
        #endregion

        MarketMadnessGameView.instance.googleAnalytics.LogEvent("PowerUp", "Exit", trade.Mission.TradeCenterVM.Name + ":" + "mission" + trade.Mission.Id + ":" + AppData.instance.assets[trade.AssetId].Title, (long)trade.Investment);
    }

    /// <summary>
    /// Gives up a bet, using one Forfeit power-up. Unlike Exit, it does not require the trade to be
    /// Running.
    /// </summary>
    public override void Forfeit(TradeViewModel trade)
    {
        base.Forfeit(trade);
        PowerUpViewModel p = MarketMadnessGameController.instance.GetPlayerPowerUp(PowerUpType.Forfeit);
        if (p == null || p.Amount < 1)
        {
            MarketMadnessGameView.instance.OpenShop("Forfeit:" + trade.Mission.TradeCenterVM.Name + ":" + "mission" + trade.Mission.Id + ":");
            return;
        }

        if (trade.ForfeitUsed || trade.ExitUsed)
        {
            return;
        }

        if (trade.BetDuration - trade.BetTimer < 1)
        {
            return;
        }

        // Forfeit stops StartProgressBetCR through the state check, and ForfeitUsed stops it
        // settling if the countdown has already ended.
        trade.GraphState = EntryStatus.Forfeit;
        trade.ForfeitUsed = true;

        StartCoroutine(BackEnd.instance.UsePowerUp(PowerUpType.Forfeit, trade.Mission.Id, trade.Mission.TradeCenterVM.TradCenterId, trade.Id.ToString()));
        MasterAudio.PlaySound("lose_trade_1");
        trade.GraphState = EntryStatus.Forfeit;
        if (Application.platform != RuntimePlatform.WebGLPlayer)
            GA_Design.NewEvent("UsePowerUp:Forfeit");

        MarketMadnessGameView.instance.googleAnalytics.LogEvent("PowerUp", "Forfeit", trade.Mission.TradeCenterVM.Name + ":" + "mission" + trade.Mission.Id + ":" + AppData.instance.assets[trade.AssetId].Title, (long)trade.Investment);
    }

    public override void DoubleUp(TradeViewModel trade)
    {
        base.DoubleUp(trade);
        // Only the flag and analytics are handled here; SelectBet clears the flag for the next
        // bet.
        trade.DoubleUpUsed = true;

        if (Application.platform != RuntimePlatform.WebGLPlayer)
            GA_Design.NewEvent("UsePowerUp:DoubleUp");

        MarketMadnessGameView.instance.googleAnalytics.LogEvent("PowerUp", "DoubleUp", trade.Mission.TradeCenterVM.Name + ":" + "mission" + trade.Mission.Id + ":" + AppData.instance.assets[trade.AssetId].Title, (long)trade.Investment);
    }

    public override void DecInvestment(TradeViewModel trade)
    {
        // The stake may not go below zero: a stake of 200 with an interval of 500 would give -300,
        // so the call does nothing.
        if (trade.Investment - trade.InvestedInterval < 0)
            return;

        MasterAudio.PlaySound("Choose Amount");
        base.DecInvestment(trade);
        trade.Investment -= trade.InvestedInterval;
        if (Application.platform != RuntimePlatform.WebGLPlayer)
            GA_Design.NewEvent("DecInvestment:" + trade.Mission.TradeCenterVM.Name + ":" + trade.Mission.Id);

        MarketMadnessGameView.instance.googleAnalytics.LogEvent("Trade", "DecInvestment", trade.Mission.TradeCenterVM.Name + ":" + "mission" + trade.Mission.Id + ":" + AppData.instance.assets[trade.AssetId].Title, (long)trade.Investment);
    }

    public override void IncInvestment(TradeViewModel trade)
    {
        // The stake may not exceed mission capital: 2500 plus 1000 against capital 3000 would be
        // 3500, so the call does nothing.
        if (trade.Investment + trade.InvestedInterval > trade.Mission.Capital)
            return;

        MasterAudio.PlaySound("Choose Amount");
        base.IncInvestment(trade);
        trade.Investment += trade.InvestedInterval;
        
        MarketMadnessGameView.instance.googleAnalytics.LogEvent("Trade", "IncInvestment", trade.Mission.TradeCenterVM.Name + ":" + "mission" + trade.Mission.Id + ":" + AppData.instance.assets[trade.AssetId].Title, (long)trade.Investment);
        
        if (Application.platform != RuntimePlatform.WebGLPlayer)
            GA_Design.NewEvent("IncInvestment:" + trade.Mission.TradeCenterVM.Name + ":" + trade.Mission.Id);
    }

}
