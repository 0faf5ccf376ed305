/*
 * One entry in the memory list. SetupModel shows a talk's image and name, and a click replays the
 * talk in one of three ways by its type: a streamed movie, a chain of opening animation scenes, or
 * an animator. Every path ends by requesting a new story top screen opened on the memory view of
 * the stored category. The movie path reports back through the movie listener methods, and the
 * scene chain steps through m_scene in OnComplete.
 */
using System;
using UnityEngine;
using Neptune.Movie;

public class UIPartsStoryNoahsMemory : MonoBehaviour, NpMovie.INpMovieListener
{
    private StoryTalkData talkData;
    [SerializeField]
    private UITexture panelTexture;
    [SerializeField]
    private UILabel nameLabel;

    public void SetupModel(int storyTalkId, int categoryId)
    {
        this.categoryId = categoryId;
        talkData = masterDataManager.Instance.GetStoryTalkData(storyTalkId);
        // An unknown id leaves the image and label unset.
        if(talkData == null){ return; }

        RsSingleton<RsAssetManager>.Instance.LoadStoryMemoryMovieImageAsync(talkData.IconBandleName, (x)=>
        {
            panelTexture.mainTexture = x;
        });

        nameLabel.text = talkData.BannerBundleName;
    }

    /// <summary>
    /// Scene ids for the TIMELINE_OP chain, with the current position and the count. OnClick_Movie
    /// fills them and OnComplete advances them.
    /// </summary>
    private string[] m_scene;
    private int m_sceneCnt;
    private int m_sceneMax;
    /// <summary>
    /// Category to reopen when playback ends.
    /// </summary>
    private int categoryId;

