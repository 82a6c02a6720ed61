/*
 * Drives a started game, played by a player past the tutorial, through typed commands (call,
 * click, wait, show) and checks the arena: choosing an asset and a duration, settling bets into
 * the capital and on the server, restoring a running bet, opening without the arena's lead form,
 * and the arena-only product's out-of-money reset. The shared "Engine" xUnit collection keeps
 * these tests from running in parallel with the other tests that use the same host.
 */
using System;
using System.IO;
using System.Linq;
using GameRunner;
using UnityEngine;
using Xunit;

// The arena as a player types it, by a player past the tutorial.
[Collection("Engine")]
public class ArenaTests
{
    const string A = "MarketMadnessGame/arenaPanel/TradeContainer/ArenaTrade(Clone)";
    const string Open = "call MarketMadnessGame MarketMadnessGameView.OpenArena";
    static decimal Capital { get { return MarketMadnessGameController.instance.MarketMadnessGame.Player.PersonalCapital; } }
    /// <summary>
    /// Looked up again on each use, so it follows whichever ArenaTrade clone the path finds at that
    /// moment, including the one made when the arena opens again.
    /// </summary>
    static TradeViewModel Trade { get { return GameHost.Find(A).GetComponent<GraphView>().Trade; } }

    [Fact]
    public void AChosenAssetsBetOfTheChosenDurationSettlesByTheRateIntoTheCapital()
    {
        var game = Lobby.StartPlayed();
        string shown = game.Run(Open, "wait 3", "show");
        // The popups are told apart by their #n suffix; #2 is the one whose value is set to Gold
        // below.
        Assert.Contains("PopupList(Clone)#2: Commodities | Gold", shown);
        Assert.Contains("PopupList(Clone)#5: Bitcoin | BTC/USD", shown);

        game.Run("call MarketMadnessGame/arenaPanel/popupListGrid/PopupList(Clone)#2 UIPopupList.set_value Gold", "wait 3");
        Assert.Equal("GOLD", Trade.AssetId);
        Assert.True(Trade.IsReady && Trade.feeder.Count > 0);
        game.Run("call " + A + " GraphView.SetBetDuration 0.2");
        // The argument 0.2 is expected to set a 20 s bet, the length that ClearMove is then given.
        Assert.Equal(20f, Trade.BetDuration);

        // Two overlapping bets, each the way the rate goes over its 20 s: the server settles each.
        foreach (string wait in new[] { "wait 2", "wait 26" })
            game.Run("click " + A + "/buttonBet" + (game.ClearMove(Trade, 20, 2f) ? "Up" : "Down"), wait);
        // Two stakes of 1000, each returning 1750: 100000 - 2000 + 3500 = 101500.
        Assert.Equal(100000m - 2 * 1000m + 2 * 1750m, Capital);
        // The server's stored capital, field "c" of a fresh login, must agree with the client's
        // when both are compared as whole numbers.
        Assert.Equal((long)Capital, (long)Lobby.ServerLogin()["Player"]["c"]);
    }

    [Fact]
    public void ABetStillRunningOnTheServerIsRestoredWhenTheArenaOpensAgain()
    {
        var game = Lobby.StartPlayed();
        string shown = game.Run(Open, "wait 3", "click " + A + "/buttonBetUp", "wait 2", "show");
        Assert.Matches(@"ArenaTrade\(Clone\)/Guidance/label: \d+ %", shown);
        Assert.Matches(@"ArenaTrade\(Clone\)/spriteUp\(Clone\)/label: \d+", shown);
        game.Run("call MarketMadnessGame MarketMadnessGameView.ExecuteReturn", "wait 1", Open, "wait 2");

        Assert.Equal(EntryStatus.Running, Trade.GraphState);
        Assert.Equal(Bet.Up, Trade.Bet);
        Assert.Equal(1000m, Trade.Investment);
        Assert.InRange(Trade.BetTimer, 1f, 7f);
        // The restored bet's start marker (GraphView.IsReadyChanged).
        var markers = typeof(GraphView).GetField("posInStartBet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        // Exactly one marker, for the one restored bet.
        Assert.Single((System.Collections.IList)markers.GetValue(GameHost.Find(A).GetComponent<GraphView>()));
    }

    [Fact]
    public void WithoutTheArenasOwnLeadFormTheArenaStillOpensWithNoError()
    {
        // The seed is edited before the game starts, to drop the lead form whose ButtonId is
        // ArenaLeftSide.
        var game = Lobby.StartPlayed(Lobby.Seed(seed => seed["LeadForms"].AsArray().Remove(seed["LeadForms"].AsArray().First(f => (string)f["ButtonId"] == "ArenaLeftSide"))));
        Assert.DoesNotContain("Exception", game.Logged(Open, "wait 3"));
        Assert.True(Trade.IsReady);
    }

    [Fact]
    public void TheArenaOnlyProductStartsInTheArenaAndOutOfMoneyTheServerResetsTheCapital()
    {
        // Set for this test only; the finally block puts Android back even when an assertion
        // fails, so later tests in the collection run on it.
        Host.Platform = RuntimePlatform.WebGLPlayer;
        try
        {
            var game = Lobby.StartPlayed(Path.Combine(AppContext.BaseDirectory, "arena-only.json"));
            Assert.Equal(RunningGameState.Arena, MarketMadnessGameController.instance.MarketMadnessGame.RunningGameState);
            Assert.Contains("popup open: MarketMadnessGame/arenaPanel/OutOfMoneyPopup(Clone)", game.Run("wait 2", "show"));

            game.Run("call OutOfMoneyPopup(Clone) OutOfMoneyPopupView.ResetClick", "wait 3");
            Assert.Equal(100000m, Capital);
            Assert.Equal(100000, (long)Lobby.ServerLogin()["Player"]["c"]);
        }
        finally { Host.Platform = RuntimePlatform.Android; }
    }
}
