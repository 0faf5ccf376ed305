/*
 * Plays the blacksmith take that matches the current card inventory process. The process type maps
 * to an animation name, and that name maps to a scene, with "_Low" appended on low-performance
 * devices. The scene is loaded additively and its start requested straight away. Update prepares
 * the loaded scene, including putting the master data's card id texture on the "CardMaterial"
 * object, then calls _StartScene once loading is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimatorTakeBlacksmith : AnimatorTakeSceneBase
{
    static Dictionary<string, int> dxs;

    void Update()
    {
        if (m_isSceneLoading && isLoadedScene)
        {
            m_isSceneLoading = false;

            GetAnimationSceneRoot();
            CheckUnnecessaryAMTween();
            // Runs before the root is deactivated, because GameObject.Find only finds active
            // objects.
            SetCardTexture(GameObject.Find("CardMaterial"), masterDataManager.AnimationBlacksmithData.CardId, false);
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

        InitializeCamera(true, true, false);

        string animationName = string.Empty;
        string sceneName = string.Empty;

        isLoadedScene = false;
        m_isSceneStart = false;
        // For example, SkillEnhance gives "SkillEnhance", then "BlacksmithSkillEnhance_GS", and on
        // a low-performance device "BlacksmithSkillEnhance_GS_Low".
        switch (masterDataManager.Instance.CurrentCardInventoryType)
        {
            case masterDataManager.ProcessType.Enhance:
                animationName = "Enhance";
                break;
            case masterDataManager.ProcessType.SkillEnhance:
                animationName = "SkillEnhance";
                break;
            case masterDataManager.ProcessType.LimitBreak:
                animationName = "LimitBreak";
                break;
            case masterDataManager.ProcessType.Decomposition:
                animationName = "Decomposition";
                break;
            // Any other process type leaves animationName empty, so the second switch also leaves
            // sceneName empty.
            default:
                break;
        }
        switch (animationName)
        {
            case "Enhance":
                sceneName = "BlacksmithEnhance_GS";
                break;
            case "SkillEnhance":
                sceneName = "BlacksmithSkillEnhance_GS";
                break;
            case "LimitBreak":
                sceneName = "BlacksmithLimitBreak_GS";
                break;
            case "Decomposition":
                sceneName = "BlacksmithDecomposition_GS";
                break;
            default:
                break;
        }

        if (PerformanceManager.isLowPerformance)
        {
            sceneName += "_Low";
        }

        // No preload happens here. StartScene is called right after the load begins, but
        // _StartScene itself only runs from Update once isLoadedScene is true.
        LoadScene(sceneName);
        StartScene();
    }

    /// <summary>
    /// Loads the two effect prefabs in sequence, holding m_isPreLoading true until both are done.
    /// </summary>
    public override IEnumerator PreLoadInit(MonoBehaviour monoBehaviour)
    {
        m_isPreLoading = true;
        yield return LoadPrefab(monoBehaviour, FX_UI_COMMON_RESULT_LIGHT_ARMS);
        yield return LoadPrefab(monoBehaviour, FX_UI_SCREEN_LOGINBONUS_NEXTITEM);
        m_isPreLoading = false;
    }
}
