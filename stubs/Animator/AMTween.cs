// Stand-in for AMTween, the tween engine of the Animator timeline asset: after its delay a tween sets a
// property or field of a component from "from" to "to" over its time (eased as iTween eases), invokes a
// method, or sends a value to "onupdate" and then "oncomplete". A tween runs as an AMTween component on the
// target, which takes its arguments from the static list tweens when it wakes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class AMTween : MonoBehaviour
{
    public static List<Hashtable> tweens = new List<Hashtable>();

    Hashtable args;
    float elapsed, delay, time;
    iTween.EaseType ease;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static string GenerateID() { return Guid.NewGuid().ToString(); }

    public static void PropertyTo(Component component, Hashtable args) { Launch(component, args); }
    public static void InvokeMethod(Component component, Hashtable args) { Launch(component, args); }
    public static void ValueTo(GameObject target, Hashtable args)
    {
        args["target"] = target;
        tweens.Insert(0, args);
        target.AddComponent<AMTween>();
    }

    /// <summary>Stops every running tween.</summary>
    public static void Stop()
    {
        foreach (var t in FindObjectsOfType(typeof(AMTween))) Destroy(t);
    }

    static void Launch(Component component, Hashtable args)
    {
        if (component == null) return;
        args["component"] = component;
        ValueTo(component.gameObject, args);
    }

    void Awake()
    {
        foreach (var item in tweens)
        {
            var target = item["target"] as GameObject ?? (item["component"] as Component)?.gameObject;
            if (target != gameObject) continue;
            args = item;
            break;
        }
        if (args == null) { Destroy(this); return; }
        tweens.Remove(args);
        delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        var e = args["easetype"];
        ease = e == null ? iTween.EaseType.linear : e is iTween.EaseType ? (iTween.EaseType)e : (iTween.EaseType)Enum.Parse(typeof(iTween.EaseType), e.ToString(), true);
    }

    void Update()
    {
        if (args == null) return;
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        var component = args["component"] as Component;
        var method = args["methodinfo"] as MethodInfo;
        if (method != null)
        {
            if (component != null) method.Invoke(component, args["parameters"] as object[]);
            Finish(false);
            return;
        }
        float t = time <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / time);
        var value = iTween.Lerp(args["from"], args["to"], iTween.Ease(ease, t));
        var property = args["propertyinfo"] as PropertyInfo;
        var field = args["fieldinfo"] as FieldInfo;
        if (component != null && property != null) property.SetValue(component, Fit(value, property.PropertyType), null);
        else if (component != null && field != null) field.SetValue(component, Fit(value, field.FieldType));
        Send("onupdate", value);
        if (t >= 1f) Finish(true);
    }

    void Finish(bool complete)
    {
        if (complete) Send("oncomplete", args["oncompleteparams"]);
        args = null;
        Destroy(this);
    }

    void Send(string message, object value)
    {
        var method = args[message] as string;
        if (method != null) gameObject.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    static object Fit(object value, Type type)
    {
        return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
    }
}
