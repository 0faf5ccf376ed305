// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha, TweenColor). They really run:
// each frame an enabled tween steps its factor on the player's unscaled clock, after its delay, from 'from'
// (0) to 'to' (1) over its duration, shaped by animationCurve; at the end it disables itself and runs
// onFinished, then sends callWhenFinished to eventReceiver (its own object when none is set).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once }

    float mFactor, mDirection = 1f, mStartTime;
    bool mStarted;

    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public GameObject eventReceiver;
    public string callWhenFinished;
    /// <summary>Whether the tween runs on real time (true) or on game time, which Time.timeScale slows.</summary>
    public bool ignoreTimeScale = true;

    /// <summary>How far along the tween is, from 0 to 1.</summary>
    public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

    void Update()
    {
        float now = ignoreTimeScale ? RealTime.time : Time.time;
        if (!mStarted) { mStarted = true; mStartTime = now + delay; }
        if (now < mStartTime) return;
        mFactor += (duration > 0f ? (ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime) / duration : 1f) * mDirection;
        if (mFactor > 0f && mFactor < 1f) { Sample(mFactor, false); return; }
        mFactor = Mathf.Clamp01(mFactor);
        Sample(mFactor, true);
        enabled = false;
        EventDelegate.Execute(onFinished);
        if (!string.IsNullOrEmpty(callWhenFinished))
            (eventReceiver != null ? eventReceiver : gameObject).SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Puts the tweened value where it is at this factor.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float f = Mathf.Clamp01(factor);
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(f) : f, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward = true)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void Toggle() { Play(mDirection < 0f); }

    /// <summary>Back to the start of the way it plays (its delay waits again).</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

    public virtual void SetStartToCurrentValue() { }
    public virtual void SetEndToCurrentValue() { }

    /// <summary>The object's tween of type T (added when missing), set to play forward from the start over this duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        var comp = go.GetComponent<T>() ?? go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }

    /// <summary>A tween begun with no duration is done at once (without onFinished).</summary>
    internal static T Finish<T>(T comp, float duration) where T : UITweener
    {
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        return Finish(comp, duration);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var comp = Begin<TweenScale>(go, duration);
        comp.from = comp.transform.localScale;
        comp.to = scale;
        return Finish(comp, duration);
    }
}

/// <summary>Tweens the alpha of the UIRect on its object (or, when none, the first one below it).</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect Rect { get { return GetComponent<UIRect>() ?? GetComponentsInChildren<UIRect>(true).FirstOrDefault(); } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        var r = Rect;
        if (r != null) r.alpha = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        var comp = Begin<TweenAlpha>(go, duration);
        var r = comp.Rect;
        comp.from = r != null ? r.alpha : 1f;
        comp.to = alpha;
        return Finish(comp, duration);
    }
}

/// <summary>Tweens the color of the widget on its object (or, when none, the first one below it).</summary>
public class TweenColor : UITweener
{
    Color from = Color.white, to = Color.white;

    UIWidget Widget { get { return GetComponent<UIWidget>() ?? GetComponentsInChildren<UIWidget>(true).FirstOrDefault(); } }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        var w = Widget;
        if (w != null) w.color = Color.Lerp(from, to, factor);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        var comp = Begin<TweenColor>(go, duration);
        var w = comp.Widget;
        comp.from = w != null ? w.color : Color.white;
        comp.to = color;
        return Finish(comp, duration);
    }
}
