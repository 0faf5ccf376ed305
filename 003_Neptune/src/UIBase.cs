using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIコンポーネント基底
/// </summary>
[System.Serializable]
[RequireComponent(typeof(UITransition))]
[DisallowMultipleComponent]
public abstract class UIBase : MonoBehaviour
{
    /// <summary> [UIBase] UI種類のフラグ </summary>
    [System.Flags]
    public enum UIAttribute
    {
        /// <summary> [UIBase] 除去しない </summary>
        dontRemove = 1,
        /// <summary> [UIBase] フォーカス操作の対象にしない </summary>
        dontFocus = 2,
        /// <summary> [UIBase] GUIスタックに積まない </summary>
        dontHistory = 4,
        /// <summary> [UIBase] 最上位計算の対象にしない </summary>
        dontCurrent = 8,
        /// <summary> [UIBase] 子にも操作を連動させない </summary>
        dontChained = 16,
        /// <summary> [UIBase] 削除の時にキャッシュする. </summary>
        cacheOnDestroy = 32,
        /// <summary> [UIBase] 非アクティブの時にキャッシュする. </summary>
        cacheOnInactive = 64,
        /// <summary> [UIBase] Marks set by screens, barriers and the manager; no code tests them. </summary>
        DontRemove = dontRemove,
        FULL_SCREEN = 128,
        FADE = 256,
        TUTORIAL = 512,
        AR_CAMERA = 1024,
        MustCreateButNotFullScreen = 2048,
        IsFillBarrier = 4096,

        None = 0,
    }

    /// <summary> [UIBase] リクエスト番号 </summary>
    [System.Flags]
    public enum UIRequest
    {
        /// <summary> [UIBase] 見える状態にする </summary>
        Show = 1,
        /// <summary> [UIBase] 見えない状態にする </summary>
        Hide = 2,
        /// <summary> [UIBase] 削除する </summary>
        Destroy = 4,
        /// <summary> [UIBase] フォーカスを得る </summary>
        FocusIn = 8,
        /// <summary> [UIBase] フォーカスを失う </summary>
        FocusOut = 16,

        /// <summary> [UIBase] リクエストなし </summary>
        None = 0,
    }

    [System.Serializable]
    public abstract class UIBasePlain
    {
        public GameObject prefab;
        public int sortingOrder;
        public int depth;
        public UITransitionDataAsset transitionAsset;
        public string name = string.Empty;
        public bool useRuntimePreset = true;

        [RsLayer]
        public int layer = 8;

    }

    public bool isNoCameraFadeOut = false;
    public bool isNoCameraFadeIn = false;

    public bool isEnableBackKey = false;
    public bool isOnShowned = false;


    public bool isUnusedUnloadAssetinFade = false;
    public bool isClearAnimationCache = false;
    public int AtlasIndex;

    [Tooltip("ポストエフェクトを利用しない.レンダリング時のみ、ゲームオブジェクトのレイヤーがポストエフェクト管理外となります.")]
    public bool _disablePostEffect = false;

    [SerializeField]
    public string[] AtlasLists;

    /// <summary> [UIBase] 標準のトランジション設定 </summary>
    public UITransitionDataAsset defaultTransitionAsset;

    public bool disablePostEffect
    {
        get
        {
            return _disablePostEffect;
        }
        set
        {
            _disablePostEffect = value;
            if (_disablePostEffect)
            {
                RsPostEffectManager.AddExclude(gameObject);
            }
            else
            {
                RsPostEffectManager.RemoveExclude(gameObject);
            }
        }
    }
    #region コンポーネント定義
    /// <summary> [UIBase] コンポーネント定義 : UIノード </summary>
    private UIPanel _panel = null;
    /// <summary> [UIBase] コンポーネント定義 : UIノード </summary>
    public UIPanel panel {
        get {
            _panel = _panel ?? GetComponent<UIPanel>();
            return _panel;
        }
    }


    /// <summary> [UIBase] 背景フォーマット処理 </summary>
    public UIBackground uiBackGround = null;
    /// <summary> [前UIノード] </summary>
    public UIBase prevScreen = null;
    #endregion

    #region プロパティ
    /// <summary> [UIBase] 全ての子UIが初期化完了しているか </summary>
    private bool isChildrenInitialized {
        get { return nodeChild && !nodeChild.isChildrenInitialized ? false : currentState != UIState.Init || isInitialized; }
    }

    /// <summary> [UIBase] 初期化完了しているか </summary>
    public bool isInitialized { get; private set; }
    /// <summary> [UIBase] 一度でも表示モーション開始したか </summary>
    public bool isEverShown { get; private set; }

    /// <summary> [UIBase] 子UIも含めて表示・非表示モーション完了しているか </summary>
    public bool isChildrenTweenStopped { get { return nodeChild && !nodeChild.isTweenStopped ? false : isTweenStopped; } }
    /// <summary> [UIBase] 表示・非表示モーション完了しているか </summary>
    public bool isTweenStopped { get { return transition && !transition.Tween.enabled; } }

    /// <summary> [UIBase] 子UIも含めて待機状態か </summary>
    private bool isChildrenIdle { get { return nodeChild && !nodeChild.isChildrenIdle ? false : isIdle; } }
    /// <summary> [UIBase] 待機状態か </summary>
    public bool isIdle { get { return currentState == UIState.Idle; } }
    /// <summary> [UIBase] 表示完了しているか </summary>
    public bool isShown { get { return transition && transition.state == UITransition.UITransitionState.Show && isTweenStopped; } }
    /// <summary> [UIBase] 非表示完了しているか </summary>
    public bool isHidden { get { return transition && transition.state == UITransition.UITransitionState.Hide && isTweenStopped; } }

