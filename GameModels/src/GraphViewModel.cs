/*
 * Holds a trade and a feeder. AddTradeValues passes a JSON array of values straight to the feeder.
 */
using UnityEngine;
using Assets.MarketMadnessGame._Scripts;

public class GraphViewModel
{
    public Assets.MarketMadnessGame._Scripts.Feeder feeder = new Assets.MarketMadnessGame._Scripts.Feeder();
    public GraphViewModel()
    {
        
    }

    public bool onCollect { get;  set; }

    public TradeViewModel Trade { get; set; }
    
    public void AddTradeValues(JSONArray arr)
    {
        this.feeder.AddValues(arr);
    }
}
