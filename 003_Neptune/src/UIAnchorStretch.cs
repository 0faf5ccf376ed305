/*
 * An empty MonoBehaviour, marked to run in edit mode, with no behavior of its own.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class UIAnchorStretch : MonoBehaviour {

}
