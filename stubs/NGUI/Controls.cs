// Stand-in for NGUI's controls and events (UIProgressBar, UISlider, UIScrollBar, UIInput, UIPopupList,
// UIButtonMessage, UICamera, EventDelegate). The controls keep their value and run their onChange delegates;
// UICamera.Raycast finds the widget under a screen point, as the back key's check of a button expects. No touch
// device is read: the Player's touch commands (stubs/Player/Touches.cs) send a tap's messages themselves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;

    public UIWidget foregroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>From 0 to 1; a change runs onChange.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
    float mSize = 1f;

    public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}

public class UIInput : MonoBehaviour
{
    public enum KeyboardType { Default, NumberPad = 4 }

    string mValue = "", mDefaultText = "";

    public UILabel label;
    public int characterLimit;
    public KeyboardType keyboardType = KeyboardType.Default;
    public bool isSelected;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>The text typed, cut to characterLimit; shown on the label (the default text when empty); a change runs onChange.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            var v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (mValue == v) return;
            mValue = v;
            ShowText();
            EventDelegate.Execute(onChange);
        }
    }
    public string text { get { return value; } set { this.value = value; } }
    public string defaultText { get { return mDefaultText; } set { mDefaultText = value ?? ""; ShowText(); } }

    void ShowText() { if (label != null) label.text = mValue.Length == 0 ? mDefaultText : mValue; }
}

public class UIPopupList : MonoBehaviour
{
    /// <summary>The list whose onChange is running.</summary>
    public static UIPopupList current;

    string mSelected;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public string value
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            mSelected = value;
            var before = current;
            current = this;
            try { EventDelegate.Execute(onChange); } finally { current = before; }
        }
    }

    public void AddItem(string text) { items.Add(text); }
    public void Clear() { items.Clear(); }
}

/// <summary>Sends functionName to the target (this object when none) on a click, with param as its argument.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public object param;

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick && !string.IsNullOrEmpty(functionName))
            (target != null ? target : gameObject).SendMessage(functionName, param, SendMessageOptions.DontRequireReceiver);
    }
}

public class UICamera : MonoBehaviour
{
    /// <summary>One touch: its screen point, and the object under it once Raycast has looked.</summary>
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject current;
    }

    public bool useMouse = true;
    public bool useTouch = true;

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    /// <summary>Finds the topmost widget with an enabled collider under the touch's point, seen through each UI camera.</summary>
    public static void Raycast(MouseOrTouch touch)
    {
        touch.current = null;
        int best = int.MinValue;
        foreach (UICamera cam in FindObjectsOfType(typeof(UICamera)))
        {
            if (!cam.enabled || cam.cachedCamera == null) continue;
            var world = cam.cachedCamera.ScreenToWorldPoint(new Vector3(touch.pos.x, touch.pos.y, 0f));
            foreach (UIWidget w in FindObjectsOfType(typeof(UIWidget)))
            {
                var col = w.GetComponent<Collider>();
                if (col == null || !col.enabled || !w.enabled) continue;
                var p = NGUIMath.ToLocal(w.transform, world);
                var r = w.LocalRect();
                if (p.x < r.x || p.x > r.z || p.y < r.y || p.y > r.w) continue;
                var panel = NGUITools.FindInParents<UIPanel>(w.transform);
                int depth = (panel != null ? panel.depth : 0) * 1000 + w.depth;
                if (depth > best) { best = depth; touch.current = w.gameObject; }
            }
        }
    }
}

/// <summary>A call to make later: a callback, or a script's method by name with the arguments given (a Parameter is read
/// as the call is made). Serialized as NGUI's: a prefab's copy calls the method on the copy's script; a callback is not
/// serialized.</summary>
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [NonSerialized] Callback mCallback;
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [SerializeField] object[] mParameters;
    bool oneShot;

    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName, params object[] parameters)
    {
        mTarget = target;
        mMethodName = methodName;
        mParameters = parameters ?? new object[0];
    }

    /// <summary>An argument read when the call is made: the named field or property of an object (a slider's value).</summary>
    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;

        public Parameter(UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }

        public object value
        {
            get
            {
                var f = obj.GetType().GetField(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                return f != null ? f.GetValue(obj) : obj.GetType().GetProperty(this.field).GetValue(obj, null);
            }
        }
    }

    public MonoBehaviour target { get { return mTarget; } }
    public string methodName { get { return mMethodName; } }

    bool IsValid { get { return mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); } }

    public void Execute()
    {
        if (mCallback != null) { mCallback(); return; }
        if (mTarget == null) return;
        MethodInfo m = null;
        for (var t = mTarget.GetType(); m == null && t != null; t = t.BaseType)
            m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(x => x.Name == mMethodName && x.GetParameters().Length == mParameters.Length);
        if (m == null) { Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + " taking " + mParameters.Length + " argument(s)"); return; }
        try { m.Invoke(mTarget, mParameters.Select(p => p is Parameter ? ((Parameter)p).value : p).ToArray()); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    }

    public override bool Equals(object obj)
    {
        var o = obj as EventDelegate;
        if (o == null) return false;
        if (mCallback != null || o.mCallback != null) return Equals(mCallback, o.mCallback);
        return mTarget == o.mTarget && mMethodName == o.mMethodName;
    }
    public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : (mMethodName ?? "").GetHashCode(); }

    /// <summary>Runs each delegate of the list in order; one-shot ones leave the list.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var del in list.ToList())
        {
            if (del == null || !list.Contains(del)) continue;
            if (del.oneShot) list.Remove(del);
            del.Execute();
        }
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }
    public static void Set(List<EventDelegate> list, Callback callback) { Set(list, new EventDelegate(callback)); }

    public static void Add(List<EventDelegate> list, EventDelegate del)
    {
        if (list != null && del != null && del.IsValid && !list.Contains(del)) list.Add(del);
    }
    public static void Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
    {
        if (list == null || callback == null) return;
        var existing = list.FirstOrDefault(d => d != null && Equals(d.mCallback, callback));
        if (existing != null) { existing.oneShot &= oneShot; return; }
        list.Add(new EventDelegate(callback) { oneShot = oneShot });
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate del) { return list != null && list.Remove(del); }
}
