using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// 汎用ユーティリティ
/// </summary>
public static class RsUtil
{
	/// <summary>
	/// A coroutine is started only on an active behaviour; otherwise this returns null, as Unity
	/// would refuse it.
	/// </summary>
	public static Coroutine StartCoroutineSafe(MonoBehaviour behaviour, IEnumerator routine)
	{
		if (behaviour == null || routine == null || !behaviour.gameObject.activeInHierarchy)
		{
			return null;
		}
		return behaviour.StartCoroutine(routine);
	}

	public static Coroutine StartCoroutineSafe(MonoBehaviour behaviour, string methodName, object value)
	{
		if (behaviour == null || !behaviour.gameObject.activeInHierarchy)
		{
			return null;
		}
		return behaviour.StartCoroutine(methodName, value);
	}

	/// <summary>
	/// Runs the routine on the GUI manager, which stays active across screens.
	/// </summary>
	public static Coroutine StartCoroutineSafe(IEnumerator routine)
	{
		return StartCoroutineSafe(RsGUIManager.Instance, routine);
	}

	public static void StopCoroutineSafe(MonoBehaviour behaviour, Coroutine coroutine)
	{
		if (behaviour != null && coroutine != null)
		{
			behaviour.StopCoroutine(coroutine);
		}
	}

	public static void StopCoroutineSafeAll(MonoBehaviour behaviour)
	{
		if (behaviour != null)
		{
			behaviour.StopAllCoroutines();
		}
	}

	/// <summary>
	/// Yielded by a coroutine to wait the given seconds.
	/// </summary>
	public class WaitDelayCoroutine : IEnumerator
	{
		private float endTime;

		public WaitDelayCoroutine(float delay)
		{
			endTime = Time.time + delay;
		}

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return Time.time < endTime;
		}

		public void Reset()
		{
		}
	}

	public static bool IsNullOrEmpty(string text)
	{
		return string.IsNullOrEmpty(text);
	}

	public static bool IsNullOrEmpty<T>(ICollection<T> list)
	{
		return list == null || list.Count == 0;
	}

	public static bool IsEmpty(string text)
	{
		return string.IsNullOrEmpty(text);
	}

	public static void Call(Action callback)
	{
		if (callback != null)
		{
			callback();
		}
	}

	public static void Call<T>(Action<T> callback, T value)
	{
		if (callback != null)
		{
			callback(value);
		}
	}

	public static bool HasFlag<T>(T value, T flag) where T : struct
	{
		long bits = Convert.ToInt64(flag);
		return (Convert.ToInt64(value) & bits) == bits;
	}

	/// <summary>
	/// The object itself, or the object a component is on.
	/// </summary>
	public static GameObject AsGameObject(UnityEngine.Object obj)
	{
		Component component = obj as Component;
		return component != null ? component.gameObject : obj as GameObject;
	}

	/// <summary>
	/// Puts child under parent, keeping its local position, rotation and scale, on the parent's
	/// layer.
	/// </summary>
	public static void Attach(UnityEngine.Object child, UnityEngine.Object parent)
	{
		GameObject childObject = AsGameObject(child);
		GameObject parentObject = AsGameObject(parent);
		childObject.transform.SetParent(parentObject != null ? parentObject.transform : null, false);
		if (parentObject != null)
		{
			SetLayer(childObject, parentObject.layer);
		}
	}

	/// <summary>
	/// Sets the layer of the object and of everything under it.
	/// </summary>
	public static void SetLayer(GameObject obj, int layer)
	{
		obj.layer = layer;
		foreach (Transform child in obj.transform)
		{
			SetLayer(child.gameObject, layer);
		}
	}

	/// <summary>
	/// Moves child's panels in front of the panels of parent.
	/// </summary>
	public static void AdjustPanelParentForeFront(GameObject parent, GameObject child)
	{
		int depth = 0;
		foreach (UIPanel panel in parent.GetComponentsInChildren<UIPanel>(true))
		{
			depth = Mathf.Max(depth, panel.depth);
		}
		foreach (UIPanel panel in child.GetComponentsInChildren<UIPanel>(true))
		{
			panel.depth += depth + 1;
		}
	}

	/// <summary>
	/// Each axis given replaces the local position's; a null axis is kept.
	/// </summary>
	public static void SetLocalPos(Transform transform, float? x = null, float? y = null, float? z = null)
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(x ?? pos.x, y ?? pos.y, z ?? pos.z);
	}

	public static void SetLocalPosX(Transform transform, float x)
	{
		SetLocalPos(transform, x);
	}

	public static void SetLocalPosY(Transform transform, float y)
	{
		SetLocalPos(transform, null, y);
	}

	public static void SetLocalX(Transform transform, float x)
	{
		SetLocalPos(transform, x);
	}

	public static void SetLocalY(Transform transform, float y)
	{
		SetLocalPos(transform, null, y);
	}

	public static void SetX(Transform transform, float x)
	{
		SetPosX(transform, x);
	}

	public static void SetPosX(Transform transform, float x)
	{
		Vector3 pos = transform.position;
		transform.position = new Vector3(x, pos.y, pos.z);
	}

	public static void AddLocalPos(Transform transform, float x, float y, float z = 0f)
	{
		transform.localPosition += new Vector3(x, y, z);
	}

	public static void AddLocalPosX(Transform transform, float x)
	{
		AddLocalPos(transform, x, 0f);
	}

	public static void AddLocalPosY(Transform transform, float y)
	{
		AddLocalPos(transform, 0f, y);
	}

	public static Vector2 toVector2(Vector3 v)
	{
		return new Vector2(v.x, v.y);
	}

	/// <summary>
	/// The list is used as a stack whose top is its last item.
	/// </summary>
	public static void Push<T>(List<T> stack, T value)
	{
		stack.Add(value);
	}

	public static T Peek<T>(List<T> stack)
	{
		return stack.Count > 0 ? stack[stack.Count - 1] : default(T);
	}

	public static T Pop<T>(List<T> stack)
	{
		T value = Peek(stack);
		if (stack.Count > 0)
		{
			stack.RemoveAt(stack.Count - 1);
		}
		return value;
	}

	public static T RandomAt<T>(IList<T> list)
	{
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	public static void Shuffle<T>(IList<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T tmp = list[i];
			list[i] = list[j];
			list[j] = tmp;
		}
	}

	/// <summary>
	/// The calling method's name, for logs.
	/// </summary>
	public static string Log(string message = "")
	{
		var method = new StackFrame(1).GetMethod();
		return method.DeclaringType.Name + "." + method.Name + " " + message;
	}

	/// <summary>
	/// Copies value over target when enable is on (or isCopy), and carries the flag across.
	/// </summary>
	public static void OverrideTo<T>(T value, ref T target, RsPresetEnable enable, ref RsPresetEnable targetEnable, bool isCopy)
	{
		if (enable == RsPresetEnable.Enable || isCopy)
		{
			target = value;
			targetEnable = enable;
		}
	}

	public static void OverrideTo<T>(T value, ref T target, bool isOverride)
	{
		if (isOverride)
		{
			target = value;
		}
	}

	/// <summary>
	/// Equal when both flags match and, if enabled, the values match too.
	/// </summary>
	public static bool EqualsWith<T>(T a, T b, RsPresetEnable enableA, RsPresetEnable enableB)
	{
		return enableA == enableB && (enableA != RsPresetEnable.Enable || EqualityComparer<T>.Default.Equals(a, b));
	}

	public static bool EqualsWith<T>(T a, T b, bool isCompare)
	{
		return !isCompare || EqualityComparer<T>.Default.Equals(a, b);
	}
}
