using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GameModels.Game;
using UnityEngine;

/// <summary>
/// Client of the game's server. Every call is an HTTP GET through WWW to baseUrl + "/api/<call>"
/// with the access code from the login; answers are read with the GameModels constructors into
/// AppData and the view models.
/// </summary>
public class BackEnd : MonoSingleton<BackEnd>
{
    /// <summary>
    /// Server address without a trailing slash, set on the object in the scene.
    /// </summary>
    public string baseUrl;

    private string accessCode;
    private bool loading;
    // The controller the game loop was started on; a reloaded scene brings a new one.
    private MarketMadnessGameController gameLoopController;

    /// <summary>
    /// Logs in and loads everything. The first read of instance runs it and LoadView calls it again
    /// at once, so a call while a load is running is ignored; after RestartGame it loads again.
    /// </summary>
    public override void Init()
    {
        if (loading)
            return;
        loading = true;
        AppData.instance.IsReady = false;
        base.Init();
        DontDestroyOnLoad(gameObject);
        StartCoroutine(InitCR());
    }

    private IEnumerator InitCR()
    {
        string deviceId = PlayerPrefs.GetString("DeviceId", "");
        if (deviceId == "")
        {
            deviceId = Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString("DeviceId", deviceId);
            PlayerPrefs.Save();
        }
        string text = null;
        yield return StartCoroutine(wwwHelp(GetBaseUrl() + "/api/Login?deviceId=" + deviceId + "&product=" + AppData.instance.ProductName, null, t => text = t, 0));
        if (text == null)
        {
            loading = false;
            yield break;
        }
        Load(text);

        // The game scene loads beside this one; its controller and view must be up first.
        while (MarketMadnessGameController.instance == null || MarketMadnessGameController.instance == gameLoopController || MarketMadnessGameView.instance == null)
            yield return null;
        gameLoopController = MarketMadnessGameController.instance;
        // GameLoop sets the game's Player and then waits for IsReady.
        StartCoroutine(gameLoopController.GameLoop());
        FillPlayer();
        AppData.instance.IsReady = true;
        MarketMadnessGameView.instance.InitIFrameLeadPage();
        loading = false;
        // GameLoop builds the locations once IsReady is set.
        while (!gameLoopController.MarketMadnessGame.Locations.Any())
            yield return null;
        MarkNextUnlock();
    }

    /// <summary>
    /// Marks the first locked trade center as the next one to open (CanUnlock): by stars or bought.
    /// </summary>
    private void MarkNextUnlock()
    {
        LocationViewModel next = MarketMadnessGameController.instance.MarketMadnessGame.Locations.FirstOrDefault(l => !l.IsUnlocked);
        if (next != null)
            next.CanUnlock = true;
    }

