/*
 * Drives the opening and tutorial timeline around talk windows, choices and dialogs. Each entry
 * point pauses the AnimatorTimeline, or fully stops it for choices, then shows a TalkManager talk
 * on the "UIScreenTutorial" screen or a GUI dialog. The completion callback resumes the timeline.
 * Talk text gets macros filled from masterDataManager for the user's job, its upper job name and
 * total status. The gacha entry picks a talk group by the rarity of the card in the opening data,
 * and choice results go to the AnimatorTakeOpening cached at Start. The end callbacks set
 * Time.timeScale to zero around the resume and then restore the saved scale, logging frame and
 * scale values along the way.
 */
using System;
using UnityEngine;

/// <summary>
/// タイムライン：会話選択肢
/// </summary>
public class TimelineTalkWindow : AnimatorBase
{
	/// <summary>
	/// フリーパスの場合に大事な働き
	/// </summary>
	[SerializeField] bool _IsSkipDebug = false;

	/// <summary>
	/// オープニングの働き
	/// </summary>
	private AnimatorTakeOpening m_take_Opening;

	//会話前のレジュメ
	private string m_ResumeTrackName;
	private float m_ResumeTime;
	/// <summary>
	/// Only the two end callbacks write m_keppTimeScale; the entry methods only log it.
	/// </summary>
	private float m_keppTimeScale;

    void Start()
    {
        /// アニメーションを取得
        m_take_Opening = null;
        GameObject take = GameObject.Find("Take_Opening");
        if (take == null)
        {
            return;
        }

        // m_take_Opening stays null unless a "Take_Opening" object with AnimatorTakeOpening
        // exists. SetYesNoNextTrack, SetNextTrack and the choice callback all use it.
        m_take_Opening = take.GetComponent<AnimatorTakeOpening>();
    }

    /// <summary>
    /// タイムラインを止めて、会話ウインドを開始
    /// </summary>
    /// <param name="TrackName">会話押下時</param>
    public void StartTalkWindowAndTimeLineStop(string EventId, string GroupId)
    {
        m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
        // 2 / 30f is float division, about 0.0667. With integer 2 / 30 the offset would be zero.
        m_ResumeTime = AnimatorTimeline.runningTime + 2 / 30f;
        AnimatorTimeline.Pause();

        StartTalkWindow(EventId, GroupId);
		LogHelper.Log ( string.Format ( "StStop Frm:{0} Ts:{1} Ks:{2} " , Time.frameCount , Time.timeScale , m_keppTimeScale ) );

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

        // Leaves the timeline running and passes NextInputStop to StartTalk as true.
        StartTalkWindow(EventId, GroupId, true);
    }

