/*
 * Wraps iTween calls with fixed argument lists. ValueTo, and Move when it is given a completion
 * callback, first create a separate Receiver object for that tween. iTween sends its update and
 * completion messages to that object by method name, and the Receiver passes them on to the stored
 * delegates. ScaleTo passes its arguments straight to iTween.
 */
using System;
using UnityEngine;

/// <summary>
/// iTween with its arguments by position: ValueTo hands each value to a callback instead of a
/// message, and the moves are local.
/// </summary>
public static class RsiTween
{
	public delegate void CallbackUpdate(float value);

	/// <summary>
	/// Takes iTween's messages for one tween and hands them to the callbacks; it goes away with
	/// the tween or with the tweened object.
	/// </summary>
	private class Receiver : MonoBehaviour
	{
		/// <summary>
		/// This field is polled every frame. Once the tweened object is destroyed and reads as
		/// null, the receiver destroys itself, so a tween whose object is gone leaves no stray
		/// receiver.
		/// </summary>
		public GameObject target;
		public CallbackUpdate onUpdate;
		public Action onComplete;

		private void OnUpdate(float _value)
		{
			if (onUpdate != null)
			{
				onUpdate(_value);
			}
		}

		private void OnComplete()
		{
			if (onComplete != null)
			{
				onComplete();
			}
			// The receiver is destroyed after the callback runs, so each receiver serves only the
			// single tween it was made for.
			Destroy(gameObject);
		}

		private void Update()
		{
			if (target == null)
			{
				Destroy(gameObject);
			}
		}
	}

	public static void ValueTo(GameObject _obj, CallbackUpdate _onUpdate, float _from, float _to, float _time, iTween.EaseType _easeType, float _delay = 0f)
	{
		GameObject receiver = NewReceiver(_obj, _onUpdate, null);
		// The names "OnUpdate" and "OnComplete" must match Receiver's private methods, because
		// iTween calls them by name on the given target objects.
		iTween.ValueTo(_obj, iTween.Hash("from", _from, "to", _to, "time", _time, "delay", _delay, "easetype", _easeType,
			"onupdate", "OnUpdate", "onupdatetarget", receiver, "oncomplete", "OnComplete", "oncompletetarget", receiver));
	}

	public static void ScaleTo(GameObject _obj, Vector2 _scale, float _time)
	{
		iTween.ScaleTo(_obj, _scale, _time);
	}

	public static void ScaleTo(GameObject _obj, float _scale, float _time, iTween.EaseType _easeType)
	{
		iTween.ScaleTo(_obj, iTween.Hash("scale", new Vector3(_scale, _scale, _scale), "time", _time, "easetype", _easeType));
	}

	public static void MoveToX(GameObject _obj, float _x, float _time, float _delay, iTween.EaseType _easeType, Action _onComplete = null)
	{
		Move(_obj, "x", _x, _time, _delay, _easeType, _onComplete, false);
	}

	public static void MoveToY(GameObject _obj, float _y, float _time, float _delay, iTween.EaseType _easeType)
	{
		Move(_obj, "y", _y, _time, _delay, _easeType, null, false);
	}

	public static void MoveFromX(GameObject _obj, float _x, float _time, float _delay, iTween.EaseType _easeType)
	{
		Move(_obj, "x", _x, _time, _delay, _easeType, null, true);
	}

	public static void MoveFromY(GameObject _obj, float _y, float _time, float _delay, iTween.EaseType _easeType)
	{
		Move(_obj, "y", _y, _time, _delay, _easeType, null, true);
	}

	private static void Move(GameObject _obj, string _axis, float _value, float _time, float _delay, iTween.EaseType _easeType, Action _onComplete, bool _isFrom)
	{
		// With "islocal" set, the x or y value is read as a local position, and only the named
		// axis moves.
		System.Collections.Hashtable args = iTween.Hash(_axis, _value, "time", _time, "delay", _delay, "easetype", _easeType, "islocal", true);
		// Without a callback no receiver is created, so there is nothing left over to clean up.
		if (_onComplete != null)
		{
			GameObject receiver = NewReceiver(_obj, null, _onComplete);
			args["oncomplete"] = "OnComplete";
			args["oncompletetarget"] = receiver;
		}
		if (_isFrom)
		{
			// MoveFrom places the object at the given value and tweens it back to where it is now.
			iTween.MoveFrom(_obj, args);
		}
		else
		{
			iTween.MoveTo(_obj, args);
		}
	}

	private static GameObject NewReceiver(GameObject _target, CallbackUpdate _onUpdate, Action _onComplete)
	{
		Receiver receiver = new GameObject("RsiTween").AddComponent<Receiver>();
		receiver.target = _target;
		receiver.onUpdate = _onUpdate;
		receiver.onComplete = _onComplete;
		return receiver.gameObject;
	}
}
