/*
 * Shows a touch prompt a short, configurable delay after it is requested, and runs queued
 * callbacks when it is clicked. Enable, EnablePos and EnableHidden each queue a callback, note the
 * request time and enter PREPARE. FixedUpdate waits until waitStartTime has passed, then places
 * the touch object and shows the button and, unless hidden, the texture. OnClick hides the button
 * again, runs every queued callback once and empties the queue. The single instance is found
 * lazily in the scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 「タッチしてください」表示コントローラ
/// </summary>
public class TouchController : MonoBehaviour {
	
	[SerializeField]
	float waitStartTime = 0.1f;
	
	[SerializeField]
	private UIButtonTween button;

	[SerializeField]
	private UITexture texture;
	
	[SerializeField]
	private CommonTouchObject touchObject;

	private enum STATE {
		IDLE,
		PREPARE,
	}

	private STATE state = STATE.IDLE;
	private float time;
	/// <summary>
	/// Callbacks pile up across Enable calls until the next click, so two Enable calls before one
	/// click run both callbacks on that click.
	/// </summary>
	private List<Action> callbackList = new List<Action>();
	private bool isHidden = false;
	private bool isDisableAutoAdjust = false;
	
	private Vector3 pos = new Vector3();


	void Start () {
		this.state = STATE.IDLE;
		
		// 通常の画面表示とは別に処理させる
		UISupporter.SetEnableButtonTweenShowHide(this.button, false);
	}

	public void SetupTouchMaterial() {
		RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync("UIParts/Touch_Image/Common_Text_Touch", (x) =>
			{ texture.material = x; });
	}
	
	#region singleton
	private static TouchController instance = null;

	/// <summary>
	/// インスタンスを取得する
	/// </summary>
	/// <value>The instance.</value>
	public static TouchController Instance {
		get { 
			if (instance == null) {
				// The first instance found is cached; if none exists the result stays null and the
				// scene is searched again on the next access.
				instance = (TouchController)FindObjectOfType(typeof(TouchController));
			}
			return instance; 
		}
	}
	#endregion

	private void _Enable(Action callback) {
		// コールバックは前からあれば残しておく
		// （おそらく実行タイミングに微妙にズレがある為）
		callbackList.Add(callback);
		this.time = Time.time;
		this.state = STATE.PREPARE;
	}
	public void Enable(Action callback) {
		this.isHidden = false;
		this.isDisableAutoAdjust = false;
		_Enable (callback);
	}
	public void EnablePos(Action callback, Vector3 pos) {
		this.isHidden = false;
		this.isDisableAutoAdjust = true;
		this.pos = pos;
		_Enable (callback);
	}
	public void EnableHidden(Action callback) {
		this.isHidden = true;
		this.isDisableAutoAdjust = false;
		_Enable (callback);
	}

	void FixedUpdate() {
		switch(this.state) {
		case STATE.PREPARE:
			// With waitStartTime 0.1 and Enable at Time.time 5.0, the prompt appears at the first
			// FixedUpdate where Time.time is at least 5.1.
			if (Time.time - this.time >= this.waitStartTime) {
				this.state = STATE.IDLE;
				this.touchObject.IsDisableAutoAdjust = this.isDisableAutoAdjust;
				// EnablePos turns automatic placement off so the manual offset below is not
				// overwritten; the other two entry points leave it on.
				this.touchObject.IsEnableOnEnableAutoAdjust = !this.isDisableAutoAdjust;
				if (this.isDisableAutoAdjust == true) {
					Vector3 localDefault = this.touchObject.vecLocalDefault;
					// pos is an offset from the default local position, e.g. default (0,-200,0)
					// plus pos (10,20,0) gives (10,-180,0).
					this.touchObject.TouchObjectTrans.localPosition = new Vector3(localDefault.x + this.pos.x, localDefault.y + this.pos.y, localDefault.z + this.pos.z);
				}

				UISupporter.SetEnableButtonTweenShowHide(this.button, true);
				// EnableHidden still shows the clickable button, but keeps the texture inactive.
				this.texture.gameObject.SetActive(this.isHidden == false);
			}
			break;
		}
	}
	
	void OnClick() {
		UISupporter.SetEnableButtonTweenShowHide(this.button, false);
		
		foreach (var c in callbackList) {
			if (c != null) {
				c();
			}
		}
		// Clearing after the loop means each callback fires for exactly one click.
		callbackList.Clear();
	}
}
