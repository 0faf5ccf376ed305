/*
 * Pauses the animation timeline to show story talk windows through TalkManager on the
 * "UIScreenStory" screen, and resumes it when the talk ends. A plain talk pauses the timeline
 * first. The no-stop variant starts the talk without pausing. A select talk fully stops the
 * timeline and tweens, then hands the chosen number to the story take. The track setters and the
 * select callback forward to the AnimatorTakeStory cached at Start, so they need a "Take_Story"
 * object with that component.
 */
using UnityEngine;

/// <summary>
/// ストーリーのトークウインドウ開始
/// </summary>
public class TimelineStoryTalkWindow : AnimatorBase
{
	private AnimatorTakeStory m_take_Story;

	private string m_ResumeTrackName;
	private float m_ResumeTime;
	private float m_keppTimeScale;

	void Start ()
	{
		// アニメーションを取得
		m_take_Story = null;
		GameObject take = GameObject.Find("Take_Story");
		if (take == null)
		{
			return;
		}

		// m_take_Story stays null when "Take_Story" is missing, and every method that forwards to
		// it depends on this being set.
		m_take_Story = take.GetComponent<AnimatorTakeStory>();
	}
	/// <summary>
	/// タイムラインを止めて、会話ウインドを開始
	/// </summary>
	/// <param name="TrackName">会話押下時</param>
	public void StartTalkWindowAndTimeLineStop(string EventId, string GroupId)
	{
		m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
		// 2 / 30f is float division, about 0.0667. Written as 2 / 30, it would be integer division
		// and add zero.
		m_ResumeTime = AnimatorTimeline.runningTime + 2 / 30f;
		AnimatorTimeline.Pause();
		// StartTalkWindow puts back the time scale captured here right after the talk starts.
		m_keppTimeScale = Time.timeScale;

		StartTalkWindow(EventId, GroupId);
	}
	/// <summary>
	/// タイムラインを止めて、会話ウインドを開始
	/// とりあえず複製しましたタイムスキップ中にタイムライン停止するのを防止するためです
	/// </summary>
	/// <param name="TrackName">会話押下時</param>
	public void StartTalkWindowAndTimeLineNoStop(string EventId, string GroupId)
	{
		m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
		m_ResumeTime = AnimatorTimeline.runningTime + 2 / 30f;
		m_keppTimeScale = Time.timeScale;

		// The timeline keeps running here, and NextInputStop is passed to StartTalk as true.
		StartTalkWindow(EventId, GroupId ,true);
	}

	/// <summary>
	/// タイムラインを止めて、会話ウインドを開始
	/// </summary>
	/// <param name="TrackName">会話押下時</param>
	public void StopTimeLineAndTalkEndWait() 
	{
		// Pauses only when TalkManager reports its next-page input stop, then clears that flag, so
		// each setting of the flag gives one pause. Otherwise it only logs.
		if (RsSingleton<TalkManager>.Instance.GetNextPageInputStop())
		{
			m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
			m_ResumeTime = AnimatorTimeline.runningTime + 2 / 30f;
			AnimatorTimeline.Pause();

			RsSingleton<TalkManager>.Instance.SetNextPageInputStop(false);
		}
		else
		{
			LogHelper.Log("StopTimeLineAndTalkEndWait = no stop");
		}
	}
	/// <summary>
	/// 選択肢か会話に使用する。
	/// 　うまく選択されないバグがあるので
	///  内部でアニメーションを勝手に止める
	///  この準備はアニメーション内部で止めているつもり疑惑
	/// </summary>
	/// <param name="TrackName">会話押下時</param>
	public void StartSelectTalkWindowAndTimeLineStop(string EventId, string GroupId)
	{
		// Pause, Stop and AMTween.Stop all run before the choice window opens, so no timeline or
		// tween keeps playing under the choice.
		AnimatorTimeline.Pause();
		AnimatorTimeline.Stop();
		AMTween.Stop();
		StartSelectTalkWindow(EventId, GroupId);
	}
	
