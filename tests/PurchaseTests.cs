/*
 * Covers paid actions: store bundles, unlocking a trade centre, the special offer and buying more
 * trades in a mission. Each test starts a fresh game. A first purchase is refused, with "Purchase
 * not completed" logged and nothing credited; the test then calls SucceedNextPurchaseForTest so
 * the next purchase goes through. It checks the credit in the model, the dialog that follows, and
 * the player stored on the server. Some credits reach the capital only when their dialog closes,
 * so those tests hide the dialog and wait before checking.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameRunner;
using UnityEngine;
using Xunit;

// Purchases through the billing stand-in: a player's try is refused; a paid one only after the
// test's own SucceedNextPurchaseForTest.
[Collection("Engine")]
public class PurchaseTests
{
    /// <summary>
    /// Path prefix of the store's child objects.
    /// </summary>
    const string Store = "MarketMadnessGame/hoverPanel/StoreView(Clone)/";
    /// <summary>
    /// The second location view, which is London.
    /// </summary>
    const string London = "MarketMadnessGame/locations/grid/LocationView(Clone)#2";

    static MarketMadnessGameViewModel Game { get { return MarketMadnessGameController.instance.MarketMadnessGame; } }

    /// <summary>
    /// Counts of the three power-ups in model order, matched against the server's dc, ec and fc.
    /// </summary>
    static int[] PowerUps() { return Game.Player.PowerUps.Select(p => p.Amount).ToArray(); }

    [Fact]
    public void StoreListsTheServersBundlesRefusesAnUnpaidBuyAndCreditsAndReportsAPaidOne()
    {
        var game = StartTests.StartGame(out _);
        string shown = game.Run("call MarketMadnessGame MarketMadnessGameView.OpenShopClick", "show");
        // Slot 4 sells 5 of each power-up, plus a bonus of 2.
        Assert.Contains(Store + "PowerUpSprite/slot4/Countlbl: 5", shown);
        Assert.Contains(Store + "PowerUpSprite/slot4/Bunoslbl: 2", shown);
        Assert.Contains(Store + "CoinsSprite/slot2/Countlbl: 150K", shown);
        string buyAll = "call " + Store + "PowerUpSprite/slot4 BundelItemView.purchaseProduct";

        // Without the success flag the purchase is refused: each count stays at 3 and the store
        // stays open.
        Assert.Contains("Purchase not completed", game.Logged(buyAll));
        Assert.Equal(new[] { 3, 3, 3 }, PowerUps());
        Assert.NotNull(GameObject.Find("StoreView(Clone)"));

        GoogleIAB.SucceedNextPurchaseForTest();
        game.Run(buyAll, "wait 1");
        // 3 + 5 + 2 = 10 of each; the store closes and the congratulations dialog shows the 7
        // added.
        Assert.Equal(new[] { 10, 10, 10 }, PowerUps());
        Assert.Null(GameObject.Find("StoreView(Clone)"));
        Assert.Equal("7", GameObject.Find("congratulationsDialog(Clone)").GetComponent<congratulationsDialog>().label.text);
        // The server's dc, ec and fc each read 10.
        Assert.Equal(new[] { 10, 10, 10 }, new[] { "dc", "ec", "fc" }.Select(k => (int)Lobby.ServerLogin()["Player"][k]));
    }

    [Fact]
    public void BoughtCoinsAreAddedToTheCapitalWhenTheDialogCloses()
    {
        var game = StartTests.StartGame(out _);
        game.Run("call MarketMadnessGame MarketMadnessGameView.OpenShopClick");
        GoogleIAB.SucceedNextPurchaseForTest();
        game.Run("call " + Store + "CoinsSprite/slot1 BundelItemView.purchaseProduct", "wait 1");
        // While the dialog is open the capital stays at 100000; closing it adds the 50000 in coins
        // for 150000, and the server stores the same amount.
        Assert.Equal(100000m, Game.Player.PersonalCapital);

        game.Run("call congratulationsDialog(Clone) congratulationsDialog.Hide", "wait 3");
        Assert.Equal(150000m, Game.Player.PersonalCapital);
        Assert.Equal(150000, (long)Lobby.ServerLogin()["Player"]["c"]);
    }

    [Fact]
    public void TheNextTradeCentreOpensOnlyWhenPaidAndCreditsItsBonus()
    {
        var game = StartTests.StartGame(out _, "after-tutorial.json");
        var london = GameHost.Find(London).GetComponent<LocationViewHUD>().Location;
        // After the tutorial London can be unlocked but isn't yet; going there starts a purchase.
        Assert.True(london.CanUnlock);

        Assert.Contains("Purchase not completed", game.Logged("call " + London + " LocationViewHUD.ExecuteGoToLocation", "wait 1"));
        Assert.False(london.IsUnlocked);

        GoogleIAB.SucceedNextPurchaseForTest();
        // A paid unlock opens London with its 2 missions, and closing the dialog credits the
        // bonus, which brings the capital to 105000.
        game.Run("call " + London + " LocationViewHUD.ExecuteGoToLocation", "wait 1");
        Assert.True(london.IsUnlocked);
        Assert.Equal(2, london.Missions.Count);
        game.Run("call NewTradeCenterDialog(Clone) NewTradeCenterDialog.Hide", "wait 3");
        Assert.Equal(105000m, Game.Player.PersonalCapital);
    }

    [Fact]
    public void TheSpecialOfferCountsDownWhileShownAndAcrossLobbyVisitsAndIsGoneOnceExpired()
    {
        var game = StartTests.StartGame(out _, "after-tutorial.json");
        // The after-tutorial seed shows a two-minute special offer in the lobby.
        Assert.Contains("SpecialOffer/titleLabel: Two-minute offer", game.Run("show"));
        // Reads the timer label as mm:ss and turns it into seconds.
        Func<double> left = () => TimeSpan.ParseExact(GameObject.Find("timerLabel").GetComponent<UILabel>().text, @"mm\:ss", null).TotalSeconds;
        double before = left();
        game.Run("wait 5");
        // In game time the offer counts down exactly: waiting 5 seconds takes 5 off.
        Assert.Equal(before - 5, left());
        // Each return to the lobby counts down by the real seconds since the one before.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; i < 3; i++)
        {
            // Three sleeps of 1.5 seconds plus the lobby visits take at least 4.5 real seconds, so
            // at least 4 more are off the timer; the lower bound is the elapsed time rounded up.
            System.Threading.Thread.Sleep(1500);
            game.Run("call MarketMadnessGame/locations/grid/LocationView(Clone)#1 LocationViewHUD.ExecuteGoToLocation", "call MarketMadnessGame MarketMadnessGameView.ExecuteReturn");
        }
        Assert.InRange(left(), before - 5 - Math.Ceiling(clock.Elapsed.TotalSeconds), before - 5 - 4);

        // A copy of after-tutorial.json with a 3-second offer timer, whose Base entry names the
        // path of seed.json.
        string shortOffer = Lobby.Seed(seed =>
        {
            seed["Base"] = Path.Combine(AppContext.BaseDirectory, "seed.json");
            seed["SpecialOffer"]["timer"] = 3;
        }, "after-tutorial.json");
        game = StartTests.StartGame(out _, shortOffer);
        Assert.Contains("SpecialOffer/titleLabel", game.Run("show"));
        // After 4 seconds the 3-second offer has left the screen, and calling its purchase fails.
        Assert.DoesNotContain("SpecialOffer/", game.Run("wait 4", "show"));
        Assert.StartsWith("error", game.Command("call MarketMadnessGame/SpecialOffer SpecialOffer.purchaseProduct"));
    }

    [Fact]
    public void ATradeLimitedMissionCountsItsTradesDownAndOutOfThemSellsMoreOnlyWhenPaid()
    {
        const string Graph = "MarketMadnessGame/MissionHUD(Clone)/GraphContainer/TradeView(Clone)";
        // The server sells five trades at a time.
        var game = Lobby.StartPlayed(Lobby.Seed(seed =>
        {
            // BuyTradeName is set to the added bundle's GooglePlayId, which ties the trade
            // purchase to that bundle.
            seed["Settings"]["BuyTradeName"] = "5_trades1";
            seed["Bundles"].AsArray().Add(JsonNode.Parse(@"{ ""id"": ""b10"", ""bundleName"": ""5 trades"", ""GooglePlayId"": ""5_trades1"", ""storeType"": ""Trades"",
                ""type"": 0, ""base"": 5, ""bonus"": 0, ""ClientIconId"": ""trades"" }"));
        }));
        game.Run(Lobby.NewYork);
        game.StartMission(2);
        var mission = MarketMadnessGameController.instance.LocationController.MissionController.CurrentMission;
        // Mission 2 allows 4 trades.
        Assert.Equal(4, mission.RemainsTradesCount);
        foreach (int left in new[] { 2, 0 })
        {
            // The least stake on each graph keeps the capital under the goal however the bets end.
            foreach (int g in new[] { 2, 1 })
            {
                // Nine steps down reach the least stake; one bet on each of graphs 2 and 1 uses
                // two trades a round, leaving 2 and then 0.
                for (int i = 0; i < 9; i++) game.Run("call " + Graph + "#" + g + " GraphView.ExecuteDecInvestment");
                game.Run("click " + Graph + "/buttonBetUp#" + g);
            }
            Assert.Equal(left, mission.RemainsTradesCount);
            // The two collects close both bet-end windows before the next round.
            game.Run("wait 31", "click " + Graph + "/betEnd/collect", "click " + Graph + "/betEnd/collect", "wait 1");
        }
        // With no trades left the buy-trades popup opens and a further bet is refused.
        Assert.Contains("popup open: MarketMadnessGame/MissionHUD(Clone)/BuyTrades(Clone)", game.Show());
        Assert.StartsWith("error", game.Command("click " + Graph + "/buttonBetUp"));
        Assert.Equal(0, mission.RemainsTradesCount);

        // Unpaid, the count stays at 0; the paid purchase that follows adds the bundle's 5 trades
        // and closes the popup.
        Assert.Contains("Purchase not completed", game.Logged("call BuyTrades(Clone) BuyTradesView.BuyTrades"));
        Assert.Equal(0, mission.RemainsTradesCount);
        GoogleIAB.SucceedNextPurchaseForTest();
        game.Run("call BuyTrades(Clone) BuyTradesView.BuyTrades", "wait 1");
        Assert.Equal(5, mission.RemainsTradesCount);
        Assert.Null(GameObject.Find("BuyTrades(Clone)"));
        var onServer = Lobby.ServerLogin()["TradeCenters"][0]["missions"][1];
        // The server's mission record agrees: MaxTrades minus TradesCount is 5.
        Assert.Equal(5, (int)onServer["MaxTrades"] - (int)onServer["TradesCount"]);
    }
}
