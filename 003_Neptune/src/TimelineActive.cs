/*
 * Lets a timeline event activate or deactivate a given GameObject, ignoring a null target.
 */
using UnityEngine;

/// <summary>
/// TimelineからActive(true/false)呼び出すためのスクリプト
/// </summary>
public class TimelineActive : MonoBehaviour {
    public void Active(GameObject go, bool isActive) {
        if (go == null) {
            return;
        }
        go.SetActive(isActive);
    }
}
