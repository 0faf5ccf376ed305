/*
 * Runs a value tween from 0 to 1 or from 1 to 0 on a given GameObject, with the direction fixed at
 * construction, and passes each step to that object's "onupdate" method by SendMessage. Play
 * stores the target object and hands the from/to pair to __Tween. __Tween first stops any earlier
 * tween named "TweenEffect" on that object, then either runs iTween.ValueTo or jumps straight to
 * the end value. The completion callback fields are read at play time: an empty method name means
 * no callback, and a null target falls back to the tweened object.
 */
using System.Collections;

using System;

using UnityEngine;

/// <summary>
/// iTweenラッパー
/// </summary>
[Serializable]
public class TweenEffect {
    /// <summary>Tween種類</summary>
    public enum EFFECT_TYPE {
        SHOW,
		HIDE
    }

    /// <summary>onCompleteが呼ばれるGameObject</summary>
    [SerializeField]
	public GameObject onCompleteTarget;

    /// <summary>onCompleteで呼ばれるメソッド名</summary>
    [SerializeField]
	public string onCompleteMethod = string.Empty;

    /// <summary>Tween種類</summary>
    EFFECT_TYPE dir;

	/// <summary>
	/// Set by each Play call and read by __Tween, so Play must run before any tween is built.
	/// </summary>
	GameObject gameObject;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="_dir">EFFECT_TYPE</param>
	/// <param name="_onCompleteMethod">onCompleteで呼ばれるメソッド名</param>
	public TweenEffect(EFFECT_TYPE _dir, string _onCompleteMethod = "") {
		dir = _dir;
		if(0 < _onCompleteMethod.Length) {
			onCompleteMethod = _onCompleteMethod;
		}
	}

	/// <summary>
	/// コールバック再設定
	/// </summary>
	/// <param name="_onCompleteTarget">onCompleteが呼ばれるGameObject</param>
	/// <param name="_onCompleteMethod">onCompleteで呼ばれるメソッド名</param>
	public void SetCallback(GameObject _onCompleteTarget = null, string _onCompleteMethod = "") {
		// A target is stored only with a non-empty method name; an empty name clears both fields,
		// so a target alone never registers a callback.
		if(0 < _onCompleteMethod.Length) {
			onCompleteTarget = _onCompleteTarget;
			onCompleteMethod = _onCompleteMethod;
		}else {
			onCompleteTarget = null;
			onCompleteMethod = string.Empty;
		}
	}

	/// <summary>
	/// コールバック削除
	/// </summary>
	public void ClearCallback() {
		onCompleteTarget = null;
		onCompleteMethod = string.Empty;
	}

	/// <summary>
	/// TweenEffect実行
	/// </summary>
	public void Play(bool _anim,GameObject go ,float _time, float _delay) {
		gameObject = go;
		if (dir == EFFECT_TYPE.SHOW) {
			__Tween(_anim, 0, 1, _time, _delay,"onupdate");
		}
		else {
			__Tween(_anim, 1, 0, _time, _delay,"onupdate");
		}
	}

	/// <summary>
	/// Tween生成
	/// </summary>
	/// <param name="_anim">アニメーションするかどうか</param>
	/// <param name="_from">iTweenに指定するfrom</param>
	/// <param name="_to">iTweenに指定するto</param>
	/// <param name="_time">iTweenのtime</param>
	/// <param name="_delay">iTweenのdelay</param>
	/// <param name="_onupdate">MethodName</param>
	void __Tween(bool _anim, float _from, float _to, float _time, float _delay, string _onupdate = "")
	{
		// Stopping the earlier tween first, whether or not this call animates, keeps two
		// "TweenEffect" tweens from driving the same value at once.
		iTween.StopByName (gameObject , "TweenEffect" , false);

		if(_onupdate.Length == 0) {
			return;
		}

		if(_anim) {
			Hashtable ht_VAL_HIDE = new Hashtable();
			ht_VAL_HIDE.Add("name"		,"TweenEffect");
			ht_VAL_HIDE.Add("from"		,_from);
			ht_VAL_HIDE.Add("to",		_to);
			ht_VAL_HIDE.Add("time",		_time);
			ht_VAL_HIDE.Add("delay",	_delay);
			ht_VAL_HIDE.Add("onupdate",	_onupdate);
			if(0 < onCompleteMethod.Length) {
				ht_VAL_HIDE.Add("oncomplete", 		onCompleteMethod);
				ht_VAL_HIDE.Add("oncompletetarget",	onCompleteTarget ?? gameObject);
			}

			gameObject.SetActive(true);
			// Sending the start value before ValueTo makes the receiver show it at once, including
			// during any delay.
			gameObject.SendMessage (_onupdate, _from, SendMessageOptions.DontRequireReceiver);
			iTween.ValueTo(gameObject, ht_VAL_HIDE);
		} else {
			gameObject.SetActive(true);
			gameObject.SendMessage(_onupdate, _to);
			if(0 < onCompleteMethod.Length) {
				(onCompleteTarget ?? gameObject).SendMessage(onCompleteMethod, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

}
