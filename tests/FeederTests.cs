using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NetworkApi.DataObjects;
using SimpleJSON;
using Xunit;

// Feeder's rules, seen through the code that uses it: TradeViewModel.AddTradeValues and
// LastValue/LastKey, and LineGenerator.FixedUpdate's loop over GetData.
public class FeederTests
{
    static JSONArray Points(long from, long to, long step)
    {
        var items = new List<string>();
        for (long t = from; t <= to; t += step)
            items.Add(string.Format(CultureInfo.InvariantCulture, "{{\"TimeMsec\":{0},\"Rate\":{1},\"GuessUp\":0,\"GuessDown\":0}}", t, 1 + t / 1000000f));
        return JSON.Parse("[" + string.Join(",", items) + "]").AsArray;
    }

    // As LineGenerator.FixedUpdate: a miss moves the key on by one 20 ms step, a hit draws the point.
    static List<FeedData> Play(TradeViewModel trade, ref long key, int steps)
    {
        var drawn = new List<FeedData>();
        for (int i = 0; i < steps; i++)
        {
            FeedData feedData = trade.feeder.GetData(key);
            if (feedData.TimeMsec == -1)
                key += 20;
            else
                drawn.Add(feedData);
        }
        return drawn;
    }

    [Fact]
    public void FirstBatchSplitsIntoHistoryAndPointsToPlay()
    {
        var trade = new TradeViewModel();
        trade.AddTradeValues(Points(1000, 10000, 1000));

        Assert.Equal(5, trade.feeder.FirstBuffer.Count);
        Assert.Equal(1000, trade.feeder.BaseStep);
        Assert.Equal(5000, trade.feeder.NextKey);
        Assert.Equal(5000, trade.LastKey);
        Assert.Equal(1.005f, trade.LastValue);
        Assert.Equal(10, trade.feeder.Count);
        Assert.False(trade.feeder.HasEnoughValues);
    }

    [Fact]
    public void PointsArePlayedInTimeOrderOnceTheirTimeIsDue()
    {
        var trade = new TradeViewModel();
        trade.AddTradeValues(Points(1000, 10000, 1000));
        long key = trade.feeder.NextKey;

        Assert.Empty(Play(trade, ref key, 49));
        List<FeedData> drawn = Play(trade, ref key, 300);

        Assert.Equal(new long[] { 6000, 7000, 8000, 9000, 10000 }, drawn.Select(p => p.TimeMsec));
        Assert.Equal(10000, trade.LastKey);
        Assert.Equal(1.01f, trade.LastValue);
    }

    [Fact]
    public void OverlappingBatchAddsOnlyNewerPoints()
    {
        var trade = new TradeViewModel();
        trade.AddTradeValues(Points(1000, 10000, 1000));
        trade.AddTradeValues(Points(8000, 40000, 1000));

        Assert.Equal(40, trade.feeder.Count);
        Assert.True(trade.feeder.HasEnoughValues);
        long key = trade.feeder.NextKey;
        List<FeedData> drawn = Play(trade, ref key, 3000);
        Assert.Equal(Enumerable.Range(6, 35).Select(s => s * 1000L), drawn.Select(p => p.TimeMsec));
    }

    [Fact]
    public void TutorialLineWinsTheFirstBet()
    {
        var trade = new TradeViewModel();
        trade.AddTradeValues(Points(1000, 10000, 1000));
        trade.Bet = Bet.Down;
        trade.BetOnPosition = trade.LastValue;

        trade.feeder.setTutorialMode(trade.Bet, trade.BetOnPosition, 1, 3);
        long key = trade.feeder.NextKey;
        List<FeedData> drawn = Play(trade, ref key, 1000);

        Assert.Equal(new long[] { 6000, 7000, 8000, 9000 }, drawn.Select(p => p.TimeMsec));
        Assert.True(trade.Won);
    }
}
