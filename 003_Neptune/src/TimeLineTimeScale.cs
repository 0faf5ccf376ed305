/*
 * Exposes Unity's global Time.timeScale as a property a timeline can set.
 */
using UnityEngine;

public class TimeLineTimeScale : MonoBehaviour {

	// タイムスケール指定
	public float timeScale {
		get { return Time.timeScale; }
		set { Time.timeScale = value; }
	}
}
