// Stand-in for NGUI's tweens (UITweener, TweenScale, TweenPosition, TweenAlpha, TweenColor, TweenRotation):
// a tween advances in Update by Time.deltaTime, reaches its end value once its duration has passed,
// then (style Once) disables itself and runs onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float mFactor;
    int mDirection = 1;

    public void AddOnFinished(EventDelegate.Callback del) { onFinished.Add(new EventDelegate(del)); }
    public void SetOnFinished(EventDelegate.Callback del) { onFinished.Clear(); AddOnFinished(del); }

    public void PlayForward() { mDirection = 1; enabled = true; }

    public void PlayReverse() { mDirection = -1; enabled = true; }

    public void ResetToBeginning()
    {
        mFactor = mDirection > 0 ? 0f : 1f;
        OnUpdate(mFactor);
    }

    protected void Update()
    {
        // Progress here is linear and uses scaled Time.deltaTime. NGUI's UITweener shapes it with
        // an animation curve, can wait for a delay and by default ignores time scale.
        mFactor += duration > 0f ? mDirection * Time.deltaTime / duration : mDirection;
        if (style == Style.Once && (mFactor >= 1f || mFactor <= 0f))
        {
            mFactor = mFactor >= 1f ? 1f : 0f;
            OnUpdate(mFactor);
            enabled = false;
            EventDelegate.Execute(onFinished);
            return;
        }
        if (style == Style.Loop)
            mFactor -= (float)Math.Floor(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDirection = -mDirection;
        }
        OnUpdate(mFactor);
    }

    protected abstract void OnUpdate(float factor);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDirection = 1;
        // NGUI's Begin applies the end value at once and disables the tween when duration is zero
        // or less. Here a zero duration reaches the end on the next Update instead.
        comp.enabled = true;
        return comp;
    }

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float f)
    {
        return new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor) { transform.localScale = Lerp(from, to, factor); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) { transform.localPosition = Lerp(from, to, factor); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        var rect = GetComponent<UIRect>();
        if (rect != null) rect.alpha = from + (to - from) * factor;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        var comp = Begin<TweenAlpha>(go, duration);
        var rect = go.GetComponent<UIRect>();
        comp.from = rect != null ? rect.alpha : 1f;
        comp.to = alpha;
        return comp;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor)
    {
        var widget = GetComponent<UIWidget>();
        if (widget != null)
            widget.color = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
                from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        var comp = Begin<TweenColor>(go, duration);
        var widget = go.GetComponent<UIWidget>();
        comp.from = widget != null ? widget.color : Color.white;
        comp.to = color;
        return comp;
    }
}

// Only its presence and enabled state are used.
public class TweenRotation : UITweener
{
    /// <summary>
    /// NGUI's TweenRotation turns the transform between two rotations. This stub changes nothing on
    /// update.
    /// </summary>
    protected override void OnUpdate(float factor) { }
}