    /***
     * 再生
     */
    void OnClick_Movie(){
        switch (talkData.Type)
        {
            case StoryTalkData.TYPE.MOVIE:
                // The music fades out over 1.5 seconds while the screen fades to black. The
                // barrier then blocks input until OnMovieFinish or OnMovieErr hides it.
                SoundManager.BgmStop(1.5f);
                RsGUIManager.CameraFadeBlackOut(UIStory.FADE_OUT_TIME, () =>
                {
                    RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

                    // The movie is streamed from the remote asset address plus TalkName, with this
                    // object as listener.
                    string url = RsAssetBundleController.RemoteUrl + this.talkData.TalkName;
                    NpMovie.ControllerEnabled = true;
                    NpMovie.PlayStreaming(url, this.gameObject, this);
                });
                break;
            case StoryTalkData.TYPE.TIMELINE_OP:
                // TalkName is a comma-separated list of scene ids. For "3,4,5", TryParse fails
                // because of the commas, the split gives three parts, sceneId becomes 3 and
                // m_sceneMax 3. Split yields at least one part, so the first part always sets
                // sceneId, and int.Parse throws if a part is not a whole number.
                int sceneId = 1;
                int result;
                if (int.TryParse(talkData.TalkName, out result))
                {
                    sceneId = result;
                }

                m_scene = talkData.TalkName.Split(',');
                m_sceneCnt = 0;
                m_sceneMax = m_scene.Length;
                if (m_sceneMax > 0)
                {
                    sceneId = int.Parse(m_scene[0]);
                }
               
                RsGUIManager.CameraFadeBlackOut(UIStory.FADE_OUT_TIME,()=>
                {
                    // A newly built tutorial screen with its tutorial turned off replaces the
                    // current screen and hosts the opening animation.
                    RsGUIManager.RemoveScreen(false, null);

                    RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial", true, false, false,// かならず作り直す。
                        delegate(UIScreenTutorial screen)
                        {
                            // チュートリアルを再生しない
                            screen.isEnableTutorial = false;
                        });

                    masterDataManager.AnimationOpeningData.SceneId = sceneId;
                    masterDataManager.AnimationOpeningData.CameraDisable = AnimationOpening.CameraDisableType.DisableFont;
                    masterDataManager.AnimationOpeningData.SkipType = AnimationOpening.OPSkipType.Always;
                    masterDataManager.AnimationOpeningData.PlayStartFadeType = AnimationOpening.FadeType.BlackFadeIn;
                    masterDataManager.AnimationOpeningData.PlayEndFadeType = AnimationOpening.FadeType.ImmediateBlackFadeOut;
                    masterDataManager.AnimationOpeningData.StartFrame = 0;
                    masterDataManager.AnimationOpeningData.SkipDialogStringType = AnimationOpening.OPSkipDialogStringType.Movie;
                    AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.OPENING, 0);
                    // OnComplete runs after the take and plays the next scene, if there is one.
                    AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.OPENING, this.OnComplete);
                });
                break;
            case StoryTalkData.TYPE.ANIMATOR:
				Debug.LogWarning ("@@@@ animator!!!!");
                RsSingleton<UISupporter>.Instance.PlayAnimator( talkData.TalkName , OnCompleteAnimator , true );
                break;
        }
    }

    private void OnCompleteAnimator()
    {
        RsGUIManager.ReqScreen<UIScreenStoryTop>("Story/UIScreenStoryTop", true, false, false, // かならず新規作成
            (screen)=>
            {
                screen.BootMemory(this.categoryId);
            });
    }

    /// <summary>
    /// Steps through the scene list. For "3,4,5", after scene 3 the count is 1 and scene 4 plays,
    /// then scene 5. When the count reaches 3, the stage exits, the tutorial screen is removed, the
    /// music resumes and the story top reopens. Every setting is assigned again before each scene.
    /// </summary>
    private void OnComplete()
    {
        m_sceneCnt++;
        if (m_sceneCnt < m_sceneMax)
        {
            //nextstep
            int sceneId = int.Parse(m_scene[m_sceneCnt]);

            masterDataManager.AnimationOpeningData.SceneId = sceneId;
            masterDataManager.AnimationOpeningData.CameraDisable = AnimationOpening.CameraDisableType.DisableFont;
            masterDataManager.AnimationOpeningData.SkipType = AnimationOpening.OPSkipType.Always;
            masterDataManager.AnimationOpeningData.PlayStartFadeType = AnimationOpening.FadeType.BlackFadeIn;
            masterDataManager.AnimationOpeningData.PlayEndFadeType = AnimationOpening.FadeType.ImmediateBlackFadeOut;
            masterDataManager.AnimationOpeningData.StartFrame = 0;
            masterDataManager.AnimationOpeningData.SkipDialogStringType = AnimationOpening.OPSkipDialogStringType.Movie;
            AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.OPENING, 0);
            AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.OPENING, this.OnComplete);
        }
        else
        {
            AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.OPENING);
            RsGUIManager.RemoveScreen<UIScreenTutorial>(false, true);

            // ミニドラマ終了
            SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM034, 1, true, 1);

            RsGUIManager.ReqScreen<UIScreenStoryTop>("Story/UIScreenStoryTop", true, false, false, //必ず新規に作る
                (screen)=>
                {
                    screen.BootMemory(this.categoryId);
                });
        }
    }

    /// <summary>
    /// Listener callback for a finished stream. It lifts the barrier, restores the music and
    /// rebuilds the story top on the memory view, fading in from black only once the screen is
    /// ready.
    /// </summary>
    public void OnMovieFinish()
    {
        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);

        LogHelper.Log("OnMovieFinish");
        SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM034, 1.0f, true, 1.0f);
        RsGUIManager.ReqScreen<UIScreenStoryTop>("Story/UIScreenStoryTop", true, false, false, //必ず新規に作る
                (screen)=>
                {
                    screen.BootMemory(this.categoryId);
                    RsGUIManager.CameraFadeBlackIn(RsGUIManager.FADE_SPEED.NORMAL);
                });
    }

    /// <summary>
    /// Any playback error returns to the memory view, as a finished movie does.
    /// </summary>
    public void OnMovieErr(string errCode)
    {
        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);

        LogHelper.Log("OnMovieErr errCode = " + errCode);

        OnMovieFinish();
    }

}
