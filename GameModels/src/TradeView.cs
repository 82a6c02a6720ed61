using UnityEngine;
using GameModels;

/// <summary>
/// The trade center view per client
/// </summary>
public class TradeView
{
    /// <summary>
    /// Holds no state or behaviour.
    /// </summary>
    public TradeView() : base()
    {
    }
}