    /// <summary>
    /// Fills AppData from the login (or restart) document.
    /// </summary>
    private void Load(string text)
    {
        JSONNode doc = JSON.Parse(text);
        accessCode = doc["AccessCode"];

        JSONNode settings = doc["Settings"];
        AppData.instance.TradesCount = settings["TradesCount"].AsInt;
        AppData.instance.BuyTradeName = settings["BuyTradeName"];
        AppData.instance.ShowWelcomeLead = settings["ShowWelcomeLead"].AsBool;
        AppData.instance.AndroidApkLatestVersion = settings["AndroidApkLatestVersion"].AsFloat;
        AppData.instance.IsArenaOnly = settings["IsArenaOnly"].AsBool;

        JSONNode state = doc["GameState"];
        AppData.instance.CurrGameState = new CurrentGameState
        {
            Current = (GameState)state["Current"].AsInt,
            ExpirationTime = state["ExpirationTime"].AsLong,
            NextStatus = (GameState)state["NextStatus"].AsInt
        };
        AppData.instance.Country = new Country
        {
            CountryCode = doc["Country"]["CountryCode"],
            CountryPhoneCode = doc["Country"]["CountryPhoneCode"]
        };
        AppData.instance.playerData = new PlayerData(doc["Player"]);

        AppData.instance.tradeCenters = new Dictionary<string, TradeCenter>();
        UpdateTradeCenters(doc["TradeCenters"]);

        // The arena reads only "Assets" and "Trades", so it takes the whole document.
        AppData.instance.Arena = new Arena(text);
        AppData.instance.assets = AppData.instance.Arena.Assets;

        AppData.instance.RealMoneyLeadForms = new Dictionary<string, RealMoneyLeadForm>();
        JSONNode forms = doc["LeadForms"];
        for (int i = 0; i < forms.Count; i++)
        {
            var form = new RealMoneyLeadForm(forms[i]);
            AppData.instance.RealMoneyLeadForms[form.ButtonId] = form;
        }

        AppData.instance.ItemsBundle = new List<ItemsBundle>();
        JSONNode bundles = doc["Bundles"];
        for (int i = 0; i < bundles.Count; i++)
            AppData.instance.ItemsBundle.Add(new ItemsBundle(bundles[i]));
        // A JSON null has the text "null"; an object has none.
        AppData.instance.SpecialItemsBundle = string.IsNullOrEmpty(doc["SpecialOffer"].Value) ? new SpecialItemsBundle(doc["SpecialOffer"]) : null;

        AppData.instance.Levels = new List<LevelInfo>();
        JSONNode levels = doc["Levels"];
        for (int i = 0; i < levels.Count; i++)
            AppData.instance.Levels.Add(new LevelInfo(levels[i]));

        AppData.instance.Mentors = new Dictionary<string, Mentor>();
        JSONNode mentors = doc["Mentors"];
        for (int i = 0; i < mentors.Count; i++)
        {
            var mentor = new Mentor { Id = mentors[i]["Id"], ClientId = mentors[i]["ClientId"].AsInt, Name = mentors[i]["Name"] };
            AppData.instance.Mentors[mentor.Id] = mentor;
        }
    }

    private void UpdateTradeCenters(JSONNode centers)
    {
        for (int i = 0; i < centers.Count; i++)
        {
            var tradeCenter = new TradeCenter(centers[i]);
            AppData.instance.tradeCenters[tradeCenter.Id] = tradeCenter;
        }
    }

    private void UpdatePlayer(JSONNode player)
    {
        // A tutorial ended here stays ended: the answer to a call sent before SkipTutorial still says tutorial.
        bool tutorialEnded = !AppData.instance.playerData.IsTutorialMode;
        AppData.instance.playerData = new PlayerData(player);
        AppData.instance.playerData.IsTutorialMode &= !tutorialEnded;
        FillPlayer();
    }

    /// <summary>
    /// Copies playerData into the game's player view model, with its three power-ups.
    /// </summary>
    private void FillPlayer()
    {
        PlayerController controller = MarketMadnessGameController.instance.PlayerController;
        PlayerViewModel player = MarketMadnessGameController.instance.MarketMadnessGame.Player;
        PlayerData data = AppData.instance.playerData;
        UserGameStats stats = data.UserGameStats;

        player.PersonalCapital = data.Capital;
        player.PersonalCapitalString = data.Capital.ToString();
        player.Name = data.Name;
        player.FacebookID = data.Id;
        player.Level = (int)data.Level;
        player.XP = (int)data.Xp;
        player.XPString = data.Xp.ToString();
        player.CashEarnedForHimself = stats.CashEarnedForHimself;
        player.CachEarnedString = stats.CashEarnedForHimself.ToString();
        player.CashMadeForMentors = stats.CashMadeForMentors;
        player.CachMadeString = stats.CashMadeForMentors.ToString();
        player.DoubleUsed = stats.DoubleUsed;
        player.ForfeitUsed = stats.ForfeitUsed;
        player.ExitUsed = stats.ExitUsed;
        player.MaxStreak = stats.MaxStreak;
        player.SuccessfulMissions = stats.SuccessfulMissions;
        player.SuccessfulTrades = stats.SuccessfulTrades;
        player.TotalStarsCount = stats.TotalStarsCount;
        player.SuccessPercnt = stats.TotalTrades == 0 ? 0 : stats.SuccessfulTrades * 100 / stats.TotalTrades;

        var powerUps = new List<PowerUpViewModel>();
        foreach (var pair in new[] { new KeyValuePair<PowerUpType, uint>(PowerUpType.DoubleUp, data.DoubleUpCount),
            new KeyValuePair<PowerUpType, uint>(PowerUpType.Forfeit, data.ForfeitCount), new KeyValuePair<PowerUpType, uint>(PowerUpType.Exit, data.ExitCount) })
        {
            PowerUpViewModel powerUp = controller.PowerUpController.CreatePowerUp();
            powerUp.Type = pair.Key;
            powerUp.Amount = (int)pair.Value;
            powerUps.Add(powerUp);
        }
        player.PowerUps = powerUps;

        player.Achievements = stats.Achievements.Select(a =>
        {
            AchievementViewModel achievement = controller.AchievementController.CreateAchievement();
            achievement.AssetType = a.AssetType;
            achievement.WinCount = a.WinCount;
            achievement.AchievementLevelKey = a.AchievementLevel.ToString();
            return achievement;
        }).ToList();
    }

