/*
 * Lets a timeline fire the tutorial's next-scene event once the TutorialManager singleton exists.
 */
using UnityEngine;

public class TimeLineTutorialSave : MonoBehaviour {

	// セーブ処理
	public void SavePoint() {
		if(RsSingleton<TutorialManager>.Instance != null) {
			TutorialManager.NextSceneEvent(true, null, true);
		}
	}
}
