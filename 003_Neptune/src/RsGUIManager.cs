/*
 * Runs the game's UI layer as a singleton. Screens, dialogs, faces, alerts, barriers and
 * backgrounds are spawned from separate object pools under the UI camera, and most of them are
 * chained onto a parent screen through nodeTail. Screen and dialog requests first pass two static
 * events, and screen requests then keep a history stack of screen names and can black out through
 * the Fading barrier before spawning. Start must build the plain screens and barriers first,
 * because the tag lookups that later requests use read the depth-ordered screen list. Each
 * LateUpdate recomputes the current UI and focus from that list, passes them to the barriers and
 * handles the Escape key, while fade progress and pending asset unloads live in static fields
 * shared by the fade helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// Most static members reach their state through RsGUIManager.Instance, so the singleton must exist
/// before they run. Only ScreenList, _orderedScreenList, UpdateScreenListRemove and the
/// PoolPrefab/ReleasePrefab helpers check Instance first and fall back to an empty list or do
/// nothing.
/// </summary>
public class RsGUIManager : RsSingleton<RsGUIManager>
{
	/// <summary>
	/// When false, Start skips its ReqScreen call, and no screen appears until other code requests
	/// one.
	/// </summary>
	[TooltipAttribute("Start時に自動的にスクリーンを呼び出します.")]
	[SerializeField]
	private bool enableStartupScreen = true;

	[TooltipAttribute("スクリーン用TransitionAsset.")]
	[SerializeField]
	private UITransitionDataAsset transisionAssetForScreen;

	[SerializeField]
	[TooltipAttribute("ダイアログ用デフォルトTransitionAsset.")]
	private UITransitionDataAsset transisionAssetForDialog;

	/// <summary>
	/// Start passes this id to ReqScreen with animation, back and fade all off. An empty id ends
	/// that request without spawning anything.
	/// </summary>
	[TooltipAttribute("Start時に自動的に呼び出されるスクリーンIDです.")]
	[SerializeField]
	private string startupScreen = string.Empty;

	[TooltipAttribute("スクリーンプレハブのルートディレクトリです.Resourcesフォルダ以下を設定してください.")]
	[SerializeField]
	private string screenResourceDir = "UI/Screen";

	[TooltipAttribute("ダイアログプレハブのルートディレクトリです.Resourcesフォルダ以下を設定してください.")]
	[SerializeField]
	private string dialogResourceDir = "UI/Dialog";

	[SerializeField]
	[TooltipAttribute("Start時に自動的に呼び出されるタッチエフェクトです.")]
	private UnityEngine.Object touchEffectPrefab;

	/// <summary>
	/// Start spawns the touch effect from uiPool under the UI camera only when this flag is true
	/// and touchEffectId is non-empty.
	/// </summary>
	[TooltipAttribute("タッチエフェクトを有効にします.")]
	[SerializeField]
	private bool enableTouchEffect = true;

	[TooltipAttribute("Start時に自動的に呼び出されるタッチエフェクトプレハブのIDです.")]
	[SerializeField]
	private string touchEffectId = string.Empty;

	[TooltipAttribute("コモンプレハブのルートディレクトリです.Resourcesフォルダ以下を設定してください.")]
	[SerializeField]
	private string commonResourceDir = "UI/Common";

	[TooltipAttribute("バリア用TransitionAsset.")]
	[SerializeField]
	private UITransitionDataAsset transisionAssetForBarrier;

	[TooltipAttribute("デバッグログを表示します.")]
	[SerializeField]
	private bool enableLog = true;

	[TooltipAttribute("Requestログを表示します.")]
	[SerializeField]
	private bool enableRequestLog = true;

	[SerializeField]
	[TooltipAttribute("背景用TransitionAsset.")]
	private UITransitionDataAsset transisionAssetForBackground;

	[SerializeField]
	[TooltipAttribute("編集時のみ表示するオブジェクトを設定します.実行時、オブジェクトは自動的に非アクティブになります.なお、オブジェクトにEditorOnlyタグをつけると、ビルド時に自動的に破棄されます.")]
	private GameObject OnlyInEditObject;

	/// <summary>
	/// LateUpdate overwrites this every frame with currentScreen2, so CurrentScreen can trail a
	/// screen change by up to one frame.
	/// </summary>
	private UIBase _currentScreen;

	private UIDialog _currentDialog;

	/// <summary>
	/// Screen names are pushed here when ReqScreen or ReqScreenSync leaves a screen without _back
	/// set. BackScreen peeks at the top and DestackScreenByName pops entries.
	/// </summary>
	[SerializeField]
	private List<string> _screenStack = new List<string>();

	private UIFaceRoot uiFaceRoot;

	private Dictionary<UIFace.FACE_TYPE, UIFace> dicFace = new Dictionary<UIFace.FACE_TYPE, UIFace>();

	[SerializeField]
	public UIBackgroundRoot uiBackGround;

	[SerializeField]
	private UIBackground currentBackground;

	private UIBarrier screenBarrier;

	/// <summary>
	/// Created on first access by the barrierList property and filled in Start. The fade helpers
	/// search it by BarrierType, and the first barrier of a given type wins.
	/// </summary>
	private List<UIBarrier> _barrierList;

	/// <summary>
	/// Filled lazily by uiCamera.
	/// </summary>
	private UICamera _camera;

	/// <summary>
	/// Screens spawn from here, parented to the UI camera. PoolPrefabScreen and ReleasePrefabScreen
	/// add prefabs to this pool and remove them again.
	/// </summary>
	[SerializeField]
	private RsObjectPool screenPool = new RsObjectPool(RsObjectPool.InstantiateType.InstantiateOnSpawn, "UI/Screen");

	/// <summary>
	/// This is the fallback pool for CreateUI. UpdateScreenListRemove clears its cache every time a
	/// screen leaves the list.
	/// </summary>
	[SerializeField]
	private RsObjectPool uiPoolTemporary = new RsObjectPool(RsObjectPool.InstantiateType.InstantiateOnSpawn, "UI/Common");

	/// <summary>
	/// GetUIPool picks this pool only for ids already in its prefab list, which PoolPrefabUI adds.
	/// Every other id goes to uiPoolTemporary.
	/// </summary>
	[SerializeField]
	private RsObjectPool uiPool = new RsObjectPool(RsObjectPool.InstantiateType.CachePrefab, "UI/Common");

	/// <summary>
	/// Dialogs from ReqDialog and ReqDialogAsync spawn from here. PoolPrefabDialog and
	/// ReleasePrefabDialog manage its prefabs.
	/// </summary>
	[SerializeField]
	private RsObjectPool dialogPool = new RsObjectPool(RsObjectPool.InstantiateType.InstantiateOnSpawn, "UI/Dialog");

	/// <summary>
	/// Header and footer faces from ReqFace spawn from here.
	/// </summary>
	[SerializeField]
	private RsObjectPool facePool = new RsObjectPool(RsObjectPool.InstantiateType.KeepInstance, "UI/Face");
	[SerializeField]
	public RsObjectPool backgroundPool = new RsObjectPool(RsObjectPool.InstantiateType.NoCached, "Images/BackGround");
	/// <summary>
	/// ReqAlert spawns its alerts from here.
	/// </summary>
	[SerializeField]
	private RsObjectPool alertPool = new RsObjectPool(RsObjectPool.InstantiateType.InstantiateOnSpawn, "UI/Alert");
	/// <summary>
	/// バリアのモジュール一時格納リスト
	/// </summary>
	public List<UIBarrier.UIBarrierPlain> barrierDataList = new List<UIBarrier.UIBarrierPlain>();
	/// <summary>
	/// スクリーンのモジュール一時格納リスト
	/// </summary>
	public List<UIScreen.UIScreenPlain> screenDataList = new List<UIScreen.UIScreenPlain>();
	/// <summary>
	/// ブロッカー用バックボタンの一時リスト
	/// </summary>
	public static List<UIButtonTween> CurrentBackButtons = new List<UIButtonTween>();

	/// <summary>
	/// UIへのリクエストが有効か  各UIへのリクエストが無効でもこのフラグを調べれば判別できます
	/// </summary>
	public static event Func<string, bool> OnValidRequest;
	/// <summary>
	/// UIがブロック状態かどうか
	/// /Blocked with FocusBackButtonを使用すると指定バックボタン以外をブロックします
	/// /Blockedを使用するとすべてのバックボタンはブロックされます
	/// </summary>
	public static event Func<string, bool> OnCheckBlock;

	/// <summary>
	/// Both events are static multicast Func delegates, and invoking one returns the value of its
	/// last subscriber. OnValidRequest therefore yields whatever handler was added after the
	/// default true lambda, and OnCheckBlock yields IsBlockGUI unless more handlers follow.
	/// Requests invoke both events without a null check, so Awake must run before any request. A
	/// false result from OnCheckBlock is treated as blocked.
	/// </summary>
	void Awake () { 
		OnValidRequest += (string arg) => true;//基本OK
		OnCheckBlock += RsGUIBlocker.Instance.IsBlockGUI;
	}

	public UITransitionDataAsset TransisionAssetForScreen
	{
		get
		{
			return this.transisionAssetForScreen;
		}
	}

	/// <summary>
	/// Screens and dialogs are tested with Unity's bool conversion, so a destroyed screen counts as
	/// none and this returns the empty string.
	/// </summary>
	public static string CurrentScreenId
	{
		get
		{
			return ((!CurrentScreen) ? string.Empty : CurrentScreen.name);
		}
	}

	public static UIBase CurrentScreen
	{
		get
		{
			return RsGUIManager.Instance._currentScreen;
		}
		private set
		{
			RsGUIManager.Instance._currentScreen = value;
		}
	}

	public static List<string> screenStack
	{
		get
		{
			return RsGUIManager.Instance._screenStack;
		}
	}

	public static string CurrentDialogId
	{
		get
		{
			return ((!CurrentDialog) ? string.Empty : CurrentDialog.name);
		}
	}

	public static UIDialog CurrentDialog
	{
		get
		{
			return RsGUIManager.Instance._currentDialog;
		}
		private set
		{
			RsGUIManager.Instance._currentDialog = value;
		}
	}

	public UIBarrier ScreenBarrier
	{
		get
		{
			return this.screenBarrier;
		}
	}

	private static List<UIBarrier> barrierList
	{
		get
		{
			// The null-coalescing assignment creates the list on first access, so callers never
			// see null.
			RsGUIManager.Instance._barrierList = (RsGUIManager.Instance._barrierList ?? new List<UIBarrier>());
			return RsGUIManager.Instance._barrierList;
		}
	}

	public static UICamera uiCamera
	{
		get
		{
			// FindObjectOfType runs only while the cache is null. If no UICamera exists, every
			// access repeats the search and callers that use the result get null.
			if (RsGUIManager.Instance._camera == null)
			{
				RsGUIManager.Instance._camera = UnityEngine.Object.FindObjectOfType<UICamera>();
			}
			return RsGUIManager.Instance._camera;
		}
	}

	private void Start()
	{
		masterDataManager.Instance.DumpTimer("RsGUIManager.Start()");
		if (this.enableTouchEffect && !string.IsNullOrEmpty(this.touchEffectId))
		{
			this.uiPool.Instantiate<UITouchEffect>(this.touchEffectId, RsGUIManager.uiCamera.gameObject, true);
		}

		// Plain screen data becomes live screens that are registered in ScreenList before
		// UpdateScreenList runs. The FaceRoot and Barrier tag lookups that follow read the ordered
		// list, so this step must come first.
		foreach (var p in screenDataList)
		{
			UIScreen us = UIScreen.CreateUIScreenPlain(p, RsGUIManager.uiCamera.gameObject);
			ScreenList.Add(us);
		}
		UpdateScreenList();
		// The header and footer are created and then hidden at once. ShowFace reveals them later
		// on the FaceRoot-tagged screen.
		RsGUIManager.ReqFace<UIFaceHeader>("UIFaceHeader");
		RsGUIManager.ReqFace<UIFaceFooter>("UIFaceFooter");
		UIFaceFooter instance = UIFaceFooter.Instance;
		RsGUIManager.HideFace(false);
		// Barriers attach to the Barrier-tagged screen, or to the camera when there is none. With
		// a screen, each barrier becomes its new tail, so barriers chain in barrierDataList order.
		UIScreen instance2 = RsGUIManager.GetCurrentScreen2(UIScreen.Tag.Barrier);
		for (int j = 0; j < this.barrierDataList.Count; j++)
		{
			UIBarrier uibarrier = UIBarrier.CreatePlainUI<UIBarrier>(this.barrierDataList[j], (!instance2) ? RsGUIManager.uiCamera.gameObject : instance2.gameObject);
			RsGUIManager.barrierList.Add(uibarrier);
			if (instance2)
			{
				instance2.nodeTail = uibarrier;
			}
		}
		masterDataManager.Instance.DumpTimer("RsGUIManager.Start() : prev ReqScreen");
		if (RsSingleton<UISupporter>.Instance != null)
		{
			RsSingleton<UISupporter>.Instance.StartAutoPlay();
		}
		// The startup request runs after the barriers exist, because ReqScreen checks the Fading
		// barrier's fade flag.
		if (this.enableStartupScreen)
		{
			RsGUIManager.ReqScreen(this.startupScreen, false, false, true, null);
		}
		masterDataManager.Instance.DumpTimer("RsGUIManager.Start() : after ReqScreen");
	}

	public static bool enableBackKey
	{
		get
		{
			return RsGUIManager.Instance._enableBackKey;
		}
		set
		{
			RsGUIManager.Instance._enableBackKey = value;
		}
	}

	[SerializeField]
	private bool _enableBackKey;

	[SerializeField]
	private UIBase current;
	[SerializeField]
	private UIBase currentFocusX;
	[SerializeField]
	private UIBase currentScreen;
	[SerializeField]
	private string lastScreen;


	/// <summary>
	/// The order matters here: focus is resolved before the barriers get SetCurrent, and the back
	/// key is handled last.
	/// </summary>
	private void LateUpdate()
	{
		// The previous focus is held so that its isCurrentFocus can be cleared. The flags are only
		// touched when the focus actually changes, for example from dialog A to dialog B: B is set
		// to true and A to false, once.
		UIBase uibase = this.currentFocusX;
		this.current = RsGUIManager.currentUI;
		this._currentScreen = this.currentScreen = RsGUIManager.currentScreen2;
		this.currentFocusX = RsGUIManager.currentFocus2;
		if (this.currentFocusX != uibase)
		{
			if (this.currentFocusX)
			{
				this.currentFocusX.isCurrentFocus = true;
			}
			if (uibase)
			{
				uibase.isCurrentFocus = false;
			}
		}
		foreach (UIBarrier uibarrier in RsGUIManager.barrierList)
		{
			uibarrier.SetCurrent(this.current, this.currentFocusX);
		}
		this.CheckBackKey();
	}

	/// <summary>
	/// Null buttons and duplicates are ignored. CheckBackKey tries registered buttons before any
	/// other Escape handling.
	/// </summary>
	public static void SetBackButton(UIButtonTween _button)
	{
		if (_button == null)
			return;
		if (!CurrentBackButtons.Contains(_button))
			CurrentBackButtons.Add(_button);
	}

	public static void UnsetBackButton(UIButtonTween _button)
	{
		if (CurrentBackButtons.Contains(_button))
			CurrentBackButtons.Remove(_button);
	}

	/// <summary>
	/// RemoveAll drops buttons whose objects have been destroyed, which compare equal to null in
	/// Unity, so CheckBackKey never calls into them.
	/// </summary>
	public static void _cleanBackButtonList()
	{
		if (CurrentBackButtons != null && CurrentBackButtons.Count > 0)
		{
			CurrentBackButtons.RemoveAll(x => x == null);
		}
	}

	/// <summary>
	/// Escape is handled in this order: registered back buttons first, then the exit confirmation
	/// on UIScreenMyPage, then the current UI's own back button, then the footer home button on
	/// FooterOnly screens. Each step runs only if CanClickButton accepts its button.
	/// </summary>
	private void CheckBackKey()
	{
		if (!Input.GetKeyDown(KeyCode.Escape))
		{
			return;
		}
		if (CurrentBackButtons != null)
		{
			_cleanBackButtonList();
			// Only the first clickable button is pressed, and it is unregistered right away, so
			// the next Escape falls through to the next registered button. The return directly
			// after Remove ends the foreach before the changed list is iterated again.
			foreach (var x in CurrentBackButtons)
			{
				if (CanClickButton(x))
				{
					x.OnClick();
					UnsetBackButton(x);
					return;
				}
			}
		}
		// On UIScreenMyPage, Escape never presses a back button. It asks for exit confirmation
		// only if the footer home button is clickable, and the method returns either way.
		if (RsGUIManager.currentUI is UIScreenMyPage)
		{
			UIButtonTween x3 = this.GetHomeButton();
			if (CanClickButton(x3))
			{
				UIDialogMsg.ShowDialog("確認", "ゲームを終了します。よろしいですか？", UIDialog.CommandType.OkCancel, delegate(int result)
				{
					// The device exit runs only when the dialog reports RsCommandValue.OK. Any
					// other result leaves the game running.
					if (result == RsCommandValue.OK)
					{
						Neptune.Common.NpDeviceInfo.DeviceExit();
					}
				});
			}
			return;
		}
		UIButtonTween x4 = this.GetBackButton(RsGUIManager.currentUI);
		if (CanClickButton(x4))
		{
			x4.OnClick();
			return;
		}
		// Screens that show only the footer fall back to the home button when no back button
		// qualified.
		if (RsGUIManager.currentUI is UIScreen && (RsGUIManager.currentUI as UIScreen).showBaseHeaderFooter == UIScreen.SHOW_BASE_HEADER_HOOTER.FooterOnly)
		{
			UIButtonTween x5 = this.GetHomeButton();
			if (CanClickButton(x5))
			{
				x5.OnClick();
			}
			return;
		}
	}

	private UIButtonTween GetHomeButton()
	{
		// Returns null when no footer instance exists, and CanClickButton then refuses it.
		UIFaceFooter instance = UIFaceFooter.Instance;
		if (instance == null)
		{
			return null;
		}
		return instance.HomeButton;
	}

	private UIButtonTween GetBackButton(UIBase _ui)
	{
		if (!_ui)
		{
			return null;
		}
		// A button qualifies when the method name of its first OnClick callback is one of the four
		// back handler names. Buttons whose only back handler is in a later callback slot are not
		// found.
		List<UIButtonTween> backButtons = new List<UIButtonTween>(_ui.GetComponentsInChildren<UIButtonTween>());
		backButtons = backButtons.FindAll((UIButtonTween x) => x.CallbackOnClick != null && x.CallbackOnClick.Count > 0 && (x.CallbackOnClick[0].methodName == "OnClick_BackButton" || x.CallbackOnClick[0].methodName == "OnClick_back" || x.CallbackOnClick[0].methodName == "OnClick_BackButton1st" || x.CallbackOnClick[0].methodName == "OnClick_StatusCommonBack"));
		if (backButtons == null || backButtons.Count < 1)
		{
			return null;
		}
		// The comparer only moves OnClick_BackButton1st buttons ahead of the others. List.Sort is
		// not stable, so among the remaining matches the one returned is not fixed by this code.
		backButtons.Sort(delegate(UIButtonTween x, UIButtonTween y)
		{
			if (x.CallbackOnClick[0].methodName == y.CallbackOnClick[0].methodName)
			{
				return 0;
			}
			if (x.CallbackOnClick[0].methodName == "OnClick_BackButton1st")
			{
				return -1;
			}
			if (y.CallbackOnClick[0].methodName == "OnClick_BackButton1st")
			{
				return 1;
			}
			return 0;
		});
		return backButtons[0];
	}

	/// <summary>
	/// Waits exactly one frame and then invokes act through RsUtil.Call. ReqScreen uses it so that
	/// the fading barrier's forced alpha is applied before the next screen spawns.
	/// </summary>
	private System.Collections.IEnumerator Delayed(Action act)
	{
		yield return null;
		RsUtil.Call(act);
		yield break;
	}

	/// <summary>
	/// A button is clickable only if it is non-null and enabled, has an enabled BoxCollider, has
	/// its collider centre inside a centred screen band, and a UI raycast near its corner hits the
	/// button itself. A button covered by another UI element therefore counts as not clickable.
	/// </summary>
	private bool CanClickButton(UIButtonTween _button)
	{
		if (_button == null)
		{
			return false;
		}
		if (!_button.enabled)
		{
			return false;
		}
		BoxCollider boxCollider = _button.GetComponent<BoxCollider>();
		if (boxCollider == null)
		{
			return false;
		}
		if (!boxCollider.enabled)
		{
			return false;
		}
		Vector3 center = RsGUIManager.uiCamera.cachedCamera.WorldToScreenPoint(boxCollider.bounds.center);
		// The band is centred horizontally and scales with screen height. On a 1080x1920 screen,
		// 320*1920/1136 is about 540.85, so minX is about -0.85 and maxX is about 1080.85.
		float minX = (float)UnityEngine.Screen.width / 2f - 320f * (float)UnityEngine.Screen.height / 1136f;
		float maxX = (float)UnityEngine.Screen.width / 2f + 320f * (float)UnityEngine.Screen.height / 1136f;
		float minY = 0f;
		// 1136 cancels out here, so maxY is simply Screen.height, and the vertical range runs from
		// 0 to the full height.
		float maxY = 1136f * (float)UnityEngine.Screen.height / 1136f;
		if (center.x < minX)
		{
			return false;
		}
		if (center.x > maxX)
		{
			return false;
		}
		if (center.y < minY)
		{
			return false;
		}
		if (center.y > maxY)
		{
			return false;
		}
		// The probe sits 90 percent of the way from the centre toward the collider's maximum
		// corner, which tests whether the edge of the button is also uncovered. It is pulled one
		// pixel inside maxX and maxY, so a button that touches the band edge is still probed.
		Vector3 probe = RsGUIManager.uiCamera.cachedCamera.WorldToScreenPoint(boxCollider.bounds.center + boxCollider.bounds.extents * 0.9f);
		if (probe.x >= maxX)
		{
			probe.x = maxX - 1f;
		}
		if (probe.y >= maxY)
		{
			probe.y = maxY - 1f;
		}
		UICamera.MouseOrTouch mouseOrTouch = new UICamera.MouseOrTouch();
		mouseOrTouch.pos = probe;
		// Raycast stores the topmost hit in current. Null, or any object other than the button's
		// own GameObject, means nothing or something else would take the touch.
		UICamera.Raycast(mouseOrTouch);
		if (mouseOrTouch.current == null)
		{
			return false;
		}
		if (mouseOrTouch.current != _button.gameObject)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// UIを作成する
	/// </summary>
	/// <param name="_id">Create I.</param>
	/// <param name="_parent">Parent.</param>
	/// <returns>The GameObject</returns>
	public static GameObject CreateUI(string _id, UnityEngine.Object _parent = null)
	{
		// Always uses the temporary pool. The parent is converted with RsUtil.AsGameObject, every
		// spawned object gets an AutoReleaseController, and a failed spawn returns null unchanged.
		GameObject ui = RsGUIManager.Instance.uiPoolTemporary.Spawn(_id, RsUtil.AsGameObject(_parent), true) as GameObject;
		if (ui != null)
		{
			ui.AddComponent<AutoReleaseController>();
		}
		return ui;
	}

	/// <summary>
	/// UIPoolの選択
	/// プレハブリストに登録されたUIは常駐
	/// それ以外はTemporaryを使用
	/// </summary>
	/// <param name="_id">判定id</param>
	/// <returns>使用する場所</returns>
	private static RsObjectPool GetUIPool(string _id)
	{
		// A linear search of uiPool's prefab list by key. A hit means the id was registered with
		// PoolPrefabUI and stays resident, and every other id is served from uiPoolTemporary.
		RsPooledObject rsPooledObject = RsGUIManager.Instance.uiPool.GetPrefabList().Find((RsPooledObject x) => x.key == _id);
		if (rsPooledObject != null)
		{
			return RsGUIManager.Instance.uiPool;
		}
		return RsGUIManager.Instance.uiPoolTemporary;
	}

	/// <summary>
	/// UIを作成する
	/// </summary>
	/// <param name="_id">UIのID</param>
	/// <param name="_parent">親</param>
	/// <param name="_isLockedMaxDepth">Panel深度ロックするか</param>
	/// <typeparam name="T">生成するアタッチクラス</typeparam>
	public static T CreateUI<T>(string _id, UnityEngine.Object _parent = null, bool _isLockedMaxDepth = true) where T : UnityEngine.Component
	{
		RsObjectPool uiPoolChosen = GetUIPool(_id);
		// A null parent defaults to the current UI, so the part attaches under whatever screen or
		// dialog is frontmost right now.
		var t = uiPoolChosen.Spawn<T>(_id, _parent ?? RsGUIManager.currentUI, true);
		if (!t)
		{
			return default(T);
		}
		t.gameObject.AddComponent<AutoReleaseController>();
		// The nearest UIBase ancestor decides depth. Its isLockedMaxDepth is set from the
		// argument, and the new part's panels are normalized from that ancestor's maxDepth + 1,
		// for example starting at 13 when maxDepth is 12. Without such an ancestor the part is
		// returned as spawned.
		UIBase uiBase = t.GetComponentInParent<UIBase>();
		if (!uiBase)
		{
			return t;
		}
		uiBase.isLockedMaxDepth = _isLockedMaxDepth;
		int maxDepth = uiBase.maxDepth;
		UIBase.NormalizePanelDepth(t, uiBase.sortingOrder, maxDepth + 1);
		return t;
	}

	/// <summary>
	/// 非同期UI作成
	/// </summary>
	/// <param name="_id">IDL.</param>
	/// <param name="_parent">Parent.</param>
	/// <param name="end_act">End act.</param>
	/// <param name="_isLockedMaxDepth">Is locked max depth.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static void CreateUIAsync<T>(string _id, UnityEngine.Object _parent, System.Action<T> end_act = null, bool _isLockedMaxDepth = true, bool isCommonUI = false) where T : UnityEngine.Component
	{
		// Here the pool comes from isCommonUI, not from GetUIPool, so an id registered with
		// PoolPrefabUI is not picked up automatically.
		RsObjectPool pooltype = isCommonUI ? RsGUIManager.Instance.uiPool : RsGUIManager.Instance.uiPoolTemporary;

		// The callback names the part after its id, attaches it, activates it and normalizes its
		// depth like CreateUI<T>. end_act runs only when the spawn produced an object and that
		// object has a UIBase ancestor. On any other path the caller is never notified.
		pooltype.SpawnAsync<T>(_id, delegate(T parts)
		{
			if (!parts)
			{
				return;
			}
			parts.name = _id;
			parts.gameObject.Attach(_parent, null, null, null);
			parts.gameObject.SetActive(true);
			UIBase cu = parts.GetComponentInParent<UIBase>();
			if (!cu)
			{
				return;
			}
			cu.isLockedMaxDepth = _isLockedMaxDepth;
			int maxDepth = cu.maxDepth;
			UIBase.NormalizePanelDepth(parts, cu.sortingOrder, maxDepth + 1);
			if (end_act != null)
			{
				end_act(parts);
			}
		}, 0);
	}

	public static List<UIScreen> ScreenList
	{
		get
		{
			// With no Instance, a fresh empty list is returned on every call, so anything added to
			// it is lost.
			if (!RsGUIManager.Instance) return new List<UIScreen>();
			RsGUIManager.Instance._screenList = (RsGUIManager.Instance._screenList ?? new List<UIScreen>());
			return RsGUIManager.Instance._screenList;
		}
	}

	[SerializeField]
	private List<UIScreen> _screenList;

	private static List<UIScreen> _orderedScreenList
	{
		get
		{
			List<UIScreen> result;
			if (RsGUIManager.Instance)
			{
				// Until UpdateScreenList first runs, this falls back to the unsorted ScreenList.
				// Without an Instance it returns a new empty list and the setter does nothing.
				result = RsGUIManager.Instance.__orderedScreenList ?? RsGUIManager.ScreenList;
			}
			else
			{
				result = new List<UIScreen>();
			}
			return result;
		}
		set
		{
			if (RsGUIManager.Instance)
			{
				RsGUIManager.Instance.__orderedScreenList = value;
			}
		}
	}

	[SerializeField]
	private List<UIScreen> __orderedScreenList;

	/// <summary>
	/// 最後に遷移したScreen
	/// 同じスクリーンへの遷移  =  Refresh的な意味合いで遷移する用 
	/// に使用する想定してます
	/// </summary>
	private static UIScreen latestScreen;

	/// <summary>
	/// 最後に遷移したScreenの名前
	/// </summary>
	private static string latestScreenName;

	public static void UpdateScreenList()
	{
		// Destroyed screens are removed first, because reading panel.depth from one would fail.
		// The rest are sorted frontmost first, e.g. depths 10, 50 and 30 become 50, 30, 10.
		// currentUI, currentFocus2 and GetScreen take the first match, while GetCurrentScreen2
		// keeps the last.
		RsGUIManager.ScreenList.RemoveAll((UIScreen x) => x == null);
		IEnumerable<UIScreen> ordered =  ScreenList.Select (x => new cvh<UIScreen> (x)).OrderByDescending (x => x.x.panel.depth).Select (x => x.x);
		RsGUIManager._orderedScreenList = ordered.ToList ();
	}

	public static void UpdateScreenListRemove(UIScreen _ui)
	{
		if (RsGUIManager.Instance == null)
		{
			return;
		}
		// Outside play mode nothing is removed. During play, each removal re-sorts the list and
		// empties the temporary UI pool cache.
		if (Application.isPlaying)
		{
			RsGUIManager.ScreenList.Remove(_ui);
			RsGUIManager.UpdateScreenList();
			RsGUIManager.Instance.uiPoolTemporary.ClearCache();
		}
	}

	public static T FindInPalents<T>(GameObject obj) where T : UIScreen
	{
		// The walk starts at the parent, not at obj itself, and stops at the first UIScreen
		// ancestor. If that screen is not a T, the cast yields null instead of searching further
		// up. Reaching the root also yields null.
		Transform tf = obj.transform;
		for (; ; )
		{
			Transform pt = tf.parent;
			if (pt == null)
			{
				return null;
			}
			var scr = pt.GetComponent<UIScreen>();
			if (scr != null)
			{
				return scr as T;
			}
			tf = pt;
		}
	}

	public static bool ReqScreen(string _id, bool _anim = true, bool _back = false, bool _isNoFade = false, System.Action<UIScreen> _callBack = null)
	{
		return RsGUIManager.ReqScreen<UIScreen>(_id, _anim, _back, _isNoFade, _callBack);
	}

	/// <summary>
	/// Returns true when the request was accepted, even though the spawn may still be waiting on a
	/// fade. Every refusal path calls the callback with null, and reusing the current screen calls
	/// it with that screen.
	/// </summary>
	public static bool ReqScreen<T>(string _id, bool _anim = true, bool _back = false, bool _isNoFade = false, System.Action<T> _callBackT = null) where T : UIScreen
	{
		masterDataManager.Instance.DumpTimer($"[{_id}] Start ReqScreen / current screen is {(currentScreen2 == null ? "<null>" : currentScreen2.name)}");
		if (!OnValidRequest(_id))
		{
			RsUtil.Call<T>(_callBackT, null);
			return false;
		}
		if (!OnCheckBlock(_id))
		{
			RsGUIBlocker.Instance.ShowBlockDialog();
			RsUtil.Call<T>(_callBackT, null);
			return false;
		}
		// A repeated request for the latest id is never spawned again. Example: current is Home
		// and latest is Shop while the fade runs, so another Shop request gets null and false.
		// Once Shop is current, the same request only clears its dialogs and passes Shop to the
		// callback.
		string latestName = RsGUIManager.LatestScreenName;
		UIScreen current_screen = currentScreen2;
		if (current_screen && _id == latestName)
		{
			if ((current_screen).name == latestName)
			{
				RsGUIManager.RemoveDialogAll(_anim, current_screen, false);
				RsUtil.Call<T>(_callBackT, current_screen as T);
			}
			else
			{
				RsUtil.Call<T>(_callBackT, null);
			}
			return false;
		}
		// The current screen was reached some other way than as the latest request. Asking for it
		// again just closes its dialogs and returns true.
		if (current_screen && _id == (current_screen).name)
		{
			RsGUIManager.RemoveDialogAll(_anim, current_screen, false);
			RsUtil.Call<T>(_callBackT, current_screen as T);
			return true;
		}
		// The screen being left is pushed unless this is a back move or it opted out of history.
		// The top-of-stack check prevents doubles, so leaving Home twice in a row pushes Home
		// once.
		if (!_back && current_screen != null && !current_screen.isDontHistory)
		{
			if (RsGUIManager.screenStack.Count == 0 || RsUtil.Peek<string>(RsGUIManager.screenStack) != (current_screen).name)
			{
				RsUtil.Push<string>(RsGUIManager.screenStack, (current_screen).name);
			}
		}
		// This check comes after the history push, so an empty id can still add the current
		// screen's name to the stack while spawning nothing.
		if (_id == string.Empty)
		{
			RsUtil.Call<T>(_callBackT, null);
			return false;
		}
		// Set before the fade starts, so any request for the same id during the fade falls into
		// the latest-name branch above.
		LatestScreenName = _id;
		// A fade runs only when the Fading barrier reports FADE_IN and the caller did not ask for
		// no fade. The black-out uses the fixed UISupporter.TRANSISION_FADE_OUT_NEED_TIME.
		if (GetFadeFlag() == UIBarrier.FADE_FLAG.FADE_IN && !_isNoFade)
		{
			RsGUIManager.CameraFadeBlackOut(UISupporter.TRANSISION_FADE_OUT_NEED_TIME, delegate
			{
				// GetFadeFlag also returns FADE_IN when no Fading barrier exists, so Find may return
				// null here; the alpha is then left alone.
				UIBarrier uibarrier = barrierList.Find(x => x.barrierType == UIBarrier.BarrierType.Fading);
				if (uibarrier)
				{
					uibarrier.alpha = 1f;
					uibarrier.panel.Refresh();
				}
				// After the black-out, the spawn is pushed to the next frame through Delayed. The
				// refreshed barrier alpha is in place before the new screen initializes.
				RsUtil.StartCoroutineSafe(RsGUIManager.Instance, RsGUIManager.Instance.Delayed(delegate()
				{
					RsGUIManager._ReqScreenInternal<T>(current_screen, _id, _anim, _back, _isNoFade, _callBackT);
				}));

			}, false);
		}
		else
		{
			RsGUIManager._ReqScreenInternal<T>(current_screen, _id, _anim, _back, _isNoFade, _callBackT);
		}
		return true;
	}

	/// <summary>
	/// Spawns the screen under the UI camera, prepares its fade flags, visibility, transition and
	/// depth, and then calls ReqShow with the previous screen. A failed spawn logs an error and
	/// passes null to the callback.
	/// </summary>
	private static T _ReqScreenInternal<T>(UIScreen current_screen, string _id, bool _anim = true, bool _back = false, bool _isNoFade = false, System.Action<T> _callBack = null) where T : UIScreen
	{
		T t = RsGUIManager.Instance.screenPool.Spawn<T>(_id, RsGUIManager.uiCamera.gameObject, true);
		if (t == null)
		{
			LogHelper.LogError("error asyn (clone) obj : " + _id);
			RsUtil.Call<T>(_callBack, null);
			return null;
		}
		// isNoCameraFadeOut is always set to true on this path, while the fade-in flag follows
		// _isNoFade.
		t.isNoCameraFadeOut = true;
		t.isNoCameraFadeIn = _isNoFade;
		t.gameObject.SetActive(true);
		// The test is on the exact runtime type. Subclasses start fully transparent for their show
		// transition, while plain UIScreen and UIBarrier instances keep their alpha.
		if (t.GetType() != typeof(UIScreen) && t.GetType() != typeof(UIBarrier))
		{
			t.panel.alpha = 0f;
		}
		if (!t.transition.enabled)
		{
			t.transition.enabled = true;
		}
		t.isBacked = _back;
		// A cached instance is restored before its depth is reset and the show starts.
		if (t.isCached)
		{
			t.OnReturnFromCache();
		}
		// Depth is reset to 0, 0 before the runtime preset and ReqShow. ReqShow receives the
		// outgoing screen, so the transition can relate the two screens.
		UIBase.NormalizePanelDepth(t, 0, 0);
		RsGUIManager.SetRuntimeTransitionPreset(t);
		t.ReqShow(_anim, _back, current_screen);
		// Only the Type of the previous screen is kept, and it is null when there was none.
		RsGUIManager.PreviousScreen = ((current_screen == null) ? null : current_screen.GetType());
		RsGUIManager.LatestScreen = t;
		// The id is recorded as extra data under the key CurrentScreen.
		SmartBeat.SmartBeat.addExtraData("CurrentScreen", _id);
		RsUtil.Call<T>(_callBack, t);
		return t;
	}

	public static T ReqScreenSync<T>(string _id, bool _anim = true, bool _back = false, bool _isNoFade = false) where T : UIScreen
	{
		// The cast yields null when the spawned screen is not a T, even if the spawn succeeded.
		return RsGUIManager.ReqScreenSync(_id, _anim, _back, _isNoFade) as T;
	}

	/// <summary>
	/// Applies the same validation, reuse and history rules as ReqScreen, but it spawns at once
	/// with no fade and no callback. Null stands for every refusal or failure.
	/// </summary>
	public static UIScreen ReqScreenSync(string _id, bool _anim = true, bool _back = false, bool _isNoFade = false)
	{
		if (!OnValidRequest(_id))
		{
			return null;
		}
		if (!OnCheckBlock(_id))
		{
			RsGUIBlocker.Instance.ShowBlockDialog();
			return null;
		}
		string latestName = RsGUIManager.LatestScreenName;
		UIScreen uiscreen = currentScreen2;
		// As in ReqScreen, the current screen is checked for null before reading its name.
		if (uiscreen && _id == latestName)
		{
			if (latestName == (uiscreen).name)
			{
				RsGUIManager.RemoveDialogAll(_anim, uiscreen, false);
				return uiscreen;
			}
			return null;
		}
		else if (uiscreen && _id == (uiscreen).name)
		{
			RsGUIManager.RemoveDialogAll(_anim, uiscreen, false);
			return uiscreen;
		}
		else
		{
			if (!_back && uiscreen != null && !uiscreen.isDontHistory)
			{
				if (RsGUIManager.screenStack.Count == 0 || RsUtil.Peek<string>(RsGUIManager.screenStack) != (uiscreen).name)
				{
					RsUtil.Push<string>(RsGUIManager.screenStack, (uiscreen).name);
				}
			}
			if (_id == string.Empty)
			{
				return null;
			}
			UIScreen uiscreen2 = RsGUIManager.Instance.screenPool.Spawn<UIScreen>(_id, RsGUIManager.uiCamera.gameObject, true);
			// Set right after the spawn attempt, whether or not the spawn succeeded.
			RsGUIManager.LatestScreenName = _id;
			if (uiscreen2 == null)
			{
				LogHelper.LogError("error asyn (clone) obj : " + _id);
				return null;
			}
			// Unlike ReqScreen, both fade flags here come from _isNoFade.
			uiscreen2.isNoCameraFadeOut = _isNoFade;
			uiscreen2.isNoCameraFadeIn = _isNoFade;
			uiscreen2.gameObject.SetActive(true);
			if (uiscreen2.GetType() != typeof(UIScreen) && uiscreen2.GetType() != typeof(UIBarrier))
			{
				uiscreen2.panel.alpha = 0f;
			}
			if (!uiscreen2.transition.enabled)
			{
				uiscreen2.transition.enabled = true;
			}
			uiscreen2.isBacked = _back;
			if (uiscreen2.isCached)
			{
				uiscreen2.OnReturnFromCache();
			}
			UIBase.NormalizePanelDepth(uiscreen2, 0, 0);
			RsGUIManager.SetRuntimeTransitionPreset(uiscreen2);
			uiscreen2.ReqShow(_anim, _back, uiscreen);
			RsGUIManager.PreviousScreen = ((uiscreen == null) ? null : uiscreen.GetType());
			RsGUIManager.LatestScreen = uiscreen2;
			SmartBeat.SmartBeat.addExtraData("CurrentScreen", _id);
			return uiscreen2;
		}
	}

	/// <summary>
	/// Compared with ReqScreen, this path adds no history push and no fade. It passes no previous
	/// screen to ReqShow and leaves PreviousScreen untouched. LatestScreenName is set as soon as
	/// SpawnAsync is called, while LatestScreen is only set once the spawn completes.
	/// </summary>
	public static bool ReqScreenAsync(string _id, bool _anim = true, bool _back = false, System.Action<string> _actOnError = null, System.Action<UIScreen> _actOnInit = null)
	{
		LogHelper.Log("[RS] ReqScreenAsync : " + _id + ", OK1");
		if (!OnValidRequest(_id))
		{
			return false;
		}
		LogHelper.Log("[RS] ReqScreenAsync : " + _id + ", OK2");
		if (!OnCheckBlock(_id))
		{
			RsGUIBlocker.Instance.ShowBlockDialog();
			return false;
		}
		LogHelper.Log("[RS] ReqScreenAsync : " + _id + ", OK3");
		string latestName = RsGUIManager.LatestScreenName;
		UIScreen uiscreen = currentScreen2;
		if (uiscreen && _id == latestName)
		{
			if ((uiscreen).name == latestName)
			{
				RsGUIManager.RemoveDialogAll(_anim, uiscreen, false);
				RsUtil.Call<UIScreen>(_actOnInit, uiscreen);
			}
			else
			{
				RsUtil.Call<UIScreen>(_actOnInit, null);
			}
			LogHelper.Log("[RS] ReqScreenAsync : " + _id + ", OK3.1");
			return false;
		}
		LogHelper.Log("[RS] ReqScreenAsync : " + _id + ", OK4");
		if (uiscreen && _id == (uiscreen).name)
		{
			RsGUIManager.RemoveDialogAll(_anim, uiscreen, false);
			if (_actOnInit != null)
			{
				_actOnInit(uiscreen);
			}
			LogHelper.Log("[RS] ReqScreenAsync : " + _id + ", OK4.1");
			return true;
		}
		if (_id == string.Empty)
		{
			LogHelper.Log("[RS] ReqScreenAsync : " + _id + ", OK4.2");
			return false;
		}
		// When the spawn completes, the screen is named after its id, attached under the UI
		// camera, shown and then passed to _actOnInit.
		RsGUIManager.Instance.screenPool.SpawnAsync<UIScreen>(_id, delegate(UIScreen screen)
		{
			LogHelper.Log("[RS] ReqScreenAsync : " + _id + ", OK5");
			screen.name = _id;
			
			screen.gameObject.Attach(RsGUIManager.uiCamera,null,null,null);
			screen.gameObject.SetActive(true);
			screen.isBacked = _back;
			UIBase.NormalizePanelDepth(screen, 0, 0);
			RsGUIManager.SetRuntimeTransitionPreset(screen);
			screen.ReqShow(_anim, _back, null);
			RsGUIManager.LatestScreen = screen;
			if (_actOnInit != null)
			{
				_actOnInit(screen);
			}
		}, 0);
		RsGUIManager.LatestScreenName = _id;
		return true;
	}

	/// <summary>
	/// Peeks at the top entry without popping it. Because _back is true, ReqScreen pushes nothing.
	/// The result is false when the stack is empty or the request is refused.
	/// </summary>
	public static bool BackScreen(bool _anim = true, Action<UIScreen> _callback = null)
	{
		return 0 < RsGUIManager.screenStack.Count && RsGUIManager.ReqScreen<UIScreen>(RsUtil.Peek<string>(RsGUIManager.screenStack), _anim, true, false, _callback);
	}

	public static Type PreviousScreen
	{
		get;
		private set;
	}

	public static UIScreen LatestScreen
	{
		get
		{
			return latestScreen;
		}

		private set
		{
			latestScreen = value;
		}
	}

	public static string LatestScreenName
	{
		get
		{
			return latestScreenName;
		}

		private set
		{
			latestScreenName = value;
		}
	}

	public static void RemoveScreen(bool _anim = true, UIScreen _screen = null, bool _force = false)
	{
		// A null argument falls back to the current screen. _force clears DontRemove before
		// ReqDestroy, but ReqDestroy itself is always called with false as its second argument.
		_screen = _screen ?? RsGUIManager.currentScreen2;
		if (_screen)
		{
			if (_force)
			{
				_screen.attribute &= ~UIBase.UIAttribute.DontRemove;
			}
			_screen.ReqDestroy(_anim, false);
		}
	}

	public static void RemoveScreen<T>(bool _anim = true, bool _force = false) where T : UIScreen
	{
		// GetScreen returns the frontmost screen of type T, so only that one instance is removed.
		UIScreen uiscreen = RsGUIManager.GetScreen<T>();
		if (uiscreen)
		{
			if (_force)
			{
				uiscreen.attribute &= ~UIBase.UIAttribute.DontRemove;
			}
			uiscreen.ReqDestroy(_anim, false);
		}
	}

	public static void RemoveOtherScreen(bool _anim = true, UIScreen _excludeScreen = null, bool _force = false)
	{
		// Nothing happens without a screen to exclude. Only active screens are visited, and _force
		// clears DontRemove before isDontRemove is read, so forced screens are always destroyed.
		if (!_excludeScreen)
		{
			return;
		}
		foreach (UIScreen uiscreen in RsGUIManager._orderedScreenList)
		{
			if (uiscreen && uiscreen != _excludeScreen && uiscreen.gameObject.activeSelf)
			{
				if (_force)
				{
					uiscreen.attribute &= ~UIBase.UIAttribute.DontRemove;
				}
				if (!uiscreen.isDontRemove)
				{
					uiscreen.ReqDestroy(_anim, false);
				}
			}
		}
	}

	public static void ShowScreen(bool _anim = true, UIScreen _screen = null)
	{
		_screen = _screen ?? RsGUIManager.currentScreen2;
		if (_screen)
		{
			_screen.ReqShow(_anim, false, null);
		}
	}

	public static void HideScreen(bool _anim = true, UIScreen _screen = null)
	{
		_screen = _screen ?? RsGUIManager.currentScreen2;
		if (_screen)
		{
			_screen.ReqHide(_anim, false);
		}
	}

	public static void DestackScreenByName(string _screen)
	{
		// Pops from the top until no entry equals the name. Every entry pushed after the name's
		// oldest occurrence is removed along with it.
		while (RsGUIManager.screenStack.Contains(_screen))
		{
			RsUtil.Pop<string>(RsGUIManager.screenStack);
		}
	}

	public static UIScreen currentScreen2
	{
		get
		{
			UIBase uibase = RsGUIManager.currentUI;
			// The current screen is the head node of the chain that holds the current UI, so an
			// open dialog still resolves to its owning screen.
			return (!uibase) ? null : (uibase.nodeHead as UIScreen);
		}
	}

	/// <summary>
	/// The loop keeps overwriting its match, so the last, back-most screen with the tag wins. With
	/// Tag.None, or when no screen has the tag, the current screen is returned.
	/// </summary>
	public static UIScreen GetCurrentScreen2(UIScreen.Tag _tag)
	{
		UIScreen uiscreen = RsGUIManager.currentScreen2;
		if (_tag != UIScreen.Tag.None)
		{
			foreach (UIScreen uiscreen2 in RsGUIManager._orderedScreenList)
			{
				if (uiscreen2 != null && uiscreen2.taaag == _tag)
				{
					uiscreen = uiscreen2;
				}
			}
		}
		return uiscreen;
	}

	public static T GetScreen<T>() where T : UIScreen
	{
		// The first match in the depth-sorted list is returned, which is the frontmost screen of
		// type T.
		return RsGUIManager._orderedScreenList.Find((UIScreen x) => x && x is T) as T;
	}

	public static UIBase currentUI
	{
		get
		{
			// Screens are checked frontmost first. The first one that reports a current child
			// decides the result, and null means no screen has one.
			foreach (UIScreen uiscreen in RsGUIManager._orderedScreenList)
			{
				UIBase currentInChild = uiscreen.currentInChild;
				if (currentInChild)
				{
					return currentInChild;
				}
			}
			return null;
		}
	}

	public static UIBase currentFocus2
	{
		get
		{
			// Follows the same frontmost-first rule as currentUI, but reads focusInChild.
			foreach (UIScreen uiscreen in RsGUIManager._orderedScreenList)
			{
				UIBase focusInChild = uiscreen.focusInChild;
				if (focusInChild)
				{
					return focusInChild;
				}
			}
			return null;
		}
	}

	public static T GetDialogWithTag<T>(string _id, bool _anim, System.Action<int> _act = null, UIScreen.Tag _tag = UIScreen.Tag.None) where T : UIDialog
	{
		// An existing T already chained under the resolved screen is returned instead of opening a
		// second copy. Only when none exists is a new dialog requested with the same tag.
		UIScreen uiscreen = RsGUIManager.GetCurrentScreen2(_tag) ?? RsGUIManager.currentScreen2;
		if (uiscreen)
		{
			T t = uiscreen.node<T>(true);
			if (t)
			{
				return t;
			}
		}
		else
		{
		}
		return RsGUIManager.ReqDialogWithTag(_id, _anim, _act, _tag) as T;
	}

	public static T ReqDialogWithTag<T>(string _id, bool _anim, System.Action<int> _act = null, UIScreen.Tag _tag = UIScreen.Tag.None) where T : UIDialog
	{
		return RsGUIManager.ReqDialogWithTag(_id, _anim, _act, _tag) as T;
	}

	public static UIDialog ReqDialogWithTag(string _id, bool _anim = true, System.Action<int> _act = null, UIScreen.Tag _tag = UIScreen.Tag.None)
	{
		// The dialog is chained under the screen that carries the tag, or under the current screen
		// when none does.
		return RsGUIManager.ReqDialog(_id, _anim, _act, RsGUIManager.GetCurrentScreen2(_tag), false);
	}

	/// <summary>
	/// 画面タグに依存しないダイアログ
	/// 生成時に強制的に画面タグの情報を利用しなくなる
	/// </summary>
	/// <returns>The dialog independent.</returns>
	/// <param name="_id">I.</param>
	/// <param name="_anim">If set to <c>true</c> animate.</param>
	/// <param name="_act">Act.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T ReqDialogIndependent<T>(string _id, bool _anim = true, System.Action<int> _act = null) where T : UIDialog
	{
		// Passing a null parent with _independent set skips the parent requirement. The dialog is
		// placed at depth 10001 and is not chained to any screen.
		return RsGUIManager.ReqDialog(_id, _anim, _act, null, true) as T;
	}

	public static T ReqDialog<T>(string _id, bool _anim = true, System.Action<int> _act = null, UIBase _parent = null) where T : UIDialog
	{
		return RsGUIManager.ReqDialog(_id, _anim, _act, _parent) as T;
	}

	public static UIDialog ReqDialog(string _id, bool _anim = true, System.Action<int> _act = null, UIBase _parent = null, bool _independent = false)
	{
		LogHelper.Log("[RS] ReqDialog : " + _id + ", OK1");
		// The parent's name is recorded in lastScreen before any validation runs, so even refused
		// requests update it. RemoveDialogAllLastCall later finds the screen by that name.
		_parent = _parent ?? RsGUIManager.currentScreen2;
		if (_parent != null)
		{
			RsGUIManager.Instance.lastScreen = _parent.name;
		}
		if (!OnValidRequest(_id))
		{
			LogHelper.Log("[RS] ReqDialog : " + _id + ", OK1.1");
			return null;
		}
		if (!OnCheckBlock(_id))
		{
			RsGUIBlocker.Instance.ShowBlockDialog();
			LogHelper.Log("[RS] ReqDialog : " + _id + ", OK1.2");
			return null;
		}
		// Dialogs that are not independent need a parent, and an empty id is refused in every
		// case.
		if ((!_parent && !_independent) || _id == string.Empty)
		{
			LogHelper.Log("[RS] ReqDialog : " + _id + ", OK1.3");
			return null;
		}
		UIDialog uidialog = RsGUIManager.Instance.dialogPool.Spawn<UIDialog>(_id, RsGUIManager.uiCamera.gameObject, true);
		// The dialog starts invisible so that its show transition fades it in from zero.
		uidialog.panel.alpha = 0f;
		if (_independent)
		{
			UIBase.NormalizePanelDepth(uidialog, 0, 10001);
		}
		else
		{
			// The dialog becomes the parent's new tail and is drawn in front of its node parent.
			_parent.nodeTail = uidialog;
			uidialog.SetFrontOf(uidialog.nodeParent);
		}
		LogHelper.Log("[RS] ReqDialog : " + _id + ", OK1.4");
		RsGUIManager.SetRuntimeTransitionPreset(uidialog);
		if (_act != null)
		{
			// The callback receives UIButtonTween.lastButtonClicked at hide time, which is the
			// value the exit confirmation in CheckBackKey compares with RsCommandValue.OK.
			uidialog.OnHiddenE += delegate()
			{
				_act(UIButtonTween.lastButtonClicked);
			};
		}
		uidialog.ReqShow(_anim, false, null);
		SmartBeat.SmartBeat.addExtraData("LastDialog", _id);
		return uidialog;
	}

	/// <summary>
	/// Prefabをプールする
	/// プールされたPrefabはUI解放しても破棄されない
	/// Request時にプールされたプレハブを復元する(非同期)
	/// </summary>
	/// <param name="_id">PoolするID</param>
	/// <typeparam name="T">Prefabから参照できるこの型Component</typeparam>
	public static void PoolPrefabScreen<T>(string _id) where T : UIScreen
	{
		if (RsGUIManager.Instance == null)
		{
			return;
		}
		// Like the other PoolPrefab and ReleasePrefab helpers, this does nothing when no Instance
		// exists.
		RsGUIManager.Instance.screenPool.PoolPrefab<T>(_id);
	}

	/// <summary>
	/// プールしたPrefabを解放する
	/// </summary>
	/// <param name="_id">解放するPrefabのID</param>
	public static void ReleasePrefabScreen(string _id)
	{
		if (RsGUIManager.Instance == null)
		{
			return;
		}
		RsGUIManager.Instance.screenPool.ReleasePrefab(_id);
	}

	/// <summary>
	/// ダイアログ用 Prefabをプールする
	/// プールされたPrefabはUI解放しても破棄されない
	/// Request時にプールされたプレハブを復元する(非同期)
	/// </summary>
	/// <param name="_id">PoolするID</param>
	/// <typeparam name="T">Prefabから参照できるこの型Component</typeparam>
	public static void PoolPrefabDialog<T>(string _id) where T : UIBase
	{
		if (RsGUIManager.Instance == null)
		{
			return;
		}
		RsGUIManager.Instance.dialogPool.PoolPrefab<T>(_id);
	}

	/// <summary>
	/// ダイアログ用 プールしたPrefabを解放する
	/// </summary>
	/// <param name="_id">解放するPrefabのID</param>
	public static void ReleasePrefabDialog(string _id)
	{
		if (RsGUIManager.Instance == null)
		{
			return;
		}
		RsGUIManager.Instance.dialogPool.ReleasePrefab(_id);
	}

	/// <summary>
	/// プールをUIの種類毎に分解する場合 Prefabをプールする
	/// プールされたPrefabはUI解放しても破棄されない
	/// Request時にプールされたプレハブを復元する(非同期)
	/// PoolPrefabUIでプールされた場合は  CreateUI 本メソッドで作成する
	/// CreateUIAsyncは使用不可
	/// </summary>
	/// <param name="_id">PoolするID</param>
	/// <typeparam name="T">Prefabから参照できるこの型Component</typeparam>
	public static void PoolPrefabUI<T>(string _id) where T : MonoBehaviour
	{
		if (RsGUIManager.Instance == null)
		{
			return;
		}
		RsGUIManager.Instance.uiPool.PoolPrefab<T>(_id);
	}

	/// <summary>
	///  プールをUIの種類毎に分解する場合 プールしたPrefabを解放する
	/// </summary>
	/// <param name="_id">解放するPrefabのID</param>
	public static void ReleasePrefabUI(string _id)
	{
		if (RsGUIManager.Instance == null)
		{
			return;
		}
		RsGUIManager.Instance.uiPool.ReleasePrefab(_id);
	}

	public static bool ReqDialogAsync(string _id, bool _anim = true, bool _back = false, System.Action<int> _actOnHidden = null, UIBase _parent = null, System.Action<UIDialog> _actOnInit = null)
	{
		// Runs the same checks as ReqDialog, except that a parent is always required. True means
		// only that the spawn is pending, and the callbacks run after it completes.
		_parent = _parent ?? RsGUIManager.currentScreen2;
		if (_parent != null)
		{
			RsGUIManager.Instance.lastScreen = _parent.name;
		}
		if (!OnValidRequest(_id))
		{
			return false;
		}
		if (!OnCheckBlock(_id))
		{
			RsGUIBlocker.Instance.ShowBlockDialog();
			return false;
		}
		if (!_parent || _id == string.Empty)
		{
			return false;
		}
		RsGUIManager.Instance.dialogPool.SpawnAsync<UIDialog>(_id, delegate(UIDialog dialog)
		{
			dialog.name = _id;
			dialog.gameObject.Attach(RsGUIManager.uiCamera,null,null,null);
			dialog.gameObject.SetActive(true);
			_parent.nodeTail = dialog;
			dialog.SetFrontOf(dialog.nodeParent);
			RsGUIManager.SetRuntimeTransitionPreset(dialog);
			if (_actOnHidden != null)
			{
				dialog.OnHiddenE += delegate()
				{
					_actOnHidden(UIButtonTween.lastButtonClicked);
				};
			}
			dialog.ReqShow(_anim, false, null);
			if (_actOnInit != null)
			{
				_actOnInit(dialog);
			}
		}, 0);
		return true;
	}

	public static UIDialog BackDialog()
	{
		return RsGUIManager.BackDialog(true, null, false);
	}

	public static UIDialog BackDialog(bool _anim)
	{
		return RsGUIManager.BackDialog(_anim, null, false);
	}

	public static UIDialog BackDialog(bool _anim, bool _reload)
	{
		return RsGUIManager.BackDialog(_anim, null, _reload);
	}

	public static UIDialog BackDialog(bool _anim, UIScreen _ui, bool _reload = false)
	{
		_ui = _ui ?? RsGUIManager.currentScreen2;
		if (!_ui)
		{
			return null;
		}
		// Only the tail dialog is removed. Its node parent is flagged isBacked and isReload, and
		// it is returned when it is itself a dialog. For the chain screen→A→B, B is removed and A
		// is returned. For screen→A, A is removed and null is returned.
		UIDialog uidialog = _ui.nodeTail as UIDialog;
		if (uidialog)
		{
			if (uidialog.nodeParent)
			{
				uidialog.nodeParent.isBacked = true;
				uidialog.nodeParent.isReload = _reload;
			}
			RsGUIManager.RemoveDialog(uidialog, _anim, false);
			return uidialog.nodeParent as UIDialog;
		}
		return null;
	}

	public static void RemoveDialog(UIBase _dialog = null, bool _anim = true, bool _force = false)
	{
		if (_dialog)
		{
			// _force clears DontRemove and is also passed on to ReqDestroy.
			if (_force)
			{
				_dialog.attribute &= ~UIBase.UIAttribute.DontRemove;
			}
			_dialog.ReqDestroy(_anim, _force);
		}
	}

	public static void RemoveDialogAll(bool _anim = true, UIBase _ui = null, bool _force = false)
	{
		_ui = (_ui ?? RsGUIManager.currentScreen2);
		if (!_ui)
		{
			return;
		}
		// Follows the nodeChild chain from the screen and removes every UIDialog it meets. Other
		// node types in the chain are skipped.
		for (UIBase uibase = _ui.nodeChild; uibase; uibase = uibase.nodeChild)
		{
			if (uibase is UIDialog)
			{
				RsGUIManager.RemoveDialog(uibase, _anim, _force);
			}
		}
	}

	public static void RemoveDialogAllLastCall(bool _anim = true, bool _force = false)
	{
		if (!RsUtil.IsNullOrEmpty(RsGUIManager.Instance.lastScreen))
		{
			// GameObject.Find looks up active objects by name and returns the first match. If the
			// screen that last took a dialog is inactive or renamed, nothing is removed.
			GameObject screenObject = GameObject.Find(RsGUIManager.Instance.lastScreen);
			if (screenObject != null)
			{
				UIBase ui = screenObject.GetComponent<UIBase>();
				RsGUIManager.RemoveDialogAll(_anim, ui, _force);
			}
		}
	}

	public static void RemoveOtherDialogAll(UIDialog _diaog, bool _anim = true, UIBase _ui = null, bool _force = false)
	{
		_ui = (_ui ?? RsGUIManager.currentScreen2);
		if (!_ui)
		{
			return;
		}
		// Removes every dialog in the chain except _diaog. Pass a dialog from that chain to keep
		// it open.
		for (UIBase uibase = _ui.nodeChild; uibase; uibase = uibase.nodeChild)
		{
			if (uibase is UIDialog && uibase != _diaog)
			{
				RsGUIManager.RemoveDialog(uibase, _anim, _force);
			}
		}
	}

	public static T BackDialogTo<T>() where T : UIDialog
	{
		return RsGUIManager.BackDialogTo<T>(true, null, false);
	}

	public static T BackDialogTo<T>(bool _anim) where T : UIDialog
	{
		return RsGUIManager.BackDialogTo<T>(_anim, null, false);
	}

	public static T BackDialogTo<T>(bool _anim, bool _reload) where T : UIDialog
	{
		return RsGUIManager.BackDialogTo<T>(_anim, null, _reload);
	}

	public static T BackDialogTo<T>(bool _anim, UIScreen _ui, bool _reload = false) where T : UIDialog
	{
		_ui = (_ui ?? RsGUIManager.currentScreen2);
		// Searches from the tail for the nearest T and destroys every node after it, with force
		// set to true. The found dialog is flagged isBacked and isReload and is returned, or null
		// when there is no T.
		T t = _ui.GetNodeFromTail<T>();
		if (!t)
		{
			return default(T);
		}
		t.isBacked = true;
		t.isReload = _reload;
		for (UIBase uibase = t.nodeChild; uibase; uibase = uibase.nodeChild)
		{
			uibase.ReqDestroy(_anim, true);
		}
		return t;
	}

	public static void SetActiveDialogAll(bool _active = true, UIBase _ui = null)
	{
		_ui = (_ui ?? RsGUIManager.currentScreen2);
		if (!_ui)
		{
			return;
		}
		// Only the GameObjects of the dialogs are switched on or off. Chain links are left
		// untouched, so the dialogs can be reactivated in place.
		for (UIBase uibase = _ui.nodeChild; uibase; uibase = uibase.nodeChild)
		{
			if (uibase is UIDialog)
			{
				uibase.gameObject.SetActive(_active);
			}
		}
	}

	public static void SetActiveScreenCurrent(bool _active = true, UIBase _ui = null)
	{
		_ui = (_ui ?? RsGUIManager.currentScreen2);
		if (!_ui)
		{
			return;
		}
		// Acts on the UIDialog nodes in the chain below the screen, not on the screen object
		// itself.
		for (UIBase uibase = _ui.nodeChild; uibase; uibase = uibase.nodeChild)
		{
			if (uibase is UIDialog)
			{
				uibase.gameObject.SetActive(_active);
			}
		}
	}

	/// <summary>
	/// Applies _act to the matching child nodes. With _all false, only the first match is handled.
	/// A null parent does nothing.
	/// </summary>
	private static void ProcessChildrenUI<T>(UIBase _parent, bool _all, System.Predicate<T> _predicate, System.Action<T> _act) where T : UIBase
	{
		if (_parent)
		{
			bool isEmpty = true;
			foreach (T child in _parent.nodes<T>(true, _predicate))
			{
				isEmpty = false;
				if (_act != null)
				{
					_act(child);
				}
				if (!_all)
				{
					return;
				}
			}
			if (isEmpty)
			{
			}
		}
		else
		{
		}
	}

	public static void ShowBarrier(bool _anim = false)
	{
		RsGUIManager.ShowBarrier(_anim, UIBarrier.BarrierType.Forefront, null);
	}

	public static void ShowBarrier(bool _anim, UIBarrier.BarrierType _barrierType)
	{
		RsGUIManager.ShowBarrier(_anim, _barrierType, null);
	}

	public static void ShowBarrier(bool _anim, UIBarrier.BarrierType _barrierType, UIBase _parent)
	{
		_parent = (_parent ?? RsGUIManager.GetCurrentScreen2(UIScreen.Tag.Barrier));
		// Shows only the first barrier of the requested type below the Barrier-tagged screen.
		// Forefront is the default type.
		RsGUIManager.ProcessChildrenUI<UIBarrier>(_parent, false, (UIBarrier x) => x.barrierType == _barrierType, delegate(UIBarrier x)
		{
			x.ReqShow(_anim, false, null);
		});
	}

	public static void ShowBarrierBehindTarget(bool _anim, UIBase _parent, UIBase _target)
	{
		_parent = (_parent ?? RsGUIManager.GetCurrentScreen2(UIScreen.Tag.Barrier));
		// The first BehindCurrent barrier is shown and then placed behind _target.
		RsGUIManager.ProcessChildrenUI<UIBarrier>(_parent, false, (UIBarrier x) => x.barrierType == UIBarrier.BarrierType.BehindCurrent, delegate(UIBarrier x)
		{
			x.ReqShow(_anim, false, null);
			x.SetBehindOf(_target);
		});
	}

	public static void HideBarrier(bool _anim = false)
	{

		RsGUIManager.HideBarrier(_anim, UIBarrier.BarrierType.Forefront, null);
	}

	public static void HideBarrier(bool _anim, UIBarrier.BarrierType _barrierType)
	{
		RsGUIManager.HideBarrier(_anim, _barrierType, null);
	}

	public static void HideBarrier(bool _anim, UIBarrier.BarrierType _barrierType, UIScreen _parent)
	{
		_parent = (_parent ?? RsGUIManager.GetCurrentScreen2(UIScreen.Tag.Barrier));
		// Mirrors ShowBarrier: only the first barrier of the type is hidden.
		RsGUIManager.ProcessChildrenUI<UIBarrier>(_parent, false, (UIBarrier x) => x.barrierType == _barrierType, delegate(UIBarrier x)
		{
			x.ReqHide(_anim, false);
		});
	}

	public static UIFace ReqFace<T>(string _id) where T : UIFace
	{
		return RsGUIManager.ReqFace<T>(_id, null);
	}

	public static UIFace ReqFace<T>(string _id, UIScreen _parent) where T : UIFace
	{
		// Faces chain under the FaceRoot-tagged screen and are not shown here. Start creates the
		// header and footer and then hides them.
		_parent = (_parent ?? RsGUIManager.GetCurrentScreen2(UIScreen.Tag.FaceRoot));
		if (!_parent || _id == string.Empty)
		{
			return null;
		}
		UIFace uiface = RsGUIManager.Instance.facePool.Spawn<UIFace>(_id, RsGUIManager.uiCamera.gameObject, true);
		_parent.nodeTail = uiface;
		uiface.SetFrontOf(uiface.nodeParent);
		RsGUIManager.SetRuntimeTransitionPreset(uiface);
		return uiface;
	}

	public static void RemoveFace<T>() where T : UIFace
	{
		RsGUIManager.RemoveFace<T>(false, null);
	}

	public static void RemoveFace<T>(bool _anim, UIScreen _parent) where T : UIFace
	{
		_parent = (_parent ?? RsGUIManager.GetCurrentScreen2(UIScreen.Tag.FaceRoot));
		if (!_parent)
		{
			return;
		}
		// The nearest T from the head of the chain is destroyed. Other faces of the same type
		// stay.
		T t = _parent.GetNodeFromHead<T>();
		if (!t)
		{
			return;
		}
		t.ReqDestroy(_anim, false);
	}

	public static void HideFace(bool _anim = true)
	{
		RsGUIManager.HideFace(_anim, UIFace.FACE_TYPE.Root, null);
	}

	public static void HideFace(bool _anim, UIFace.FACE_TYPE _faceType)
	{
		RsGUIManager.HideFace(_anim, _faceType, null);
	}

	public static void HideFace(bool _anim, UIFace.FACE_TYPE _faceType, UIScreen _parent)
	{
		_parent = (_parent ?? RsGUIManager.GetCurrentScreen2(UIScreen.Tag.FaceRoot));
		// Root expands into one call each for Header and Footer with the already resolved parent.
		// Hiding Root on a screen with only a header hides just that header.
		if (_faceType == UIFace.FACE_TYPE.Root)
		{
			RsGUIManager.HideFace(_anim, UIFace.FACE_TYPE.Header, _parent);
			RsGUIManager.HideFace(_anim, UIFace.FACE_TYPE.Footer, _parent);
		}
		else
		{
			if (!_parent)
			{
				return;
			}
			UIFace uiface = _parent.node<UIFace>(true, (UIFace x) => x.FaceType == _faceType);
			if (!uiface)
			{
				return;
			}
			uiface.ReqHide(_anim, false);
		}
	}

	public static void ShowFace(bool _anim)
	{
		RsGUIManager.ShowFace(_anim, UIFace.FACE_TYPE.Root, null);
	}

	public static void ShowFace(bool _anim, UIFace.FACE_TYPE _faceType)
	{
		RsGUIManager.ShowFace(_anim, _faceType, null);
	}

	public static void ShowFace(bool _anim, UIFace.FACE_TYPE _faceType, UIScreen _parent)
	{
		_parent = (_parent ?? RsGUIManager.GetCurrentScreen2(UIScreen.Tag.FaceRoot));
		// Mirrors HideFace: Root expands into Header and Footer, and each call shows only the
		// first face of its type.
		if (_faceType == UIFace.FACE_TYPE.Root)
		{
			RsGUIManager.ShowFace(_anim, UIFace.FACE_TYPE.Header, _parent);
			RsGUIManager.ShowFace(_anim, UIFace.FACE_TYPE.Footer, _parent);
		}
		else
		{
			if (!_parent)
			{
				return;
			}
			UIFace uiface = _parent.node<UIFace>(true, (UIFace x) => x.FaceType == _faceType);
			if (!uiface)
			{
				return;
			}
			uiface.ReqShow(_anim, false, null);
		}
	}

	/// <summary>
	/// Request a alert. but, this name is a modal window.
	/// </summary>
	/// <param name="_id">I.</param>
	/// <param name="_anim">If set to <c>true</c> animate.</param>
	/// <param name="_act">Act.</param>
	/// <param name="_parent">Parent.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T ReqAlert<T>(string _id, bool _anim, System.Action<int> _act, UIScreen _parent = null) where T : UIAlert
	{
		// Alerts chain under the Alert-tagged screen or the current screen. Like dialogs, they
		// start at alpha 0 and report lastButtonClicked to _act when hidden.
		_parent = (_parent ?? RsGUIManager.GetCurrentScreen2(UIScreen.Tag.Alert));
		if (!_parent || _id == string.Empty)
		{
			return default(T);
		}
		UIAlert uialert = RsGUIManager.Instance.alertPool.Spawn<UIAlert>(_id, RsGUIManager.uiCamera.gameObject, true);
		_parent.nodeTail = uialert;
		uialert.SetFrontOf(uialert.nodeParent);
		uialert.panel.alpha = 0f;
		RsGUIManager.SetRuntimeTransitionPreset(uialert);
		if (_act != null)
		{
			uialert.OnHiddenE += delegate()
			{
				_act(UIButtonTween.lastButtonClicked);
			};
		}
		uialert.ReqShow(_anim, false, null);
		SmartBeat.SmartBeat.addExtraData("LastAlert", _id);
		return uialert as T;
	}

	/// <summary>
	/// Removes the alert.
	/// </summary>
	/// <param name="_alert">Alert.</param>
	/// <param name="_anim">If set to <c>true</c> animate.</param>
	/// <param name="_force">If set to <c>true</c> force.</param>
	public static void RemoveAlert(UIBase _alert = null, bool _anim = true, bool _force = false)
	{
		if (_alert)
		{
			if (_force)
			{
				_alert.attribute &= ~UIBase.UIAttribute.DontRemove;
			}
			_alert.ReqDestroy(_anim, _force);
		}
	}

	/// <summary>
	/// Removes the alert all.
	/// </summary>
	/// <param name="_anim">If set to <c>true</c> animate.</param>
	/// <param name="_ui">UI.</param>
	/// <param name="_force">If set to <c>true</c> force.</param>
	public static void RemoveAlertAll(bool _anim = true, UIBase _ui = null, bool _force = false)
	{
		_ui = (_ui ?? RsGUIManager.GetCurrentScreen2(UIScreen.Tag.Alert));
		if (!_ui)
		{
			return;
		}
		// Walks the nodeChild chain below the Alert-tagged screen and removes only nodes that are
		// UIDialog instances.
		for (UIBase uibase = _ui.nodeChild; uibase; uibase = uibase.nodeChild)
		{
			if (uibase is UIDialog)
			{
				RsGUIManager.RemoveAlert(uibase, _anim, _force);
			}
		}
	}

	/// <summary>
	/// Hides the alert all.
	/// </summary>
	/// <param name="_anim">If set to <c>true</c> animate.</param>
	public static void HideAlert(bool _anim)
	{
		RsGUIManager.HideAlert(_anim, null);
	}

	/// <summary>
	/// Hides the alert all.
	/// </summary>
	/// <param name="_anim">If set to <c>true</c> animate.</param>
	/// <param name="_parent">Parent.</param>
	public static void HideAlert(bool _anim, UIScreen _parent)
	{
		_parent = (_parent ?? RsGUIManager.GetCurrentScreen2(UIScreen.Tag.Alert));
		if (!_parent)
		{
			return;
		}
		// Hides every node in the Alert-tagged screen's nodeList, whatever its type.
		foreach (UIBase uibase in _parent.nodeList)
		{
			uibase.ReqHide(_anim, false);
		}
	}

	/// <summary>
	/// Shows the alert all.
	/// </summary>
	/// <param name="_anim">If set to <c>true</c> animate.</param>
	public static void ShowAlert(bool _anim)
	{
		RsGUIManager.ShowAlert(_anim, null);
	}

	/// <summary>
	/// Shows the alert all.
	/// </summary>
	/// <param name="_anim">If set to <c>true</c> animate.</param>
	/// <param name="_parent">Parent.</param>
	public static void ShowAlert(bool _anim, UIScreen _parent)
	{
		_parent = (_parent ?? RsGUIManager.GetCurrentScreen2(UIScreen.Tag.Alert));
		if (!_parent)
		{
			return;
		}
		// Shows every node in that screen's nodeList, mirroring HideAlert.
		foreach (UIBase uibase in _parent.nodeList)
		{
			uibase.ReqShow(_anim, false, null);
		}
	}

	/// <summary>
	/// 画面の背景を設置します
	/// UIMain.unity等のように背景を必要とする画面で使用する用です
	/// </summary>
	/// <param name="_id">The identifier.</param>
	/// <param name="_anim">If set to <c>true</c> animate.</param>
	/// <param name="_parent">Parent.</param>
	public static void ReqBackground(string _id, UIBase uiBase, bool _anim = true, UIBase _parent = null)
	{
		_parent = (_parent ?? RsGUIManager.GetCurrentScreen2(UIScreen.Tag.BackGround));
		if (!_parent)
		{
			return;
		}
		bool found = false;
		// The first background whose name equals _id is shown again. Every other background below
		// the parent is destroyed, including later ones with the same name.
		foreach (UIBackground uibackground in _parent.nodes<UIBackground>(true))
		{
			if (!found && uibackground.name == _id)
			{
				found = true;
				uibackground.ReqShow(_anim, false, null);
			}
			else
			{
				uibackground.ReqDestroy(true, false);
			}
		}
		// A reused background or an empty id stops here, so an empty id simply clears all
		// backgrounds.
		if (found || _id == string.Empty)
		{
			return;
		}

		// The new background is handed to uiBase at once, before its texture loads.
		// isLoadEndTexture stays false until the asynchronous load sets the texture.
		UIBackground bg = UIBackground.CreatePlain(_parent.gameObject);
		bg.isLoadEndTexture = false;
		uiBase.uiBackGround = bg;
		RsAssetManager.Instance.LoadMainBackgroundAsync(_id, delegate (Texture2D x) {
			bg.texture = x;
			bg.isLoadEndTexture = true;
		});

		bg.name = _id;
		_parent.nodeTail = bg;
		// The background is chained as the parent's tail and normalized from the parent's
		// sortingOrder before it is shown.
		UIBase.NormalizePanelDepth(bg, _parent.sortingOrder, 0);
		RsGUIManager.SetRuntimeTransitionPreset(bg);
		bg.ReqShow(_anim, false, null);
	}

	/// <summary>
	/// Sets the runtime transition preset.
	/// </summary>
	/// <param name="_ui">UI.</param>
	public static void SetRuntimeTransitionPreset(UIBase _ui)
	{
		// Only UIs that opt in with useRuntimePreset get an asset. The first matching type test
		// wins, so a type that derives from more than one of these gets the earliest branch's
		// asset, and any other type is left unchanged.
		if (_ui.transition.useRuntimePreset)
		{
			if (_ui is UIScreen)
			{
				_ui.transition.presetAsset = RsGUIManager.Instance.transisionAssetForScreen;
			}
			else if (_ui is UIDialog)
			{
				_ui.transition.presetAsset = RsGUIManager.Instance.transisionAssetForDialog;
			}
			else if (_ui is UIBackground)
			{
				_ui.transition.presetAsset = RsGUIManager.Instance.transisionAssetForBackground;
			}
			else if (_ui is UIBarrier)
			{
				_ui.transition.presetAsset = RsGUIManager.Instance.transisionAssetForBarrier;
			}
		}
	}

	public static Vector3 ScreenToWorld(GameObject _gameObject, Camera _cam = null)
	{
		return RsGUIManager.ScreenToWorld(_gameObject.transform.position, _cam);
	}

	public static Vector3 ScreenToWorld(Transform _transform, Camera _cam = null)
	{
		return RsGUIManager.ScreenToWorld(_transform.position, _cam);
	}

	public static Vector3 ScreenToWorld(Vector3 _vec, Camera _cam = null)
	{
		// Uses the given camera or the UI camera. z is zeroed, so the result lies on the UI plane.
		Vector3 world = (_cam ?? RsGUIManager.uiCamera.cachedCamera).ScreenToWorldPoint(_vec);
		world.z = 0f;
		return world;
	}

	public static Vector3 WorldToScreen(GameObject _gameObject)
	{
		return RsGUIManager.WorldToScreen(_gameObject.transform.position);
	}

	public static Vector3 WorldToScreen(Transform _transform)
	{
		return RsGUIManager.WorldToScreen(_transform.position);
	}

	public static Vector3 WorldToScreen(Vector3 _vec)
	{
		// Unlike ScreenToWorld, the z from WorldToScreenPoint is kept.
		return RsGUIManager.uiCamera.cachedCamera.WorldToScreenPoint(_vec);
	}

	/// <summary>
	/// True from the start of CameraFade until CameraFadeCallback runs. IsInterruptFade reads it to
	/// detect a fade in progress.
	/// </summary>
	private static bool isFadeSingleTon = false;
	/// <summary>
	/// Drives the first Fading barrier's TweenAlpha. _in fades the barrier from opaque to clear and
	/// otherwise from almost clear to opaque. Only one completion callback is kept, so a newer fade
	/// replaces an older fade's callback. Without a Fading barrier, the callback runs at once.
	/// </summary>
	public static void CameraFade(float _time, float _delay, UnityEngine.Color _color, bool _in, System.Action _callback = null)
	{
		LogHelper.LogWarning("CameraFade " + _color + " " + _in);
		isFadeSingleTon = true;
		UIBarrier uibarrier = RsGUIManager.barrierList.Find((UIBarrier x) => x.barrierType == UIBarrier.BarrierType.Fading);
		if (uibarrier)
		{
			// A fade-out tweens alpha from 0.01 to 1 in group 2, and a fade-in tweens from 1 to 0
			// in group 1.
			int tweenGroup = (!_in) ? 2 : 1;
			float from = (!_in) ? 0.01f : 1f;
			float to = (!_in) ? 1f : 0f;
			uibarrier.color = _color;
			uibarrier.fade = ((!_in) ? UIBarrier.FADE_FLAG.FADE_OUT : UIBarrier.FADE_FLAG.FADE_IN);
			// An unload requested by StartUnusedAssetUnloadBeforeFadeIn runs here, at the start of
			// the next fade-in, and clears both pending flags.
			if (_in && isFadeInUnload)
			{
				isFadeInUnload = false;
				RsAssetBundleController.Instance.UnloadTemporaryAll();
				isUnloadAsset = false;
			}
			TweenAlpha tweenAlpha = uibarrier.GetComponent<TweenAlpha>();
			if (!tweenAlpha)
			{
				tweenAlpha = UITweener.Begin<TweenAlpha>(uibarrier.gameObject, _time);
			}
			tweenAlpha.duration = _time;
			tweenAlpha.delay = _delay;
			tweenAlpha.from = Mathf.Clamp01(from);
			tweenAlpha.to = Mathf.Clamp01(to);
			tweenAlpha.tweenGroup = tweenGroup;
			RsGUIManager.latestFadeCallback = _callback;
			// A zero duration runs the callback synchronously, before the tween is reset and
			// played. Otherwise the callback is added to onFinished as a one-shot delegate.
			if (_time == 0f)
			{
				RsGUIManager.CameraFadeCallback();
			}
			else
			{
				EventDelegate.Add(tweenAlpha.onFinished, new EventDelegate.Callback(RsGUIManager.CameraFadeCallback), true);
			}
			tweenAlpha.tweenFactor = 0f;
			tweenAlpha.PlayForward();
		}
		else if (_callback != null)
		{
			_callback();
		}
	}

	/// <summary>
	/// The stored callback is cleared before it is invoked, so a fade started from inside it can
	/// register its own callback without losing it.
	/// </summary>
	private static void CameraFadeCallback()
	{
		isFadeSingleTon = false;
		if (RsGUIManager.latestFadeCallback != null)
		{
			System.Action action = latestFadeCallback;
			latestFadeCallback = null;
			action();
		}
	}

	/// <summary>
	/// Waits _delay frames and then checks again for a running fade without forcing. If one is
	/// running, the callback runs immediately and no fade starts.
	/// </summary>
	private static System.Collections.IEnumerator CameraFadeFrameWait(float _time, int _delay, UnityEngine.Color _color, bool _in, System.Action _callback = null)
	{
		int i = 0;
		while (i < _delay)
		{
			yield return null;
			i++;
		}
		if (IsInterruptFade(_callback, false))
		{
			yield break;
		}
		RsGUIManager.CameraFade(_time, 0f, _color, _in, _callback);
		yield break;
	}

	public static void CameraFadeWhiteOut(float _time, System.Action _callback = null, bool isForce = false)
	{
		// isFadeOut records only whether the last requested fade was a black-out.
		// StartUnusedAssetUnload reads it.
		isFadeOut = false;
		if (RsGUIManager.IsInterruptFade(_callback, isForce))
		{
			return;
		}
		RsGUIManager.CameraFade(_time, 0f, UnityEngine.Color.white, false, _callback);
	}

	public static void CameraFadeWhiteIn(float _time, System.Action _callback = null, bool isForce = false)
	{
		isFadeOut = false;
		if (RsGUIManager.IsInterruptFade(_callback, isForce))
		{
			return;
		}
		RsGUIManager.CameraFade(_time, 0f, UnityEngine.Color.white, true, _callback);
	}

	public static void CameraFadeBlackOut(float _time, System.Action _callback = null, bool isForce = false)
	{
		LogHelper.LogWarning("<color=blue>CameraFadeBlackOut time=" + _time + " isForce=" + isForce + "</color>");
		isFadeOut = true;
		if (RsGUIManager.IsInterruptFade(_callback, isForce))
		{
			LogHelper.LogWarning("CameraFadeBlackOut IsInterruptFade");
			return;
		}
		RsGUIManager.CameraFade(_time, 0f, UnityEngine.Color.black, false, _callback);
	}

	public static void CameraFadeBlackIn(float _time, System.Action _callback = null, bool isForce = false)
	{
		LogHelper.LogWarning("<color=lightblue>CameraFadeBlackIn time=" + _time + " isForce=" + isForce + "</color>");
		isFadeOut = false;
		if (RsGUIManager.IsInterruptFade(_callback, isForce))
		{
			LogHelper.LogWarning("CameraFadeBlackIn IsInterruptFade");
			return;
		}
		RsGUIManager.CameraFade(_time, 0f, UnityEngine.Color.black, true, _callback);
	}

	/// <summary>
	/// フェードが中止になるかどうか
	/// </summary>
	/// <returns>The interrupt fade.</returns>
	/// <param name="_callback">Callback.</param>
	/// <param name="isForce">フラグを無視してIn,Outを行うか</param>
	private static bool IsInterruptFade(System.Action _callback, bool isForce)
	{
		// While a fade runs, an unforced request calls its own callback at once and is dropped. A
		// forced request first completes the pending fade's callback and then proceeds.
		// isFadeSingleTon stays true until the new fade's callback resets it.
		if (RsGUIManager.isFadeSingleTon)
		{
			if (!isForce)
			{
				if (_callback != null)
				{
					_callback();
				}
				return true;
			}
			System.Action action = latestFadeCallback;
			if (action != null)
			{
				action();
			}
			RsGUIManager.latestFadeCallback = null;

		}
		return false;
	}

	public enum FADE_SPEED
	{
		NONE,
		FAST,
		NORMAL,
		SLOW,
		TIMELINE
	}

	/// <summary>
	/// フェードのスピードから秒数を得る
	/// </summary>
	/// <returns>The time for fade speed.</returns>
	/// <param name="speed">Speed.</param>
	public static float GetTimeForFadeSpeed(FADE_SPEED speed)
	{
		// NONE, and any value not listed, maps to 0 seconds, which makes CameraFade complete
		// synchronously.
		switch (speed) {
		case FADE_SPEED.FAST:		
			return 0.2f;		
		case FADE_SPEED.NORMAL:
			return 0.4f;
		case FADE_SPEED.TIMELINE:
			return 0.8f;
		case FADE_SPEED.SLOW:
			return 1.6f;
		}
		return 0f;
	}

	/// <summary>
	/// 指定の速さでフェードさせる
	/// </summary>
	/// <param name="speed">Speed.</param>
	/// <param name="_callback">Callback.</param>
	public static void CameraFadeWhiteOut(FADE_SPEED speed, System.Action _callback = null, bool isForce = false)
	{	
		var second = RsGUIManager.GetTimeForFadeSpeed (speed);
		RsGUIManager.CameraFadeWhiteOut (second, _callback, isForce);
	}

	/// <summary>
	/// 指定の速さでフェードさせる
	/// </summary>
	/// <param name="speed">Speed.</param>
	/// <param name="_callback">Callback.</param>
	public static void CameraFadeWhiteIn(FADE_SPEED speed, System.Action _callback = null, bool isForce = false)
	{
		var second = RsGUIManager.GetTimeForFadeSpeed (speed);
		RsGUIManager.CameraFadeWhiteIn (second, _callback, isForce);
	}

	/// <summary>
	/// 指定の速さでフェードさせる
	/// </summary>
	/// <param name="speed">Speed.</param>
	/// <param name="_callback">Callback.</param>
	public static void CameraFadeBlackOut(FADE_SPEED speed, System.Action _callback = null, bool isForce = false)
	{
		var second = RsGUIManager.GetTimeForFadeSpeed (speed);
		RsGUIManager.CameraFadeBlackOut(second, _callback, isForce);
	}

	/// <summary>
	/// 指定の速さでフェードさせる
	/// </summary>
	/// <param name="speed">Speed.</param>
	/// <param name="_callback">Callback.</param>
	public static void CameraFadeBlackIn(FADE_SPEED speed, System.Action _callback = null, bool isForce = false)
	{
		var second = RsGUIManager.GetTimeForFadeSpeed (speed);
		RsGUIManager.CameraFadeBlackIn(second, _callback, isForce);
	}

	/// <summary>
	/// 不必要なアセットをアンロードする
	/// フェードインした後にログイン画面で初めて現れる場合、ごっそりとアセットを削除し、メモリ使用量を削減する
	/// </summary>
	public void StartUnusedAssetUnload()
	{
		LogHelper.LogWarning("<color=#FF69B4>Unused Asset Unload Entry("+isFadeOut+":"+isUnloadAsset+")</color>");
		// The unload starts only when the last fade request was a black-out and no unload is
		// pending. The coroutine then waits for the barrier to be fully black.
		if (isFadeOut && !isUnloadAsset)
		{
			RsUtil.StartCoroutineSafe(this, this.UnusedAssetUnload());
		}
	}
	public void StartUnusedAssetUnloadBeforeFadeIn()
	{
		// The unload is deferred to the next fade-in in CameraFade. Setting isUnloadAsset blocks
		// StartUnusedAssetUnload until that happens.
		if (!isUnloadAsset)
		{
			isFadeInUnload = true;
			isUnloadAsset = true;
		}
	}
	private System.Collections.IEnumerator UnusedAssetUnload()
	{
		isUnloadAsset = true;
		LogHelper.LogWarning("<color=#FF69B4>Unused Asset Unload Start</color>");
		// Polls once per frame until the Fading barrier's panel alpha is exactly 1, so assets are
		// unloaded while the screen is covered.
		while (!RsGUIManager.IsCameraFadeBlackOut())
		{
			yield return null;
		}
		LogHelper.LogWarning("<color=#FF69B4>Unused Asset Unloading...</color>");
		RsAssetBundleController.Instance.UnloadTemporaryAll();
		isUnloadAsset = false;
		yield break;
	}

	private static bool isFadeOut = false;

	public static bool isUnloadAsset = false;

	private static bool isFadeInUnload = false;

	private static System.Action latestFadeCallback;
		
	public static void CameraFadeBlackInWaitFrame(float _time, int delay, System.Action _callback = null)
	{
		// Unlike CameraFadeBlackIn, this leaves isFadeOut unchanged. The interrupt check also
		// happens after the wait, not at the time of the call.
		RsUtil.StartCoroutineSafe(RsGUIManager.Instance, RsGUIManager.CameraFadeFrameWait(_time, delay, UnityEngine.Color.black, true, _callback));
	}

	public static bool IsCameraFadeBlackOut()
	{
		UIBarrier uibarrier = RsGUIManager.barrierList.Find((UIBarrier x) => x.barrierType == UIBarrier.BarrierType.Fading);
		// The comparison is exact, so the tween must end on precisely 1. A missing Fading barrier
		// also gives false.
		return uibarrier && uibarrier.panel.alpha == 1f;
	}

	public static UIBarrier.FADE_FLAG GetFadeFlag()
	{
		UIBarrier uibarrier = RsGUIManager.barrierList.Find((UIBarrier x) => x.barrierType == UIBarrier.BarrierType.Fading);
		if (uibarrier)
		{
			return uibarrier.fade;
		}
		// Without a Fading barrier this reports FADE_IN, which makes ReqScreen attempt a fade.
		return UIBarrier.FADE_FLAG.FADE_IN;
	}

	public static void SetFadeFlag(UIBarrier.FADE_FLAG FadeFlag)
	{
		UIBarrier uibarrier = RsGUIManager.barrierList.Find((UIBarrier x) => x.barrierType == UIBarrier.BarrierType.Fading);
		if (uibarrier)
		{
			uibarrier.fade = FadeFlag;
		}
	}

	public static UIBarrier GetFadeBarrier()
	{
		UIBarrier uibarrier = RsGUIManager.barrierList.Find((UIBarrier x) => x.barrierType == UIBarrier.BarrierType.Fading);
		return uibarrier;
	}

	public static UIBarrier GetBehindBarrier()
	{
		UIBarrier uibarrier = RsGUIManager.barrierList.Find((UIBarrier x) => x.barrierType == UIBarrier.BarrierType.BehindCurrent);
		return uibarrier;
	}
		
	/// <summary>
	/// Stores the BehindCurrent barrier's alpha while it is cleared, for ResetBehindCurrentAlpha to
	/// restore.
	/// </summary>
	private static float behindCurrentBarrierAlpha = 0f;
	public static void ClearBehindCurrentAlpha()
	{
		UIBarrier uibarrier = RsGUIManager.GetBehindBarrier();
		// 0.01 marks the cleared state, so a second clear does not overwrite the saved value. For
		// example, alpha 0.5 is saved and set to 0.01, a repeat clear keeps 0.5, and a reset
		// restores 0.5.
		if (uibarrier.alpha != 0.01f)
		{
			behindCurrentBarrierAlpha = uibarrier.alpha;
		}
		uibarrier.color = new Color(uibarrier.color.r, uibarrier.color.g, uibarrier.color.b, 0.01f);
	}

	public static void ResetBehindCurrentAlpha()
	{
		UIBarrier uibarrier = RsGUIManager.GetBehindBarrier();
		// Restores the saved alpha, which is 0 if ClearBehindCurrentAlpha has never saved one.
		uibarrier.color = new Color(uibarrier.color.r, uibarrier.color.g, uibarrier.color.b, behindCurrentBarrierAlpha);
	}
}
