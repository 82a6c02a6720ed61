/*
 * Draws a trade's live graph line. Start waits frame by frame until the trade's feeder has a first
 * buffer, seeds the graph from it and takes the feeder's next key. After that, each physics step
 * FixedUpdate looks up the value at that key and appends it to the line. When the feeder runs low,
 * a refill is requested from the backend, guarded by the shared IsGetDataCalled flag so a second
 * fetch is not started while one is running.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using Assets.MarketMadnessGame._Scripts;
using NetworkApi.DataObjects;
using System.Collections.Generic;

public class LineGenerator : ViewComponent
{
    public static int xResolution = 30;

    public NGraphLine graphLine;

    public virtual TradeViewModel Trade { get { return (TradeViewModel)this.View.ViewModelObject; } }

    private MeshRenderer[] _renderers;

    private Dictionary<long, float> _pendingValues = new Dictionary<long, float>();
    public Color lineColor;

    float fixDeltaTime;

    public float LastValue;

    long NextKeyToSearch;
    public bool IsFrozen;

    public override void Awake()
    {
        base.Awake();
        fixDeltaTime = Time.fixedDeltaTime;
        this.graphLine = GetComponentInChildren<NGraphLine>();
    }

    public IEnumerator Start()
    {
        while (this.Trade == null || this.Trade.feeder == null || this.Trade.feeder.FirstBuffer.Count == 0)
        {
            yield return new WaitForEndOfFrame();
        }

        graphLine.InitGraph(this.Trade.feeder.FirstBuffer, this.Trade.feeder.BaseStep, this.Trade);
        NextKeyToSearch = this.Trade.feeder.NextKey;
    }

    void FixedUpdate()
    {
        // NextKeyToSearch stays 0 until Start has finished, so this check also skips steps before
        // initialization; IsFrozen pauses the line.
        if (NextKeyToSearch == 0 || this.Trade == null || this.Trade.feeder == null || IsFrozen)
        {
            return;
        }

        if (!this.Trade.feeder.HasEnoughValues)
        {
            StartCoroutine(UpdateTradeValues());
        }
        if (this.Trade.feeder.Count == 0)
        {
            return;
        }

        graphLine.SetMinMax(this.Trade.BetOnPosition);
        FeedData feedData = this.Trade.feeder.GetData(NextKeyToSearch);
        if (feedData.TimeMsec == -1) {
            // On a miss the key moves forward one fixed step in milliseconds: with a
            // fixedDeltaTime of 0.02 s it advances by 20.
            NextKeyToSearch += (long)(fixDeltaTime * 1000);
            return;
        }
		LastValue = feedData.Rate;
        graphLine.AddValue(new KeyValuePair<long, float>(feedData.TimeMsec, feedData.Rate), this.Trade.BetOnPosition);
        this.Trade.GraphValue = feedData.Rate;
    }

    IEnumerator UpdateTradeValues()
    {
        if (AppData.instance.IsGetDataCalled) {
            yield break;
        }
        AppData.instance.IsGetDataCalled = true;
        // Arena missions fetch values for this trade only; other missions refresh every trade of
        // the mission.
        if (Trade.Mission.TradeCenterVM.Name == "Arena") {
            yield return StartCoroutine(MonoSingleton<BackEnd>.instance.UpdateTradeValues(new List<TradeViewModel>() { Trade }, 200));
        } else {
            yield return StartCoroutine(MonoSingleton<BackEnd>.instance.UpdateTradeValues(Trade.Mission.Trades.ToList(), 200));
        }
        AppData.instance.IsGetDataCalled = false;
    }

    public void ShowLine(bool show)
    {
        // Renderers are looked up on each call, so any added since the last call are toggled too.
        _renderers = graphLine.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < _renderers.Length; i++)
        {
            _renderers[i].enabled = show;
        }
       graphLine.resetYRange();

    }
    public IEnumerator UpdateWindowBounds(float f)
    {
        yield break;
    }

}