    /// <summary> [UIBase] 入力を受け付けるか </summary>
    public bool isFocusable { get; private set; }
    /// <summary> [UIBase] 最上位でフォーカスされているか </summary>
    public bool isCurrentFocus{
        get { return _isCurrentFocus; }
        set {
            if (_isCurrentFocus != value)
            {
                _isCurrentFocus = value;
                if (value)
                {
                    request |= UIRequest.FocusIn;
                    request &= ~UIRequest.FocusOut;
                }
                else
                {
                    request |= UIRequest.FocusOut;
                    request &= ~UIRequest.FocusIn;
                }
            }
        }
    }
    /// <summary> [UIBase] 最上位でフォーカスされているか </summary>
    private bool _isCurrentFocus = false;

    /// <summary> [UIBase] 見えていて入力可能な最上位ツリー </summary>
    public UIBase currentInChild{ get { return nodeChild ? nodeChild.currentInChild : isDontCurrent == false ? this : null; } }
    /// <summary> [UIBase] フォーカスを持つ最上位ツリー </summary>
    public UIBase focusInChild { get { return nodeChild ? nodeChild.focusInChild : !isDontFocus && isFocusable ? this : null; }
    }

    private bool _isLockedMaxdepth = false;
    private int _maxDepth = -9999;
    /// <summary> 最大 depth </summary>
    public int maxDepth
    {
        get {
            if (!_isLockedMaxdepth || _maxDepth < 0)
            {
                // 複数 panel の depth を持たない為、一時的に depth 内の最大値を検索する処理を追加。
                _maxDepth = culculateMaxDepth();
            }
            return _maxDepth;
        }
        set
        {
            _maxDepth = value;
            _isLockedMaxdepth = true;
        }
    }
    public int culculateMaxDepth()
    {
        int result = 0;
        if (panel)
        {
            UIPanel[] panel_list = GetComponentsInChildren<UIPanel>(true);
            foreach (UIPanel panel_one in panel_list)
            {
                if (result < panel_one.depth)
                {
                    result = panel_one.depth;
                }
            }
        }
        return result;
    }

    public bool isLockedMaxDepth
    {
        set
        {
            if (_isLockedMaxdepth != value)
            {
                _isLockedMaxdepth = value;
                if (_isLockedMaxdepth)
                {
                    _maxDepth = culculateMaxDepth();
                }
            }
        }
    }

    /// <summary> ターゲットUIの直前へ移動 </summary>
    public virtual void SetFrontOf(UIBase _ui) {
    }
    /// <summary> 子と兄弟の階層を直列化 </summary>
    public static void NormalizePanelDepth(Object _object, int _sortingOrder = 0, int _addDepth = 0)
    {
        int prev_depth_index = -1;
        int prev_depth_value = -9999;
        List<UIPanel> panelList = new List<UIPanel>(RsUtil.AsGameObject(_object).GetComponentsInChildren<UIPanel>(true));
        panelList.Sort(delegate(UIPanel x, UIPanel y) { return x.depth - y.depth; });
        foreach (UIPanel _panel in panelList)
        {
            if (prev_depth_value < _panel.depth)
            {
                prev_depth_value = _panel.depth;
                ++prev_depth_index;
            }
            _panel.depth = prev_depth_index + _addDepth;
            _panel.sortingOrder = _sortingOrder;
        }
    }

    //
    // 属性判定プロパティ
    //
    /// <summary> [UIBase] プロパティ:入力を受け付けないならtrue </summary>
    public bool isDontFocus { get { return 0 < (attribute & UIAttribute.dontFocus); } }
    /// <summary> [UIBase] プロパティ:削除できないならtrue </summary>
    public bool isDontRemove { get { return 0 < (attribute & UIAttribute.dontRemove); } }
    /// <summary> [UIBase] プロパティ:GUI履歴に積まないならtrue </summary>
    public bool isDontHistory { get { return 0 < (attribute & UIAttribute.dontHistory); } }
    /// <summary> [UIBase] プロパティ:最上位計算の対象にしない </summary>
    public bool isDontCurrent { get { return 0 < (attribute & UIAttribute.dontCurrent); } }
    /// <summary> [UIBase] プロパティ:子の要素に操作を連動させない </summary>
    public bool isDontChained { get { return 0 < (attribute & UIAttribute.dontChained); } }

    /// <summary> 削除の時にキャッシュする. </summary>
    public bool isCacheOnDestroy { get { return 0 < (attribute & UIAttribute.cacheOnDestroy); } }
    /// <summary> 非アクティブの時にキャッシュする. </summary>
    public bool isCacheOnInactive { get { return 0 < (attribute & UIAttribute.cacheOnInactive); } }
    #endregion

    /// <summary> [UIBase] 属性 </summary>
    [RsBitMask(typeof(UIAttribute))]
    public UIAttribute attribute = UIAttribute.None;

    #region ローカルステートマシン
    /// <summary> [UIBase] ステート</summary>
    public enum UIState
    {
        Init,
        Show,
        Hide,
        Idle,
        Destroy,
    }

