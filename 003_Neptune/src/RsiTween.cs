using UnityEngine;
using System;

/// <summary>
/// iTween の呼び出しを簡単にする. Callbacks are delegates: each tween has its own receiver object
/// under the target, which iTween messages and which goes away when the tween completes.
/// </summary>
public static class RsiTween
{
	public delegate void CallbackUpdate(float value);

	private class Receiver : MonoBehaviour
	{
		public CallbackUpdate onUpdate;
		public Action onComplete;

		private void OnRsiTweenUpdate(float value)
		{
			if (onUpdate != null)
			{
				onUpdate(value);
			}
		}

		private void OnRsiTweenComplete()
		{
			if (onComplete != null)
			{
				onComplete();
			}
			Destroy(gameObject);
		}
	}

	private static GameObject NewReceiver(GameObject target, CallbackUpdate onUpdate, Action onComplete)
	{
		var go = new GameObject("RsiTween");
		go.transform.SetParent(target.transform, false);
		Receiver receiver = go.AddComponent<Receiver>();
		receiver.onUpdate = onUpdate;
		receiver.onComplete = onComplete;
		return go;
	}

	public static void ValueTo(GameObject target, CallbackUpdate onUpdate, float from, float to, float time, iTween.EaseType easeType, float delay = 0f)
	{
		GameObject receiver = NewReceiver(target, onUpdate, null);
		iTween.ValueTo(target, iTween.Hash("from", from, "to", to, "time", time, "delay", delay, "easetype", easeType,
			"onupdate", "OnRsiTweenUpdate", "onupdatetarget", receiver, "oncomplete", "OnRsiTweenComplete", "oncompletetarget", receiver));
	}

	private static void MoveAxis(GameObject target, string axis, float value, bool from, float time, float delay, iTween.EaseType easeType, Action onComplete)
	{
		GameObject receiver = NewReceiver(target, null, onComplete);
		var args = iTween.Hash(axis, value, "islocal", true, "time", time, "delay", delay, "easetype", easeType,
			"oncomplete", "OnRsiTweenComplete", "oncompletetarget", receiver);
		if (from)
		{
			iTween.MoveFrom(target, args);
		}
		else
		{
			iTween.MoveTo(target, args);
		}
	}

	public static void MoveToX(GameObject target, float x, float time, float delay, iTween.EaseType easeType, Action onComplete = null)
	{
		MoveAxis(target, "x", x, false, time, delay, easeType, onComplete);
	}

	public static void MoveToY(GameObject target, float y, float time, float delay, iTween.EaseType easeType, Action onComplete = null)
	{
		MoveAxis(target, "y", y, false, time, delay, easeType, onComplete);
	}

	public static void MoveFromX(GameObject target, float x, float time, float delay, iTween.EaseType easeType, Action onComplete = null)
	{
		MoveAxis(target, "x", x, true, time, delay, easeType, onComplete);
	}

	public static void MoveFromY(GameObject target, float y, float time, float delay, iTween.EaseType easeType, Action onComplete = null)
	{
		MoveAxis(target, "y", y, true, time, delay, easeType, onComplete);
	}

	public static void ScaleTo(GameObject target, Vector2 scale, float time)
	{
		ScaleTo(target, (Vector3)scale, time, iTween.EaseType.easeOutExpo);
	}

	public static void ScaleTo(GameObject target, float scale, float time, iTween.EaseType easeType = iTween.EaseType.easeOutExpo)
	{
		ScaleTo(target, new Vector3(scale, scale, scale), time, easeType);
	}

	private static void ScaleTo(GameObject target, Vector3 scale, float time, iTween.EaseType easeType)
	{
		iTween.ScaleTo(target, iTween.Hash("scale", scale, "time", time, "easetype", easeType));
	}
}
