/*
 * Plays a gacha animation scene chosen by the sceneId held in
 * masterDataManager.AnimationGachaData. InitializeAnimation picks a scene name from gacha master
 * data, or a bonus scene name, and copies that row's presentation settings into the shared
 * AnimationGachaData. It then starts the load and launches a coroutine that waits for prefab
 * preloading before calling StartScene. Update watches the loading and start flags: it hides the
 * loaded scene roots once loading finishes, and it runs _StartScene when a start is pending.
 * _StartScene freezes Time.timeScale, plays the START timeline, waits until
 * AnimationGachaData.isWaiting clears, then sets up each root's SceneGacha2 view and hides the
 * loading dialog.
 */
using UnityEngine;
using System.Collections;
using RoomStateController = CharacterController;
using RoomStateLogic = CharacterControllerLogic;
using System.Collections.Generic;
using Friend;
using Master;

/// <summary>
/// 汎用シーン：ガチャ
/// </summary>
public class AnimatorTakeGacha : AnimatorTakeSceneBase
{
    /// <summary>
    /// Updates this instance.
    /// </summary>
    private void Update()
	{
        // The loaded-scene branch is checked first, so when both flags are set in the same frame
        // the roots are gathered and hidden before _StartScene shows them again.
        if ( m_isSceneLoading && isLoadedScene )
        {
            m_isSceneLoading = false;
            GetAnimationSceneRoot();
            CheckUnnecessaryAMTween();
            SetAnimationSceneRootActive(false);
        }
    
        if ( m_isSceneStart && isLoadedScene )
        {
            m_isSceneStart = false;
            
            _StartScene();
        }
    }

    /// <summary>
    /// Initializes the stage.
    /// </summary>
    /// <param name="option">Option.</param>
    public override void InitializeStage( int option )
    {
        base.InitializeStage( option );

        // Cleared after the base call so a fresh stage is not treated as still loading;
        // InitializeAnimation only loads when this flag and isLoadedScene are both false.
        m_isSceneLoading = false;
    }

    /// <summary>
    /// Exits the stage.
    /// </summary>
    public override void ExitStage()
    {
        base.ExitStage();
        
        UnloadScene();
    }

    /// <summary>
    /// Initializes the animation.
    /// </summary>
    public override void InitializeAnimation()
    {
        base.InitializeAnimation();

        // カメラの位置調整
        InitializeCamera(true, true, true);

        // 各種アニメーション用データの取得
        if ( isLoadedScene == false && m_isSceneLoading == false ) {
            
            int sceneId        = masterDataManager.AnimationGachaData.sceneId;
            string loadSceneName = string.Empty;

            // A positive id selects a gacha master row; zero or negative means friend summon,
            // which takes its scene name straight from bonusSceneName and leaves the copied
            // settings untouched.
            if ( sceneId > 0 )
            {
                // 通常のgacha
                loadSceneName = GetSceneName( sceneId );
                GachaSceneData masterData = GetMaster( sceneId );

                // These values are written before StartAnimationForYield starts below, because
                // PreLoadInit reads resultBall1 and resultBall10 from here.
                masterDataManager.AnimationGachaData.guiltyType   = masterData.GuiltyType;
                masterDataManager.AnimationGachaData.pedestalType = masterData.PedestalType;
                masterDataManager.AnimationGachaData.signboardType = masterData.SignboardType;
                masterDataManager.AnimationGachaData.bgType       = masterData.BgType;
                masterDataManager.AnimationGachaData.effectType   = masterData.EffectType;
                masterDataManager.AnimationGachaData.effectTiming = masterData.EffectTiming;
                masterDataManager.AnimationGachaData.resultBall1 = masterData.ResultBall1;
                masterDataManager.AnimationGachaData.resultBall10 = masterData.ResultBall10;
            }
            else
            {
                // フレンド召喚
                loadSceneName = masterDataManager.AnimationGachaData.bonusSceneName;
            }

            masterDataManager.Instance.DumpTimer("Gacha Start : OK5.0");

            LoadScene( loadSceneName, LoadSceneCallback );
        }
        
        RsUtil.StartCoroutineSafe( this, StartAnimationForYield() );
    }

