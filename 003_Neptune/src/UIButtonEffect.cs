/*
 * Gives a button press and click feedback. On press it scales to pressScale and on release back to
 * one. On click it plays a sound, scales to clickScale, and then sends onCompleteMethod to
 * onCompleteTarget, or to itself when that is null. A time of zero skips iTween and sets the scale
 * at once. Update sends longtapMethod once a press has lasted longer than longTapTime, and Awake
 * can overwrite the public settings from a UIButtonEffectPreset.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class UIButtonEffect : MonoBehaviour {
	public UIButtonEffectPreset.PRESET preset;

	public SoundManager.SE_ID soundId;

	public float time;

	public float delay;

	[SerializeField]
	private GameObject longTapTarget;
	[SerializeField]
	private string longtapMethod;
	[SerializeField]
	private float longTapTime = 1f;
	private float mLongtapStarttime;
	private bool longtaptriggered;
	[SerializeField]
	private bool longtapOnEvent;

	private bool _isPressed;
	public bool isPressed {
		get { return _isPressed; }
		set { _isPressed = value; }
	}

	public bool activeCollider {
		get { return col.enabled; }
		set { col.enabled = value; }
	}


	private UISprite _uiSprite;
	private UISprite uiSprite {
		get {
			if(_uiSprite == null) {
				_uiSprite = GetComponent<UISprite>();
			}
			return _uiSprite;
		}
	}

	private BoxCollider _col;
	private BoxCollider col {
		get {
			if(_col == null) {
				_col = GetComponent<BoxCollider>();
			}
			return _col;
		}
	}

	public GameObject onCompleteTarget;
	public string onCompleteMethod;

	public bool CallMethodImmediate;

	/// OnPressすれば、onReleaseを待たずにonClickする(オフって押しメニュー)
	public bool actOnPress;

	public Vector3 pressScale = new Vector3 (1, 1, 1);
	public iTween.EaseType pressEaseType = iTween.EaseType.linear;

	public Vector3 clickScale = new Vector3 (1, 1, 1);
	public iTween.EaseType clickEaseType = iTween.EaseType.linear;

	void OnClick(){
		//音
		SoundManager.SePlay(soundId);

		if (0f < time) {
			// With CallMethodImmediate the callback runs as the click tween starts instead of when
			// it ends.
			string fallback = CallMethodImmediate? "onstart" : "oncomplete";
			iTween.ScaleTo (gameObject, iTween.Hash (
				"scale", clickScale,
				"time", time, 
				"delay", delay,
				"easetype", clickEaseType,
				fallback , "OnClickComplete"));
		} else {
			gameObject.transform.localScale = clickScale;
			OnClickComplete();
		}
	}

	void OnClickComplete() {
		if(0 < onCompleteMethod.Length) {
			if(0 < onCompleteMethod.Length) {
				(onCompleteTarget ?? gameObject).SendMessage (onCompleteMethod, gameObject);
			}
		}
		// Calling OnEnable clears the pressed flag and snaps the scale back to one after every
		// click.
		OnEnable();
	}

	void OnEnable(){
		_isPressed = false;
		
		gameObject.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// 
	/// </summary>
	/// <param name="isPress">true:押した瞬間 false:離した瞬間</param>
	void OnPress(bool isPress){
		if (isPress) {
			mLongtapStarttime = Time.time;
			// The flag and start time let Update time a long press; release clears the flag, so no
			// long tap fires after it.
			longtaptriggered = true;
		} else {
			longtaptriggered = false;
		}

		_isPressed = isPress;
		Vector3 scale = isPress ? pressScale : Vector3.one;

		if (0f < time) {
			iTween.ScaleTo (gameObject, iTween.Hash (
				"scale", scale,
				"time", time, 
				"delay", delay,
				"easetype", pressEaseType));
		} else {
			gameObject.transform.localScale = scale;
		}


		// Runs the click callback on press, without sound or click scale.
		if (actOnPress && isPress) {
			OnClickComplete();
		}
	}

	void OnDragOut () {
		// Dragging off the button counts as a release, so the scale returns and a pending long tap
		// is dropped.
		OnPress (false);
	}

	/// <summary>
	/// エディタ側でプリセット設定さしとくと楽ー(値セットしてもいいよ)
	/// </summary>
	void Awake () {
		if (preset != UIButtonEffectPreset.PRESET.None) {
			UIButtonEffectPreset.SetToPreset(this, preset);
		}
	}

	void Update () {
		if (longtaptriggered && longtapMethod.Length != 0) {
			// Measured from the press start: with longTapTime 1 and a press at 5.0, it first fires
			// in the frame where Time.time passes 6.0.
			if(Time.time - mLongtapStarttime > longTapTime) {
				(longTapTarget ?? gameObject).SendMessage(longtapMethod, (object)gameObject);
				// Without longtapOnEvent the flag is cleared, so the message fires once per press;
				// with it, the message is sent every frame until release.
				if(!longtapOnEvent) {
					longtaptriggered = false;
				}
			}
		}
	}
}

public static class UIButtonEffectPreset {
	public enum PRESET{
		None,
		Accept,
		Cancel,
	}

	/// <param name="_obj"></param>
	public static void SetToPreset (UIButtonEffect _obj, PRESET _preset) {
		// Accept and Cancel differ only in their sound; any other value resets to neutral settings
		// with zero time, so there is no animation.
		switch (_preset) {
		case PRESET.Accept:
			_obj.soundId = SoundManager.SE_ID._ACCEPT;
			_obj.pressScale = new Vector3 (1.1f, 1.1f, 1);
			_obj.pressEaseType = iTween.EaseType.easeOutCirc;
			_obj.clickScale = new Vector3 (1, 1, 1);
			_obj.clickEaseType = iTween.EaseType.easeInOutBack;
			_obj.time = 0.2f;
			_obj.delay = 0f;
			_obj.CallMethodImmediate = true;
			break;
		case PRESET.Cancel:
			_obj.soundId = SoundManager.SE_ID._CANCEL;
			_obj.pressScale = new Vector3 (1.1f, 1.1f, 1);
			_obj.pressEaseType = iTween.EaseType.easeOutCirc;
			_obj.clickScale = new Vector3 (1, 1, 1);
			_obj.clickEaseType = iTween.EaseType.easeInOutBack;
			_obj.time = 0.2f;
			_obj.delay = 0f;
			_obj.CallMethodImmediate = true;
			break;
		default:
			_obj.soundId = SoundManager.SE_ID._NONE;
			_obj.pressScale = new Vector3 (1, 1, 1);
			_obj.pressEaseType = iTween.EaseType.linear;
			_obj.clickScale = new Vector3 (1, 1, 1);
			_obj.pressEaseType = iTween.EaseType.linear;
			_obj.time = 0;
			_obj.delay = 0f;
			_obj.CallMethodImmediate = false;
			break;
		}
	}
	
}
