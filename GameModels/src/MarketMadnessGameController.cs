/*
 * Coordinates the main game flow through a static singleton set during initialization. GameLoop is
 * a coroutine that waits for app data and builds locations from the trade centers of the current
 * game state, setting up store bundles on the first build. It then waits for the backend sync,
 * shows the first-run bonus or the tutorial, and moves the state from Init to SelectLocation.
 * Store prices arrive through Google inventory query events, which are retried on failure.
 * ReturnHelper maps the back action onto RunningGameState, closing any open popup first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using DarkTonic.MasterAudio;
using NetworkApi;
using GameModels.Game;
using GameModels;
using Assets.MarketMadnessGame._Scripts;
using UnityEngine;

/// <summary>
/// This is the game controller
/// 
/// This class should be used as a singleton.
/// </summary>
public class MarketMadnessGameController : MarketMadnessGameControllerBase {
    public static MarketMadnessGameController instance;

    public MarketMadnessGameController()
        : base() {
    }

    /// <summary>
    /// Overwrites every property of target with the source value stored under the same key;
    /// properties that only the source has are ignored.
    /// </summary>
    public static void CopyViewModelProperties(ViewModel source, ViewModel target) {
        foreach (var property in target.Properties) {
            ModelPropertyBase targetProperty = property.Value;
            ModelPropertyBase sourceProperty = source[property.Key];
            targetProperty.ObjectValue = sourceProperty.ObjectValue;
        }
    }

    public override void InitializeMarketMadnessGame(MarketMadnessGameViewModel marketMadnessGame) {
        instance = this;
        marketMadnessGame.RunningGameState = RunningGameState.Init;
    }

    /// <summary>
    /// Retry budget for failed inventory queries: starting at 3, a query can be resent up to three
    /// times, four attempts in all, and the budget is never restored.
    /// </summary>
    private int queryInventoryTryNumbrer = 3;

    public IEnumerator GameLoop() {
        // A loop rerun from location selection starts over in Init, so the state change at the end
        // fires again.
        if (MarketMadnessGame.RunningGameState == RunningGameState.SelectLocation) {
            MarketMadnessGame.RunningGameState = RunningGameState.Init;
        }

        MarketMadnessGame.Player = (GetByName("Player", false) as PlayerViewModel);

        while (!AppData.instance.IsReady)
            yield return new WaitForEndOfFrame();

        // The bundle version is parsed with the invariant culture, so a dot decimal reads the same
        // under any device locale; for example, a latest version of 1.6 over an installed 1.5
        // shows the update popup.
        if (AppData.instance.AndroidApkLatestVersion > float.Parse(MarketMadnessGameView.instance.googleAnalytics.bundleVersion, System.Globalization.CultureInfo.InvariantCulture)) {
            MarketMadnessGameView.instance.ShowPopup<NewVersionPopupView>();
        }

        // Keeps the trade centers whose game state matches the current one and takes the first
        // TradesCount of them; five matches with a TradesCount of 3 give three locations.
        List<TradeCenter> tcToAdd = AppData.instance.tradeCenters.Values.Where(tc => tc.RelevantGameState == AppData.instance.CurrGameState.Current).Take(AppData.instance.TradesCount).ToList();

        // Bundles and inventory handlers are set up only on a pass that finds no locations; later
        // passes just rebuild the list.
        if (!MarketMadnessGame.Locations.Any()) {
            tcToAdd.ForEach(tc => {
                MarketMadnessGame.Locations.Add(LocationController.CreateLocation(tc));
            });
            initBundles();
        } else {
            MarketMadnessGame.Locations.Clear();
            tcToAdd.ForEach(tc => {
                MarketMadnessGame.Locations.Add(LocationController.CreateLocation(tc));
            });
        }
        // The checks below read stars and open trades, so they wait for the sync to finish.
        yield return StartCoroutine(GameDataSync.instance.BackEndSyncCR());
        // On a first run, with no stars earned and no running trade in the first location, the
        // current capital is handed to the bonus display and both stored capitals start at zero.
        if (AppData.instance.playerData.UserGameStats.TotalStarsCount == 0 && !MarketMadnessGame.Locations.First().HasOpenTrade) {
            int capital = (int)MarketMadnessGame.Player.PersonalCapital;
            MarketMadnessGame.Player.PersonalCapital = 0;
            AppData.instance.playerData.Capital = 0;

            MarketMadnessGameView.instance.ShowInitialBunos(capital);
            MarketMadnessGame.Player.PersonalCapital = 0m;
        } else if (AppData.instance.playerData.IsTutorialMode) {
            MarketMadnessGameView.instance.TutorialStep2();
        }
        MarketMadnessGameView.instance.locations.GetComponent<UIScrollView>().ResetPosition();
        if (MarketMadnessGame.RunningGameState == RunningGameState.Init) {
            MarketMadnessGame.RunningGameState = RunningGameState.SelectLocation;
        }
    }

    public void initBundles() {
        MarketMadnessGameView.instance.MarketMadnessGame.Locations.ToList().ForEach(tc => {
            AppData.instance.ItemsBundle.Add(new ItemsBundle(tc.NameInStore, BundleType.TradeCenter));
        });
        AppData.instance.ItemsBundleDic = AppData.instance.ItemsBundle.ToDictionary(x => x.BundleNameInStore);

        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent; // These handle query inventory events outside the purchase cycle.
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;

        string[] skus = AppData.instance.ItemsBundle.Select(x => x.BundleNameInStore).ToArray();
        GoogleIAB.queryInventory(skus);
    }

    private void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
        if (Debug.isDebugBuild)
            Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        foreach (GoogleSkuInfo item in skus) {
            if (Debug.isDebugBuild)
                Debug.Log("item.priceCurrencyCode:" + item.priceCurrencyCode);
            if (AppData.instance.ItemsBundleDic.ContainsKey(item.productId)) {
                ItemsBundle itemsBundle = AppData.instance.ItemsBundleDic[item.productId];
                itemsBundle.GooglePrice = item.price;
                itemsBundle.currencyCode = item.priceCurrencyCode;
                // Converts micro-units to whole currency units; for example, 2,000,000 micros
                // become 2.
                itemsBundle.Price = item.priceAmountMicros / 1000000;
                itemsBundle.priceAmountMicros = item.priceAmountMicros / 1000000;
            }
        }
    }

    private void queryInventoryFailedEvent(string error) {
        Prime31.Utils.logObject(error);
        if (Debug.isDebugBuild)
            Debug.Log("queryInventoryFailedEvent: " + error);
        if (queryInventoryTryNumbrer > 0) {
            queryInventoryTryNumbrer--;
            string[] skus = AppData.instance.ItemsBundle.Select(x => x.BundleNameInStore).ToArray();
            GoogleIAB.queryInventory(skus);
        }
    }

    /// <summary>
    /// Returns null when the player has no power-up of that type.
    /// </summary>
    public PowerUpViewModel GetPlayerPowerUp(PowerUpType type) {
        return MarketMadnessGame.Player.PowerUps.FirstOrDefault(powerUp => powerUp.Type == type);
    }

    public override void Return() {
        base.Return();
        // In a mission, Return stops after the base call, so the InMission case below runs only
        // when ReturnHelper is called directly.
        if (MarketMadnessGame.RunningGameState == RunningGameState.InMission) {
            return;
        }
        ReturnHelper();
    }

    public void ReturnHelper() {
        // An open popup takes the back action: it is hidden only when it is closeable from back
        // and the game is outside a mission, and the state is left unchanged either way.
        if (MarketMadnessGameView.instance.popupBase != null) {
            if (MarketMadnessGameView.instance.popupBase.isCloseableFromBack && MarketMadnessGame.RunningGameState != RunningGameState.InMission) {
                MarketMadnessGameView.instance.popupBase.Hide();
            }

            return;
        }
        TradeCenterWindow tradeCenterWindowInstance = MonoSingleton<TradeCenterWindow>.instance;

        switch (MarketMadnessGame.RunningGameState) {
            case RunningGameState.Init:
            case RunningGameState.SelectLocation:
                MarketMadnessGameView.instance.quitDialog.GetComponent<QuitDialog>().Toggle();
                break;

            case RunningGameState.SelectMission:
                tradeCenterWindowInstance.CloseWindow();
                MarketMadnessGame.RunningGameState = RunningGameState.SelectLocation;
                break;

            case RunningGameState.InMission:
                MonoSingleton<TradeCenterWindow>.instance.ShowWindowFor(MarketMadnessGame.Mission.TradeCenterVM);
                MarketMadnessGame.RunningGameState = RunningGameState.SelectMission;
                break;

            case RunningGameState.WonMission:
                // Adds the capital won to the top bar, so going from 5000 to 6200 adds 1200. The
                // last mission of a location returns to location selection, and any other mission
                // reopens the window marked as won.
                GameObject.Find("TopBar").GetComponent<LobbyTopBar>().AddPersonalCapital(OldPersonalCapital, MarketMadnessGame.Player.PersonalCapital - OldPersonalCapital);
                if (MarketMadnessGame.Mission.Id == MarketMadnessGame.Mission.TradeCenterVM.Missions.Last().Id) {
                    MarketMadnessGame.RunningGameState = RunningGameState.SelectLocation;
                    MasterAudio.PlaySound("new_mission_revealed");
                } else {
                    MarketMadnessGame.RunningGameState = RunningGameState.SelectMission;
                    MonoSingleton<TradeCenterWindow>.instance.ShowWindowFor(MarketMadnessGame.Mission.TradeCenterVM,
                        MissionWonId: MarketMadnessGame.Mission.Id,
                        isWom: true);
                }

                break;
            case RunningGameState.LostMission:
                MonoSingleton<TradeCenterWindow>.instance.ShowWindowFor(MarketMadnessGame.Mission.TradeCenterVM, MissionWonId: MarketMadnessGame.Mission.Id, isWom: false);
                MarketMadnessGame.RunningGameState = RunningGameState.SelectMission;
                break;
            case RunningGameState.Arena:
                MarketMadnessGame.RunningGameState = RunningGameState.SelectLocation;
                break;
        }
    }

    /// <summary>
    /// Capital held before the mission result; ReturnHelper uses it as the starting point of the
    /// amount won.
    /// </summary>
    public decimal OldPersonalCapital { get; set; }

    public PlayerViewModel Player {
        get { return MarketMadnessGame.Player; }
    }
}
