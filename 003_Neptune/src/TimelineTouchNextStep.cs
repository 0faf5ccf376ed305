/*
 * Lets taps drive the timeline. Stop pauses it until the next touch, EnableTouchNext makes the
 * next touch cancel tweens and jump to a given take and frame, and the StopFor methods pause until
 * TouchController calls back. Touches arrive through EasyTouch.On_TouchDown, which is subscribed
 * only while the component is enabled.
 */
using System;
using UnityEngine;
using System.Collections;

public class TimelineTouchNextStep : AnimatorBase
{
	private string m_resumeTrackName;
	private float m_resumeTime;
	private string m_skipTrackName;
	private int m_skipFrame;
	private bool m_isPause;
	private bool m_isTouchSkip;
	private float m_keppTimeScale;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps a disabled component from reacting to
	/// taps.
	/// </summary>
	private void OnEnable()
	{
		//タッチイベントのコールバック奪う。
		EasyTouch.On_TouchDown += OnSimpleTap;
	}

	void OnDisable()
	{
		//タッチイベントのコールバック解除。
		EasyTouch.On_TouchDown -= OnSimpleTap;
	}

	public void Stop()
	{
		m_resumeTrackName = AnimatorTimeline.nowPlayingTake;
		m_resumeTime = AnimatorTimeline.runningTime + 2/30f;
		m_isPause = true;
		m_isTouchSkip = false;
		AnimatorTimeline.Pause();
	}
	
	public void EnableTouchNext ( string skipTrackName , int skipFarme )
	{
		// Clearing m_isPause means the next tap only skips; it does not resume.
		m_isPause = false;
		m_isTouchSkip = true;
		m_skipTrackName = skipTrackName;
		m_skipFrame = skipFarme;
	}

	public void DisableTouch()
	{
		m_isTouchSkip = false;
	}

	private void OnSimpleTap(Gesture g)
	{
		if (m_isPause == true)
		{
			m_isPause = false;
			m_keppTimeScale = Time.timeScale;
			// The time scale is zero while the timeline resumes, and the coroutine restores the
			// saved value after one yield.
			Time.timeScale = 0f;
			AnimatorTimeline.Resume();
			RsUtil.StartCoroutineSafe(this, AnimatorTimelineResume());
		}

		if (m_isTouchSkip == true)
		{
			//二度目防止
			m_isTouchSkip = false;
			// Clearing the flag before the jump keeps a second tap from starting the skip again.
			CanceledPlay();
		}
	}
	
	void CanceledPlay()
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("AnimationSceneRoot"))
		{
			if (go != null)
			{
				AnimatorBase.CancelAMTweens(go);
			}
		}
		// Jumps to the take and frame stored by EnableTouchNext.
		AnimatorTimeline.PlayFromFrame ( m_skipTrackName , m_skipFrame );
	}

	IEnumerator AnimatorTimelineResume()
	{
		// The loop yields once, so the saved scale comes back on the next frame.
		for (int i = 0; i < 1; i++)
			yield return null;
		Time.timeScale = m_keppTimeScale;
    }

	/// <summary>
	/// アニメーションストップ/タップ待ち
	/// ストーリーイベントで使用
	/// </summary>
	public void StopForTouch()
	{
		AnimatorTimeline.Pause();
		TouchController.Instance.Enable(new System.Action(ResumeFromTouch));
	}

	/// <summary>
	/// アニメーションストップ/タップ待ち/押下座標指定
	/// ストーリーイベントで使用
	/// </summary>
	public void StopForTouchWithPos(float x , float y)
	{
		AnimatorTimeline.Pause();
		Vector3 pos = new Vector3( x , y , 0.0f );
		TouchController.Instance.EnablePos(new System.Action(ResumeFromTouch), pos);
	}

	/// <summary>
	/// アニメーション再開
	/// TouchController.callbackに指定する
	/// </summary>
	void ResumeFromTouch()
	{
		AnimatorTimeline.Resume();
	}

}
