/*
 * Caches the "Take_Opening" object once at Start and forwards a "PlayOpeningResult" message to it
 * on each request, logging every call.
 */
using UnityEngine;

/// <summary>
/// TimelinePlayOpeingResult
/// </summary>
public class TimelinePlayOpeingResult : MonoBehaviour {

	GameObject TakeOpening;

	void Start() {
		// If the object is not in the scene at Start, the reference stays null and later calls
		// only log.
		TakeOpening = GameObject.Find("Take_Opening");
	}

	//メッセージ
	//シーケンスオブジェクトに、OpeningResult
	//開始固定として、PlayOpeningResultが使用される。
	public void PlayOpeingResult() {
		LogHelper.Log ( "PlayOpeingResult" );
		if ( TakeOpening != null )
			TakeOpening.SendMessage("PlayOpeningResult");
	}
}
