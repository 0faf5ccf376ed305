/*
 * Turns only the Camera component of a given object on or off and leaves the GameObject's active
 * state alone. A null object, or one without a Camera, is ignored.
 */
using UnityEngine;

/// <summary>
/// Timelineからカメラ呼び出すためのスクリプト
/// </summary>
public class TimelineCameraEnabled : MonoBehaviour {
    public void Active(GameObject go, bool isEnabled) {
        if (go == null) {
            return;
        }

        Camera cam = go.GetComponent<Camera>();
        if (cam == null) {
            return;
        }
        cam.enabled = isEnabled;
    }
}
