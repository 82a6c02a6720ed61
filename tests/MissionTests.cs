/*
 * Plays missions through GameHost commands as a player past the tutorial. Each test gets a new
 * game from Lobby.StartPlayed, and the constructor opens New York's mission list before the test
 * body runs. Do sends one command and fails with the full Show output on any error. EurPath and
 * Bet find the EURUSD graph by its place among the shown graphs and bet on it; Bet first waits on
 * ClearMove, so the test chooses whether the bet wins or loses. ServerTrade asks the server for
 * the mission's status, so a test can check what the game reported, and Model, Mission and Eur are
 * read from the controller again on each use.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using GameRunner;
using SimpleJSON;
using UnityEngine;
using Xunit;

// Mission play as a player types it, by a player past the tutorial (device id "played...").
[Collection("Engine")]
public class MissionTests
{
    /// <summary>
    /// Path of the trade views; a child path and a "#n" index are appended to pick one graph.
    /// </summary>
    const string G = "MarketMadnessGame/MissionHUD(Clone)/GraphContainer/TradeView(Clone)";
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so each test plays in its own newly
    /// started game.
    /// </summary>
    readonly GameHost game = Lobby.StartPlayed();
    MarketMadnessGameViewModel Model { get { return MarketMadnessGameController.instance.MarketMadnessGame; } }
    MissionViewModel Mission { get { return MarketMadnessGameController.instance.LocationController.MissionController.CurrentMission; } }
    /// <summary>
    /// EURUSD is the trade the tests bet on; First throws if the mission has no such trade.
    /// </summary>
    TradeViewModel Eur { get { return Mission.Trades.First(t => t.AssetId == "EURUSD"); } }

    public MissionTests()
    {
        Do(Lobby.NewYork);
    }

    string Do(string line)
    {
        string result = game.Command(line);
        // On an error, the failure message carries the command's output and the whole shown state.
        Assert.False(result.StartsWith("error"), result + "\n" + game.Show());
        return result;
    }

    // The EURUSD graph, numbered as show numbers the graphs.
    string EurPath(string child = "")
    {
        var graphs = GameHost.Find("MarketMadnessGame/MissionHUD(Clone)/GraphContainer").GetComponentsInChildren<GraphView>().ToList();
        // FindIndex counts from 0 but the "#n" suffix counts from 1, hence the +1: EURUSD third
        // among the graphs gives "#3".
        return G + child + "#" + (graphs.FindIndex(g => g.Trade == Eur) + 1);
    }

    // Waits for a moment when the rate moves clearly over the bet, then bets the way it goes (win) or the other.
    void Bet(bool win)
    {
        // ClearMove checks a 30-second bet for a move of at least 0.001. If the rate rises and a
        // win is wanted the bet goes Up; if it rises and a loss is wanted it goes Down.
        Do("click " + EurPath("/buttonBet" + (game.ClearMove(Eur, 30, 0.001f) == win ? "Up" : "Down")));
    }

    JsonStatus ServerTrade()
    {
        // The access code is split at '=' and its second part is sent, along with the mission id
        // and the trade centre id.
        var q = new NameValueCollection { { "accessCode", BackEnd.instance.GetAccessCode().Split('=')[1] }, { "missionId", Mission.Id.ToString() },
            { "tradeCenterId", Mission.TradeCenterVM.TradCenterId } };
        return SimpleJSONStatus(GameHost.Server.Handle("/api/StatusMission", q));
    }

    class JsonStatus { public int MissionStatus, EurStatus; public decimal Capital; }

    static JsonStatus SimpleJSONStatus(string text)
    {
        var node = JSON.Parse(text);
        // Picks the trade status whose Id is 1, which the tests read as EURUSD; Capital is read as
        // an integer and then widened to decimal.
        var eur = Enumerable.Range(0, node["TradeStatuses"].Count).Select(i => node["TradeStatuses"][i]).First(t => t["Id"].AsInt == 1);
        return new JsonStatus { MissionStatus = node["Status"].AsInt, EurStatus = eur["Status"].AsInt, Capital = node["Capital"].AsInt };
    }

    [Fact]
    public void PickingATradeCentreShowsOneHudPerMissionWithAmountsAndStars()
    {
        var huds = MonoSingleton<TradeCenterWindow>.instance.GetComponentsInChildren<MissionHUD>();
        Assert.Equal(RunningGameState.SelectMission, Model.RunningGameState);
        // The three HUDs show what each mission takes and what it makes, in thousands.
        Assert.Equal(new[] { "10K$", "20K$", "30K$" }, huds.Select(h => h.GetLabel.text));
        Assert.Equal(new[] { "12K$", "25K$", "36K$" }, huds.Select(h => h.MakeLabel.text));
        // The active star counts per HUD are 1, 1 and 0 for this player.
        Assert.Equal(new[] { 1, 1, 0 }, huds.Select(h => h.Starts.Count(s => s.gameObject.activeSelf)));
        Assert.All(huds, h => Assert.False(h.LockSprite.gameObject.activeSelf));
    }

    [Fact]
    public void StartingAMissionShowsAFedGraphPerTradeAndTakesTheEntryCapital()
    {
        game.StartMission(1);

        Assert.Equal(RunningGameState.InMission, Model.RunningGameState);
        var graphs = GameObject.Find("GraphContainer").GetComponentsInChildren<GraphView>();
        Assert.Equal(Mission.Trades.Select(t => t.AssetId).OrderBy(a => a), graphs.Select(g => g.Trade.AssetId).OrderBy(a => a));
        // Every trade must be ready, with rates already fed, before any betting.
        Assert.All(Mission.Trades, t => Assert.True(t.IsReady && t.feeder.Count > 0));
        // Starting mission 1 moves 10000 of the 100000 capital into the mission, which leaves
        // 90000.
        Assert.Equal(90000m, Model.Player.PersonalCapital);
        Assert.Equal(10000m, Mission.Capital);
    }

    [Fact]
    public void AnEightDigitMissionCapitalCountsUpToItsExactAmount()
    {
        // The player gets 20000000 so that an entry capital of 12345678 can be paid.
        var rich = Lobby.StartPlayed(Lobby.Seed(seed =>
        {
            seed["Player"]["c"] = 20000000;
            seed["TradeCenters"][0]["missions"][0]["initCap"] = 12345678;
        }));
        rich.Run(Lobby.NewYork);
        rich.StartMission(1);
        // The counting label must stop on the exact amount, in currency format with no decimals.
        Assert.Equal(12345678m.ToString("C0"), GameObject.Find("MissionHUD(Clone)").GetComponent<MissionView>().mentorCapitalLabel.text);
    }

    [Fact]
    public void TheStakeMovesByTheIntervalWithinTheMissionCapitalAndFollowsIt()
    {
        game.StartMission(1);
        // The default stake is 5000, half of the 10000 mission capital.
        Assert.Equal(5000m, Eur.Investment);
        Do("call " + EurPath() + " GraphView.ExecuteDecInvestment");
        Assert.Equal(4000m, Eur.Investment);
        // One step down gives 4000; eight steps of 1000 would reach 12000, but the stake stops at
        // the 10000 mission capital.
        for (int i = 0; i < 8; i++) Do("call " + EurPath() + " GraphView.ExecuteIncInvestment");
        Assert.Equal(10000m, Eur.Investment);

        // Betting the whole capital on EURUSD leaves nothing, so the GOLD stake drops to 0.
        Do("click " + EurPath("/buttonBetUp"));

        Assert.Equal(0m, Mission.Trades.First(t => t.AssetId == "GOLD").Investment);
    }

    [Fact]
    public void ABetRunsTakesTheStakeAndTellsTheServer()
    {
        game.StartMission(1);
        Do("click " + EurPath("/buttonBetUp"));
        // The wait lets the bet start and its report reach the server.
        Do("wait 1");

        Assert.Equal(EntryStatus.Running, Eur.GraphState);
        Assert.Equal(5000m, Mission.Capital);
        var server = ServerTrade();
        Assert.Equal(1, server.EurStatus);
        // The server's record matches: EURUSD has status 1 and the capital is 5000 after the 5000
        // stake.
        Assert.Equal(5000m, server.Capital);
    }

    [Fact]
    public void AfterItsDurationTheBetEndsByTheRateAndCollectPaysByTheRule()
    {
        game.StartMission(1);
        Bet(win: true);
        // 31 seconds runs past the end of the 30-second bet.
        Do("wait 31");
        Assert.Equal(EntryStatus.Won, Eur.GraphState);
        Assert.True(GameObject.Find("betEnd").GetComponent<BetEndWindow>().wonPanel.activeSelf);

        Do("click " + G + "/betEnd/collect");

        // A win pays 1.8 times the stake: the 5000 left plus 9000 comes to 14000, and the trade
        // opens again for betting.
        Assert.Equal(5000m + 5000m * 1.8m, Mission.Capital);
        Assert.Equal(EntryStatus.Open, Eur.GraphState);
    }

    [Fact]
    public void ALostBetPaysBackItsShare()
    {
        game.StartMission(1);
        Bet(win: false);
        Do("wait 31");
        Assert.Equal(EntryStatus.Lose, Eur.GraphState);

        Do("click " + G + "/betEnd/collect");

        // A loss gives back a tenth of the stake: the 5000 left plus 500.
        Assert.Equal(5000m + 500m, Mission.Capital);
    }

    [Fact]
    public void PowerUpsEachTakeOneAndDoTheirPartAndWithNoneLeftTheStoreOpens()
    {
        game.StartMission(1);
        Do("click " + EurPath("/buttonBetUp"));
        Do("wait 2");
        // Double up, used two seconds into the bet, doubles the stake to 10000 and takes the other
        // 5000 of capital, leaving 0.
        Do("call " + EurPath() + " GraphView.ExecuteDoubleUp");
        Assert.Equal(10000m, Eur.Investment);
        Assert.Equal(0m, Mission.Capital);
        // Forfeit ends the bet, and collecting it brings the whole 10000 back to the capital.
        Do("call " + EurPath() + " GraphView.ExecuteForfeit");
        Assert.Equal(EntryStatus.Forfeit, Eur.GraphState);
        Do("wait 1");
        Do("click " + G + "/betEnd/collect");
        Assert.Equal(10000m, Mission.Capital);
        Do("click " + EurPath("/buttonBetUp"));
        Do("wait 2");
        // Exit ends the bet early with whatever result the rate gives at that moment.
        Do("call " + EurPath() + " GraphView.ExecuteExit");
        Assert.Contains(Eur.GraphState, new[] { EntryStatus.Won, EntryStatus.Lose, EntryStatus.Tie });
        // Each of the three power-ups was used once, so each count fell from 3 to 2.
        Assert.Equal(new[] { 2, 2, 2 }, Model.Player.PowerUps.Select(p => p.Amount));

        // With no double ups left, asking for one opens the store.
        MarketMadnessGameController.instance.GetPlayerPowerUp(PowerUpType.DoubleUp).Amount = 0;
        Do("click " + G + "/betEnd/collect");
        Do("click " + EurPath("/buttonBetUp"));
        Do("wait 2");
        Do("call " + EurPath() + " GraphView.ExecuteDoubleUp");
        Do("wait 1");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<StoreView>());
    }

    [Fact]
    public void AWonMissionGivesStarsAndRewardReturnsToTheListAndUnlocksACentreByStars()
    {
        game.StartMission(1);
        Bet(win: true);
        Do("wait 31");
        Do("click " + G + "/betEnd/collect");
        Do("call MissionHUD(Clone) MissionView.FinishMissionClick");
        // The wait covers the end-of-mission sequence before the end window is checked.
        Do("wait 8");

        Assert.Equal(RunningGameState.WonMission, Model.RunningGameState);
        var end = UnityEngine.Object.FindObjectOfType<MissionEndWindow>();
        // Finishing on 14000 gives two stars and a reward of 1400.
        Assert.Equal(2, end.stars.Count(s => s.gameObject.activeSelf));
        Assert.Equal("¤1,400", end.rewardLabel.text);
        Do("call EndMissionWindow(Clone) MissionEndWindow.ButtonClicked");
        Do("wait 3");

        Assert.Equal(RunningGameState.SelectMission, Model.RunningGameState);
        // The mission's 14000 and the 1400 reward are among the amounts added back to the capital,
        // and the stars unlock London, whose dialog opens.
        Assert.Equal(90000m + 14000m + 1400m + 5000m, Model.Player.PersonalCapital);
        Assert.True(Model.Locations.First(l => l.Name == "London").IsUnlocked);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<NewTradeCenterDialog>());
    }

    [Fact]
    public void WinningACentresLastMissionReturnsToTheMap()
    {
        // Mission 3 is the centre's last, so after its end window the game goes back to the
        // location map and not to the mission list.
        game.StartMission(3);
        Bet(win: true);
        Do("wait 31");
        Do("click " + G + "/betEnd/collect");
        Do("call MissionHUD(Clone) MissionView.FinishMissionClick");
        Do("wait 8");
        Do("call EndMissionWindow(Clone) MissionEndWindow.ButtonClicked");
        Do("wait 3");

        Assert.Equal(RunningGameState.SelectLocation, Model.RunningGameState);
    }

    [Fact]
    public void WhenTheMissionClockRunsOutTheMissionEndsLost()
    {
        game.StartMission(1);
        Bet(win: false);
        // 302 seconds runs past the 300-second mission clock while the only bet has been lost.
        Do("wait 302");

        Assert.Equal(RunningGameState.LostMission, Model.RunningGameState);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<MissionEndWindow>());
    }

    [Fact]
    public void ReturningFromPauseResyncsTheTimersFromTheServer()
    {
        game.StartMission(1);
        Do("click " + EurPath("/buttonBetUp"));
        Do("wait 5");
        // After the five-second wait, the ten-second pause and the one-second wait, about 16
        // seconds count against both timers: the mission timer is near 284 and the bet timer near
        // 14.
        Do("pause 10");
        Do("wait 1");

        Assert.InRange(Mission.MissionTimer, 300 - 17, 300 - 14);
        Assert.InRange(Eur.BetTimer, 30 - 17, 30 - 15);
        float left = Eur.BetTimer;
        Do("wait 5");
        // Once resynced, the bet timer runs with game time exactly, 5 less after a 5-second wait,
        // and the mission is still running.
        Assert.Equal(left - 5, Eur.BetTimer);
        Assert.Equal(EntryStatus.Running, Mission.Status);
    }
}