    [System.Serializable] public class LocalStateMachine : RsMonoFSM2<UIState> { }
    /// <summary> [UIBase] ステートマシン </summary>
    [SerializeField]
    private LocalStateMachine sm = new LocalStateMachine();

    /// <summary> [UIBase] ステート </summary>
    public bool IsStatePaused { get { return sm.IsPaused; } set { sm.IsPaused = value; } }
    /// <summary> [UIBase] ステート </summary>
    public UIState currentState { get { return sm.CurrentState; } }

    // アクションインデックス
    private static readonly RsMonoFSM2<UIState>.ActionId
        SM_OnRequest = RsMonoFSM2<UIState>.ActionId.Extra_1;

    /// <summary> [UIBase] ステートマシン動作の初期化 </summary>
    private void StateMachineInit()
    {
        sm = new LocalStateMachine();
        // ステートの初期化
        sm.bindObject = this;
        sm.Add(UIState.Init, new System.Action[] {
            Init_OnEnter ,
            Init_OnUpdate ,
            Init_OnExit ,
            Init_OnRequest,
        });
        sm.Add(UIState.Show, new System.Action[] {
            Show_OnEnter ,
            Show_OnUpdate ,
            Show_OnExit ,
            Show_OnRequest,
        });
        sm.Add(UIState.Hide, new System.Action[] {
            Hide_OnEnter ,
            Hide_OnUpdate ,
            Hide_OnExit ,
            Hide_OnRequest,
        });
        sm.Add(UIState.Idle, new System.Action[] {
            Idle_OnEnter ,
            Idle_OnUpdate ,
            Idle_OnExit ,
            Idle_OnRequest,
        });
        sm.Add(UIState.Destroy, new System.Action[] {
            Destroy_OnEnter ,
            Destroy_OnUpdate ,
            Destroy_OnExit
        });

        // ステート開始
        sm.Next(UIState.Init);
    }
    /// <summary> [UIBase] ステートマシン動作の更新 </summary>
    protected void StateMachineUpdate()
    {
        sm.Update();
    }
    #endregion

    #region ステートマシン 初期化
    /// <summary> [UIBase] 初期化ステート開始 </summary>
    private void Init_OnEnter()
    {
        isOnShowned = false;
        if (this is UIScreen)
        {
            // スクリーンのみカメラフェードあり
            if (!isNoCameraFadeOut)
            {
                if (RsGUIManager.GetFadeFlag() == 0)
                {
                    RsGUIManager.CameraFadeBlackOut(
                        UISupporter.TRANSISION_FADE_IN_NEED_TIME,
                        () =>
                        {
                            Init_OnEnterProc();
                        }
                    );
                    return;
                }
            }
        }
        Init_OnEnterProc();
    }
    /// <summary> [UIBase] 初期化ステート開始 </summary>
    private void Init_OnEnterProc()
    {
        LogHelper.LogWarning("UIScreen Init_OnEnter (" + base.name + ")", "#7FFFD4");
        if (this is UIScreen || this is UIDialog || this is UIAlert || (this is UIBarrier && ((UIBarrier)this).barrierType != UIBarrier.BarrierType.Normal))
        {
            if (!transition.enabled)
            {
                transition.enabled = true;
            }
            transition.AdjustTransitionConfig();
        }

        if (isClearAnimationCache)
        {
            LogHelper.LogWarning("Animation Cache clear", "red");
            RsSingleton<AvatarUtil>.Instance.ClearCache();
            AnimatorManager.ClearCacheObject();
            AMTweenLouncher.Instance.ClearCache();
        }

        UIBase.s_UiBaseReqSequence = 0;

        // 初期化開始時のイベント
        if (OnInitE != null)
        {
            OnInitE.Invoke(this);
        }

        // 初期化処理のコルーチン開始
        RsUtil.StartCoroutineSafe(this, Init_Coroutine());
    }
    /// <summary> [UIBase] 初期化ステート更新 </summary>
    private void Init_OnUpdate()
    {
        if (isChildrenInitialized)
        {
            if (request != UIRequest.None)
            {
                // 状態要求
                Idle_OnRequest();
            }
            else
            {
                // アイドル状態へ直行
                sm.SetState(UIState.Idle);
            }
        }
    }
    /// <summary> [UIBase] 初期化ステート終了 </summary>
    private void Init_OnExit()
    {
    }
    /// <summary> [UIBase] 初期化ステート更新 </summary>
    private void Init_OnRequest()
    {
        if (0 < (request & UIRequest.Destroy))
        {
            request &= ~UIRequest.Destroy;
            if (!isDontRemove)
            {
                sm.SetState(UIState.Destroy);
            }
        }
    }
    /// <summary> [UIBase] 初期化処理 </summary>
    IEnumerator Init_Coroutine()
    {
        isScreenList = false;
        while (IsWaitInit)
        {
            yield return null;
        }

        // 既に登録済みのスクリーンか
        foreach (UIScreen tmp_screen in RsGUIManager.ScreenList)
        {
            if (this == tmp_screen)
            {
                isScreenList = true;
                break;
            }
        }

        if (isScreenList == false)
        {
            // AssetBundle メンテ
            yield return RsUtil.StartCoroutineSafe(this, CheckAssetBundleDownLoad());
            while (!isAssetBundleDonwloaded)
            {
                yield return null;
            }
        }

#if UNITY_EDITOR
        int check_count = 0;
#endif
        yield return RsUtil.StartCoroutineSafe(this, CheckAtlasDownLoad());
        while (!isAtlasLoaded)
        {
#if UNITY_EDITOR
            ++check_count;
            if (600 < check_count)
            {
                check_count = 0;
                Debug.LogError("[UIBase] UIが進まないよ！！！　isAtlasLoaded == false 直ってないよ！　this =" + this.name + " tp= " + (this as UIScreen));
            }
#endif
            yield return null;
        }



        // 子供のUI初期化
        yield return RsUtil.StartCoroutineSafe(this, this.Init());

        // ノードに対して初期化完了
        isInitialized = true;

        if (isInitCancel)
        {
            // 初期化中断 : 自身と子を削除
            request = UIRequest.Hide | UIRequest.Destroy;
            ReqDestoryForChild();
            if (isCacheOnDestroy)
            {
                UIScreen current_screen = RsGUIManager.currentScreen2;
                UIScreen this_screen = this as UIScreen;
                if (!isBacked && current_screen != null && !current_screen.isDontHistory)
                {
                    if (RsGUIManager.screenStack.Count == 0 || RsUtil.Peek<string>(RsGUIManager.screenStack) != current_screen.name)
                    {
                        RsUtil.Push<string>(RsGUIManager.screenStack, current_screen.name);
                    }
                }
                RsGUIManager.ScreenList.Insert(0, this_screen);
                RsGUIManager.UpdateScreenList();
                RsGUIManager.DestackScreenByName(base.name);
            }
            if (isUnusedUnloadAssetinFade)
            {
                RsSingleton<RsGUIManager>.Instance.StartUnusedAssetUnload();
            }
        }
        else
        {
            UIScreen current_screen = RsGUIManager.currentScreen2;
            UIScreen this_screen = this as UIScreen;
            if (this_screen != null && (current_screen == null || this_screen.name != current_screen.name))
            {
                // 現在のスクリーンを履歴に積む
                if (!isBacked && current_screen != null && !current_screen.isDontHistory)
                {
                    if (RsGUIManager.screenStack.Count == 0 || RsUtil.Peek<string>(RsGUIManager.screenStack) != current_screen.name)
                    {
                        RsUtil.Push<string>(RsGUIManager.screenStack, current_screen.name);
                    }
                }
                RsGUIManager.ScreenList.Insert(0, this_screen);
                RsGUIManager.UpdateScreenList();
                RsGUIManager.DestackScreenByName(base.name);
            }
        }
    }
    #endregion

