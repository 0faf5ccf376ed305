/*
 * Caches the "Take_Story" object at Start and forwards a "PlayStoryResult" message to it on
 * request. If the object was absent at Start, calls only log.
 */
using UnityEngine;

/// <summary>
/// TimelinePlayStoryResult
/// </summary>
public class TimelinePlayStoryResult : MonoBehaviour {

	GameObject TakeStory;

	void Start() {
		TakeStory = GameObject.Find("Take_Story");
	}


	//メッセージ
	//シーケンスオブジェクトに、StoryResult
	//開始固定として、PlayStoryResultが使用される。
	public void PlayStoryResult() {
		LogHelper.Log ( "PlayStoryResult" );
		if ( TakeStory != null )
			TakeStory.SendMessage("PlayStoryResult");
	}
}
