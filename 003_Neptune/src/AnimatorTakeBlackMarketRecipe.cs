/*
 * Plays the black market recipe take. It loads the low-performance or normal scene additively,
 * preloads two gacha recipe prefabs, then requests the start. Update polls shared flags: once the
 * scene is loaded it finds the root, prunes AMTween animations and deactivates the root, and once
 * a start is requested on a loaded scene it calls _StartScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimatorTakeBlackMarketRecipe : AnimatorTakeSceneBase
{
    /// <summary>
    /// Both checks can pass in one frame; root setup then runs first, so _StartScene sees the
    /// prepared root.
    /// </summary>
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

    /// <summary>
    /// The option is ignored, and 0 is always passed to the base.
    /// </summary>
    public override void InitializeStage(int option)
    {
        base.InitializeStage(0);
    }

    public override void ExitStage()
    {
        base.ExitStage();
        UnloadScene();
    }

    public override void InitializeAnimation()
    {
        base.InitializeAnimation();

        InitializeCamera(true, true, false);

        isLoadedScene = false;
        m_isSceneStart = false;
        if (PerformanceManager.isLowPerformance)
        {
            LoadScene("BlackMarketRecipe_GS_Low");
        }
        else
        {
            LoadScene("BlackMarketRecipe_GS");
        }

        RsUtil.StartCoroutineSafe(this, StartAnimationForYield());
    }

    /// <summary>
    /// Waits a frame at a time, logging each frame, until PreLoadInit clears m_isPreLoading;
    /// StartScene and the instant black-out come only after both prefabs have loaded.
    /// </summary>
    private IEnumerator StartAnimationForYield()
    {
        RsUtil.StartCoroutineSafe(this, PreLoadInit(this));

        while (m_isPreLoading)
        {
            LogHelper.Log("LoadPrefab / IsPreLoading .....");
            yield return null;
        }
        StartScene();

        CameraFadeBlackOut(0f);
    }

    /// <summary>
    /// Loads the two prefabs one after another; the flag stays true until the second finishes.
    /// </summary>
    public override IEnumerator PreLoadInit(MonoBehaviour monoBehaviour)
    {
        m_isPreLoading = true;
        yield return LoadPrefab(monoBehaviour, GACHA_RECIPE_RESULT_1);
        yield return LoadPrefab(monoBehaviour, GACHA_RECIPE_RESULT_10);
        m_isPreLoading = false;
    }
}
