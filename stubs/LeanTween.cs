// Stand-in for the LeanTween tweening library: tweens of position, scale, rotation and alpha with their ease curves, delays, loops, callbacks and events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum TweenAction { MOVE_LOCAL_X, MOVE_LOCAL_Y, MOVE_LOCAL_Z, MOVE_LOCAL, SCALE, SCALE_X, SCALE_Y, SCALE_Z, ROTATE_Z, ALPHA, ALPHA_VERTEX, CALLBACK }

public enum LeanTweenType { linear, easeInQuad, easeOutQuad, easeOutSine, easeInOutSine, easeInBack, easeOutBack, easeOutBounce, easeOutElastic, easeInExpo, punch }

public class LTEvent
{
    public int id;
    public object data;
    public LTEvent(int id, object data) { this.id = id; this.data = data; }
}

public class LTDescr
{
    public TweenAction type;
    public Transform trans;
    public Action<float> onUpdateFloat;
    internal Vector3 from, to;
    internal float time, delay, passed;
    internal bool hasFrom, started, ignoreTimeScale, pingPong, done;
    internal int loops, cycles, direction = 1;
    internal LeanTweenType ease = LeanTweenType.linear;
    private Action onStart, onComplete;
    private Action<object> onCompleteObject;
    private object onCompleteParam, onUpdateParam;
    private Action<float, object> onUpdateObject;

    public LTDescr setEase(LeanTweenType e) { ease = e; return this; }
    public LTDescr setDelay(float d) { delay = d; return this; }
    public LTDescr setOnStart(Action a) { onStart = a; return this; }
    public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
    public LTDescr setOnComplete(Action<object> a) { onCompleteObject = a; return this; }
    public LTDescr setOnCompleteParam(object p) { onCompleteParam = p; return this; }
    public LTDescr setIgnoreTimeScale(bool b) { ignoreTimeScale = b; return this; }
    public LTDescr setLoopPingPong() { return setLoopPingPong(-1); }
    public LTDescr setLoopPingPong(int n) { pingPong = true; loops = n; return this; }
    public LTDescr setRepeat(int n) { loops = n; return this; }
    public LTDescr setFrom(float f) { return setFrom(new Vector3(f, 0, 0)); }
    public LTDescr setFrom(Vector3 v) { from = v; hasFrom = true; return this; }
    public LTDescr setOnUpdate(Action<float, object> a, object param) { onUpdateObject = a; onUpdateParam = param; return this; }

    // One step: waits out the delay, reads the start value, applies the eased value and ends, loops or turns back.
    internal void Tick()
    {
        if (!ReferenceEquals(trans, null) && !trans) { done = true; return; }
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0)
        {
            delay -= dt;
            if (delay > 0) { return; }
            dt = -delay;
        }
        if (!started)
        {
            started = true;
            if (!hasFrom) { from = Read(); }
            onStart?.Invoke();
        }
        passed += dt;
        float p = time <= 0 ? 1f : Mathf.Clamp01(passed / time);
        float t = direction == 1 ? p : 1f - p;
        Vector3 value = Vector3.LerpUnclamped(from, to, LeanTween.Ease(ease, t));
        Apply(value);
        if (p < 1f) { return; }
        passed = 0;
        if (pingPong && direction == 1) { direction = -1; return; }
        direction = 1;
        if (loops < 0 || ++cycles < loops) { return; }
        done = true;
        onComplete?.Invoke();
        onCompleteObject?.Invoke(onCompleteParam);
    }

    private Vector3 Read()
    {
        Transform t = trans;
        switch (type)
        {
            case TweenAction.MOVE_LOCAL_X: return new Vector3(t.localPosition.x, 0, 0);
            case TweenAction.MOVE_LOCAL_Y: return new Vector3(t.localPosition.y, 0, 0);
            case TweenAction.MOVE_LOCAL_Z: return new Vector3(t.localPosition.z, 0, 0);
            case TweenAction.MOVE_LOCAL: return t.localPosition;
            case TweenAction.SCALE: return t.localScale;
            case TweenAction.SCALE_X: return new Vector3(t.localScale.x, 0, 0);
            case TweenAction.SCALE_Y: return new Vector3(t.localScale.y, 0, 0);
            case TweenAction.SCALE_Z: return new Vector3(t.localScale.z, 0, 0);
            case TweenAction.ROTATE_Z: return new Vector3(t.localEulerAngles.z, 0, 0);
            case TweenAction.ALPHA:
                SpriteRenderer r = t.GetComponent<SpriteRenderer>();
                return new Vector3(r != null ? r.color.a : 1f, 0, 0);
            default: return from;
        }
    }

    private void Apply(Vector3 v)
    {
        onUpdateFloat?.Invoke(v.x);
        Transform t = trans;
        switch (type)
        {
            case TweenAction.MOVE_LOCAL_X: t.localPosition.x = v.x; break;
            case TweenAction.MOVE_LOCAL_Y: t.localPosition.y = v.x; break;
            case TweenAction.MOVE_LOCAL_Z: t.localPosition.z = v.x; break;
            case TweenAction.MOVE_LOCAL: t.localPosition = v; break;
            case TweenAction.SCALE: t.localScale = v; break;
            case TweenAction.SCALE_X: t.localScale.x = v.x; break;
            case TweenAction.SCALE_Y: t.localScale.y = v.x; break;
            case TweenAction.SCALE_Z: t.localScale.z = v.x; break;
            case TweenAction.ROTATE_Z: t.localEulerAngles.z = v.x; break;
            // Only a SpriteRenderer on the object itself is faded, and without one nothing
            // changes; LeanTween also fades the material colour of other renderers.
            case TweenAction.ALPHA:
                SpriteRenderer r = t.GetComponent<SpriteRenderer>();
                if (r != null) { r.color.a = v.x; }
                break;
            case TweenAction.CALLBACK: onUpdateObject?.Invoke(v.x, onUpdateParam); break;
        }
    }
}

