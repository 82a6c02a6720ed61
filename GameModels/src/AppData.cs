using System.Collections.Generic;
using GameModels.Game;
using UnityEngine;

/// <summary>
/// Data the game reads everywhere: what BackEnd loaded from the server plus a few client flags.
/// One instance for the whole run, so it outlives scene reloads.
/// </summary>
public class AppData
{
    public static readonly AppData instance = new AppData();

    public AppData()
    {
        tradeCenters = new Dictionary<string, TradeCenter>();
        assets = new Dictionary<string, Asset>();
        RealMoneyLeadForms = new Dictionary<string, RealMoneyLeadForm>();
        ItemsBundle = new List<ItemsBundle>();
        ItemsBundleDic = new Dictionary<string, ItemsBundle>();
        LogoTextures = new Dictionary<string, UITexture>();
        Levels = new List<LevelInfo>();
        Mentors = new Dictionary<string, Mentor>();
    }

    public PlayerData playerData { get; set; }
    /// <summary>
    /// Keyed by the escaped TradeCenter.Id, in server order.
    /// </summary>
    public Dictionary<string, TradeCenter> tradeCenters { get; set; }
    public Dictionary<string, Asset> assets { get; set; }
    public Arena Arena { get; set; }
    /// <summary>
    /// Keyed by ButtonId.
    /// </summary>
    public Dictionary<string, RealMoneyLeadForm> RealMoneyLeadForms { get; set; }
    public Country Country { get; set; }
    public CurrentGameState CurrGameState { get; set; }
    public List<ItemsBundle> ItemsBundle { get; set; }
    public Dictionary<string, ItemsBundle> ItemsBundleDic { get; set; }
    public SpecialItemsBundle SpecialItemsBundle { get; set; }
    public Dictionary<string, UITexture> LogoTextures { get; set; }
    public List<LevelInfo> Levels { get; set; }
    public Dictionary<string, Mentor> Mentors { get; set; }

    public Vector3 ScaleTo { get; set; }
    public Vector3 TradeScaleTo { get; set; }
    public ProductName ProductName { get; set; }
    public bool IsArenaOnly { get; set; }
    public bool IsReady { get; set; }
    public bool IsGetDataCalled { get; set; }
    public int TradesCount { get; set; }
    public string BuyTradeName { get; set; }
    public bool ShowWelcomeLead { get; set; }
    public float AndroidApkLatestVersion { get; set; }
}
