/*
 * Drives the game with scripted commands (call, click, wait) and checks the player's capital, the
 * current mission's trades, the local tutorial flag and the tutorial flag the server returns at
 * login. The first test plays the whole tutorial from the welcome popup through two missions. The
 * second leaves a mission mid-tutorial, starts a new host against the same server and re-enters
 * the mission. xUnit runs the tests of one collection one at a time, so the two never share engine
 * state concurrently.
 */
using System.Linq;
using GameRunner;
using UnityEngine;
using Xunit;

// The new player's tutorial as a player types it: the server's default player starts in it.
[Collection("Engine")]
public class TutorialTests
{
    /// <summary>
    /// Commands append child names to this trade view path, such as "/buttonBetUp" or
    /// "/betEnd/collect".
    /// </summary>
    const string G = "MarketMadnessGame/MissionHUD(Clone)/GraphContainer/TradeView(Clone)";
    /// <summary>
    /// Reads the singleton on every access, so each assert sees the value current at that moment.
    /// </summary>
    static decimal Capital { get { return MarketMadnessGameController.instance.MarketMadnessGame.Player.PersonalCapital; } }
    static MissionViewModel Mission { get { return MarketMadnessGameController.instance.LocationController.MissionController.CurrentMission; } }

    [Fact]
    public void WelcomeBonusGuidedBetPowerUpHintsAndTheEndTellsTheServer()
    {
        var game = Lobby.Start(keepWelcome: true);
        Assert.Contains("WelcomePopup(Clone)/label: ¤100,000", game.Show());
        // Capital stays zero until the popup is hidden, then becomes the 100,000 shown on its
        // label.
        Assert.Equal(0m, Capital);
        game.Run("call WelcomePopup(Clone) WelcomePopup.Hide", "wait 2", Lobby.NewYork);
        Assert.Equal(100000m, Capital);

        game.StartMission(1);
        Assert.Single(GameObject.Find("GraphContainer").GetComponentsInChildren<GraphView>());
        Assert.Contains("hint shown: MarketMadnessGame/MissionHUD(Clone)/tutorialStar", game.Show());
        game.Run("call MissionHUD(Clone) MissionView.TutorialAfterStarTutorial", "wait 5", "call " + G + " GraphView.ExecuteIncInvestment", "click " + G + "/buttonBetUp", "wait 1");
        Assert.All(Mission.Trades, t => Assert.Equal(EntryStatus.Open, t.GraphState));
        game.Run("call " + G + " GraphView.StartBetTutorial2", "wait 62", "click " + G + "/betEnd/collect", "wait 3");
        Assert.Contains("hint shown: MarketMadnessGame/tutorialFinish", game.Show());
        game.Run("call MissionHUD(Clone) MissionView.FinishMissionTutorial", "wait 5", "call EndMissionWindow(Clone) MissionEndWindow.ButtonClicked", "wait 3");
        // The tutorial flag survives mission 1 and clears only after mission 2 ends, which the
        // server login then also reports.
        Assert.True(AppData.instance.playerData.IsTutorialMode);

        game.StartMission(2);
        game.Run("click " + G + "/buttonBetUp#2", "wait 1");
        Assert.Contains("/tutorialPowerUPExit", game.Show());
        game.Run("wait 31", "click " + G + "/betEnd/collect", "call MissionHUD(Clone) MissionView.FinishMissionClick", "wait 5");
        Assert.False(AppData.instance.playerData.IsTutorialMode);
        Assert.False((bool)Lobby.ServerLogin()["Player"]["tutorial"]);
    }

    [Fact]
    public void ARunningMissionGivesNoWelcomeBonusAndGoingBackIntoItSkipsTheTutorial()
    {
        var game = StartTests.StartGame(out string baseUrl);
        game.Run(Lobby.NewYork);
        game.StartMission(1);
        game.Run("click " + G + "/buttonBetUp", "wait 1", "call MissionHUD(Clone) MissionView.ExecuteRetrun", "wait 2");

        Assert.EndsWith("lobby reached", new GameHost().Start(baseUrl));
        // No welcome popup appears, because the previous session already left a mission running.
        Assert.Null(GameObject.Find("WelcomePopup(Clone)"));
        Assert.True(AppData.instance.playerData.IsTutorialMode);
        // Re-entering the running mission through the HUD button clears the tutorial flag locally
        // and on the server.
        game.Run(Lobby.NewYork, "click MissionHUD button(Clone)", "wait 2");
        Assert.False(AppData.instance.playerData.IsTutorialMode);
        Assert.False((bool)Lobby.ServerLogin()["Player"]["tutorial"]);
    }
}