    #region ステートマシン 生存
    /// <summary> [UIBase] 出現 ステート開始 </summary>
    private void Show_OnEnter()
    {
        LogHelper.LogWarning("[RS] Show_OnEnter : " + gameObject.name, "#7FFFD4");
        // 出現要求を消化
        request &= ~UIRequest.Show;
        // 挙動
        Show_OnEnterProc();
    }
    /// <summary> [UIBase] 出現 ステート開始 </summary>
    private void Show_OnEnterProc()
    {
        LogHelper.LogWarning("[RS] Show_OnEnterProc : " + gameObject.name, "#7FFFD4");
        gameObject.SetActive(true);
        // 出現時に実行するコールバック
        if (OnShowE != null)
        {
            OnShowE.Invoke();
        }
        if (nodeChild && !nodeChild.isDontChained)
        {
            // 子にも同時に Show を発行
            if (this is UIScreen || this is UIDialog)
            {
                nodeChild.ReqShow(isAnim);
            }
        }
        // トランジション実行
        if (transition && transition.enabled)
        {
            transition.Show(isAnim);
        }
        if (gameObject.activeInHierarchy)
        {
            RsUtil.StartCoroutineSafe(this, WaitTweenAndBackground());
        }
        else
        {
            LogHelper.LogWarning("[RS] Show_OnEnterProc : " + gameObject.name + ", bad", "#7FFFD4");
        }
    }

