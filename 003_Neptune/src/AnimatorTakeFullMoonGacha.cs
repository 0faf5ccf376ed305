/*
 * Plays the Full Moon gacha take. It loads the low-performance or normal gacha scene additively,
 * requests the start at once and blacks out the camera instantly; Update prepares the root after
 * loading and calls _StartScene once the scene is ready.
 */
using UnityEngine;

public class AnimatorTakeFullMoonGacha : AnimatorTakeSceneBase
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

    public override void InitializeAnimation()
    {
        base.InitializeAnimation();

        InitializeCamera(true, true, true);

        isLoadedScene = false;
        if (PerformanceManager.isLowPerformance)
        {
            LoadScene("Gacha_GS_Low");
        }
        else
        {
            LoadScene("Gacha_GS");
        }

        // Requested straight after the load begins; _StartScene still waits in Update until
        // isLoadedScene is true.
        StartScene();

        CameraFadeBlackOut(0f);
    }
}
