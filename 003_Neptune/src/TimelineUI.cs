/*
 * Pauses the timeline, runs a black or white camera fade in or out through RsGUIManager, and
 * resumes the timeline when the fade finishes. Each public entry saves the current time scale and
 * starts _StartFade, which waits one frame before fading. The completion callback resumes the
 * timeline with the time scale at zero for one frame.
 */
using UnityEngine;
using System.Collections;

public class TimelineUI : MonoBehaviour
{
	public enum FADE_TYPE
	{
		BLACK_IN,
		BLACK_OUT,
		WHITE_IN,
		WHITE_OUT,
	}

	//会話前のレジュメ
	private string m_ResumeTrackName;
	private float m_ResumeTime;
	private float m_keppTimeScale;

    /// <summary>
    /// タイムラインを止めて、黒フェードインを開始
    /// </summary>
    /// <param name="FadeTime">フェード時間</param>
    public void StartBlackFadeIn( float FadeTime ) {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime = AnimatorTimeline.runningTime + 2 / 30f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;

        RsUtil.StartCoroutineSafe(this, _StartFade(FadeTime , FADE_TYPE.BLACK_IN ));
    }

	public void StartBlackFadeOut( float FadeTime )
	{
		m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
		m_ResumeTime = AnimatorTimeline.runningTime + 2 / 30f;
		AnimatorTimeline.Pause();
		m_keppTimeScale = Time.timeScale;

        RsUtil.StartCoroutineSafe( this, _StartFade( FadeTime , FADE_TYPE.BLACK_OUT ) );
	}

    public void StartWhiteFadeIn( float FadeTime )
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime = AnimatorTimeline.runningTime + 2 / 30f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;

        RsUtil.StartCoroutineSafe( this, _StartFade( FadeTime , FADE_TYPE.WHITE_IN ) );
    }

    public void StartWhiteFadeOut( float FadeTime )
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        m_ResumeTime = AnimatorTimeline.runningTime + 2 / 30f;
        AnimatorTimeline.Pause();
        m_keppTimeScale = Time.timeScale;

        RsUtil.StartCoroutineSafe( this, _StartFade( FadeTime , FADE_TYPE.WHITE_OUT ) );
    }

    /// <summary>
    /// フェード
    /// </summary>
    /// <param name="FadeTime"></param>
    /// <param name="FadeType"></param>
    /// <returns></returns>
    IEnumerator _StartFade( float FadeTime , FADE_TYPE FadeType ) {
        // The single-pass loop yields once, so the fade starts on the next frame.
        for ( int i = 0 ; i < 1 ; i++ )
            yield return null;

		// Without an RsGUIManager instance, no fade runs and the timeline resumes at once.
		if (RsSingleton<RsGUIManager>.Instance != null)
		{
			switch (FadeType)
			{
				case FADE_TYPE.BLACK_IN:
					RsGUIManager.CameraFadeBlackIn(FadeTime, () =>
					{
						EventEndCallback(0);
					});
					break;
				case FADE_TYPE.BLACK_OUT:
					RsGUIManager.CameraFadeBlackOut(FadeTime, () =>
					{
						EventEndCallback(0);
					});
					break;
				case FADE_TYPE.WHITE_IN:
					RsGUIManager.CameraFadeWhiteIn(FadeTime, () =>
					{
						EventEndCallback(0);
					});
					break;
				case FADE_TYPE.WHITE_OUT:
					RsGUIManager.CameraFadeWhiteOut(FadeTime, () =>
					{
						EventEndCallback(0);
					});
					break;
			}
		}
		else
		{
			EventEndCallback(0);
		}

		// This runs right after the fade call returns, not when the fade ends. In the no-manager
		// branch, it restores the value that EventEndCallback has just saved.
		Time.timeScale = m_keppTimeScale;
	}

    void EventEndCallback(int val)
    {
        LogHelper.Log("ZZZZ EventEndCallback");
        
        // Overwrites the scale saved by the entry method with the one in effect now, then zeroes
        // it while Resume runs. AnimatorTimelineResume puts it back one frame later.
        m_keppTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        AnimatorTimeline.Resume();
		RsUtil.StartCoroutineSafe(this, AnimatorTimelineResume());
    }

	IEnumerator AnimatorTimelineResume()
	{
		for(int i = 0; i < 1; i++)
			yield return null;
        Time.timeScale = m_keppTimeScale;
    }
}