	void StartTalkWindow(string EventId , string GroupId , bool NextInputStop = false)
	{
		LogHelper.Log("StartTalkWindow " + EventId + "   " + GroupId);
		GameObject obj = GameObject.Find("UIScreenStory");
		// The "UIScreenStory" object must exist, because its transform is used without a null
		// check.
		RsSingleton<TalkManager>.Instance.SetEventData(obj.transform, EventId);

		//2016/07/20 ストーリーの操作無効では表示を変えるように要求
		RsSingleton<TalkManager>.Instance.SetForceInputIcon(true);

		// The talk result is ignored; any end of the talk resumes the timeline.
		RsSingleton<TalkManager>.Instance.StartTalk(GroupId, (x) =>
		{
			EventEndCallback();
		}
		, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0.0f, NextInputStop);
		// This runs as soon as StartTalk returns, not when the talk ends. Both callers set
		// m_keppTimeScale before calling.
		Time.timeScale = m_keppTimeScale;
	}
	
	public void StartSelectTalkWindow(string EventId , string GroupId)
	{
		GameObject obj = GameObject.Find("UIScreenStory");
		RsSingleton<TalkManager>.Instance.SetEventData(obj.transform, EventId);
		RsSingleton<TalkManager>.Instance.StartTalk(GroupId, (x) =>
		{
			// The talk result x is passed on as the selection number, which the story take uses to
			// pick where to resume.
			EventSelectEndCallback(x);
		}
		, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0.0f, false);
		//2016/07/20 ストーリーの操作無効では表示を変えるように要求
		RsSingleton<TalkManager>.Instance.SetForceInputIcon(true);
	}
	

	/// <summary>
	/// オープニングの開始結果に応じて、選択肢を変更する
	/// 　現在はNoの流れのみを使用する
	/// </summary>
	/// <param name="trackNameYes">Yサクセス</param>
	/// <param name="frameYes">Yフレーム</param>
	/// <param name="trackNameNo">Nノーリザルト</param>
	/// <param name="frameNo">Nフレーム</param>
	public void SetYesNoNextTrack ( string trackNameYes , int frameYes , string trackNameNo , int frameNo ) 
	{
		m_take_Story.SetYesNoNextTrack ( trackNameYes , frameYes , trackNameNo , frameNo );
	}

	/// <summary>
	/// オープニングの開始結果に応じて、選択肢を変更する(代用する)
	/// </summary>
	/// <param name="trackName1">選択肢1トラック名</param>
	/// <param name="frame1">選択肢1フレーム</param>
	/// <param name="trackName2">選択肢2トラック名</param>
	/// <param name="frame2">選択肢2フレーム</param>
	/// <param name="trackName3">選択肢3トラック名</param>
	/// <param name="frame3">選択肢3フレーム</param>
	public void SetNextTrack( string trackName1 ,int frame1,  string trackName2 , int frame2,string trackName3,int frame3 ) 
	{
		m_take_Story.SetNextTrack ( trackName1 , frame1 ,trackName2 , frame2,trackName3 , frame3 );
	}

	/// <summary>
	/// トークウインドウ時の終了に伴うコールバック
	/// </summary>
	void EventEndCallback()
	{
		LogHelper.Log("EventEndCallback");
		AnimatorTimeline.Resume();
	}
	
	void EventSelectEndCallback(int selectno)
	{
		LogHelper.Log("ZZZ :selectno " + selectno);
		m_take_Story.PlayResumesSceneForSendMessage(selectno);
	}

	void AnimatorTimelineResume()
	{
		Time.timeScale = m_keppTimeScale;
	}

	void CanceledAMTweens()
	{
		// Cancels AMTweens on every object tagged "AnimationSceneRoot", skipping null entries.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("AnimationSceneRoot"))
		{
			if (go != null)
			{
				AnimatorBase.CancelAMTweens(go);
			}
		}
	}
}