    public string GetBaseUrl()
    {
        return baseUrl;
    }

    public string GetAccessCode()
    {
        return "accessCode=" + accessCode;
    }

    /// <summary>
    /// GET (POST with a form) and hand the text to onText. A failed transfer is tried up to three
    /// times; an error answer from the server is not repeated and onText is not called.
    /// </summary>
    public IEnumerator wwwHelp(string url, WWWForm form, Action<string> onText, int attempt)
    {
        WWW www = form == null ? new WWW(url) : new WWW(url, form);
        yield return www;
        if (www.error == null)
        {
            if (onText != null)
                onText(www.text);
        }
        else if (attempt < 2 && www.bytes.Length == 0)
        {
            yield return new WaitForSeconds(1);
            yield return StartCoroutine(wwwHelp(url, form, onText, attempt + 1));
        }
        else if (Debug.isDebugBuild)
        {
            Debug.Log("BackEnd " + url + ": " + www.error);
        }
    }

    private IEnumerator Get(string call, string query, Action<string> onText)
    {
        return wwwHelp(GetBaseUrl() + "/api/" + call + "?" + GetAccessCode() + query, null, onText, 0);
    }

    private static string Esc(string value)
    {
        return WWW.EscapeURL(value ?? "");
    }

    private static string Ids(int missionId, string tradeCenterId)
    {
        return "&missionId=" + missionId + "&tradeCenterId=" + tradeCenterId;
    }

    private static string TradeIds(TradeViewModel trade)
    {
        return Ids(trade.Mission.Id, trade.Mission.TradeCenterVM.TradCenterId) + "&tradeId=" + trade.Id + "&assetId=" + trade.AssetId;
    }

    /// <summary>
    /// Fetches rate points for the trades (history for an empty feeder, else what followed its
    /// last point), feeds each trade and marks it ready.
    /// </summary>
    public IEnumerator UpdateTradeValues(List<TradeViewModel> trades, int n)
    {
        string assets = string.Join(",", trades.Select(t => t.AssetId).ToArray());
        string from = string.Join(",", trades.Select(t => t.feeder.Count == 0 ? "0" : t.LastKey.ToString()).ToArray());
        string text = null;
        yield return StartCoroutine(Get("Rates", "&n=" + n + "&assets=" + assets + "&from=" + from, t => text = t));
        if (text == null)
            yield break;
        JSONNode rates = JSON.Parse(text)["Rates"];
        for (int i = 0; i < trades.Count; i++)
        {
            trades[i].AddTradeValues(rates[i] as JSONArray);
            trades[i].IsReady = true;
        }
    }

