// Stand-in for the NGraph chart line component (NGraphLine and the series and graph parts the game reads):
// it draws nothing but keeps the points, colours and bet line it is given so a run can read them.
using System.Collections.Generic;
using UnityEngine;

public class NGraphLine : MonoBehaviour
{
    public class Series
    {
        public List<Vector2> Data = new List<Vector2>();
        public Color MarkerColor { get; set; }
        public Color PlotColor { get; set; }
    }

    public class Graph
    {
        public Vector2 adjustPoint(Vector2 point) { return point; }
    }

    public Series mSeries1 { get; private set; } = new Series();
    public Graph mGraph { get; private set; }
    public float YSeriesPosition { get; set; }
    public float MinMax { get; private set; }

    // The buffer, step and trade are the game's own types; the stand-in only starts the series again.
    public void InitGraph(object firstBuffer, object baseStep, object trade)
    {
        mSeries1 = new Series();
        mGraph = new Graph();
    }

    public void SetMinMax(float betOnPosition) { MinMax = betOnPosition; }

    public void AddValue(KeyValuePair<long, float> point, float betOnPosition)
    {
        mSeries1.Data.Add(new Vector2(point.Key, point.Value));
    }

    public void Clear()
    {
        mSeries1.Data.Clear();
    }

    public void HideAxes() { }

    public void resetYRange() { }
}
