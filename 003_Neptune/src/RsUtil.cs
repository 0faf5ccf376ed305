using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Helpers shared by the game's scripts: coroutines that are not started on an inactive or
/// destroyed object, parenting, position setters, null-or-empty checks, list stacks, and the
/// preset copies and comparisons of the transition data.
/// </summary>
public static class RsUtil
{
	/// <summary>
	/// Waits the given seconds, as a coroutine step.
	/// </summary>
	public class WaitDelayCoroutine : IEnumerator
	{
		private float endTime;

		public WaitDelayCoroutine(float _delay)
		{
			endTime = Time.time + _delay;
		}

		public object Current { get { return null; } }

		public bool MoveNext()
		{
			return Time.time < endTime;
		}

		public void Reset()
		{
		}
	}

	#region コルーチン
	/// <summary>
	/// Starts the coroutine on _mono, or gives null without starting it when _mono is gone or
	/// inactive, where Unity would refuse.
	/// </summary>
	public static Coroutine StartCoroutineSafe(this MonoBehaviour _mono, IEnumerator _routine)
	{
		return CanStart(_mono) ? _mono.StartCoroutine(_routine) : null;
	}

	public static Coroutine StartCoroutineSafe(this MonoBehaviour _mono, string _methodName)
	{
		return CanStart(_mono) ? _mono.StartCoroutine(_methodName) : null;
	}

	public static Coroutine StartCoroutineSafe(this MonoBehaviour _mono, string _methodName, object _value)
	{
		return CanStart(_mono) ? _mono.StartCoroutine(_methodName, _value) : null;
	}

	public static void StopCoroutineSafe(MonoBehaviour _mono, Coroutine _coroutine)
	{
		if (_mono != null && _coroutine != null)
		{
			_mono.StopCoroutine(_coroutine);
		}
	}

	public static void StopCoroutineSafeAll(MonoBehaviour _mono)
	{
		if (_mono != null)
		{
			_mono.StopAllCoroutines();
		}
	}

	private static bool CanStart(MonoBehaviour _mono)
	{
		if (_mono == null || !_mono.gameObject.activeInHierarchy)
		{
			LogHelper.LogWarning("StartCoroutineSafe : " + ((_mono == null) ? "null" : _mono.name) + " is not active");
			return false;
		}
		return true;
	}
	#endregion

	#region コールバック
	public static void Call(Action _act)
	{
		if (_act != null)
		{
			_act();
		}
	}

	public static void Call<T>(Action<T> _act, T _value)
	{
		if (_act != null)
		{
			_act(_value);
		}
	}
	#endregion

	#region 判定
	public static bool IsNullOrEmpty(string _str)
	{
		return string.IsNullOrEmpty(_str);
	}

	public static bool IsNullOrEmpty<T>(this ICollection<T> _list)
	{
		return _list == null || _list.Count == 0;
	}

	public static bool IsEmpty(string _str)
	{
		return string.IsNullOrEmpty(_str);
	}

	public static bool HasFlag<T>(T _value, T _flag) where T : struct
	{
		long flagBits = Convert.ToInt64(_flag);
		return (Convert.ToInt64(_value) & flagBits) == flagBits;
	}
	#endregion

	#region オブジェクト
	/// <summary>
	/// The game object of a GameObject or a component, null otherwise.
	/// </summary>
	public static GameObject AsGameObject(Object _object)
	{
		GameObject go = _object as GameObject;
		if (go != null)
		{
			return go;
		}
		Component component = _object as Component;
		return (component != null) ? component.gameObject : null;
	}

	/// <summary>
	/// Makes _obj a child of _parent (a GameObject or a component) on the parent's layer, at the
	/// given local position, rotation and scale, or at the origin unturned and unscaled.
	/// </summary>
	public static void Attach(this GameObject _obj, Object _parent, Vector3? _position = null, Quaternion? _rotation = null, Vector3? _scale = null)
	{
		GameObject parent = AsGameObject(_parent);
		_obj.transform.parent = (parent != null) ? parent.transform : null;
		_obj.transform.localPosition = _position ?? Vector3.zero;
		_obj.transform.localRotation = _rotation ?? Quaternion.identity;
		_obj.transform.localScale = _scale ?? Vector3.one;
		if (parent != null)
		{
			SetLayer(_obj, parent.layer);
		}
	}

	/// <summary>
	/// Sets the layer of the object and all its children.
	/// </summary>
	public static void SetLayer(GameObject _obj, int _layer)
	{
		_obj.layer = _layer;
		foreach (Transform child in _obj.transform)
		{
			SetLayer(child.gameObject, _layer);
		}
	}