    public IEnumerator PlayTrade(decimal investment, int tradeId, int missionId, string tradeCenterId, long startTimeMsec, int direction, float startValue, string assetId)
    {
        return Get("PlayTrade", Ids(missionId, tradeCenterId) + "&tradeId=" + tradeId + "&assetId=" + assetId
            + "&investment=" + investment.ToString(CultureInfo.InvariantCulture) + "&startTime=" + startTimeMsec
            + "&direction=" + direction + "&startValue=" + startValue.ToString("R", CultureInfo.InvariantCulture), null);
    }

    /// <summary>
    /// Reports the end of a bet at the trade's last point; status is the client's verdict, or 0.
    /// </summary>
    public IEnumerator EndTrade(TradeViewModel trade, int status)
    {
        return Get("EndTrade", TradeIds(trade) + "&status=" + status + "&endTime=" + trade.LastKey, null);
    }

    public IEnumerator CollectTrade(TradeViewModel trade)
    {
        return Get("CollectTrade", TradeIds(trade), t => trade.onCollect = false);
    }

    public IEnumerator UseExit(TradeViewModel trade)
    {
        TakePowerUp(PowerUpType.Exit);
        return Get("UseExit", TradeIds(trade) + "&endTime=" + trade.LastKey, null);
    }

    public IEnumerator UsePowerUp(PowerUpType type, int missionId, string tradeCenterId, string tradeId)
    {
        TakePowerUp(type);
        return Get("UsePowerUp", Ids(missionId, tradeCenterId) + "&tradeId=" + tradeId + "&type=" + type, null);
    }

    private void TakePowerUp(PowerUpType type)
    {
        MarketMadnessGameController.instance.GetPlayerPowerUp(type).Amount--;
        PlayerData data = AppData.instance.playerData;
        switch (type)
        {
            case PowerUpType.DoubleUp:
                data.DoubleUpCount--;
                break;
            case PowerUpType.Forfeit:
                data.ForfeitCount--;
                break;
            case PowerUpType.Exit:
                data.ExitCount--;
                break;
        }
    }

    public IEnumerator StartMission(MissionViewModel mission)
    {
        return Get("StartMission", Ids(mission.Id, mission.TradeCenterVM.TradCenterId), null);
    }

    public IEnumerator StatusMission(int missionId, string tradeCenterId, Action<string> onJson)
    {
        return Get("StatusMission", Ids(missionId, tradeCenterId), onJson);
    }

    /// <summary>
    /// Ends the mission, then refreshes the player, the mission's trade center and marks a trade
    /// center that the stars opened as CanUnlock before the caller reads the answer.
    /// </summary>
    public IEnumerator FinishMission(int missionId, string tradeCenterId, decimal capital, Action<string> onJson)
    {
        string text = null;
        yield return StartCoroutine(Get("FinishMission", Ids(missionId, tradeCenterId) + "&capital=" + capital.ToString(CultureInfo.InvariantCulture), t => text = t));
        if (text == null)
            yield break;
        JSONNode node = JSON.Parse(text);
        UpdatePlayer(node["Player"]);
        UpdateTradeCenters(node["TradeCenters"]);
        GameDataSync.instance.SyncTradeCenter(AppData.instance.tradeCenters[tradeCenterId]);
        string unlockedId = node["UnlockedTradeCenterId"];
        LocationViewModel unlocked = MarketMadnessGameController.instance.MarketMadnessGame.Locations.FirstOrDefault(l => l.TradCenterId == unlockedId);
        if (unlocked != null)
            unlocked.CanUnlock = true;
        onJson(text);
    }

