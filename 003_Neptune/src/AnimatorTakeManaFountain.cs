/*
 * Plays the mana fountain animation scene, choosing its low- or full-quality variant by device
 * performance. InitializeAnimation resets the load and start flags, loads the scene, calls
 * StartScene and blacks out the camera. When Update sees the load finish, it gathers the scene
 * roots, puts the two output items onto the scene's icon objects and then hides the roots. A
 * pending start runs once the scene is loaded.
 */
using UnityEngine;
using System.Collections;
using RoomStateController = CharacterController;
using RoomStateLogic = CharacterControllerLogic;
using System.Collections.Generic;
using Friend;
using GacahEnum = MasterDataTable.CommonRewardType;

/// <summary>
/// 汎用シーン：マナ噴水
/// </summary>
public class AnimatorTakeManaFountain : AnimatorTakeSceneBase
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
            // SetCard runs before the roots are hidden because GameObject.Find only returns active
            // objects.
            SetCard();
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
        // Whatever option is passed, the base is initialised with 0.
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
        base.InitializeAnimation();

        // カメラの位置調整
        InitializeCamera(true, true, false);

        isLoadedScene  = false;
        m_isSceneStart = false;

        // Reset on each play so Update reacts to this load rather than a previous one; the
        // low-performance flag picks the _Low scene variant.
        if( PerformanceManager.isLowPerformance )
        {
            LoadScene( "ManaFountain_GS_Low", null );
        }
        else
        {
            LoadScene( "ManaFountain_GS", null );
        }


        StartScene();

        //最初は黒フェードアウト
        CameraFadeBlackOut(0.0f);
    }

    /// <summary>
    /// ターゲットカードをセットする
    /// </summary>
    private void SetCard()
    {
        // Index 0 of the output material and card id arrays goes to TextureIcon_1 and index 1 to
        // TextureIcon_2, so both arrays need at least two entries.
        SetMaterial( GameObject.Find( "TextureIcon_1" ), masterDataManager.AnimationManaFountainData.OutItemMaterial[ 0 ], masterDataManager.AnimationManaFountainData.OutCardIdArray[ 0 ], false );
        SetMaterial( GameObject.Find( "TextureIcon_2" ), masterDataManager.AnimationManaFountainData.OutItemMaterial[ 1 ], masterDataManager.AnimationManaFountainData.OutCardIdArray[ 1 ], false );
    }

    /// <summary>
    /// キャッシュ
    /// </summary>
    /// <returns></returns>
    public override IEnumerator PreLoadInit(MonoBehaviour monoBehaviour)
    {
        m_isPreLoading = true;
        
        // 再利用する場合はプール
        yield return LoadPrefab( monoBehaviour, FX_UI_COMMON_RESULT_LIGHT_ARMS );
        yield return LoadPrefab( monoBehaviour, FX_UI_SCREEN_LOGINBONUS_NEXTITEM );

        m_isPreLoading = false;
    }
}