	/// <summary>
	/// Puts the panels under _child in front of every other panel under _parent.
	/// </summary>
	public static void AdjustPanelParentForeFront(GameObject _parent, GameObject _child)
	{
		int maxDepth = 0;
		int sortingOrder = 0;
		foreach (UIPanel panel in _parent.GetComponentsInChildren<UIPanel>(true))
		{
			if (panel.transform.IsChildOf(_child.transform))
			{
				continue;
			}
			maxDepth = Mathf.Max(maxDepth, panel.depth);
			sortingOrder = panel.sortingOrder;
		}
		UIBase.NormalizePanelDepth(_child, sortingOrder, maxDepth + 1);
	}
	#endregion

	#region 座標
	public static void SetLocalPos(this Transform _trans, float? _x = null, float? _y = null, float? _z = null)
	{
		Vector3 pos = _trans.localPosition;
		_trans.localPosition = new Vector3(_x ?? pos.x, _y ?? pos.y, _z ?? pos.z);
	}

	public static void SetLocalPosX(this Transform _trans, float _x)
	{
		SetLocalPos(_trans, _x, null, null);
	}

	public static void SetLocalPosY(this Transform _trans, float _y)
	{
		SetLocalPos(_trans, null, _y, null);
	}

	public static void SetLocalX(this Transform _trans, float _x)
	{
		SetLocalPos(_trans, _x, null, null);
	}

	public static void SetLocalY(this Transform _trans, float _y)
	{
		SetLocalPos(_trans, null, _y, null);
	}

	public static void AddLocalPos(this Transform _trans, float _x, float _y, float _z = 0f)
	{
		_trans.localPosition += new Vector3(_x, _y, _z);
	}

	public static void AddLocalPosX(this Transform _trans, float _x)
	{
		AddLocalPos(_trans, _x, 0f);
	}

	public static void AddLocalPosY(this Transform _trans, float _y)
	{
		AddLocalPos(_trans, 0f, _y);
	}

	/// <summary>
	/// Sets the x of the world position.
	/// </summary>
	public static void SetX(Transform _trans, float _x)
	{
		Vector3 pos = _trans.position;
		_trans.position = new Vector3(_x, pos.y, pos.z);
	}

	public static void SetPosX(this Transform _trans, float _x)
	{
		SetX(_trans, _x);
	}

	public static Vector2 toVector2(Vector3 _vec)
	{
		return new Vector2(_vec.x, _vec.y);
	}
	#endregion

	#region リスト
	/// <summary>
	/// The list's last element is the top of the stack.
	/// </summary>
	public static T Peek<T>(List<T> _list)
	{
		return _list[_list.Count - 1];
	}

	public static void Push<T>(List<T> _list, T _value)
	{
		_list.Add(_value);
	}

	public static T Pop<T>(List<T> _list)
	{
		T value = Peek(_list);
		_list.RemoveAt(_list.Count - 1);
		return value;
	}

	public static void Shuffle<T>(IList<T> _list)
	{
		for (int i = _list.Count - 1; 0 < i; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T tmp = _list[i];
			_list[i] = _list[j];
			_list[j] = tmp;
		}
	}

	public static T RandomAt<T>(IList<T> _list)
	{
		return _list[UnityEngine.Random.Range(0, _list.Count)];
	}
	#endregion

	#region プリセット
	/// <summary>
	/// Copies the value, and its flag, when the source enables it or _isCopy is set.
	/// </summary>
	public static void OverrideTo<T>(T _src, ref T _dst, RsPresetEnable _srcEnable, ref RsPresetEnable _dstEnable, bool _isCopy)
	{
		if (_srcEnable == RsPresetEnable.Enable || _isCopy)
		{
			_dst = _src;
			_dstEnable = _srcEnable;
		}
	}

	public static void OverrideTo<T>(T _src, ref T _dst, bool _isOverride)
	{
		if (_isOverride)
		{
			_dst = _src;
		}
	}

	/// <summary>
	/// Equal when both flags match and, where enabled, the values do.
	/// </summary>
	public static bool EqualsWith<T>(T _a, T _b, RsPresetEnable _aEnable, RsPresetEnable _bEnable)
	{
		return _aEnable == _bEnable && (_aEnable != RsPresetEnable.Enable || EqualityComparer<T>.Default.Equals(_a, _b));
	}

	public static bool EqualsWith<T>(T _a, T _b, bool _isCompare)
	{
		return !_isCompare || EqualityComparer<T>.Default.Equals(_a, _b);
	}
	#endregion

	/// <summary>
	/// The calling method's name, then _message, for the logs.
	/// </summary>
	public static string Log(string _message = "")
	{
		System.Diagnostics.StackFrame frame = new System.Diagnostics.StackFrame(1);
		System.Reflection.MethodBase method = frame.GetMethod();
		return ((method != null) ? method.DeclaringType.Name + "." + method.Name : string.Empty) + " " + _message;
	}
}