    /// <summary>
    /// Opens a bought trade center, crediting its bonus before onUnlocked;
    /// a purchase is reported first.
    /// </summary>
    public IEnumerator OpenMission(GooglePurchase purchase, LocationViewModel location, Action onUnlocked)
    {
        string text = null;
        if (purchase != null)
            yield return StartCoroutine(Get("OrderCompleted", "&sku=" + Esc(purchase.productId), null));
        yield return StartCoroutine(Get("OpenMission", "&tradeCenterId=" + location.TradCenterId, t => text = t));
        if (text == null)
            yield break;
        JSONNode node = JSON.Parse(text);
        UpdatePlayer(node["Player"]);
        UpdateTradeCenters(node["TradeCenters"]);
        GameDataSync.instance.SyncTradeCenter(AppData.instance.tradeCenters[location.TradCenterId]);
        onUnlocked();
        MarkNextUnlock();
    }

    public void BuyTrades(MissionViewModel mission)
    {
        StartCoroutine(BuyTradesCR(mission));
    }

    // The purchase is reported first, as OpenMission does.
    private IEnumerator BuyTradesCR(MissionViewModel mission)
    {
        yield return StartCoroutine(Get("OrderCompleted", "&sku=" + Esc(AppData.instance.BuyTradeName), null));
        yield return StartCoroutine(Get("BuyTrades", Ids(mission.Id, mission.TradeCenterVM.TradCenterId), null));
    }

    public void OrderCompleted(ItemsBundle item)
    {
        StartCoroutine(Get("OrderCompleted", "&sku=" + Esc(item.BundleNameInStore), null));
    }

    /// <summary>
    /// Resets the player's progress on the server and reloads AppData and the player.
    /// </summary>
    public IEnumerator Restart()
    {
        string text = null;
        yield return StartCoroutine(Get("Restart", "", t => text = t));
        if (text == null)
            yield break;
        Load(text);
        FillPlayer();
    }

    public void ResetCapital(Action<string> onIntText)
    {
        StartCoroutine(Get("ResetCapital", "", text =>
        {
            AppData.instance.playerData.Capital = ulong.Parse(text);
            onIntText(text);
        }));
    }

    public void GetArenaStatus(Action<string> onJson)
    {
        StartCoroutine(Get("ArenaStatus", "", onJson));
    }

    public void SkipTutorial()
    {
        AppData.instance.playerData.IsTutorialMode = false;
        StartCoroutine(Get("SkipTutorial", "", null));
    }

    public IEnumerator ValidatePhoneNumber(string localNumber, Action<string> onJson)
    {
        return Get("ValidatePhoneNumber", "&number=" + Esc(localNumber) + "&countryCode=" + Esc(AppData.instance.Country.CountryPhoneCode), onJson);
    }

    public void RegisterLead(string email, string name, string phone, LeadFormType type, string phonePrefix, string password, Action<string> onText)
    {
        string query = "&email=" + Esc(email) + "&name=" + Esc(name) + "&phone=" + Esc(phone) + "&type=" + (int)type
            + "&prefix=" + Esc(phonePrefix) + "&password=" + Esc(password);
        StartCoroutine(Get("RegisterLead", query, text =>
        {
            SetContact(email, name, phone);
            onText(text);
        }));
    }

    public void SendWelcomeDetails(string email, string name, string phone)
    {
        StartCoroutine(Get("SendWelcomeDetails", "&email=" + Esc(email) + "&name=" + Esc(name) + "&phone=" + Esc(phone), text => SetContact(email, name, phone)));
    }

    private void SetContact(string email, string name, string phone)
    {
        PlayerData data = AppData.instance.playerData;
        data.Email = email;
        data.Name = name;
        data.PhoneNumber = phone;
        data.LeftLead = true;
    }

    /// <summary>
    /// Links the Facebook sign-in to the player and reloads the player; does nothing while the
    /// player is not signed in to Facebook.
    /// </summary>
    public void FirstLoginToFacbook(Action onDone = null)
    {
        if (!MarketMadnessFacebook.instance.IsFBUser)
            return;
        StartCoroutine(Get("FacebookLogin", "", text =>
        {
            UpdatePlayer(JSON.Parse(text)["Player"]);
            if (onDone != null)
                onDone();
        }));
    }

    public Mentor GetMentor(string id)
    {
        return AppData.instance.Mentors[id];
    }
}
