/*
 * Gives timeline events access to the static AnimatorTimeline pause and stop calls.
 */
using UnityEngine;

//! Time経過をPauseするクラス
public class TimelineAnimatonPause : MonoBehaviour {

	//!	Timelineを一時停止する
	public void Pause() {
		AnimatorTimeline.Pause();
	}

	//! Timelineを停止する
	public void Stop() {
		AnimatorTimeline.Stop();
	}
}
