/*
 * Full-screen panel placed relative to the current UI. On awake it adds a white 2x2 texture widget
 * at maximum depth, sized to the root's manual resolution, with a collider that blocks touches.
 * SetCurrent moves it and shows or hides it by barrierType whenever the current or focused UI
 * changes. OnUpdate keeps an InfrontCurrent barrier hidden while its current UI is not shown.
 * alpha and color act on the texture widget, and alpha is also kept in a field for when no widget
 * exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(UIPanel))]
// UIScreenの前面に張るオブジェクト
public class UIBarrier : UIBase
{
	// バリアのタイプ
	public enum BarrierType
	{
		InfrontCurrent = 0, // 最上画面の前面に置く[ローディング表示用]
		BehindCurrent,  // 最上画面の背面に置く
		BehindCurrent2, // 最上画面の背面に置き, fadeの関係でalpha可変にする[シーン遷移のフェードで使用]
		Fading,         // フェードイン、フェードアウト処理をする[シーン遷移のフェードで使用]
		Forefront,		// 最前面
		Background,		// 背景専用
		Normal = InfrontCurrent,	// 通常: the first kind, under the name UIBase asks for
	}

	public BarrierType barrierType;

	public enum FADE_FLAG
	{
		FADE_IN,    // フェードイン
		FADE_OUT    // フェードアウト
	}

	[SerializeField] private UIBase oldCurrent = null;
	[SerializeField] private UIBase oldFocus = null;
	private bool isChanged = false;

	float _alpha = 0f;
	FADE_FLAG _fade = FADE_FLAG.FADE_IN;

	UITexture _uiTexture;
	bool _isLoadEndTexture = false;

	protected sealed override void Start()
	{
		base.Start();
	}

	protected sealed override void Awake()
	{
		base.Awake();
	}

	protected sealed override void OnDestroy()
	{
		base.OnDestroy();
	}

	protected sealed override void Update()
	{
		base.Update();
	}

	protected override void OnLateUpdate()
	{
	}

	// テンプレ
	protected override void OnAwake()
	{
		if (uiTexture == null)
		{
			// Created only when no UITexture exists in children yet. A depth of int.MaxValue
			// places it above the panel's other widgets.
			uiTexture = NGUITools.AddWidget<UITexture>(gameObject, int.MaxValue);
			uiTexture.width = panel.root.manualWidth;
			uiTexture.height = panel.root.manualHeight;
			// A plain white texture lets the widget's color and alpha alone decide how the barrier
			// looks.
			Texture2D fadeTex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
			var colors = Color.white;
			fadeTex.SetPixels(new Color[] { colors, colors, colors, colors });
			fadeTex.Apply();
			uiTexture.mainTexture = fadeTex;
			// ウィジットをブロックするコライダーを追加(タッチだけ反応してほしい場合は消してください)
			NGUITools.AddWidgetCollider(uiTexture.gameObject);
			uiTexture.autoResizeBoxCollider = true;
		}
	}

	protected sealed override void OnStart()
	{
	}

	protected sealed override void OnFocusIn()
	{
	}
	
	protected sealed override void OnFocusOut()
	{
	}

	protected sealed override void OnShow()
	{
	}
	
	protected sealed override void OnShown()
	{
	}

	protected sealed override void OnHide()
	{
	}

	protected sealed override void OnReload()
	{
	}

	protected override void OnHidden()
	{
		if (barrierType != BarrierType.Fading)
		{
			gameObject.SetActive(false);
		}

		// Only a BehindCurrent barrier tells the current screen that its focus-in has finished.
		if(barrierType == BarrierType.BehindCurrent) {
			UIScreen ui_screen = RsGUIManager.currentScreen2;
			if(ui_screen) {
				ui_screen.OnFinishFocusIn();
			}
		}
	}

	protected override IEnumerator Init()
	{
		// バリア作成直後にUIを一時なしにして：一瞬をなくす
		ReqHide(false, false);
		yield break;
	}


	public void SetCurrent(UIBase _current, UIBase _currentFocus) {
		// Nothing happens when both references are unchanged.
		if(oldCurrent != _current || oldFocus != _currentFocus) {
			isChanged = true;
			oldCurrent = _current;
			oldFocus = _currentFocus;

			switch (barrierType)
			{
				case BarrierType.InfrontCurrent:
					// _currentが同じimageの時は処理しない(dialog無しshow会話が進まない問題に対応)
					// Screen切り替え中に見えるかもしれないので表示しない
					// 次左右切り替え中のみ表示したい
					if (oldCurrent == oldFocus || (oldCurrent && !oldCurrent.isShown)) {
						ReqHide(true, false);
					} else {
						ReqShow(true, false);
						SetFrontOf(oldCurrent);
					}
					break;
				case BarrierType.BehindCurrent:
					// Goes behind a current UI that is not a UIScreen. For a UIScreen, or no
					// current UI, the barrier hides.
					if(oldCurrent && !(oldCurrent is UIScreen)) {
						SetBehindOf(oldCurrent);
						ReqShow(true, false);
					} else {
						ReqHide(true, false);
					}
					break;
				case BarrierType.BehindCurrent2:
					break;
				case BarrierType.Forefront:
					break;

			}
		}
	}

	protected sealed override void OnUpdate()
	{
		// Nothing happens until UIBase reports the barrier is initialized.
		if (!isInitialized)
		{
			return;
		}
		switch (barrierType)
		{
			case BarrierType.InfrontCurrent:
				if (oldCurrent && !oldCurrent.isShown) {
					ReqHide(true, false);
				}
				break;
		}
	}

	public float alpha
	{
		// Without a texture, the last stored value is returned, already clamped, so setting 1.5
		// reads back as 1.
		get { return uiTexture ? uiTexture.alpha : _alpha; }
		set {
			if (uiTexture) uiTexture.alpha = Mathf.Clamp01(value);
			_alpha = Mathf.Clamp01(value);
		}
	}
	
	public FADE_FLAG fade
	{
		get {
			return _fade;
		}
		set {
			_fade = value;
		}
	}
	
	public Color color
	{
		get { return uiTexture ? uiTexture.color : Color.black; }
		set {
			if (uiTexture) uiTexture.color = value;
		}
	}
	
	public UITexture uiTexture
	{
		get {
			// Looked up among children on first access and cached afterwards.
			_uiTexture = _uiTexture ?? GetComponentInChildren<UITexture>();
			return _uiTexture;
		}
		set {
			_uiTexture = value;
		}
	}
	
	public Texture texture
	{
		get { return uiTexture ? uiTexture.mainTexture : null; }
		set {
			if (uiTexture)	uiTexture.mainTexture = value;
		}
	}
	
	// テクスチャをロードしたフレームはパックを含めた更新処理を行わないため、
	// バリアの表示がおかしくなる現象に対応するフラグ.
	public bool isLoadEndTexture
	{
		get { return _isLoadEndTexture; }
		set { _isLoadEndTexture = value; }
	}
	
	
	public override void SetFrontOf(UIBase _ui)
	{
		if(_ui) {
			// Twenty above the target with the same sortingOrder, so a target depth of 5 gives 25.
			panel.depth = _ui.panel.depth + 20;
			panel.sortingOrder = _ui.panel.sortingOrder;
		}
	}

	public void SetBehindOf(UIBase _ui)
	{
		if(_ui) {
			// Two below the target, so a target depth of 5 gives 3.
			panel.depth = _ui.panel.depth-2;
			panel.sortingOrder = _ui.panel.sortingOrder;
		}
	}

	public override void SetPlainData(UIBasePlain _data)
	{
		base.SetPlainData(_data);
		var barrier_data = _data as UIBarrierPlain;
		if(barrier_data != null) {
			barrierType = barrier_data.barrierType;
			// Set through the color property, so the color is applied only if a texture widget is
			// found.
			color = barrier_data.color;
		}
	}

	[System.Serializable]
	public class UIBarrierPlain : UIBasePlain
	{
		public BarrierType barrierType = BarrierType.Background;
		/// <summary>
		/// Plain data defaults to a Background barrier in half-transparent black.
		/// </summary>
		public Color color = new Color(0f, 0f, 0f, 0.5f);
	}
}
