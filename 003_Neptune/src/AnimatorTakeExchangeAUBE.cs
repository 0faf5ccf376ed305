/*
 * Plays the AUBE exchange take. It loads the low-performance or normal scene additively, requests
 * the start at once and blacks out the camera instantly. Update prepares the root after loading
 * and runs _StartScene once the scene is ready.
 */
using UnityEngine;

public class AnimatorTakeExchangeAUBE : AnimatorTakeSceneBase
{
    void Update()
    {
        if (m_isSceneLoading && isLoadedScene)
        {
            m_isSceneLoading = false;

            GetAnimationSceneRoot();
            CheckUnnecessaryAMTween();
            SetAnimationSceneRootActive(false);
        }

        if (m_isSceneStart && isLoadedScene)
        {
            m_isSceneStart = false;
            _StartScene();
        }
    }

    public override void InitializeStage(int option)
    {
        base.InitializeStage(option);
    }

    public override void ExitStage()
    {
        base.ExitStage();
        UnloadScene();
    }

    /// <summary>
    /// Exposed in the context menu so the take can be run from the inspector.
    /// </summary>
    [UnityEngine.ContextMenu("InitializeAnimation")]
    public override void InitializeAnimation()
    {
        base.InitializeAnimation();

        InitializeCamera(true, true, false);

        isLoadedScene = false;
        m_isSceneStart = false;
        if (PerformanceManager.isLowPerformance)
        {
            LoadScene("ExchangeAUBE_GS_Low");
        }
        else
        {
            LoadScene("ExchangeAUBE_GS");
        }

        // Requested before loading finishes; the flag checks in Update hold _StartScene back until
        // isLoadedScene is set.
        StartScene();

        CameraFadeBlackOut(0f);
    }
}
