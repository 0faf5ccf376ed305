/*
 * Plays the apple mini-game scene and forwards numbered attacks to the SceneMiniGameApple
 * component on the object named CS. Loading follows the same flag pattern as the other takes. This
 * take's own _StartScene shows the roots, starts the mini-game animation, fades in over two
 * seconds and resumes the timeline.
 */
using UnityEngine;

public class AnimatorTakeMiniGameApple : AnimatorTakeSceneBase
{
    /// <summary>
    /// Updates this instance.
    /// </summary>
    private void Update()
    {
        // Unlike the other takes, no AMTween check runs after the roots are gathered.
        if ( m_isSceneLoading && isLoadedScene )
        {
            m_isSceneLoading = false;
            GetAnimationSceneRoot();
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
        // The option argument is ignored and 0 is passed to the base.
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
        GameObject miniGameObject_AppleGame = GameObject.Find( "CS" );

        isLoadedScene  = false;
        m_isSceneStart = false;

        if( PerformanceManager.isLowPerformance )
        {
            LoadScene( "MiniGameApple_GS_Low", null );
        }
        else
        {
            LoadScene( "MiniGameApple_GS", null );
        }

        StartScene();

        //最初は黒フェードアウト
        CameraFadeBlackOut(0.0f);
    }

    protected override void _StartScene()
    {
        // The roots are shown before the search, since GameObject.Find skips inactive objects.
        SetAnimationSceneRootActive(true);
        
        GameObject miniGameObject_AppleGame = GameObject.Find( "CS" );
        if ( miniGameObject_AppleGame != null )
        {
            SceneMiniGameApple sceneMiniGameApple = miniGameObject_AppleGame.GetComponent<SceneMiniGameApple>();
            sceneMiniGameApple.StartAnimation();
        }
        // The fade-in here lasts 2 seconds, against the immediate black-out done in
        // InitializeAnimation.
        CameraFadeBlackIn( 2.0f );
        
        RsUtil.StartCoroutineSafe( this, AnimatorTimelineResume()  );
    }

    /// <summary>
    /// Attack the specified num.
    /// </summary>
    /// <param name="num">Number.</param>
    public void Attack( int num )
    {
        // If CS is not found, the call does nothing.
        GameObject miniGameObject_AppleGame = GameObject.Find( "CS" );
        if ( miniGameObject_AppleGame != null )
        {
            SceneMiniGameApple sceneMiniGameApple = miniGameObject_AppleGame.GetComponent<SceneMiniGameApple>();
            // Only 1, 2 and 3 map to an attack; any other number is ignored.
            switch ( num )
            {
              case 1 :
                sceneMiniGameApple.Attack1();
                break;
              case 2 :
                sceneMiniGameApple.Attack2();
                break;
              case 3 :
                sceneMiniGameApple.Attack3();
                break;
            }
        }
    }
}
