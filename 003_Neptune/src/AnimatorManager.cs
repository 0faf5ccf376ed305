/*
 * Singleton component that finds one take component of each kind among its children when enabled,
 * and lets static calls initialize, preload, run, skip, hide and exit those takes by TAKE_NAME. A
 * static stack records which takes are running: ExecuteTake pushes a name and each exit pops one,
 * so CurrentTakeName is the latest take not yet exited. Running a take stores its completion
 * callback in a static field, and Update fires it when AnimatorEditorController reports an ended
 * take. The component also holds a named object cache for takes and polls pending scene loads,
 * handing each tagged root object to the loader's action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[DisallowMultipleComponent]
public class AnimatorManager : RsSingleton<AnimatorManager>
{
    /// <summary>
    /// Tracks one scene load; when loadAsync finishes, UpdateSceneLoadTask calls act for each
    /// tagged root and then drops the entry.
    /// </summary>
    public class AnimationSceneLoader
    {
        /// <summary> シーン名 </summary>
        public string sceneName;
        /// <summary> シーン読み込み用非同期処理 </summary>
        public AsyncOperation loadAsync;
        /// <summary> 読み込み完了時実行アクション </summary>
        public System.Action<GameObject> act;
    }

    public enum TAKE_NAME
    {
        /// <summary>
        /// NONE is what CurrentTakeName reports when the stack is empty, and _GeTake maps it to no
        /// take.
        /// </summary>
        NONE,

        [RsEnumAlias("Top")]            TOP,
        [RsEnumAlias("Battle")]         BATTLE,
        [RsEnumAlias("BlacksmithHummer")] BLACKSMITH_HANMMER,
        [RsEnumAlias("Gacha")]          GACHA,
        [RsEnumAlias("GVGTOP")]         GVGTOP,
        [RsEnumAlias("Story")]          STORY,
        [RsEnumAlias("Opening")]        OPENING,
        [RsEnumAlias("BlackMarketRecipe")] BLACKMARKET_RECIPE,
        [RsEnumAlias("MonsterSubjugationGacha")] MONSTERSUBJUGATION_GACHA,
        [RsEnumAlias("PalaceManaFountain")] MANAFOUNTAIN,
        [RsEnumAlias("ExchangeAUBE")]  EXCHANGE_AUBE,
        [RsEnumAlias("MiniGameApple")]  MINIGAME_APPLE,
        [RsEnumAlias("MiniGameMine")]  MINIGAME_MINE,
        [RsEnumAlias("JobChange")]      JOB_CHANGE,             //転職攻略
        [RsEnumAlias("FullMoonGacha")]  FULLMOON_GACHA,         //満月の塔    ガチャ
        [RsEnumAlias("FullMoonStair")]  FULLMOON_STAIR,         //満月の塔    選択肢
    }

    [SerializeField]
    bool    _IsDebug;

    /// <summary>
    /// モーションを再生するならこれつける。モーションの適用単位がアニメータ単位なので、統一してもらおう
    /// </summary>
    [SerializeField]
    public UnityEngine.Animator m_Animator;

    /// <summary>
    /// 演出中弱制裁用設定
    /// </summary>
    [SerializeField]
    public bool m_ForceResoucesLoad = false;

    /// <summary>
    /// The take last started by _ExecuteTake. While it is null, Update's callback check and
    /// ExecuteSkip do nothing, and _HideAnimator() sets it back to null.
    /// </summary>
    private AnimatorTakeBase m_tmpAnimationTake;
    private AnimatorTakeTop m_takeTop;
    [System.NonSerialized]
    public AnimatorTakeBattle m_takeBattle;
    private AnimatorTakeBlacksmith m_takeBlackSmith;
    private AnimatorTakeGacha m_takeGacha;
    private AnimatorTakeGVGTop m_takeGVGTop;
    [System.NonSerialized]
    public AnimatorTakeStory m_takeStory;
    [System.NonSerialized]
    public AnimatorTakeOpening m_takeOpening;
    private AnimatorTakeBlackMarketRecipe m_takeBlackMarketRecipe;
    private AnimatorTakeMonsterSubjugationGacha m_takeMonsterSubjugationGacha;
    private AnimatorTakeManaFountain m_takeManaFountain;
    private AnimatorTakeExchangeAUBE m_takeExchangeAUBE;
    private AnimatorTakeMiniGameApple m_takeExchangeMiniGameApple;
    private AnimatorTakeMiniGameMine m_takeExchangeMiniGameMine;
    private AnimatorTakeJobChange      m_takeJobChange;
    /// <summary>
    /// Created once in OnEnable and kept across later disables, so cached objects stay until
    /// ClearCacheObject destroys them.
    /// </summary>
    private AnimatorObjectCache m_animatorObjectCache;
    private AnimatorTakeFullMoonGacha   m_takeFullMoonGacha;
    private AnimatorTakeFullMoon        m_takeFullMoon;

    public AnimatorTakeBattle TakeBattle
    {
        get { return m_takeBattle; }
    }

    private GameObject DirectionalLight;
    public GameObject[] _AnimationSceneRoots;                       //!< アニメーションオブジェクト
    public bool _IsHideAnimationSceneRoots;                         //!< 読込終了後のアニメーションオブジェクトを隠すかどうか
    public RsAssetBundleManifestInfo _AnimationInfo;

    /// <summary>
    /// Holds only the callback of the latest _ExecuteTake, so starting another take replaces it
    /// before the earlier one can fire.
    /// </summary>
    public static System.Action callbackFunction = null;            //カットsceneが終了したら呼び出す


    /// <summary>
    /// Static, so every instance shares one take order. The 2 is only the initial capacity, and the
    /// stack grows as needed.
    /// </summary>
    private static Stack<TAKE_NAME>     _currentTakeStack    = new Stack<TAKE_NAME>(2);
    public static TAKE_NAME             CurrentTakeName
    {
        get { return _currentTakeStack.Count == 0 ? TAKE_NAME.NONE : _currentTakeStack.Peek(); }
        // Example: with TOP then BATTLE pushed, setting BATTLE again pops and re-pushes it,
        // leaving the stack as it was. Setting TOP does nothing because TOP is already below.
        // Setting NONE pops BATTLE, so TOP becomes current. A name is therefore never on the stack
        // twice.
        private set
        {
            if (value == TAKE_NAME.NONE)
            {
                if (_currentTakeStack.Count > 0)
                    _currentTakeStack.Pop();
                return;
            }

            if (_currentTakeStack.Contains(value))
            {
                if (_currentTakeStack.Peek() == value)
                {
                    _currentTakeStack.Pop();
                    _currentTakeStack.Push(value);
                }  
                return;
            }
            else
            {
                _currentTakeStack.Push(value);
            }
        }
    }

    void OnEnable()
    {
        // Looked up by object name; when found, the object is switched off each time this
        // component is enabled.
        DirectionalLight = GameObject.Find ("Directional light");
        if (DirectionalLight) {
            DirectionalLight.SetActive (false);
        }
        // Take references are looked up again on every enable, and a field stays null when no
        // child carries that component.
        m_takeTop = GetAnimatorTake<AnimatorTakeTop>();
        m_takeBattle = GetAnimatorTake<AnimatorTakeBattle>();
        m_takeBlackSmith = GetAnimatorTake<AnimatorTakeBlacksmith>();
        m_takeGacha = GetAnimatorTake<AnimatorTakeGacha>();
        m_takeGVGTop = GetAnimatorTake<AnimatorTakeGVGTop>();
        m_takeStory = GetAnimatorTake<AnimatorTakeStory>();
        m_takeOpening = GetAnimatorTake<AnimatorTakeOpening>();
        m_takeBlackMarketRecipe = GetAnimatorTake<AnimatorTakeBlackMarketRecipe>();
        m_takeMonsterSubjugationGacha = GetAnimatorTake<AnimatorTakeMonsterSubjugationGacha>();
        m_takeManaFountain = GetAnimatorTake<AnimatorTakeManaFountain>();
        m_takeExchangeAUBE = GetAnimatorTake<AnimatorTakeExchangeAUBE>();
        m_takeExchangeMiniGameApple = GetAnimatorTake<AnimatorTakeMiniGameApple>();
        m_takeExchangeMiniGameMine = GetAnimatorTake<AnimatorTakeMiniGameMine>();
        m_takeJobChange            = GetAnimatorTake<AnimatorTakeJobChange>();
        m_takeFullMoonGacha        = GetAnimatorTake<AnimatorTakeFullMoonGacha>();
        m_takeFullMoon             = GetAnimatorTake<AnimatorTakeFullMoon>();

        


        if (m_animatorObjectCache == null)
        {
            m_animatorObjectCache = new AnimatorObjectCache();
        }
    }

    private T GetAnimatorTake<T>()
        where T : UnityEngine.Object
    {
        // Passing true includes inactive children, which matters because exited takes are
        // deactivated. When several match, the first one is used.
        T[] take = gameObject.GetComponentsInChildren<T>(true);
        if (take == null)
        {
            return null;
        }

        if (take.Length <= 0)
        {
            return null;
        }

        return take[0];
    }

    void Update()
    {
        // EndTakeName is cleared before the callback runs, so one end signal fires
        // callbackFunction only once instead of on every following frame.
        if (RsSingleton<AnimatorEditorController>.Instance.EndTakeName != string.Empty && m_tmpAnimationTake != null)
        {
            LogHelper.Log("[" + Time.frameCount + "] AnimatorManager.Update() callbackFunction EndTakeName:" + RsSingleton<AnimatorEditorController>.Instance.EndTakeName);
            RsSingleton<AnimatorEditorController>.Instance.EndTakeName = string.Empty;
            if (callbackFunction != null) callbackFunction();
        }

        UpdateSceneLoadTask();
    }

#region static公開関数
    /// <summary>
    /// Take「初期化」
    /// </summary>
    /// <param name="_takeName">Take名</param>
    public static void InitializeStage(TAKE_NAME _takeName,int option = 0)
    {
        if (RsSingleton<AnimatorManager>.Instance != null)
            RsSingleton<AnimatorManager>.Instance._InitializeStage(_takeName, option);
    }

    /// <summary>
    /// Take「解放」
    /// </summary>
    /// <param name="_takeName">Take名</param>
    public static void ExitStage(TAKE_NAME _takeName)
    {
        if ( RsSingleton<AnimatorManager>.Instance != null )
        {
            // Only the top of the stack can be exited by name. A name deeper in the stack only
            // logs a warning, and a name not on the stack is ignored.
            if ( CurrentTakeName == _takeName )
            {
                RsSingleton<AnimatorManager>.Instance._ExitStage(_takeName);
                // Only this exit path clears the scene roots and the manifest info;
                // ExitCurrentStage and ExitAllStage leave them set.
                RsSingleton<AnimatorManager>.Instance._AnimationSceneRoots = null;
                RsSingleton<AnimatorManager>.Instance._AnimationInfo = null;
            }
            else if (_currentTakeStack.Contains(_takeName))
            {
                LogHelper.LogWarning(_takeName + " isn't current take !");
            }
        }
    }

    /// <summary>
    /// 現在のTakeを「解放」
    /// </summary>
    public static void ExitCurrentStage()
    {
        if ( RsSingleton<AnimatorManager>.Instance != null && CurrentTakeName != TAKE_NAME.NONE )
            RsSingleton<AnimatorManager>.Instance._ExitStage(CurrentTakeName);
    }

    /// <summary>
    /// Takeスタックの解放
    /// </summary>
    public static void ExitAllStage()
    {
        if ( RsSingleton<AnimatorManager>.Instance != null )
        {
            // Each _ExitStage pops exactly one name through CurrentTakeName = NONE, so the loop
            // runs once per name on the stack.
            while ( CurrentTakeName != TAKE_NAME.NONE )
                RsSingleton<AnimatorManager>.Instance._ExitStage(CurrentTakeName);
        }
    }

    /// <summary>
    /// Take「チェック」
    /// </summary>
    /// <param name="_takeName">Take名</param>
    public static bool CheckStage(TAKE_NAME _takeName)
    {
        if (RsSingleton<AnimatorManager>.Instance != null)
            return RsSingleton<AnimatorManager>.Instance._CheckStage(_takeName);
        return false;
    }

    /// <summary>
    /// 事前読込初期化
    /// </summary>
    /// <param name="_takeName">_takeName.</param>
    /// <param name="_callback">_callback.</param>
    public static void PreLoadInit(TAKE_NAME _takeName, System.Action _callback = null)
    {
        // The take's preload coroutine is started first, so the wait below sees its IsPreLoading
        // flag already in effect.
        RsSingleton<AnimatorManager>.Instance._PreLoadInit(_takeName);

        // Waitを挟む
        if (_callback != null)
        {
            RsUtil.StartCoroutineSafe(RsSingleton<AnimatorManager>.Instance, co_WaitPreLoadInit(_takeName, _callback));
        }
    }

    /// <summary>
    /// 事前読込初期化を待機する
    /// </summary>
    /// <returns>The preload init.</returns>
    /// <param name="_takeName">_take name.</param>
    public static IEnumerator co_WaitPreLoadInit(TAKE_NAME _takeName, System.Action _callback)
    {
        // Checks once per frame. A name with no take reports that it is not preloading, so the
        // loop exits at once and the callback runs.
        while (IsPreLoading(_takeName))
        {
            yield return null;
        }

        // コールバック呼ぶ
        _callback();
    }

    /// <summary>
    /// 事前読込中の確認
    /// </summary>
    /// <param name="_takeName"></param>
    public static bool IsPreLoading( TAKE_NAME _takeName )
    {
        return RsSingleton<AnimatorManager>.Instance._IsPreLoading(_takeName);
    }

    /// <summary>
    /// キャッシュ済みオブジェクトを取得する
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T GetCacheObject<T>(string name) where T : UnityEngine.Object
    {
        if (RsSingleton<AnimatorManager>.Instance == null)
        {
            return null;
        }

        // The as cast returns null when the cached object is of another type, just as it does when
        // the name is absent.
        return RsSingleton<AnimatorManager>.Instance._GetCacheObject(name) as T;
    }

    /// <summary>
    /// オブジェクトをキャッシュする
    /// </summary>
    /// <param name="name"></param>
    /// <param name="obj"></param>
    public static void AddCacheObject(string name, UnityEngine.Object obj)
    {
        if (RsSingleton<AnimatorManager>.Instance == null)
        {
            return;
        }

        RsSingleton<AnimatorManager>.Instance._AddCacheObject(name, obj);
    }

    /// <summary>
    /// キャッシュしたオブジェクトをクリアする
    /// </summary>
    public static void ClearCacheObject()
    {
        if (RsSingleton<AnimatorManager>.Instance == null)
        {
            return;
        }

        RsSingleton<AnimatorManager>.Instance._ClearCacheObject();

    }

    /// <summary>
    /// Take「スキップ」
    /// </summary>
    /// <param name="_takeName">Take名</param>
    public static void ExecuteSkip(TAKE_NAME _takeName, System.Action _act = null)
    {
        RsSingleton<AnimatorManager>.Instance._ExecuteSkip(_takeName, _act);
    }

    /// <summary>
    /// Take「実行」
    /// </summary>
    /// <param name="_takeName">Take名</param>
    /// <param name="_act">コールバック</param>
    public static void ExecuteTake(TAKE_NAME _takeName, System.Action _act = null)
    {
        // The name is pushed onto the take stack before the take starts, so CurrentTakeName
        // already reports it during InitializeAnimation.
        CurrentTakeName = _takeName;
        RsSingleton<AnimatorManager>.Instance._ExecuteTake(_takeName, _act);
    }
#endregion
#region 公開関数
    /// <summary>
    /// Take「初期化」
    /// </summary>
    /// <param name="_takeName">Take名</param>
    private void _InitializeStage(TAKE_NAME _takeName,int option)
    {
        AnimatorTakeBase animatorTake = null;
        animatorTake = _GeTake(_takeName);
        if ( animatorTake != null )
        {
            animatorTake.InitializeStage(option);
        }
    }

    /// <summary>
    /// 事前読込初期化
    /// </summary>
    /// <param name="_takeName"></param>
    private void _PreLoadInit(TAKE_NAME _takeName)
    {
        AnimatorTakeBase animatorTake = null;
        animatorTake = _GeTake(_takeName);
        if( animatorTake != null )
        {
            // A name with no take starts no coroutine, and _IsPreLoading then reports false for
            // it.
            RsUtil.StartCoroutineSafe(this, animatorTake.PreLoadInit(this));
        }
    }

    /// <summary>
    /// 事前読込チェック
    /// </summary>
    /// <param name="_takeName"></param>
    private bool _IsPreLoading(TAKE_NAME _takeName)
    {
        AnimatorTakeBase animatorTake = null;
        animatorTake = _GeTake(_takeName);
        if (animatorTake == null)
        {
            return false;
        }

        return animatorTake.IsPreLoading;
    }

    /// <summary>
    /// Take「解放」
    /// </summary>
    /// <param name="_takeName">Take名</param>
    private void _ExitStage(TAKE_NAME _takeName)
    {
        AnimatorTakeBase animatorTake = null;
        animatorTake = _GeTake(_takeName);
        if ( animatorTake != null )
        {
            // The take is told to exit before its object is deactivated. The stack top is popped
            // below even when the name maps to no take.
            animatorTake.ExitStage();

            animatorTake.gameObject.SetActive(false);
        }
        CurrentTakeName = TAKE_NAME.NONE;
    }

    /// <summary>
    /// Take「チェック」
    /// </summary>
    /// <param name="_takeName">Take名</param>
    private bool _CheckStage(TAKE_NAME _takeName)
    {
        AnimatorTakeBase animatorTake = null;
        animatorTake = _GeTake(_takeName);
        if ( animatorTake != null )
        {
            // activeSelf reads only the take's own flag, so a take switched on under an inactive
            // parent still counts as staged.
            return animatorTake.gameObject.activeSelf;
        }
        return false;
    }

    /// <summary>
    /// Take「スキップ」
    /// </summary>
    /// <param name="_takeName">Take名</param>
    private void _ExecuteSkip(TAKE_NAME _takeName, System.Action _act = null)
    {
        if ( m_tmpAnimationTake != null )
        {
            // Skipping reuses _ExecuteTake, so the named take is reactivated and reinitialized and
            // _act replaces the stored callback. The take stack is not changed.
            RsSingleton<AnimatorManager>.Instance._ExecuteTake( _takeName, _act);
        }
    }

    /// <summary>
    /// Take「実行」
    /// </summary>
    /// <param name="_takeName">Take名</param>
    private void _ExecuteTake(TAKE_NAME _takeName, System.Action _act = null)
    {
        callbackFunction = _act;

        LogHelper.Log("_ExecuteTake : " + _takeName);
        m_tmpAnimationTake = _GeTake( _takeName);
        // Starting another take while the battle take is still active is logged as an error, but
        // the new take is started anyway.
        if (m_tmpAnimationTake != m_takeBattle &&  m_takeBattle.gameObject.activeSelf)
        {
            LogHelper.LogError("TakeBattle is Active!! takeName = "+_takeName  + "; CurrentBattleProcessType = " + masterDataManager.Instance.CurrentBattleProcessType);
        }
        m_tmpAnimationTake.gameObject.SetActive(true);
        m_tmpAnimationTake.InitializeAnimation();
    }

    /// <summary>
    /// すべてのTakeを非表示
    /// </summary>
    public static void HideAnimator()
    {
        RsSingleton<AnimatorManager>.Instance._HideAnimator();
    }

    public static bool HideAnimator(TAKE_NAME _takeName)
    {
        return RsSingleton<AnimatorManager>.Instance._HideAnimator(_takeName);
    }

    public static void ShowAnimator(TAKE_NAME _takeName)
    {
        RsSingleton<AnimatorManager>.Instance._ShowAnimator(_takeName);
    }

    /// <summary>
    /// すべてのTakeを非表示
    /// </summary>
    private void _HideAnimator()
    {
        LogHelper.Log("AnimatorManager : _HideAnimator");
        // Hides only the take last started through _ExecuteTake, not every take, and does not pop
        // the take stack.
        if ( m_tmpAnimationTake != null )
        {
            m_tmpAnimationTake.gameObject.SetActive(false);
            m_tmpAnimationTake = null;
        }
    }

    /// <summary>
    /// Returns whether the name maps to a take. m_tmpAnimationTake and the take stack stay as they
    /// are.
    /// </summary>
    private bool _HideAnimator(TAKE_NAME _takeName)
    {
        AnimatorTakeBase animationTake = _GeTake(_takeName);
        if (animationTake != null)
        {
            animationTake.gameObject.SetActive(false);
            return true;
        }
        return false;
    }

    private void _ShowAnimator(TAKE_NAME _takeName)
    {
        AnimatorTakeBase animationTake = _GeTake(_takeName);
        if (animationTake != null)
        {
            animationTake.gameObject.SetActive(true);
        }
    }

    public AnimatorTakeBase GetTake(TAKE_NAME _takeName)
    {
        return _GeTake(_takeName);
    }
#endregion
#region 内部使用
    /// <summary>
    /// Take取得
    /// </summary>
    /// <param name="_takeName">Take名</param>
    /// <returns>AnimatorTake</returns>
    private AnimatorTakeBase _GeTake(TAKE_NAME _takeName)
    {
        AnimatorTakeBase animationTake = null;
        // Names not listed here, NONE included, fall through and yield null.
        switch( _takeName )
        {
        case TAKE_NAME.TOP:         
            animationTake = m_takeTop;
            break;
        case TAKE_NAME.BATTLE:      
            animationTake = m_takeBattle;
            break;
        case TAKE_NAME.BLACKSMITH_HANMMER:
            animationTake = m_takeBlackSmith;
            break;
        case TAKE_NAME.GACHA:       
            animationTake = m_takeGacha;
            break;
        case TAKE_NAME.GVGTOP:      
            animationTake = m_takeGVGTop;
            break;
        case TAKE_NAME.STORY:       
            animationTake = m_takeStory;
            break;
        case TAKE_NAME.OPENING:    
            animationTake = m_takeOpening;
            break;
        case TAKE_NAME.BLACKMARKET_RECIPE:
            animationTake = m_takeBlackMarketRecipe;
            break;
        case TAKE_NAME.MONSTERSUBJUGATION_GACHA:
            animationTake = m_takeMonsterSubjugationGacha;
            break;
        case TAKE_NAME.MANAFOUNTAIN:
            animationTake = m_takeManaFountain;
            break;
        case TAKE_NAME.EXCHANGE_AUBE:
            animationTake = m_takeExchangeAUBE;
            break;
        case TAKE_NAME.MINIGAME_APPLE:
            animationTake = m_takeExchangeMiniGameApple;
            break;
        case TAKE_NAME.MINIGAME_MINE:
            animationTake = m_takeExchangeMiniGameMine;
            break;
        case TAKE_NAME.JOB_CHANGE:
            animationTake  = m_takeJobChange;
            break;
        case TAKE_NAME.FULLMOON_GACHA:
            animationTake = m_takeFullMoonGacha;
            break;
        case TAKE_NAME.FULLMOON_STAIR:
            animationTake = m_takeFullMoon;
            break;
        }

        return animationTake;
    }

    /// <summary>
    /// キャッシュ済みオブジェクト取得
    /// </summary>
    private UnityEngine.Object _GetCacheObject(string name)
    {
        return m_animatorObjectCache.GetObject(name);
    }

    /// <summary>
    /// オブジェクトをキャッシュに追加
    /// </summary>
    private void _AddCacheObject(string name, UnityEngine.Object obj)
    {
        m_animatorObjectCache.AddObject(name, obj);
    }

    /// <summary>
    /// キャッシュをクリア
    /// </summary>
    private void _ClearCacheObject()
    {
        m_animatorObjectCache.ClearCache();
    }
#endregion

    /// <summary>シーン読み込み対象名（デバッグ）</summary>
    [Tooltip("シーンロード名(デバッグ用)")]
    [SerializeField] private string debugLoadSceneName;

    [ContextMenu("DebugLoadScene")]
    void DebugLoadScene()
    {
        // Run from the component's inspector context menu to load the scene named in
        // debugLoadSceneName.
        LoadScene(this.debugLoadSceneName, x => { LogHelper.Log("loaded"); });
    }

    private List<AnimationSceneLoader> loderList = new List<AnimationSceneLoader>();

    /// <summary>シーン読み込み処理</summary>
    /// <param name="_sceneName">シーン名</param>
    /// <param name="_act">読み込み完了時アクション</param>
    /// <returns>読込用非同期処理</returns>
    public AsyncOperation LoadScene(string _sceneName, System.Action<bool> _act = null)
    {
        // Loading is handed to RsAssetManager, which reports completion through _act. The returned
        // value is always null, so completion is known only through _act.
        RsAssetManager.LoadLevelAdditiveAsync(_sceneName, _act);
        return null;
    }

    private void UpdateSceneLoadTask()
    {
        foreach (AnimationSceneLoader loder in loderList)
        {
            // アタッチシーンが読み込まれていたら取得する
            if (loder != null && loder.loadAsync != null && loder.loadAsync.isDone)
            {
                // Clearing loadAsync marks the entry finished, so its action fires for this load
                // only once and the RemoveAll after the loop drops it.
                loder.loadAsync = null;

                // Rootタグ取得
                foreach (GameObject root in GameObject.FindGameObjectsWithTag("AnimationSceneRoot"))
                {
                    // アクションがわたされていたら呼ぶ
                    if (loder.act != null)
                    {
                        // act runs once for each object currently tagged AnimationSceneRoot,
                        // including roots loaded earlier, so it may run several times for one
                        // load.
                        loder.act(root);
                    }
                }
            }
        }

        // 終了したシーンは消す
        loderList.RemoveAll(x => x == null || x.loadAsync == null);
    }
}