    /// <summary> [UIBase] トランジション終了 ステート更新 </summary>
    private IEnumerator WaitTweenAndBackground()
    {
        LogHelper.Log("[RS] WaitTweenAndBackground : " + gameObject.name + ", OK1");
        if (transition)
        {
            if (transition.tweenUIData_Init.enablePosition == RsPresetEnable.Enable)
            {
                panel.alpha = 1.0f;
            }

            while (transition.IsPlaying)
            {
                LogHelper.Log("[RS] WaitTweenAndBackground : " + gameObject.name + ", transition.IsPlaying");
                yield return null;
            }
        }

        LogHelper.Log("[RS] WaitTweenAndBackground : " + gameObject.name + ", OK2");
        if (uiBackGround != null)
		{
			yield return null;
            while (uiBackGround.isLoadEndTexture == false)
			{
                LogHelper.Log("[RS] WaitTweenAndBackground : " + gameObject.name + ", !uiBackGround.isLoadEndTexture");
				yield return null;
			}
        }

        LogHelper.Log("[RS] WaitTweenAndBackground : " + gameObject.name + ", OK3");
        if ((prevScreen != null
            && prevScreen.GetType() != typeof(UIScreen)
            && prevScreen.GetType() != typeof(UIBarrier)
            && prevScreen.isDontRemove == false)
            )
        {// 前のスクリーンを消す
            
            // 消すぜい
            prevScreen.panel.alpha = 0;

            // 子供の子供
            foreach (var tmp in prevScreen.nodeList)
            {
                tmp.panel.alpha = 0;
            }

            if (prevScreen.OnHideNextShownBeforeE != null)
            {
                prevScreen.OnHideNextShownBeforeE.Invoke();
            }

        }
        
        // 必要なら指定されたBGのアンロードをする.
        if (this.isUnusedUnloadAssetinFade)
        {
            RsSingleton<RsGUIManager>.Instance.StartUnusedAssetUnload();
        }

        // 表示状態にする
        panel.alpha = 1.0f;

        // スクリーンのみカメラフェードあり
        if (this is UIScreen && !isNoCameraFadeIn)
        {
            // 変わるときに呼ばれるイベント
            if (OnChangeE != null)
            {
                OnChangeE.Invoke();
            }
            masterDataManager.Instance.DumpTimer("@@@ ReqScreen Time [" + base.name + "] ");

            // 黒くなった状態で少し停止
            yield return new WaitForSeconds(UISupporter.SCREEN_UNLOAD_AFTER_WAIT_TIME);

            bool isBlackIn = false;
            RsGUIManager.CameraFadeBlackIn(
                UISupporter.TRANSISION_FADE_OUT_NEED_TIME,
                () =>
                {
                    isBlackIn = true;
                    OnShown();
                });

            while (!isBlackIn)
            {
                yield return null;
            }
            
            isOnShowned = true;
        }
        else
        {
            // 変わるときに呼ばれるイベント
            if (OnChangeE != null)
            {
                OnChangeE.Invoke();
            }
            OnShown();
            isOnShowned = true;
        }
    }
    /// <summary> [UIBase] 出現 ステート更新 </summary>
    private void Show_OnUpdate()
    {
        if (isChildrenTweenStopped && panel.alpha == 1.0f)
        {
            // フォーカス可な状態へ移行
            isFocusable = true;

            // 出現後に実行するコールバック
            if (OnShownE != null)
            {
                OnShownE.Invoke();
            }
            // 初回出現
            isEverShown = true;

            // "待機状態" へ移行する
            sm.SetState(UIState.Idle);
        }
    }
    /// <summary> [UIBase] 出現 ステート終了 </summary>
    private void Show_OnExit()
    {
        UIBase.s_UiBaseReqSequence |= 0x01;
        request &= ~UIRequest.Show;
    }
    /// <summary> [UIBase] 出現 ステート要求 </summary>
    private void Show_OnRequest()
    {
        if (0 < (request & UIRequest.Hide))
        {
            request &= ~UIRequest.Hide;
            sm.SetState(UIState.Hide);
        }
        if (0 < (request & UIRequest.Destroy))
        {
            request &= ~UIRequest.Destroy;
            if (!isDontRemove)
            {
                sm.SetState(UIState.Destroy);
            }
        }
    }
    #endregion

    #region ステートマシン 消滅
    /// <summary> [UIBase] 消滅 ステート開始 </summary>
    private void Hide_OnEnter()
    {
        request &= ~(UIRequest.Show | UIRequest.Hide);
        isFocusable = false;

        // 消滅時に実行するコールバック
        if (OnHideE != null)
        {
            OnHideE.Invoke();
        }

        // 子にも同時に Hide を発行
        if (nodeChild && !nodeChild.isDontChained)
        {
            if (this is UIScreen)
            {
                nodeChild.ReqHide(isAnim);
            }
        }
        // トランジション実行
        if (gameObject.activeSelf && 0 < panel.alpha && transition)
        {
            transition.Hide(isAnim);
        }
    }
    /// <summary> [UIBase] 消滅 ステート更新 </summary>
    private void Hide_OnUpdate()
    {
        if (isChildrenTweenStopped)
        {
            // 消滅後に実行するコールバック
            if (OnHiddenE != null)
            {
                OnHiddenE.Invoke();
            }
            sm.SetState(UIState.Idle);

        }
    }
    /// <summary> [UIBase] 消滅 ステート終了 </summary>
    private void Hide_OnExit()
    {
        request &= ~UIRequest.Hide;
        UIBase.s_UiBaseReqSequence |= 0x02;
    }
    /// <summary> [UIBase] 消滅 ステート要求 </summary>
    private void Hide_OnRequest()
    {
        request &= ~UIRequest.Hide;
        if (0 < (request & UIRequest.Show))
        {
            sm.SetState(UIState.Show);
        }
    }
    /// <summary> [UIBase] [イベント]非表示シーケンス完全終了 </summary>
    protected void OnHiddenEvent_Clear()
    {
        if (OnHiddenE != null)
        {
            OnHiddenE = null;
        }
    }

    #endregion

