// Stand-in for NGUI's panels and scrolling (UIPanel, UIDrawCall, UIRoot, UIScrollView, SpringPanel,
// UICenterOnChild, UIWrapContent, UIDragScrollView, UIDragDropItem, SpringPosition): nothing is drawn or
// clipped, but a scroll view really moves its panel, shifting the panel's clip offset the other way so the view
// stays put while the content slides (MoveRelative, ResetPosition, RestrictWithinBounds, SpringPanel).
using System;
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None, SoftClip = 3 }

    public int sortingOrder;
    public int renderQueue = 3000;
}

public class UIPanel : UIRect
{
    float mAlpha = 1f;

    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public int depth;
    public int sortingOrder;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;
    public Vector2 clipSoftness = new Vector2(4f, 4f);
    public Texture2D clipTexture;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public Vector4 clipRange { get { return baseClipRegion; } set { baseClipRegion = value; } }

    /// <summary>The area seen, in the panel's space: centre x, y, then width and height (the screen when not clipped).</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            return clipping == UIDrawCall.Clipping.None
                ? new Vector4(clipOffset.x, clipOffset.y, Screen.width, Screen.height)
                : new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w);
        }
    }

    /// <summary>Sets the clipped area: centre x, y (before the clip offset), width and height.</summary>
    public void SetRect(float x, float y, float width, float height) { baseClipRegion = new Vector4(x, y, width, height); }

    public Vector2 GetViewSize() { var c = finalClipRegion; return new Vector2(c.z, c.w); }
    public void Refresh() { }

    /// <summary>How far content spanning min..max (panel space) must move to fill the view, or to lie within it when smaller.</summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        var c = finalClipRegion;
        float hx = c.z * 0.5f, hy = c.w * 0.5f;
        if (clipping == UIDrawCall.Clipping.SoftClip) { hx -= clipSoftness.x; hy -= clipSoftness.y; }
        return new Vector3(Constrain(min.x, max.x, c.x - hx, c.x + hx), Constrain(min.y, max.y, c.y - hy, c.y + hy));
    }

    static float Constrain(float cmin, float cmax, float vmin, float vmax)
    {
        bool larger = cmax - cmin > vmax - vmin;
        if (larger ? cmin > vmin : cmin < vmin) return vmin - cmin;
        if (larger ? cmax < vmax : cmax > vmax) return vmax - cmax;
        return 0f;
    }

    public void ConstrainTargetToBounds(Transform target, bool immediate)
    {
        var b = NGUIMath.RelativeBounds(transform, target, false);
        target.localPosition += CalculateConstrainOffset(b.min, b.max);
    }
}

public class UIRoot : MonoBehaviour
{
    public enum Scaling { Flexible }

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public bool fitWidth;
    public bool fitHeight = true;

    /// <summary>UI units per screen pixel.</summary>
    public float pixelSizeAdjustment { get { return Screen.height > 0 ? (float)manualHeight / Screen.height : 1f; } }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }
    public delegate void OnDragNotification();

    UIPanel mPanel;
    Bounds mBounds;

    public Movement movement = Movement.Horizontal;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public bool disableDragIfFits;
    public float momentumAmount = 35f;
    public Vector3 currentMomentum = Vector3.zero;
    public UICenterOnChild centerOnChild;
    public OnDragNotification onDragStarted, onDragFinished, onStoppedMoving;
    /// <summary>False makes bounds measure the content again.</summary>
    public bool mCalculatedBounds;

    public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }
    public bool isDragging { get; private set; }

    /// <summary>The content's box in the scroll view's space.</summary>
    public Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds) { mCalculatedBounds = true; mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform); }
            return mBounds;
        }
    }

    internal Vector3 Restrict(Vector3 v) { if (movement == Movement.Horizontal) v.y = 0; else v.x = 0; v.z = 0; return v; }

    /// <summary>Moves the content by this much while the view stays where it is.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        if (panel != null) panel.clipOffset -= new Vector2(relative.x, relative.y);
    }

    /// <summary>Brings the content's corner at contentPivot to the same corner of the view.</summary>
    public void ResetPosition()
    {
        if (panel == null) return;
        mCalculatedBounds = false;
        var b = bounds;
        var c = panel.finalClipRegion;
        var po = NGUIMath.GetPivotOffset(contentPivot);
        float vx = c.x - c.z * 0.5f + c.z * po.x, vy = c.y - c.w * 0.5f + c.w * po.y;
        float cx = b.min.x + b.size.x * po.x, cy = b.min.y + b.size.y * po.y;
        MoveRelative(Restrict(new Vector3(vx - cx, vy - cy)));
    }

    /// <summary>Pulls the content back inside the view, at once or with a spring; true when it had to move.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        if (panel == null) return false;
        mCalculatedBounds = false;
        var b = bounds;
        var offset = Restrict(panel.CalculateConstrainOffset(b.min, b.max));
        if (offset.sqrMagnitude <= 0.1f) return false;
        if (instant) MoveRelative(offset);
        else SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
        return true;
    }

    public void UpdateScrollbars(bool recalculateBounds) { if (recalculateBounds) mCalculatedBounds = false; }

    /// <summary>A press starts a drag; its release ends it and pulls the content back within the view.</summary>
    public void Press(bool pressed)
    {
        if (pressed)
        {
            isDragging = true;
            if (onDragStarted != null) onDragStarted();
            return;
        }
        currentMomentum = Vector3.zero;
        if (!isDragging) return;
        isDragging = false;
        RestrictWithinBounds(false);
        if (onDragFinished != null) onDragFinished();
        if (onStoppedMoving != null) onStoppedMoving();
    }
}

