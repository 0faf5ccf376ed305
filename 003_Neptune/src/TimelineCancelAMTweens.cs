using UnityEngine;
using System.Collections;

//! タイムラインアニメーションをキャンセルし、アニメーション Animator の指定フレームから再生する
public class TimelineCancelAMTweens : MonoBehaviour {
	private float m_keppTimeScale;
	private bool m_resumePending;
	[SerializeField] private string go1 = "SP";
	private string go2 = "AnimatorRoot";
	private string go3 = "TakeBattle";

	//!　指定のタイムライン名と、指定のフレーム数から再生する
	public void CancelAndPlay(string takeName, int frame) {

		AnimatorTimeline.Stop();

		// The current scale is saved before freezing so the coroutine can restore it (kept while a resume is still pending).
		if (!m_resumePending) {
			m_keppTimeScale = Time.timeScale;
		}
		m_resumePending = true;
		// Time is frozen while playback jumps to the frame, so nothing advances during the switch.
		Time.timeScale = 0;

		AnimatorTimeline.PlayFromFrame(takeName, frame, false);
		RsUtil.StartCoroutineSafe(this, AnimatorTimelineResume());

		LogHelper.Log(string.Format("CancelAMTween Frm:{0} Ts:{1} Ks:{2} ", Time.frameCount, Time.timeScale, m_keppTimeScale));
	}

	//! Timelineのアニメーションをキャンセルする
	public void Cancel() {
		AnimatorTimeline.Stop();

		LogHelper.Log(string.Format("Cancel Frm:{0} Ts:{1} Ks:{2} ", Time.frameCount, Time.timeScale, m_keppTimeScale));
	}

	//! 1フレーム待ってから、退避していたタイムスケールに戻す
	protected IEnumerator AnimatorTimelineResume() {				//アニメーション再開コルーティン

		// Waits exactly one frame so the jump settles before time resumes.
		for(int i = 0; i < 1 ; i++) {		// Async再開の為協調フレーム待ち
			yield return null;
		}

		// A second CancelAndPlay within that frame keeps the originally saved scale.
		Time.timeScale = m_keppTimeScale;
		m_resumePending = false;
		LogHelper.Log(string.Format("ResumeAM Frm:{0} Ts:{1} Ks:{2} ", Time.frameCount, Time.timeScale, m_keppTimeScale));

	}
}