    #region ステートマシン 待機
    /// <summary> [UIBase] 待機 ステート開始 </summary>
    private void Idle_OnEnter()
    {
    }
    /// <summary> [UIBase] 待機 ステート更新 </summary>
    private void Idle_OnUpdate()
    {
        Idle_OnRequest();
    }
    /// <summary> [UIBase] 待機 ステート終了 </summary>
    private void Idle_OnExit()
    {
    }
    /// <summary> [UIBase] 待機 ステート要求 </summary>
    private void Idle_OnRequest()
    {
        if (request == 0)
        {
            return;
        }

        // ↓処理の順序が変わると壊れるので気をつけて順序を変えてください
        if (0 < (request & UIRequest.FocusIn))
        {
            request &= ~UIRequest.FocusIn;
            OnFocusIn();
            if (isReload)
            {
                isReload = false;
                OnReload();
            }
        }
        else if (0 < (request & UIRequest.FocusOut))
        {
            request &= ~UIRequest.FocusOut;
            OnFocusOut();
        }

        if (0 < (request & UIRequest.Hide))
        {
            request &= ~UIRequest.Hide;
            sm.SetState(UIState.Hide);
            return;
        }
        if (0 < (request & UIRequest.Destroy))
        {
            request &= ~UIRequest.Destroy;
            if (!isDontRemove)
            {
                sm.SetState(UIState.Destroy);
            }
            return;
        }
        if (0 < (request & UIRequest.Show))
        {
            request &= ~UIRequest.Show;
            sm.SetState(UIState.Show);
            return;
        }
    }
    #endregion
    #region ステートマシン 削除
    /// <summary> [UIBase] 削除 ステート開始 </summary>
    private void Destroy_OnEnter()
    {
        request &= ~UIRequest.Destroy;
    }
    /// <summary> [UIBase] 削除 ステート更新 </summary>
    private void Destroy_OnUpdate()
    {
        if (isDontRemove)
        {
            // 削除ブロック
            sm.SetState(UIState.Idle);
        }
        else if (isCacheOnDestroy)
        {
            if (OnCacheE != null)
            {
                OnCacheE.Invoke();
            }
            gameObject.SetActive(false);
            isInitCancel = false;
            request = UIRequest.None;
            isCached = true;
            sm.SetState(UIState.Idle);
        }
        else
        {
            Destroy(gameObject);
        }

    }
    /// <summary> [UIBase] 削除 ステート終了 </summary>
    private void Destroy_OnExit()
    {
    }
    #endregion

    #region 簡易生成
    /// <summary> [UIBase] 簡易データからUIを生成 </summary>
    public static T CreatePlainUI<T>(UIBasePlain _data, GameObject _parent) where T : UIBase
    {
        T ui;
        if (_data.prefab)
        {
            GameObject obj = NGUITools.AddChild(_parent, _data.prefab);
            ui = obj.GetComponent<T>();
        }
        else
        {
            ui = NGUITools.AddChild<T>(_parent);
        }
        ui.name = _data.name;
        NGUITools.SetLayer(ui.gameObject, _data.layer);
        ui.panel.sortingOrder = _data.sortingOrder;
        ui.panel.depth = _data.depth;
        ui.transition.useRuntimePreset = _data.useRuntimePreset;
        if (ui.transition.useRuntimePreset)
        {
            RsGUIManager.SetRuntimeTransitionPreset(ui);
        }
        else
        {
            ui.transition.presetAsset = _data.transitionAsset ?? ui.transition.presetAsset;
        }
        ui.SetPlainData(_data);
        return ui;
    }
    /// <summary> [UIBase] 簡易データの反映 </summary>
    public virtual void SetPlainData(UIBasePlain _data)
    {
    }
    #endregion

    /// <summary> [UIBase] トランジションのコンポーネント定義 </summary>
    public UITransition transition {
        get {
            if(!_transition) {
                _transition = _transition ?? GetComponent<UITransition>() ?? gameObject.AddComponent<UITransition>();
            }
            return _transition;
        }
    }
    private UITransition _transition = null;

    /// <summary> [UIBase] 出現・消滅要求フラグ </summary>
    public UIRequest request { get; private set; }

    /// <summary> [UIBase] 出現 </summary>
    public void ReqShow (bool _anim = true, bool _backed = false, UIBase prevS = null) { prevScreen = prevS; Req(_anim, _backed, UIRequest.Show); }
    /// <summary> [UIBase] 消滅 </summary>
    public void ReqHide (bool _anim = true, bool _backed = false) { Req(_anim, _backed, UIRequest.Hide); }
    /// <summary> [UIBase] 削除 </summary>
    public void ReqDestroy (bool _anim = true, bool _backed = false) {
        Req(_anim, _backed, _anim ? (UIRequest.Hide | UIRequest.Destroy) : UIRequest.Destroy);
        ReqDestoryForChild();
    }
    /// <summary> [UIBase] ReqDestroy 子UIスタック再帰処理 </summary>
    private void ReqDestoryForChild()
    {
        if (nodeChild && this is UIScreen)
        {
            var child = nodeChild;
            while (child)
            {
                child.ReqDestroy(isAnim, false);
                child = child.nodeChild;
            }
        }
    }

    /// <summary> [UIBase] リクエストを積み上げる </summary>
    private void Req (bool _anim, bool _backed, UIRequest _newRequest) {
        request |= _newRequest;
        isAnim = _anim;
        isBacked = _backed;
        sm.CallAction(SM_OnRequest);
    }
    /// <summary> [UIBase] 初回表示の判定 </summary>
    private bool isScreenList = false;
    /// <summary> [UIBase] 再読み込みが必要か </summary>
    public bool isReload { get; set; }
    /// <summary> [UIBase] 戻ってきたノードか </summary>
    public bool isBacked { get; set; }

    #region トランジション管理クラス
    /// <summary> [UIBase] プロパティ   アニメーションするか </summary>
    public bool isAnim { get; private set; }
    #endregion
    /// <summary> [UIBase] UIBaseの表示深度 </summary>
    public int depth {
        get { return panel ? panel.depth : 0; }
    }

    public int sortingOrder {
        get { return panel ? panel.sortingOrder : 0; }
        set { if (panel) panel.sortingOrder = value; }
    }

    public bool isCached { set; get; }
  
