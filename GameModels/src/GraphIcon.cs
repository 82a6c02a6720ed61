/*
 * Makes a graph icon tappable: on Awake it registers with the GraphIcons singleton, and a press
 * (not the release) runs OnClick, which reports the icon's container to that singleton.
 */
using UnityEngine;
using Assets.MarketMadnessGame._Scripts;

public class GraphIcon : ViewComponent
{
    private GraphIconContainer _graphIconContainer;

    void OnPress(bool press)
    {
        if (press)
            OnClick();
    }

    public GraphIconContainer GraphIconContainer
    {
        get { return _graphIconContainer; }
        set { _graphIconContainer = value; }
    }

    public bool IsSelected { get; set; }

    public override void Awake()
    {
        base.Awake();
        MonoSingleton<GraphIcons>.instance.AddIcon(this);
    }

    public void Show(bool show)
    {
        _graphIconContainer.gameObject.SetActive(show);
        // Repositions after toggling so the icon layout reflects the change.
        MonoSingleton<GraphIcons>.instance.Reposition();
    }

    public void OnClick()
    {
        if (!AppData.instance.playerData.IsTutorialMode)
        {
            // Outside tutorial mode, a tap is ignored until the trade's feeder exists and holds
            // data.
            if (Trade.feeder == null || Trade.feeder.Count == 0)  {
                return;
            }
        }

        MonoSingleton<GraphIcons>.instance.IconClicked(this._graphIconContainer);
    }

    public virtual TradeViewModel Trade
    {
        get { return (TradeViewModel)this.View.ViewModelObject; }
    }
}