/// <summary>Springs a panel's object to a local position on the frame loop, moving the clip offset the other way.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    internal Vector3 target;
    internal float strength = 10f;
    internal OnFinished onFinished;

    void Update()
    {
        var before = transform.localPosition;
        var after = new Vector3(NGUIMath.SpringLerp(before.x, target.x, strength, RealTime.deltaTime),
            NGUIMath.SpringLerp(before.y, target.y, strength, RealTime.deltaTime), NGUIMath.SpringLerp(before.z, target.z, strength, RealTime.deltaTime));
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) after = target;
        var sv = GetComponent<UIScrollView>();
        if (sv != null) sv.MoveRelative(after - before);
        else
        {
            transform.localPosition = after;
            var p = GetComponent<UIPanel>();
            if (p != null) p.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
        }
        if (!done) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        var sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>Springs the scroll view above it so that a child of this object sits in the middle of the view.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;
    public OnCenterCallback onCenter;

    public GameObject centeredObject { get; private set; }

    UIScrollView ScrollView { get { return NGUITools.FindInParents<UIScrollView>(gameObject); } }

    void Start() { Recenter(); }

    /// <summary>Centres on the active child nearest the middle of the view.</summary>
    public void Recenter()
    {
        var sv = ScrollView;
        if (sv == null || sv.panel == null) return;
        var pt = sv.panel.transform;
        var c = sv.panel.finalClipRegion;
        Transform closest = null;
        float best = float.MaxValue;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeInHierarchy) continue;
            var p = NGUIMath.ToLocal(pt, t.position);
            float d = (new Vector2(p.x, p.y) - new Vector2(c.x, c.y)).sqrMagnitude;
            if (d < best) { best = d; closest = t; }
        }
        CenterOn(closest);
    }

    /// <summary>Springs the view so the target comes to its middle; a focus below 1 goes only that share of the way.</summary>
    public void CenterOn(Transform target, float focus = 1f)
    {
        var sv = ScrollView;
        if (target != null && sv != null && sv.panel != null)
        {
            var pt = sv.panel.transform;
            var c = sv.panel.finalClipRegion;
            var offset = sv.Restrict(NGUIMath.ToLocal(pt, target.position) - new Vector3(c.x, c.y)) * focus;
            centeredObject = target.gameObject;
            SpringPanel.Begin(pt.gameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
        }
        else centeredObject = null;
        if (onCenter != null) onCenter(centeredObject);
    }
}

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;
}

/// <summary>Hands the presses it gets on to its scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UIDragDropItem : MonoBehaviour
{
    protected Transform mTrans;

    protected virtual void OnDragDropStart() { mTrans = transform; }
    protected virtual void OnDragDropMove(Vector2 delta) { mTrans.localPosition += new Vector3(delta.x, delta.y); }
    protected virtual void OnDragDropRelease(GameObject surface) { }
}

public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
}
