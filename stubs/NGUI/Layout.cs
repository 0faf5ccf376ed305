// Stand-in for NGUI's UITable and UIGrid: Reposition lays the active children out in order, as the screens
// rely on. A table puts each child in a cell as large as the widest and tallest widgets of its column and row;
// a grid uses fixed cells. Both start from the top-left corner and then move the whole to their pivot.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public delegate void OnReposition();
    public enum Direction { Down }
    public enum Sorting { None, Horizontal = 2, Vertical = 3 }

    public int columns;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
    public bool hideInactive = true;
    public bool keepWithinPanel;
    public Vector2 padding = Vector2.zero;
    public OnReposition onReposition;
    /// <summary>The order of the children, where a script sets one.</summary>
    public Comparison<Transform> onCustomSort;

    protected UIPanel mPanel;
    protected bool mInitDone;
    protected bool mReposition;

    /// <summary>Asks for a Reposition at the end of this frame.</summary>
    public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

    public List<Transform> GetChildList()
    {
        var list = Layout.Children(transform, hideInactive, (int)sorting);
        if (onCustomSort != null) list.Sort(onCustomSort);
        return list;
    }

    protected virtual void Init()
    {
        mInitDone = true;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
    }

    protected virtual void Start()
    {
        Init();
        Reposition();
        enabled = false;
    }

    protected virtual void LateUpdate()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    public virtual void Reposition()
    {
        if (!mInitDone) Init();
        mReposition = false;
        var children = GetChildList();
        if (children.Count > 0) Arrange(children);
        if (keepWithinPanel && mPanel != null)
        {
            mPanel.ConstrainTargetToBounds(transform, true);
            var sv = mPanel.GetComponent<UIScrollView>();
            if (sv != null) sv.UpdateScrollbars(true);
        }
        if (onReposition != null) onReposition();
    }

    void Arrange(List<Transform> children)
    {
        int n = children.Count, cols = columns > 0 ? Math.Min(columns, n) : n, rows = (n + cols - 1) / cols;
        var bounds = new Bounds[n];
        float[] colW = new float[cols], rowH = new float[rows];
        for (int i = 0; i < n; i++)
        {
            var t = children[i];
            var b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);
            b.SetMinMax(Vector3.Scale(b.min, t.localScale), Vector3.Scale(b.max, t.localScale));
            bounds[i] = b;
            colW[i % cols] = Math.Max(colW[i % cols], b.size.x);
            rowH[i / cols] = Math.Max(rowH[i / cols], b.size.y);
        }
        var po = NGUIMath.GetPivotOffset(cellAlignment);
        float x = 0f, y = 0f;
        for (int i = 0; i < n; i++)
        {
            int c = i % cols, r = i / cols;
            if (c == 0) x = 0f;
            var b = bounds[i];
            var pos = children[i].localPosition;
            pos.x = x + padding.x - b.min.x + (colW[c] - b.size.x) * po.x;
            pos.y = -y - padding.y - b.max.y - (rowH[r] - b.size.y) * (1f - po.y);
            children[i].localPosition = pos;
            x += colW[c] + padding.x * 2f;
            if (c == cols - 1 || i == n - 1) y += rowH[r] + padding.y * 2f;
        }
        Layout.MoveToPivot(children, pivot, colW.Sum() + cols * padding.x * 2f, y);
    }
}

public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();
    public enum Sorting { None, Alphabetic }

    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool hideInactive = true;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public OnReposition onReposition;

    protected UIPanel mPanel;
    bool mReposition;

    /// <summary>Asks for a Reposition on the next Update.</summary>
    public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

    public List<Transform> GetChildList() { return Layout.Children(transform, hideInactive, (int)sorting); }

    public Transform GetChild(int index)
    {
        var list = GetChildList();
        return index < list.Count ? list[index] : null;
    }

    public void AddChild(Transform t)
    {
        if (t == null) return;
        t.parent = transform;
        Reposition();
    }

    /// <summary>Lays the other children out without this one; false when it is not one of them.</summary>
    public bool RemoveChild(Transform t)
    {
        var list = GetChildList();
        if (!list.Remove(t)) return false;
        Arrange(list);
        return true;
    }

    protected virtual void Start()
    {
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        Reposition();
        enabled = false;
    }

    protected virtual void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }

    public void Reposition()
    {
        if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        mReposition = false;
        Arrange(GetChildList());
        if (onReposition != null) onReposition();
    }

    void Arrange(List<Transform> children)
    {
        int n = children.Count, x = 0, y = 0;
        foreach (var t in children)
        {
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
        if (n == 0) return;
        int cols = maxPerLine > 0 ? Math.Min(maxPerLine, n) : n, rows = (n + cols - 1) / cols;
        Layout.MoveToPivot(children, pivot, (cols - 1) * cellWidth, (rows - 1) * cellHeight);
    }
}

static class Layout
{
    /// <summary>The children, the hidden ones left out when asked, in the order the sorting gives (1 by name, 2 left to right, 3 top to bottom).</summary>
    internal static List<Transform> Children(Transform parent, bool hideInactive, int sorting)
    {
        var list = parent.Cast<Transform>().Where(t => !hideInactive || t.gameObject.activeSelf);
        switch (sorting)
        {
            case (int)UIGrid.Sorting.Alphabetic: list = list.OrderBy(t => t.name, StringComparer.Ordinal); break;
            case (int)UITable.Sorting.Horizontal: list = list.OrderBy(t => t.localPosition.x); break;
            case (int)UITable.Sorting.Vertical: list = list.OrderBy(t => -t.localPosition.y); break;
        }
        return list.ToList();
    }

    /// <summary>Moves children laid out from the top-left corner over width x height so the pivot comes to the origin.</summary>
    internal static void MoveToPivot(List<Transform> children, UIWidget.Pivot pivot, float width, float height)
    {
        if (pivot == UIWidget.Pivot.TopLeft) return;
        var po = NGUIMath.GetPivotOffset(pivot);
        float dx = -width * po.x, dy = height * (1f - po.y);
        foreach (var t in children)
        {
            var sp = t.GetComponent<SpringPosition>();
            if (sp != null) { sp.target.x += dx; sp.target.y += dy; }
            else t.localPosition += new Vector3(dx, dy);
        }
    }
}
