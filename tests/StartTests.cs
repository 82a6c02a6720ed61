using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameRunner;
using UnityEngine;
using Xunit;

// Tests that drive the engine stand-in share its static world, so they run one at a time.
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection
{
}

[Collection("Engine")]
public class StartTests
{
    /// <summary>A new player (fresh PlayerPrefs) in the lobby, against a server started from the seed
    /// file given (in the test's folder) or its own; baseUrl is the server's.</summary>
    public static GameHost StartGame(out string baseUrl, string seedFile = null)
    {
        var game = Lobby.Start(seedFile == null ? null : Path.Combine(AppContext.BaseDirectory, seedFile));
        baseUrl = BackEnd.instance.GetBaseUrl();
        return game;
    }

    [Fact]
    public void StartReachesTheLobbyWithTheServersTradeCentresAndCapital()
    {
        var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
        // On a device whose locale writes decimals with a comma.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        GameHost game;
        try { game = StartGame(out _); }
        finally { CultureInfo.CurrentCulture = culture; }

        var model = MarketMadnessGameController.instance.MarketMadnessGame;
        Assert.Equal(RunningGameState.SelectLocation, model.RunningGameState);
        var locations = MarketMadnessGameView.instance.locations.GetComponentsInChildren<LocationViewHUD>().Select(v => v.Location.Name);
        Assert.Equal(seed["TradeCenters"].AsArray().Select(tc => (string)tc["name"]), locations);
        Assert.Equal((decimal)seed["Player"]["c"], model.Player.PersonalCapital);
        Assert.Equal(new[] { "dc", "ec", "fc" }.Select(k => (int)seed["Player"][k]), model.Player.PowerUps.Select(p => p.Amount));
        string shown = game.Command("show");
        Assert.Contains("RunningGameState: SelectLocation", shown);
        Assert.Contains("PersonalCapital: " + (decimal)seed["Player"]["c"], shown);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(1920 / 1900f, AppData.instance.TradeScaleTo.x);
    }
}

/// <summary>The game started through the host against the stand-in server, with its own PlayerPrefs
/// folder (prefs given are saved there first) and, if given, another server seed.</summary>
public static class Lobby
{
    public static GameHost Start(string seedPath = null, Action prefs = null, bool keepWelcome = false)
    {
        Host.PlayerPrefsFolder = Path.Combine(Path.GetTempPath(), "lobby-test-" + Guid.NewGuid().ToString("N"));
        prefs?.Invoke();
        PlayerPrefs.Save();
        var game = new GameHost();
        Assert.EndsWith("lobby reached", game.Start(GameHost.StartServer(seedPath)));
        if (!keepWelcome) CloseWelcome(game);
        return game;
    }

    /// <summary>A player past the tutorial (device id "played...") in the lobby.</summary>
    public static GameHost StartPlayed(string seedPath = null)
    {
        return Start(seedPath, () => PlayerPrefs.SetString("DeviceId", "played-" + Guid.NewGuid().ToString("N")));
    }

    public const string NewYork = "call MarketMadnessGame/locations/grid/LocationView(Clone)#1 LocationViewHUD.ExecuteGoToLocation";

    /// <summary>From a centre's mission list, starts the mission of the N-th HUD.</summary>
    public static void StartMission(this GameHost game, int hud)
    {
        game.Run("click MissionHUD button(Clone)#" + hud, "wait 2", "call Your Mission(Clone) YourMissionView.Hide", "wait 5");
    }

    /// <summary>Finishes the mission at once and collects it, back to the mission list.</summary>
    public static void EndMission(this GameHost game)
    {
        game.Run("call MissionHUD(Clone) MissionView.FinishMissionClick", "wait 8", "call EndMissionWindow(Clone) MissionEndWindow.ButtonClicked", "wait 3");
    }

    /// <summary>What a new player does first: closes the welcome popup, which credits the initial bonus.</summary>
    public static void CloseWelcome(GameHost game)
    {
        if (GameObject.Find("WelcomePopup(Clone)") != null) game.Run("call WelcomePopup(Clone) WelcomePopup.Hide", "wait 2");
    }

    /// <summary>The login document of the game's player as the server keeps it.</summary>
    public static JsonNode ServerLogin()
    {
        return JsonNode.Parse(GameHost.Server.Handle("/api/Login", new NameValueCollection { { "deviceId", PlayerPrefs.GetString("DeviceId") } }));
    }

    /// <summary>Waits for a moment when the trade's rate moves clearly (by the least given) over a bet
    /// of that many seconds, the same way at every end from 3 s short of it (the game judges where its
    /// line has got to, a little behind the rate); true where it rises.</summary>
    public static bool ClearMove(this GameHost game, TradeViewModel trade, int seconds, float least)
    {
        while (true)
        {
            var moves = Enumerable.Range(0, 13).Select(i => GameHost.Server.Rate(trade.AssetId, trade.LastKey + seconds * 1000 - i * 250)
                - GameHost.Server.Rate(trade.AssetId, trade.LastKey)).ToList();
            if (moves.All(m => m >= least) || moves.All(m => m <= -least)) return moves[0] > 0;
            game.Run("wait 0.25");
        }
    }

    /// <summary>Runs the commands, failing on any error; returns what the game logged meanwhile (Debug.Log writes to
    /// standard output, errors and exceptions to standard error).</summary>
    public static string Logged(this GameHost game, params string[] commands)
    {
        var log = new StringWriter();
        var output = Console.Out;
        var error = Console.Error;
        Console.SetOut(log);
        Console.SetError(log);
        try { game.Run(commands); }
        finally { Console.SetOut(output); Console.SetError(error); }
        return log.ToString();
    }

    /// <summary>A seed file in the temp folder: the server's seed file given (seed.json by default) as the change leaves it.</summary>
    public static string Seed(Action<JsonNode> change, string file = "seed.json")
    {
        var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, file)));
        change(seed);
        string path = Path.Combine(Path.GetTempPath(), "seed-" + Guid.NewGuid().ToString("N") + ".json");
        File.WriteAllText(path, seed.ToJsonString());
        return path;
    }

    /// <summary>Runs the commands, failing on any error; returns the last one's output.</summary>
    public static string Run(this GameHost game, params string[] commands)
    {
        string output = "";
        foreach (var command in commands)
        {
            output = game.Command(command);
            Assert.False(output.StartsWith("error"), command + ": " + output);
        }
        return output;
    }
}