    #region ツリーノード管理関数
    /// <summary> [UIBase] ノードの依存関係を解消 </summary>
    public void RemoveFromNode()
    {
        if (nodeParent)
        {
            nodeParent.nodeChild = nodeChild;
        }
        if (nodeChild)
        {
            nodeChild.nodeParent = nodeParent;
        }
    }

    public UIBase nodeParent { get; private set; }
    public UIBase nodeChild { get; private set; }

    /// <summary> [UIBase] 子ノードから型が一致する最初のノードを探します </summary>
    public UIBase GetNode(System.Type _type, bool _fromHead)
    {
        var node = _fromHead ? nodeHead : nodeTail;
        while (node)
        {
            if (node.GetType() == _type)
            {
                return node;
            }
            node = _fromHead ? node.nodeChild : node.nodeParent;
        }
        return null;
    }
    public UIBase GetNode(UIBase _ui, bool _fromHead)
    {
        var node = _fromHead ? nodeHead : nodeTail;
        while (node)
        {
            if (node == _ui)
            {
                return node;
            }
            node = _fromHead ? node.nodeChild : node.nodeParent;
        }
        return null;
    }
    public T GetNodeFromHead<T>() where T : UIBase { return GetNode(typeof(T), true) as T; }
    public T GetNodeFromTail<T>() where T : UIBase { return GetNode(typeof(T), false) as T; }

    public bool ContainsNode<T>() where T : UIBase
    {
        return GetNode(typeof(T), true) != null;
    }

    /// <summary> [UIBase] nodeHead取得</summary>
    public UIBase nodeHead {
        get { return nodeParent ? nodeParent.nodeHead : this; }
        set { var tmp = nodeHead; tmp.nodeParent = value; value.nodeChild = tmp; }
    }
    /// <summary> [UIBase] nodeTail取得 </summary>
    public UIBase nodeTail {
        get { return nodeChild ? nodeChild.nodeTail : this; }
        set { var tmp = nodeTail; tmp.nodeChild = value; value.nodeParent = tmp; }
    }
    /// <summary> [UIBase] すべてのツリー要素を取得 </summary>
    public IEnumerable<UIBase> nodes(bool _fromHead) { return this.nodes<UIBase>(_fromHead, null); }
    public IEnumerable<T> nodes<T>(bool _fromHead) where T : UIBase { return this.nodes<T>(_fromHead, null); }
    /// <summary> [UIBase] 条件を満たすすべてのツリー要素を列挙 </summary>
    public IEnumerable<T> nodes<T>(bool _fromHead, System.Predicate<T> _predicate) where T : UIBase
    {
        var node = _fromHead ? nodeHead : nodeTail;
        while (node)
        {
            var ui = node as T;
            if (ui)
            {
                if (_predicate == null || _predicate(ui))
                {
                    yield return ui;
                }
            }
            node = _fromHead ? node.nodeChild : node.nodeParent;
        }
    }
    /// <summary> [UIBase] 条件を満たすツリー要素を取得 </summary>
    public T node<T>(bool _fromHead, System.Predicate<T> _predicate) where T : UIBase
    {
        var node = _fromHead ? nodeHead : nodeTail;
        while (node)
        {
            var ui = node as T;
            if (ui)
            {
                if (_predicate == null || _predicate(ui))
                {
                    return ui;
                }
            }
            node = _fromHead ? node.nodeChild : node.nodeParent;
        }
        return null;
    }
    public T node<T>(bool _fromHead = true) where T : UIBase { return node<T>(_fromHead, null); }

    /// <summary> [UIBase] ノードの一覧 </summary>
    public List<UIBase> nodeList { get {
        var list = new List<UIBase>();
        var node = nodeHead;
        while (node)
        {
            list.Add(node);
            node = node.nodeChild;
        }
        return list;
    } }
    #endregion

    #region リクエストシーケンス
    /// <summary> [UIBase] 出現消滅時にどのタイミングでリクエストが参照可能かを提示</summary>
    public enum eReqSequence
    {
        BEGIN = 0,     // 参照不可
        SHOWEND = 1,     // 表示終了
        HIDEEND = 2,     // 非表示終了
        ALLEND = SHOWEND | HIDEEND, // 両方終了
    }
    /// <summary> [UIBase] リクエストシーケンス参照 </summary>
    private static int s_UiBaseReqSequence = 0;

    /// <summary> [UIBase] 参照可能なタイミングかどうかをチェック処理付き </summary>
    public static eReqSequence GetUIBaseReqSequence()
    {
        return (eReqSequence)s_UiBaseReqSequence;
    }
    #endregion

    #region UIBaseイベント定義
    /// <summary> [UIBase] イベント (定義) : UI初期化通知 </summary>
    public delegate void UIBaseEventHandler(UIBase _ui);

