using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

// Feeder's rules, seen through the code that uses it: TradeViewModel.AddTradeValues and
// LastValue/LastKey, and LineGenerator drawing the points GetData hands out.
[Collection("Engine")]
public class FeederTests : IDisposable
{
    static JSONArray Points(long from, long to, long step)
    {
        var items = new List<string>();
        for (long t = from; t <= to; t += step)
            items.Add(string.Format(CultureInfo.InvariantCulture, "{{\"TimeMsec\":{0},\"Rate\":{1},\"GuessUp\":0,\"GuessDown\":0}}", t, 1 + t / 1000000f));
        return JSON.Parse("[" + string.Join(",", items) + "]").AsArray;
    }

    // A real LineGenerator drawing the trade; the fetch flag is held so that no server fetch starts.
    class TradeLine : LineGenerator
    {
        public TradeViewModel trade;
        public override TradeViewModel Trade { get { return trade; } }
    }

    public FeederTests()
    {
        Host.Reset();
        AppData.instance.IsGetDataCalled = true;
    }

    public void Dispose()
    {
        AppData.instance.IsGetDataCalled = false;
        Host.Reset();
    }

    static TradeLine Line(TradeViewModel trade)
    {
        var go = new GameObject("graph");
        new GameObject("line").AddComponent<NGraphLine>().transform.parent = go.transform;
        var line = go.AddComponent<TradeLine>();
        line.trade = trade;
        return line;
    }

    // Runs the line for that many seconds of game time; returns the times of the points it has drawn.
    static IEnumerable<long> Play(TradeLine line, float seconds)
    {
        Host.Run(seconds);
        return line.graphLine.mSeries1.Data.Select(p => (long)p.x).ToList();
    }

    [Fact]
    public void PointsArePlayedInTimeOrderOnceTheirTimeIsDue()
    {
        var trade = new TradeViewModel();
        trade.AddTradeValues(Points(1000, 10000, 1000));
        var line = Line(trade);
        // The older half is history: the last point handed out is the newest of it.
        Assert.Equal(5000, trade.LastKey);
        Assert.Equal(1.005f, trade.LastValue);

        Assert.Empty(Play(line, 0.9f));
        Assert.Equal(new long[] { 6000, 7000, 8000, 9000, 10000 }, Play(line, 10));
        Assert.Equal(10000, trade.LastKey);
        Assert.Equal(1.01f, trade.LastValue);
    }

    [Fact]
    public void OverlappingBatchAddsOnlyNewerPoints()
    {
        var trade = new TradeViewModel();
        trade.AddTradeValues(Points(1000, 10000, 1000));
        trade.AddTradeValues(Points(8000, 40000, 1000));

        Assert.Equal(Enumerable.Range(6, 35).Select(s => s * 1000L), Play(Line(trade), 40));
    }
}
