// Stand-in for the GoKit tween library (GoTween, GoShakeType and its Transform extensions): a tween moves
// the transform to its end value over its duration in the frame loop, then runs its iteration-end handler.
// A shake only waits out its duration.
using System;
using UnityEngine;

public enum GoShakeType { Position, Scale, Eulers }

public class GoTween : MonoBehaviour
{
    float duration, elapsed;
    Action<float> apply;
    Action<GoTween> onIterationEnd, onUpdate;

    internal static GoTween Run(Transform target, float duration, Action<float> apply)
    {
        // Each tween here is a component added to the target and run by its Update, while GoKit
        // drives its tweens from its own manager.
        var tween = target.gameObject.AddComponent<GoTween>();
        tween.duration = duration;
        tween.apply = apply;
        return tween;
    }

    public GoTween setonIterationEndHandler(Action<GoTween> handler) { onIterationEnd = handler; return this; }

    public GoTween setOnUpdateHandler(Action<GoTween> handler) { onUpdate = handler; return this; }

    protected void Update()
    {
        elapsed += Time.deltaTime;
        // Progress is linear in time and covers one iteration, while GoKit applies the tween's
        // ease type and iteration count.
        float t = duration > 0f && elapsed < duration ? elapsed / duration : 1f;
        apply(t);
        if (onUpdate != null) onUpdate(this);
        if (t < 1f) return;
        Destroy(this);
        if (onIterationEnd != null) onIterationEnd(this);
    }
}

public static class GoKitTweenExtensions
{
    static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    public static GoTween scaleTo(this Transform self, float duration, float endValue)
    {
        return self.scaleTo(duration, new Vector3(endValue, endValue, endValue));
    }

    public static GoTween scaleTo(this Transform self, float duration, Vector3 endValue)
    {
        Vector3 start = self.localScale;
        return GoTween.Run(self, duration, t => self.localScale = Lerp(start, endValue, t));
    }

    public static GoTween localPositionTo(this Transform self, float duration, Vector3 endValue)
    {
        Vector3 start = self.localPosition;
        return GoTween.Run(self, duration, t => self.localPosition = Lerp(start, endValue, t));
    }

    public static GoTween shake(this Transform self, float duration, Vector3 shakeMagnitude, GoShakeType shakeType,
        int frameMod, bool useLocalProperties)
    {
        return GoTween.Run(self, duration, t => { });
    }
}
