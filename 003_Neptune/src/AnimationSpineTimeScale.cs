/*
 * On each enable, sets the Spine skeleton playback speed on the assigned object to times.
 */
using UnityEngine;

public class AnimationSpineTimeScale : MonoBehaviour {

	[SerializeField]
	private float times;
	[SerializeField]
	private GameObject go;
	void OnEnable () {
		SkeletonAnimation skeletonAnimation = go.GetComponent<SkeletonAnimation>();
		skeletonAnimation.timeScale = times;
	}
}
