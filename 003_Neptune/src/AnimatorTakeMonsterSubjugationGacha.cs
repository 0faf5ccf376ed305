/*
 * Plays a monster subjugation gacha scene, reusing AnimatorTakeGacha's static lookups to turn
 * AnimationGachaData.sceneId into a scene name and master row. Only the two result-ball prefab
 * names are copied from the row into AnimationGachaData. PreLoadInit then preloads them, and
 * StartAnimationForYield waits on it before calling StartScene and blacking out the camera. Update
 * hides the loaded roots, and it runs the inherited _StartScene once a start is pending and the
 * scene is loaded.
 */
using UnityEngine;
using System.Collections;
using RoomStateController = CharacterController;
using RoomStateLogic = CharacterControllerLogic;
using System.Collections.Generic;
using Friend;
using Master;

/// <summary>
/// 汎用シーン：モンスター討伐
/// </summary>
public class AnimatorTakeMonsterSubjugationGacha : AnimatorTakeSceneBase
{
    /// <summary>
    /// Updates this instance.
    /// </summary>
    private void Update()
    {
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
    [ContextMenu("InitializeStage")]
    public override void InitializeStage( int option ) 
    {
        // The option value is ignored and 0 is passed to the base; the ContextMenu attribute lets
        // this be run from the component's inspector menu.
        base.InitializeStage( 0 );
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
    [ContextMenu("InitializeAnimation")]
    public override void InitializeAnimation()
    {
        base.InitializeAnimation();

        // カメラの位置調整
        InitializeCamera(true, true, false);

        // 各種アニメーション用データの取得
        if ( isLoadedScene == false && m_isSceneLoading == false ) {

            // Loading is only requested when no scene is loaded or loading; a sceneId of zero or
            // less skips the master lookup, so the result-ball names keep whatever values they
            // already held.
            int sceneId        = masterDataManager.AnimationGachaData.sceneId;
            string loadSceneName = string.Empty;

            if ( sceneId > 0 )
            {
                // 通常のgacha
                loadSceneName = AnimatorTakeGacha.GetSceneName( sceneId );
                GachaSceneData masterData = AnimatorTakeGacha.GetMaster( sceneId );
                
                // These are set before PreLoadInit runs, since it loads exactly these two names.
                masterDataManager.AnimationGachaData.resultBall1 = masterData.ResultBall1;
                masterDataManager.AnimationGachaData.resultBall10 = masterData.ResultBall10;
                LogHelper.Log(" ########################### Scene Id     : "+sceneId+" , "+loadSceneName+" , "+masterData.ResultBallType);
                LogHelper.Log(" ########################### ResultBall1  : "+masterData.ResultBall1);
                LogHelper.Log(" ########################### ResultBall10 : "+masterData.ResultBall10);
            }

            masterDataManager.Instance.DumpTimer("Gacha Start : OK5.0");

            LogHelper.Log(" ########################### load scene name : " + loadSceneName);
            LoadScene( loadSceneName,null);
        }
        
        // Started even when the load is skipped, so a replay still waits on preloading before
        // StartScene.
        RsUtil.StartCoroutineSafe( this, StartAnimationForYield() );
    }

    /// <summary>
    /// コルーチンのYield によるコルーチンの実行
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartAnimationForYield()
    {
        RsUtil.StartCoroutineSafe( this, PreLoadInit(this) );
        // Checked each frame until PreLoadInit clears m_isPreLoading.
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

        m_isPreLoading = false;
       
        yield break;
    }
}
