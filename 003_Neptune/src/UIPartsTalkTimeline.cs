/*
 * Plays the opening timeline take between camera fades. PlayTakeOpeningScene stores the fade
 * settings and runs the start fade. It then fills the shared AnimationOpeningData, starts the
 * timeline and executes the OPENING take with ScenePlayEndCallback as its end handler. That
 * handler exits the stage, ends the timeline and runs the end fade with the stored type and time.
 * For the same FadeType, the start and end fade maps call opposite camera fades.
 */
using EndCallback = System.Action;

/// <summary>
/// アニメーション系
/// </summary>
public class UIPartsTalkTimeline : UIPartsTalkBase
{
    /// <summary>
    /// Empty; all play state is set in PlayTakeOpeningScene.
    /// </summary>
    public void Initialize()
    {
    }

    private void InitializeStageOpening()
    {
        AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.OPENING, 0);
    }
    private void ExitStageOpening()
    {
        AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.OPENING);
    }

    /// <summary>
    /// Kept across the asynchronous take so ScenePlayEndCallback can use the same fade time and the
    /// requested end type; a second play before the end overwrites them.
    /// </summary>
    private AnimationOpening.FadeType m_StartFadeType;
    private AnimationOpening.FadeType m_EndFadeType;
    private float m_FadeTime;

    /// <summary>
    /// TimeLineの再生
    /// </summary>
    /// <param name="sceneId"></param>
    /// <param name="FadeTime"></param>
    /// <param name="playStartFadeType"></param>
    /// <param name="PlayEndFadeType"></param>
    /// <param name="skipType"></param>
    /// <param name="startFrame"></param>
    /// <param name="isCameDisable"></param>
    public void PlayTakeOpeningScene(int sceneId, float FadeTime, AnimationOpening.FadeType playStartFadeType, AnimationOpening.FadeType PlayEndFadeType, AnimationOpening.OPSkipType skipType = AnimationOpening.OPSkipType.Non, int startFrame = 0, bool isCameDisable = false)
    {
        m_StartFadeType = playStartFadeType;
        m_EndFadeType = PlayEndFadeType;
        m_FadeTime = FadeTime;
        // Everything in this callback waits until the start fade finishes, or runs at once for
        // FadeType Non.
        CameraFadeAutoStart(FadeTime, m_StartFadeType, () =>
        {
            RsSingleton<TalkManager>.Instance.StartTimeline();
            masterDataManager.AnimationOpeningData.SceneId = sceneId;

            if (isCameDisable) masterDataManager.AnimationOpeningData.CameraDisable = AnimationOpening.CameraDisableType.DisableAll;
            else masterDataManager.AnimationOpeningData.CameraDisable = AnimationOpening.CameraDisableType.Non;
            masterDataManager.AnimationOpeningData.SkipType = skipType;
            masterDataManager.AnimationOpeningData.PlayStartFadeType = playStartFadeType;
            // The data's end fade is always Non; the requested end fade stays in m_EndFadeType and
            // is run by ScenePlayEndCallback after the take ends.
            masterDataManager.AnimationOpeningData.PlayEndFadeType = AnimationOpening.FadeType.Non;
            masterDataManager.AnimationOpeningData.StartFrame = startFrame;



            // The stage is initialized only after the data is filled, then the take is executed
            // with ScenePlayEndCallback as its completion callback.
            InitializeStageOpening();
            AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.OPENING, ScenePlayEndCallback);
        });

    }

    public void ScenePlayEndCallback()
    {
        @LogHelper.Log(">>>>> イベント終わり");
        // Reverses the start order: exit the stage, end the timeline, then run the end fade with
        // an empty callback.
        ExitStageOpening();
        RsSingleton<TalkManager>.Instance.EndTimeline();
        CameraFadeAutoEnd(m_FadeTime, m_EndFadeType, () =>
        {
        });
    }

    /// <summary>
    /// カメラフェードスタート
    /// </summary>
    /// <param name="time"></param>
    /// <param name="playStartFadeType"></param>
    /// <param name="FadeEndCallback"></param>
    void CameraFadeAutoStart(float time, AnimationOpening.FadeType playStartFadeType, EndCallback FadeEndCallback = null)
    {
        // Start fades call the opposite-named camera fade from the end fades: BlackFadeIn starts
        // with CameraFadeBlackOut and ends with CameraFadeBlackIn. FadeType Non and any unlisted
        // type run the callback at once without a fade.
        switch (playStartFadeType)
        {
            case AnimationOpening.FadeType.BlackFadeIn:
                RsGUIManager.CameraFadeBlackOut(time, FadeEndCallback, false);  //クロスフェードなし
                break;
            case AnimationOpening.FadeType.BlackFadeOut:
                RsGUIManager.CameraFadeBlackIn(time, FadeEndCallback, false);  //クロスフェードなし
                break;
            case AnimationOpening.FadeType.WhiteFadeIn:
                RsGUIManager.CameraFadeWhiteOut(time, FadeEndCallback, false);  //クロスフェードなし
                break;
            case AnimationOpening.FadeType.WhiteFadeOut:
                RsGUIManager.CameraFadeWhiteIn(time, FadeEndCallback, false);  //クロスフェードなし
                break;
            default:
                if (FadeEndCallback != null) FadeEndCallback();
                break;
        }
    }
    void CameraFadeAutoEnd(float time, AnimationOpening.FadeType playEndFadeType, EndCallback FadeEndCallback = null)
    {
        // Non and any other unlisted type do nothing here, and the callback is not called.
        switch (playEndFadeType)
        {
            case AnimationOpening.FadeType.BlackFadeIn:
                RsGUIManager.CameraFadeBlackIn(time, FadeEndCallback, false);  //クロスフェードなし
                break;
            case AnimationOpening.FadeType.BlackFadeOut:
                RsGUIManager.CameraFadeBlackOut(time, FadeEndCallback, false);  //クロスフェードなし
                break;
            case AnimationOpening.FadeType.WhiteFadeIn:
                RsGUIManager.CameraFadeWhiteIn(time, FadeEndCallback, false);  //クロスフェードなし
                break;
            case AnimationOpening.FadeType.WhiteFadeOut:
                RsGUIManager.CameraFadeWhiteOut(time, FadeEndCallback, false);  //クロスフェードなし
                break;
        }
    }
}
