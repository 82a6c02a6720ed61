/*
 * Exposes the bound view's view model, cast to TradeViewModel, as Trade.
 */
using UnityEngine;
using Assets.MarketMadnessGame._Scripts;

public class ValueGenerator : ViewComponent
{
    public virtual TradeViewModel Trade
    {
        get { return (TradeViewModel)this.View.ViewModelObject;}
    }

}
