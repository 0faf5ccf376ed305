/*
 * Sets, from a timeline event, the depth of the camera on an object found by name. A higher depth
 * draws that camera later, over lower ones.
 */
using UnityEngine;

public class TimelineCameraDepth : MonoBehaviour {

	/// <summary>対象のCameraを持ったGO</summary>
	[SerializeField] private string GameObjectName;

	/// <summary>
	/// 指定カメラにdepthを指定する
	/// </summary>
	/// <param name="cameraDepth"></param>
	public void SetCameraDepth(float cameraDepth) {
		GameObject go = GameObject.Find(GameObjectName);
		// If no object has that name, the call does nothing.
		if (go) {
			Camera camera = go.GetComponent<Camera>();
			camera.depth = cameraDepth;
		}
	}
}
