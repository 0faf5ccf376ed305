/*
 * Plays the job-change animation scene, loading a low- or full-quality variant depending on
 * PerformanceManager.isLowPerformance. InitializeAnimation resets the loaded and start flags,
 * requests the load without a callback, calls StartScene immediately and blacks out the camera.
 * Update then hides the scene roots once loading completes, and it runs _StartScene when a start
 * is pending and the scene is loaded. PreLoadInit separately caches the skeleton prefabs of the
 * two avatars in AnimationJobChangeData.
 */
using UnityEngine;
using System.Collections;
using RoomStateController = CharacterController;
using RoomStateLogic = CharacterControllerLogic;
using System.Collections.Generic;
using Friend;
using GacahEnum = MasterDataTable.CommonRewardType;

/// <summary>
/// 汎用シーン：転職
/// </summary>
public class AnimatorTakeJobChange : AnimatorTakeSceneBase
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
    public override void InitializeStage( int option )
    {
        // The option argument is ignored; the base always receives 0.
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
    public override void InitializeAnimation()
    {
        // 再生ごとに初期化
        base.InitializeAnimation();

        // カメラの位置調整
        InitializeCamera(true, true, false);
        
        // Reset on every play so Update waits for this new load instead of acting on the previous
        // one.
        isLoadedScene  = false;
        m_isSceneStart = false;

        if( PerformanceManager.isLowPerformance )
        {
            LoadScene( "JobChange_GS_Low", null );
        }
        else
        {
            LoadScene( "JobChange_GS", null );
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
        LogHelper.Log( "dev_log ::::: JobChange PreLoadInit 1" );
        m_isPreLoading = true;

        // MyAvatarId must hold at least two entries, because indexes 0 and 1 are read.
        AvatarSkeletonData avatarSkeletonData1 = masterDataManager.Instance.GetAvatarSkeletonData( masterDataManager.AnimationJobChangeData.MyAvatarId[ 0 ] );
        AvatarSkeletonData avatarSkeletonData2 = masterDataManager.Instance.GetAvatarSkeletonData( masterDataManager.AnimationJobChangeData.MyAvatarId[ 1 ] );

        // The skeletons load one after the other, and m_isPreLoading stays true until both finish.
        yield return LoadPrefabSkeleton( monoBehaviour, avatarSkeletonData1.Filename );
        yield return LoadPrefabSkeleton( monoBehaviour, avatarSkeletonData2.Filename );
        
        LogHelper.Log( "dev_log ::::: JobChange PreLoadInit 2" );
        m_isPreLoading = false;
    }
}