    /// <summary> [UIBase] 初期化開始イベント </summary>
    public event UIBaseEventHandler OnInitE;
    /// <summary> [UIBase] 表示完了イベント(アニメーション完了) </summary>
    public event System.Action OnShownE;
    /// <summary> [UIBase] 表示開始イベント </summary>
    public event System.Action OnShowE;
    /// <summary> [UIBase] 非表示完了イベント(アニメーション完了) </summary>
    public event System.Action OnHiddenE;
    /// <summary> [UIBase] 非表示開始イベント </summary>
    public event System.Action OnHideE;
    /// <summary> [UIBase] キャッシュされた時のイベント </summary>
    public event System.Action OnCacheE;
    /// <summary> [UIBase] スクリーン切り替え開始時のイベント </summary>
    public event System.Action OnChangeE;
    /// <summary> [UIBase] イベント:次の画面が表示されるタイミングで通知するイベント </summary>
    public event System.Action OnHideNextShownBeforeE;
    #endregion
    #region UIBase処理通知定義
    /// <summary> [UIBase] 起動処理(Awakeにて) </summary>
    protected abstract void OnAwake();
    /// <summary> [UIBase] 起動処理(Startにて) </summary>
    protected abstract void OnStart();
    /// <summary> [UIBase] 更新系処理(Updateにて) </summary>
    protected abstract void OnUpdate();
    /// <summary> [UIBase] 更新系処理(LateUpdateにて) </summary>
    protected abstract void OnLateUpdate();

    /// <summary> [UIBase] 出現直前 </summary>
    protected abstract void OnShow();
    /// <summary> [UIBase] 出現直後 </summary>
    protected abstract void OnShown();
    /// <summary> [UIBase] 消滅直前 </summary>
    protected abstract void OnHide();
    /// <summary> [UIBase] 消滅直後 </summary>
    protected abstract void OnHidden();
    /// <summary> [UIBase] フォーカスイン直後 </summary>
    protected abstract void OnFocusIn();
    /// <summary> [UIBase] フォーカスアウト直後</summary>
    protected abstract void OnFocusOut();

    /// <summary> [UIBase] リロード開始時 </summary>
    protected abstract void OnReload();

    /// <summary> [UIBase] キャッシュされた直後に呼ばれます. </summary>
    protected virtual void OnCached() { }
    /// <summary> [UIBase] キャッシュ状態から復元された時に呼ばれます. </summary>
    public virtual void OnReturnFromCache()
    {
        isCached = false;
    }

    /// <summary> [UIBase] イベント起動:次の画面が表示されるタイミングで通知するイベント </summary>
    protected virtual void OnHideNextShownBefore()
    {
    }
    /// <summary> [UIBase] 終了処理 </summary>
    protected virtual void OnTerminate()
    {
    }
    /// <summary> [UIBase] 初期化成功を待てるコルーチン </summary>
    protected abstract IEnumerator Init();

    /// <summary> [UIBase] AssetBundle メンテ </summary>
    protected virtual IEnumerator CheckAssetBundleDownLoad()
    {
        isAssetBundleDonwloaded = true;
        yield break;
    }

    /// <summary> [UIBase] アトラスロードを待てるコルーチン </summary>
    protected virtual IEnumerator CheckAtlasDownLoad()
    {
        isAtlasLoaded = true;
        yield break;
    }

    /// <summary>
    /// [UIBase] InitのコルーチンでエラーだったときにUIBaseにて呼ばれる
    /// InitDialog()などを継承されることが前提です.
    /// Init内部ではエラーが起きたときtryCatchでExceptionを捕捉して
    /// isInitCancel = trueにすればコンテンツ内で何かしらの処理が可能となります.
    /// </summary>
    protected virtual void InitFailed()
    {
        ReqDestroy(false, false);
    }

    /// <summary> [UIBase] 初期化を中断するか </summary>
    protected bool isInitCancel = false;

    /// <summary> [UIBase] Init()コール用 </summary>
    public bool isAssetBundleDonwloaded = false;
    /// <summary> [UIBase] Init()コール用　</summary>
    public bool isAtlasLoaded = false;

    #endregion

    #region MonoBehaviour実装
    /// <summary> [UIBase] Unity:起動処理 </summary>
    protected virtual void Awake() {
        // MonoBehaviour :: Awake
        isFocusable = false;
        request = UIRequest.None;
        uiBackGround = null;

        IsWaitInit = false;
        OnAwake();

        // ステート初期化(初回は自身をInitに引き当てる)
        StateMachineInit();
    }
    Vector3 initPos = Vector3.zero;

    protected bool IsWaitInit = false;
    /// <summary> [UIBase] Unity:消滅処理 </summary>
    protected virtual void OnDestroy() {
        LogHelper.Log("<color=red>UI Close[ " + base.name + "]</color>");
        RemoveFromNode();
        OnTerminate();
    }

    /// <summary> [UIBase] Unity:初回生成処理 </summary>
    protected virtual void Start() {
        OnShowE += OnShow;
        OnHideE += OnHide;
        OnHideNextShownBeforeE += OnHideNextShownBefore;
        if (transition)
        {
            EventDelegate.Add(transition.OnHidden, OnHidden);
        }
        OnStart();
    }

    /// <summary> [UIBase] Unity:更新処理 </summary>
    /// <remarks>
    /// 派生クラスでオーバーライドする際は親のUpdateを呼んでください
    /// </remarks>
    protected virtual void Update() {
        OnUpdate();
    }

    /// <summary> [UIBase] Unity:LateUpdate </summary>
    /// <remarks>
    /// 派生クラスでオーバーライドする際は親のLateUpdateを呼んでください
    /// </remarks>
    protected virtual void LateUpdate() {
        OnLateUpdate();
        StateMachineUpdate();
    }
    /// <summary> [UIBase] Unity:有効化 </summary>
    protected virtual void OnEnable() { }
    /// <summary> [UIBase] Unity:無効化 </summary>
    protected virtual void OnDisable() { }
    #endregion
    /// <summary> [UIBase] フォーカスイン終了時に通知 </summary>
    public virtual void OnFinishFocusIn() { }
}
