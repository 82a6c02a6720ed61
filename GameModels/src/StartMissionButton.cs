using UnityEngine;
using Assets.MarketMadnessGame._Scripts;

/// <summary>
/// Represents initial Mission start button (not the one in TradeCenter window).
/// </summary>
public class StartMissionButton  {

}
