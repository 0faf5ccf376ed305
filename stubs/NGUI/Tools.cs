// Stand-in for NGUI's static helpers (NGUITools, NGUIMath, NGUIText) and RealTime. NGUIText measures text
// plainly: every visible character is one font size wide and a line is one font size high, markup such as
// [ff0000] or [-] takes no room.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = UnityEngine.Object.Instantiate(prefab);
        Attach(go, parent);
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        Attach(go, parent);
        return go.AddComponent<T>();
    }

    static void Attach(GameObject go, GameObject parent)
    {
        if (parent == null) return;
        var t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    /// <summary>A new child object with a widget of type T; int.MaxValue puts it above every widget under the parent.</summary>
    public static T AddWidget<T>(GameObject go, int depth = int.MaxValue) where T : UIWidget
    {
        if (depth == int.MaxValue)
        {
            depth = 0;
            foreach (var w in go.GetComponentsInChildren<UIWidget>(true)) depth = Math.Max(depth, w.depth + 1);
        }
        var widget = AddChild<T>(go);
        widget.depth = depth;
        return widget;
    }

    public static void AddWidgetCollider(GameObject go)
    {
        var box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
        var w = go.GetComponent<UIWidget>();
        if (w != null) w.ResizeCollider();
        box.enabled = true;
    }

    /// <summary>Takes every child off at once and destroys it.</summary>
    public static void DestroyChildren(Transform t)
    {
        while (t.childCount > 0)
        {
            var child = t.GetChild(0);
            child.parent = null;
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    public static T FindInParents<T>(GameObject go) where T : Component { return go == null ? null : FindInParents<T>(go.transform); }
    public static T FindInParents<T>(Transform t) where T : Component
    {
        for (; t != null; t = t.parent)
        {
            var c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }

    public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }
    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform) SetLayer(child.gameObject, layer);
    }
}

public static class NGUIMath
{
    /// <summary>Where the pivot sits in the rectangle: (0,0) bottom-left to (1,1) top-right.</summary>
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        int i = (int)pv;
        return new Vector2(i % 3 * 0.5f, 1f - i / 3 * 0.5f);
    }

    /// <summary>Moves toward the target by a share that grows with strength and time.</summary>
    public static float SpringLerp(float from, float to, float strength, float deltaTime)
    {
        return from + (to - from) * (1f - (float)Math.Exp(-strength * deltaTime));
    }

    /// <summary>The box around every widget under the transform, in the transform's own space.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive = false)
    {
        return RelativeBounds(trans, trans, considerInactive);
    }

    internal static Bounds RelativeBounds(Transform relativeTo, Transform content, bool considerInactive)
    {
        bool any = false;
        var b = new Bounds(Vector3.zero, Vector3.zero);
        if (content == null) return b;
        foreach (var w in content.GetComponentsInChildren<UIWidget>(true))
        {
            if (!considerInactive && !(w.enabled && ActiveUnder(w.transform, content))) continue;
            foreach (var corner in w.worldCorners)
            {
                var p = ToLocal(relativeTo, corner);
                if (any) b.Encapsulate(p); else { b = new Bounds(p, Vector3.zero); any = true; }
            }
        }
        return b;
    }

    /// <summary>A world point in the transform's own space.</summary>
    internal static Vector3 ToLocal(Transform t, Vector3 world)
    {
        var s = t.lossyScale;
        var q = Quaternion.Inverse(t.rotation) * (world - t.position);
        return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
    }

    /// <summary>Active from the object up to the content's root, so a layout measures the same whether or not its own object is shown.</summary>
    static bool ActiveUnder(Transform t, Transform root)
    {
        for (; t != null; t = t.parent)
        {
            if (!t.gameObject.activeSelf) return false;
            if (t == root) return true;
        }
        return true;
    }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right }

    // The shared settings, put in by UILabel.UpdateNGUIText.
    internal static int fontSize = 16, spacingY, rectWidth = 1000000, rectHeight = 1000000, maxLines;

    static readonly Regex symbol = new Regex(@"\G\[(-|/?[bisuc]|/?su[bp]|/url|url=[^\]]*|[0-9a-fA-F]{6}|[0-9a-fA-F]{8})\]");

    /// <summary>Font metrics are fixed here, so there is nothing to work out again.</summary>
    public static void Update() { }

    static int SymbolLength(string text, int i) { var m = symbol.Match(text, i); return m.Success ? m.Length : 0; }

    public static string StripSymbols(string text)
    {
        if (text == null) return null;
        var sb = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            int n = SymbolLength(text, i);
            if (n > 0) i += n - 1; else sb.Append(text[i]);
        }
        return sb.ToString();
    }

    public static Vector2 CalculatePrintedSize(string text)
    {
        var lines = (text ?? "").Split('\n');
        int widest = 0;
        foreach (var line in lines) widest = Math.Max(widest, StripSymbols(line).Length);
        return new Vector2(widest * fontSize, lines.Length * fontSize + (lines.Length - 1) * spacingY);
    }

    /// <summary>Breaks the text into lines that fit the width; false when lines past the height or line limit were cut.</summary>
    public static bool WrapText(string text, out string finalText, bool keepCharCount)
    {
        int lineLimit = Math.Max(1, (rectHeight + spacingY) / Math.Max(1, fontSize + spacingY));
        if (maxLines > 0) lineLimit = Math.Min(lineLimit, maxLines);
        var lines = new List<StringBuilder> { new StringBuilder() };
        int lineWidth = 0;
        text = text ?? "";
        for (int i = 0; i < text.Length; i++)
        {
            int n = SymbolLength(text, i);
            if (n > 0) { lines[lines.Count - 1].Append(text, i, n); i += n - 1; continue; }
            char c = text[i];
            if (c == '\n' || (lineWidth > 0 && lineWidth + fontSize > rectWidth))
            {
                if (lines.Count == lineLimit) { finalText = string.Join("\n", lines); return false; }
                lines.Add(new StringBuilder());
                lineWidth = 0;
                if (c == '\n') continue;
            }
            lines[lines.Count - 1].Append(c);
            lineWidth += fontSize;
        }
        finalText = string.Join("\n", lines);
        return true;
    }
}

/// <summary>Time that runs on whatever Time.timeScale is: the player's own unscaled clock.</summary>
public class RealTime : MonoBehaviour
{
    public static float time { get { return Time.realtimeSinceStartup; } }
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