public static class LeanTween
{
    /// <summary>
    /// This list grows as needed, whereas LeanTween keeps a fixed-size pool of tweens and logs an
    /// error when every slot is taken.
    /// </summary>
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static readonly Dictionary<int, List<Action<LTEvent>>> listeners = new Dictionary<int, List<Action<LTEvent>>>();
    private static GameObject ticker;

    // The hidden object whose Update runs every tween once a frame.
    private class LeanTweenTicker : MonoBehaviour
    {
        private void OnDestroy() { tweens.Clear(); }

        private void Update()
        {
            foreach (LTDescr d in tweens.ToList()) { if (!d.done) { d.Tick(); } }
            tweens.RemoveAll(d => d.done);
        }
    }

    private static LTDescr Add(GameObject go, TweenAction type, Vector3 to, float time)
    {
        if (!ticker)
        {
            ticker = new GameObject("~LeanTween");
            ticker.AddComponent<LeanTweenTicker>();
            UnityEngine.Object.DontDestroyOnLoad(ticker);
        }
        var d = new LTDescr { type = type, trans = ReferenceEquals(go, null) ? null : go.transform, to = to, time = time };
        tweens.Add(d);
        return d;
    }

    public static LTDescr moveLocalX(GameObject go, float to, float time) { return Add(go, TweenAction.MOVE_LOCAL_X, new Vector3(to, 0, 0), time); }
    public static LTDescr moveLocalY(GameObject go, float to, float time) { return Add(go, TweenAction.MOVE_LOCAL_Y, new Vector3(to, 0, 0), time); }
    public static LTDescr moveLocalZ(GameObject go, float to, float time) { return Add(go, TweenAction.MOVE_LOCAL_Z, new Vector3(to, 0, 0), time); }
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { return Add(go, TweenAction.MOVE_LOCAL, to, time); }
    public static LTDescr scale(GameObject go, Vector3 to, float time) { return Add(go, TweenAction.SCALE, to, time); }
    public static LTDescr scaleY(GameObject go, float to, float time) { return Add(go, TweenAction.SCALE_Y, new Vector3(to, 0, 0), time); }
    public static LTDescr rotateZ(GameObject go, float to, float time) { return Add(go, TweenAction.ROTATE_Z, new Vector3(to, 0, 0), time); }
    public static LTDescr alpha(GameObject go, float to, float time) { return Add(go, TweenAction.ALPHA, new Vector3(to, 0, 0), time); }
    public static LTDescr value(GameObject go, Action<float> callback, float from, float to, float time)
    {
        LTDescr d = Add(go, TweenAction.CALLBACK, new Vector3(to, 0, 0), time).setFrom(from);
        d.onUpdateFloat = callback;
        return d;
    }
    public static LTDescr delayedCall(float delay, Action callback) { return delayedCall(null, delay, callback); }
    public static LTDescr delayedCall(GameObject go, float delay, Action callback) { return Add(go, TweenAction.CALLBACK, Vector3.zero, delay).setOnComplete(callback); }

    public static void cancel(GameObject go) { tweens.RemoveAll(d => ReferenceEquals(d.trans, go.transform)); }

    public static void addListener(int id, Action<LTEvent> callback)
    {
        if (!listeners.ContainsKey(id)) { listeners[id] = new List<Action<LTEvent>>(); }
        listeners[id].Add(callback);
    }

    public static bool removeListener(int id, Action<LTEvent> callback) { return listeners.ContainsKey(id) && listeners[id].Remove(callback); }

    internal static void DropDestroyedListeners()
    {
        foreach (var list in listeners.Values) { list.RemoveAll(c => c.Target is UnityEngine.Object o && !o); }
    }

    public static void dispatchEvent(int id) { dispatchEvent(id, null); }

    public static void dispatchEvent(int id, object data)
    {
        if (!listeners.ContainsKey(id)) { return; }
        foreach (Action<LTEvent> callback in listeners[id].ToList()) { callback(new LTEvent(id, data)); }
    }

    // The ease curves: t from 0 to 1 gives the share of the way from start to target.
    internal static float Ease(LeanTweenType ease, float t)
    {
        const float s = 1.70158f;
        switch (ease)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case LeanTweenType.easeInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
            case LeanTweenType.easeInBack: return t * t * ((s + 1f) * t - s);
            case LeanTweenType.easeOutBack: { float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
            case LeanTweenType.easeInExpo: return t <= 0 ? 0 : Mathf.Pow(2f, 10f * t - 10f);
            case LeanTweenType.easeOutElastic: return t <= 0 ? 0 : t >= 1 ? 1 : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * 2f * Mathf.PI / 3f) + 1f;
            // Here punch is a sine that swings through three half-waves while shrinking and
            // settles back at the start; at t = 1/6 it gives sin(π/2) × 5/6 ≈ 0.83. LeanTween
            // takes punch from a fixed keyframe curve instead.
            case LeanTweenType.punch: return Mathf.Sin(t * Mathf.PI * 3f) * (1f - t);
            case LeanTweenType.easeOutBounce:
                if (t < 1f / 2.75f) { return 7.5625f * t * t; }
                if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f;
                return 7.5625f * t * t + 0.984375f;
            default: return t;
        }
    }
}
