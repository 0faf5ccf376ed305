// Stand-in for iTween: tweens of position, scale and values, run as a component on the target on the frame
// loop. Arguments are read by name (any case) from the Hashtable; a tween sends "onstart", "onupdate" (with
// the value) and "oncomplete" (with "oncompleteparams") to its "...target" object, or to the tweened one.
// A new move or scale on an object stops the one it has running.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, easeOutCirc, easeInOutCirc,
        linear, spring, easeOutBounce, easeInBack, easeOutBack, easeInOutBack, easeOutElastic, once, pingPong
    }

    /// <summary>The argument names, for building a Hashtable by hand.</summary>
    public static class HashName
    {
        public const string from = "from", to = "to", time = "time", delay = "delay", easetype = "easetype";
        public const string onstart = "onstart", onstarttarget = "onstarttarget", onupdate = "onupdate";
        public const string onupdatetarget = "onupdatetarget", oncomplete = "oncomplete", oncompletetarget = "oncompletetarget";
    }

    enum Kind { Move, Scale, Value, Punch, Shake }

    Kind kind;
    Dictionary<string, object> args;
    string tweenName;
    float time, delay, elapsed;
    EaseType ease;
    bool isLocal, pingPong, started, stopped;
    object from, to;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
    public static void MoveAdd(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Hash("position", target.transform.localPosition + amount, "islocal", true, "time", time), Kind.Move, false);
    }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Hash("scale", scale, "time", time), Kind.Scale, false); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, false); }
    /// <summary>Swings the scale by x, y, z about where it is, back to it at the end.</summary>
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.Punch, false); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake, false); }

    public static void Stop()
    {
        foreach (iTween t in FindObjectsOfType(typeof(iTween))) t.Halt();
    }
    public static void Stop(GameObject target)
    {
        foreach (var t in target.GetComponents<iTween>()) t.Halt();
    }
    public static void StopByName(GameObject target, string name) { StopByName(target, name, false); }
    public static void StopByName(GameObject target, string name, bool includechildren)
    {
        var tweens = includechildren ? target.GetComponentsInChildren<iTween>(true) : target.GetComponents<iTween>();
        foreach (var t in tweens) if (t.tweenName == name) t.Halt();
    }

    void Halt()
    {
        stopped = true;
        Destroy(this);
    }

    static void Launch(GameObject target, Hashtable table, Kind kind, bool fromGiven)
    {
        var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in table) args[e.Key.ToString()] = e.Value;
        if (kind == Kind.Move || kind == Kind.Scale)
            foreach (var t in target.GetComponents<iTween>()) if (t.kind == kind) t.Halt();
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.tweenName = Get<string>(args, "name", null);
        tween.time = Convert.ToSingle(Get<object>(args, "time", 1f));
        tween.delay = Convert.ToSingle(Get<object>(args, "delay", 0f));
        tween.isLocal = Get(args, "islocal", false);
        tween.pingPong = Convert.ToString(Get<object>(args, "looptype", "")) == "pingPong";
        var ease = Get<object>(args, "easetype", EaseType.easeOutExpo);
        tween.ease = ease is EaseType ? (EaseType)ease : (EaseType)Enum.Parse(typeof(EaseType), ease.ToString(), true);
        if (fromGiven)
        {
            var start = tween.Current();
            tween.Apply(tween.Target(start));
            tween.from = tween.Current();
            tween.to = start;
        }
    }

    static T Get<T>(Dictionary<string, object> args, string key, T otherwise)
    {
        object value;
        return args.TryGetValue(key, out value) && value is T ? (T)value : otherwise;
    }

    Vector3 Current()
    {
        var t = transform;
        return kind == Kind.Scale || kind == Kind.Punch ? t.localScale : isLocal ? t.localPosition : t.position;
    }

    void Apply(object value)
    {
        if (kind == Kind.Value) return;
        var v = (Vector3)value;
        if (kind == Kind.Scale || kind == Kind.Punch) transform.localScale = v;
        else if (isLocal) transform.localPosition = v;
        else transform.position = v;
    }

    /// <summary>The end of a move or scale: "position"/"scale", else x, y, z over the start.</summary>
    Vector3 Target(Vector3 start)
    {
        object whole;
        if (args.TryGetValue(kind == Kind.Scale ? "scale" : "position", out whole)) return (Vector3)whole;
        return new Vector3(Axis("x", start.x), Axis("y", start.y), Axis("z", start.z));
    }

    float Axis(string key, float otherwise)
    {
        object v;
        return args.TryGetValue(key, out v) ? Convert.ToSingle(v) : otherwise;
    }

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (!started)
        {
            started = true;
            Begin();
            Send("onstart", null);
        }
        float t = time <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / time);
        Step(t);
        if (t < 1f) return;
        if (pingPong)
        {
            var swap = from; from = to; to = swap;
            elapsed = delay;
            return;
        }
        stopped = true;
        Send("oncomplete", Get<object>(args, "oncompleteparams", null));
        Destroy(this);
    }

    void Begin()
    {
        if (from != null) return;
        if (kind == Kind.Value)
        {
            from = args["from"];
            to = args["to"];
            return;
        }
        from = Current();
        to = kind == Kind.Punch || kind == Kind.Shake ? new Vector3(Axis("x", 0f), Axis("y", 0f), Axis("z", 0f)) : Target((Vector3)from);
        float speed = Convert.ToSingle(Get<object>(args, "speed", 0f));
        if (speed > 0f) time = Vector3.Distance((Vector3)from, (Vector3)to) / speed;
    }

    void Step(float t)
    {
        float e = Ease(ease, t);
        if (kind == Kind.Shake || kind == Kind.Punch)
        {
            // Swings about the start, shrinking to nothing at the end.
            float swing = t >= 1f ? 0f : (1f - t) * (float)Math.Sin(t * Math.PI * 12);
            Apply((Vector3)from + (Vector3)to * swing);
            return;
        }
        var value = Lerp(from, to, e);
        Apply(value);
        Send("onupdate", kind == Kind.Value ? value : null);
    }

    internal static object Lerp(object a, object b, float e)
    {
        if (a is Vector3) return Vector3.LerpUnclamped((Vector3)a, (Vector3)b, e);
        if (a is Color) return (Color)a + ((Color)b - (Color)a) * e;
        float fa = Convert.ToSingle(a), fb = Convert.ToSingle(b);
        // Between ints the value stays an int, as the receivers of such tweens take it.
        if (a is int && b is int) return (int)Math.Round(fa + (fb - fa) * e);
        return fa + (fb - fa) * e;
    }

    void Send(string message, object value)
    {
        string method = Get<string>(args, message, null);
        if (method == null) return;
        var receiver = Get<GameObject>(args, message + "target", gameObject);
        if (receiver != null) receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The eased share (0 to 1) of the way at t.</summary>
    internal static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeInQuad: return In(2, t);
            case EaseType.easeOutQuad: return Out(2, t);
            case EaseType.easeInOutQuad: return InOut(2, t);
            case EaseType.easeInCubic: return In(3, t);
            case EaseType.easeOutCubic: return Out(3, t);
            case EaseType.easeInOutCubic: return InOut(3, t);
            case EaseType.easeInQuart: return In(4, t);
            case EaseType.easeOutQuart: return Out(4, t);
            case EaseType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
            case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case EaseType.easeInOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2;
            case EaseType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case EaseType.easeInOutExpo: return t < 0.5f ? Ease(EaseType.easeInExpo, t * 2) / 2 : 0.5f + Ease(EaseType.easeOutExpo, t * 2 - 1) / 2;
            case EaseType.easeOutCirc: return (float)Math.Sqrt(1 - (1 - t) * (1 - t));
            case EaseType.easeInOutCirc: return t < 0.5f ? (1 - (float)Math.Sqrt(1 - 4 * t * t)) / 2 : (1 + (float)Math.Sqrt(1 - (2 - 2 * t) * (2 - 2 * t))) / 2;
            case EaseType.easeInBack: return t * t * (2.7f * t - 1.7f);
            case EaseType.easeOutBack: return 1f - Ease(EaseType.easeInBack, 1 - t);
            case EaseType.easeInOutBack: return t < 0.5f ? Ease(EaseType.easeInBack, t * 2) / 2 : 0.5f + Ease(EaseType.easeOutBack, t * 2 - 1) / 2;
            case EaseType.spring: return 1f - (float)(Math.Cos(t * Math.PI * 2.5) * Math.Pow(1 - t, 2));
            case EaseType.easeOutElastic: return t >= 1f ? 1f : 1f - (float)(Math.Cos(t * Math.PI * 6) * Math.Pow(2, -10 * t));
            case EaseType.easeOutBounce: return 1f - Math.Abs((float)(Math.Cos(t * Math.PI * 3.5) * Math.Pow(1 - t, 2)));
            default: return t;
        }
    }

    static float In(int power, float t) { return (float)Math.Pow(t, power); }
    static float Out(int power, float t) { return 1f - (float)Math.Pow(1 - t, power); }
    static float InOut(int power, float t) { return t < 0.5f ? In(power, t * 2) / 2 : 0.5f + Out(power, t * 2 - 1) / 2; }
}