    /// <summary>
    /// シーン名を取得する
    /// </summary>
    /// <param name="sceneId"></param>
    /// <returns></returns>
    public static string GetSceneName( int sceneId )
    {
        GachaSceneData masterData = GetMaster( sceneId );
        // Low-performance devices get the row's LowFilename instead of Filename.
        return PerformanceManager.isLowPerformance ? masterData.LowFilename : masterData.Filename;
    } 

    /// <summary>
    /// シーン情報を取得する
    /// </summary>
    /// <param name="sceneId"></param>
    /// <returns></returns>
    public static GachaSceneData GetMaster( int sceneId )
    {
        GachaSceneData masterData = masterDataManager.Instance.MasterGachaSceneDataList.Find( ( x ) =>
        {
            return x.SceneId == sceneId;
        });

        // A missing SceneId is logged but not thrown, so callers receive null.
        if ( masterData == null )
        {
            LogHelper.LogError( "illigal no data, sceneId = " + sceneId );
        }

        return masterData;
    }

    /// <summary>
    /// シーンロードのコールバック
    /// </summary>
    private void LoadSceneCallback()
    {
        masterDataManager.Instance.DumpTimer("Gacha Start : OK5.1");

        // If the object was deactivated while the scene loaded, the freshly loaded scene is
        // unloaded right away.
        if ( this.gameObject.activeSelf == false )
        {
            UnloadScene();
        }
    }

    /// <summary>
    /// コルーチンのYield によるコルーチンの実行
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartAnimationForYield()
    {
        RsUtil.StartCoroutineSafe( this, PreLoadInit(this) );
        // Polls once per frame until PreLoadInit clears m_isPreLoading, so StartScene does not run
        // before both result-ball prefabs have loaded.
        while ( m_isPreLoading )
        {
            LogHelper.Log( "LoadPrefab / IsPreLoading ....." );
            yield return null;
        }

        StartScene();

        //最初は黒フェードアウト
        CameraFadeBlackOut(0.0f);
    }

    /// <summary>
    /// キャッシュ
    /// </summary>
    /// <returns></returns>
    public override IEnumerator PreLoadInit(MonoBehaviour monoBehaviour)
    {
        m_isPreLoading = true;
        
        // 再利用する場合はプール
        yield return LoadPrefab( monoBehaviour, masterDataManager.AnimationGachaData.resultBall1 );
        yield return LoadPrefab( monoBehaviour, masterDataManager.AnimationGachaData.resultBall10 );
        RsGUIManager.PoolPrefabUI<UIPartsCardDetailStatus10>( "UIPartsCardDetailStatus10" );

        m_isPreLoading = false;
       
        yield break;
    }

    /// <summary>
    /// Starts the scene.
    /// </summary>
    protected override void _StartScene()
    {
        RsUtil.StartCoroutineSafe( this, StartSceneCoroutine()  );
    }

    /// <summary>
    /// シーンスタート（コルーチン)
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartSceneCoroutine()
    {
        float fadeIn_StartSec = 1.0f;

        SetAnimationSceneRootActive(true);

        // The current time scale is saved before scaled time is frozen at zero.
        m_keppTimeScale = Time.timeScale;
        Time.timeScale  = 0f;

        AnimatorTimeline.Play("START", false);

        CameraFadeBlackIn(fadeIn_StartSec);

        RsUtil.StartCoroutineSafe( this, AnimatorTimelineResume() );

        // Holds here, after the timeline and fade have begun, until another component clears
        // isWaiting.
        while ( masterDataManager.AnimationGachaData.isWaiting )
        {
            yield return null;
        }
        
        SetAnimationSceneView();

        UIDialogLoadingConnect.SetIgnoreHide(false);
        UIDialogLoadingConnect.HideDialog(true);
    }

    /// <summary>
    /// ガチャシーンの表示を設定する。
    /// </summary>
    private void SetAnimationSceneView()
    {
        foreach( GameObject animationSceneRoot in m_animationSceneRoots )
        {
            // Destroyed or missing roots are skipped; GetComponentInChildren searches the root
            // itself and its active children.
            if ( animationSceneRoot == null ) { continue; }
            SceneGacha2 sceneGatcha = animationSceneRoot.GetComponentInChildren<SceneGacha2>();
            if ( sceneGatcha != null )
            {
                sceneGatcha.SetView();
            }
        }
    }
}