    /// <summary>
    /// タイムラインを止めて、会話ウインドを開始
    /// </summary>
    /// <param name="TrackName">会話押下時</param>
    public void StopTimeLineAndTalkEndWait() 
	{
		// Uses the same one-shot flag handling: it pauses only when TalkManager's next-page input
		// stop is set, and then clears that flag.
		if ( RsSingleton<TalkManager>.Instance.GetNextPageInputStop () ) {
			m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
			m_ResumeTime = AnimatorTimeline.runningTime + 2 / 30f;
			AnimatorTimeline.Pause ();

			RsSingleton<TalkManager>.Instance.SetNextPageInputStop ( false );

			LogHelper.Log ( string.Format ( "Stop&Wait Frm:{0} Ts:{1} Ks:{2} " , Time.frameCount , Time.timeScale , m_keppTimeScale ) );
		} else {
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
        // Pause, Stop and AMTween.Stop all run before the choice window, so nothing keeps
        // animating behind it.
        AnimatorTimeline.Pause();
        AnimatorTimeline.Stop();
        AMTween.Stop();
        StartSelectTalkWindow(EventId, GroupId);

		LogHelper.Log ( string.Format ( "StSl&Stop Frm:{0} Ts:{1} Ks:{2} " , Time.frameCount , Time.timeScale , m_keppTimeScale ) );
	}

	/// <summary>
	/// ガチャ演出
	/// </summary>
	/// <param name="EventId"></param>
	/// <param name="RGroupId"></param>
	/// <param name="RRGroupId"></param>
	/// <param name="SRGroupId"></param>
	public void StartGachaTalkWindowAndTimeLineStop ( string EventId , string RGroupId , string RRGroupId, string SRGroupId ) {
		// The R group is the default. It is kept when the card data is null or when the rarity is
		// not STAR2, STAR3 or STAR4.
		string GroupId = RGroupId;
		CardData data = masterDataManager.Instance.GetCardData ( masterDataManager.AnimationOpeningData.OutCard );
		if ( data != null ) {
			// Example: a STAR3 card picks RRGroupId, a STAR4 card picks SRGroupId, and a STAR2
			// card keeps RGroupId.
			if ( data.Rare == CardData.eCardRare.STAR2 ) {
				GroupId = RGroupId;
			} else if ( data.Rare == CardData.eCardRare.STAR3 ) {
				GroupId = RRGroupId;
			} else if ( data.Rare == CardData.eCardRare.STAR4 ) {
				GroupId =SRGroupId;
			}

		}
		m_ResumeTrackName = AnimatorTimeline.nowPlayingTake;
		m_ResumeTime = AnimatorTimeline.runningTime + 2 / 30f;
		// Pauses in the same way as StartTalkWindowAndTimeLineStop, and the end of the talk
		// resumes through EventEndCallback.
		AnimatorTimeline.Pause ();

		StartTalkWindow ( EventId , GroupId );
		LogHelper.Log ( string.Format ( "StGaTw Frm:{0} Ts:{1} Ks:{2} " , Time.frameCount , Time.timeScale , m_keppTimeScale ) );
	}

    void StartTalkWindow(string EventId, string GroupId , bool NextInputStop = false)
    {
		LogHelper.Log ( string.Format ( "StTw Frm:{0} Ts:{1} Ks:{2} " , Time.frameCount , Time.timeScale , m_keppTimeScale ) );
		LogHelper.Log("StartTalkWindow " + EventId + "   " + GroupId);
        GameObject obj = GameObject.Find("UIScreenTutorial");
        // The screen lookup is null-checked here, so a missing "UIScreenTutorial" only skips
        // SetEventData and the talk still starts.
        if( obj != null)
        {
            RsSingleton<TalkManager>.Instance.SetEventData(obj.transform, EventId);
        }
        // Each macro is added only when its data source is present; a missing job or status leaves
        // that macro unset.
        if (masterDataManager.Instance != null)
        {
            if (masterDataManager.Instance.UserJob != null)
            {
                JobData jobData = masterDataManager.Instance.GetJobData(masterDataManager.Instance.UserJob.jobId);
                if (jobData != null)
                {
                    RsSingleton<TalkManager>.Instance.AddMacro("SELECT_JOB", jobData.JobName);
                    RsSingleton<TalkManager>.Instance.AddMacro("SELECT_JOB_UPPER", RsSingleton<TutorialManager>.Instance.UpperJobName(jobData.JobId));
                }
            }
            if (masterDataManager.Instance.UserStatus != null)
            {
                uUserStatus stats = masterDataManager.Instance.UserStatus;
                if (stats != null && stats.playerInfo != null && stats.playerInfo.userCardStatus != null)
                {
                    // "{0:#,0}" adds group separators and no decimals, so a total of 1234567
                    // prints as "1,234,567" under a culture that groups with commas.
                    RsSingleton<TalkManager>.Instance.AddMacro("TOTAL_STATUS", string.Format("{0:#,0}", stats.playerInfo.userCardStatus.totalStatus));
                }
            }
        }

        RsSingleton<TalkManager>.Instance.SetForceInputIcon(true);

        // The talk result is ignored; any end of the talk goes to EventEndCallback.
        RsSingleton<TalkManager>.Instance.StartTalk(GroupId, (x) =>
        {
            EventEndCallback();
        }
        , TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0.0f, NextInputStop);
    }

    public void StartSelectTalkWindow(string EventId, string GroupId)
    {
        GameObject obj = GameObject.Find("UIScreenTutorial");
        if (obj != null)
        {
            RsSingleton<TalkManager>.Instance.SetEventData(obj.transform, EventId);
        }

        RsSingleton<TalkManager>.Instance.SetForceInputIcon(true);

        // x is the talk result, passed on as the selection number.
        RsSingleton<TalkManager>.Instance.StartTalk(GroupId, (x) =>
        {
            EventSelectEndCallback(x);
        }
        , TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0.0f, false);
		LogHelper.Log ( string.Format ( "StSlTw Frm:{0} Ts:{1} Ks:{2} " , Time.frameCount , Time.timeScale , m_keppTimeScale ) );

    }

    /// <summary>
    /// オープニングの開始結果に応じて、選択肢を変更する
    /// 　現在はNoの流れのみを使用する
    /// </summary>
    /// <param name="trackNameYes">Yサクセス</param>
    /// <param name="frameYes">Yフレーム</param>
    /// <param name="trackNameNo">Nノーリザルト</param>
    /// <param name="frameNo">Nフレーム</param>
    public void SetYesNoNextTrack( string trackNameYes, int frameYes, string trackNameNo ,int frameNo ) 
	{
		m_take_Opening.SetYesNoNextTrack ( trackNameYes,frameYes,trackNameNo,frameNo );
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
		m_take_Opening.SetNextTrack ( trackName1 , frame1 ,trackName2 , frame2,trackName3 , frame3 );
	}

    /// <summary>
    /// トークウインドウ時の終了に伴うコールバック
    /// </summary>
    void EventEndCallback()
    {
        LogHelper.Log("EventEndCallback");

		// Time.timeScale is zero only while AnimatorTimeline.Resume runs. AnimatorTimelineResume
		// puts back the value saved here within the same call.
		m_keppTimeScale = Time.timeScale;
		Time.timeScale = 0f;

        AnimatorTimeline.Resume();
		AnimatorTimelineResume();

		LogHelper.Log ( string.Format ( "Evnt Frm:{0} Ts:{1} Ks:{2} " , Time.frameCount , Time.timeScale , m_keppTimeScale ) );
	}
	
	void EventSelectEndCallback(int selectno)
	{
        LogHelper.Log("ZZZ :selectno "+ selectno);
        
        m_keppTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        // The opening take gets the selection number to choose where to resume. The time scale is
        // held at zero during that call and restored right after.
        m_take_Opening.PlayResumesSceneForSendMessage(selectno);
		AnimatorTimelineResume ();

		LogHelper.Log ( string.Format ( "EvntCb Frm:{0} Ts:{1} Ks:{2} " , Time.frameCount , Time.timeScale , m_keppTimeScale ) );
	}

	void AnimatorTimelineResume()
	{
		Time.timeScale = m_keppTimeScale;
		LogHelper.Log ( string.Format ( "ResumeTl Frm:{0} Ts:{1} Ks:{2} " , Time.frameCount , Time.timeScale , m_keppTimeScale ) );
	}

	void CanceledAMTweens()
	{
		// Cancels AMTweens on each object tagged "AnimationSceneRoot", skipping null entries.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("AnimationSceneRoot"))
		{
			if (go != null)
			{
				AnimatorBase.CancelAMTweens(go);
			}
		}

		LogHelper.Log ( string.Format ( "CancelTw Frm:{0} Ts:{1} Ks:{2} " , Time.frameCount , Time.timeScale , m_keppTimeScale ) );

	}

	/// <summary>
	/// ギルドバトル用のチャンネル選択ウインドウを出す
	/// 
	/// </summary>
	public void StartSelectWindowGuildBattleChannel()
	{
		//選択肢の前の挙動を止める
		AnimatorTimeline.Pause();

		//ダイアログを出す
		UIDialogMsgGuildBattleChannel dlg;
	 
		// The dialog's int result is ignored; whatever the dialog passes, the timeline resumes.
		System.Action<int> callback = (x) =>
		{
			AnimatorTimeline.Resume();
		};
		// The timeline stays paused until the dialog invokes the callback.
		dlg = RsGUIManager.ReqDialog<UIDialogMsgGuildBattleChannel>( "UIDialogMsgGuildBattleChannel" , true , callback );

	}

	/// <summary>
	/// ギルド選択ウインドウを出す
	/// </summary>
	public void StartSelectWindowSetupGuild()
	{
		AnimatorTimeline.Pause();

		RsGUIManager.ClearBehindCurrentAlpha();
		UIDialogGuildSelectGuildJoin dialog = RsGUIManager.ReqDialog<UIDialogGuildSelectGuildJoin>( "Guild/UIDialogGuildSelectGuildJoin" , true , null );
		// Boot receives FinishStartSelectWindowSetupGuild, so the timeline stays paused until the
		// guild setup flow calls it back.
		dialog.Boot(true, new System.Action( FinishStartSelectWindowSetupGuild ) );
	}

	void FinishStartSelectWindowSetupGuild()
	{
		// Saves the tutorial step through the API first, then ends the guild sub-tutorial. The
		// timeline resumes only inside the callback of AccessSubTutorialEnd.
		TutorialManager.SaveStepByAPI( TutorialManager.STEP_ID.GUILD_BATTLE_BUILD_GUILD );
		TutorialManager.SUB_TUTORIAL_ID subid = TutorialManager.SUB_TUTORIAL_ID.TUTORIAL_GUILD;
		RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd( subid , () => {
			AnimatorTimeline.Resume();
		},false);
	}

}
