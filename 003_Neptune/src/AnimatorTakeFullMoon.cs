/*
 * Plays a Full Moon take whose scene name is the alias of the static SceneType. It overrides
 * LoadScene so that a callback runs after a successful load: the camera fades in over half a
 * second and then the scene start is requested. A failed load skips that and reports the end
 * straight away to the "AnimatorEvent" object's AnimatorEditorController. PlayResult sends the
 * same end notice.
 */
using UnityEngine;
using System;

public class AnimatorTakeFullMoon : AnimatorTakeSceneBase
{
    public enum SCENE_TYPE
    {
        NONE,
        [RsEnumAlias("Fullmoon_Quest_ED_GS")]               QUEST_ED_STAIR,             // 階段で演出
    }

    /// <summary>
    /// Static, so it must be set before InitializeAnimation; for example QUEST_ED_STAIR loads
    /// "Fullmoon_Quest_ED_GS", or "Fullmoon_Quest_ED_GS_Low" on low-performance devices.
    /// </summary>
    public static SCENE_TYPE SceneType = SCENE_TYPE.NONE;

    protected void Update()
    {
        if (m_isSceneLoading && isLoadedScene)
        {
            m_isSceneLoading = false;
            GetAnimationSceneRoot();
            // 不要なAnimationを削除する
            CheckUnnecessaryAMTween();
            SetAnimationSceneRootActive(false);
        }

        if (m_isSceneStart && isLoadedScene)
        {
            m_isSceneStart = false;
            _StartScene();
        }
    }

    // アニメーション開始処理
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
        m_isSceneStart = false;
        if (PerformanceManager.isLowPerformance)
        {
            LoadScene(SceneType.GetAlias() + "_Low", () => { cb_LoadScene(); });
        }
        else
        {
            LoadScene(SceneType.GetAlias(), () => { cb_LoadScene(); });
        }

        // Blacks out right after the async load starts; cb_LoadScene fades back in once loading
        // succeeds.
        CameraFadeBlackOut(0f);
    }

    /// <summary>
    /// StartScene is called only when the 0.5-second fade-in completes.
    /// </summary>
    private void cb_LoadScene()
    {
        CameraFadeBlackIn(0.5f, () =>
        {
            StartScene();
        });
    }

    public void PlayResult()
    {
        _AnimatorEvent();
    }

    protected void _AnimatorEvent()
    {
        LogHelper.Log("[" + Time.frameCount + "] AnimatorBase._AnimatorEvent()");

        // 通知は1つだけ
        GameObject obj = GameObject.Find("AnimatorEvent");
        // Without an "AnimatorEvent" object in the scene, the end is not reported anywhere.
        if (obj == null)
        {
            return;
        }
        AnimatorEditorController animatorEvent = obj.GetComponent<AnimatorEditorController>();
        animatorEvent.EndAnimation(_AnimatorEventParam);
    }

    // シーンの読み込み.
    protected override void LoadScene(string sceneName, Action action = null)
    {
        m_isSceneLoading = true;
        isLoadedScene = false;

        RsAssetManager.LoadLevelAdditiveAsync(sceneName, (x) =>
        {
            if (x)
            {
                isLoadedScene = true;
                if (action != null)
                {
                    action();
                }
            }
            else
            {
                _AnimatorEvent();
            }
        }, _isOff: false);
    }
}
