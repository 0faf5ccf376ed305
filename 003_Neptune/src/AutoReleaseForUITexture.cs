/*
 * Caches every UITexture under this object, inactive ones included, at Start, and unloads their
 * textures and materials on destruction.
 */
using UnityEngine;

public class AutoReleaseForUITexture : MonoBehaviour {
	private UITexture[] targetArray;

	void Start () {
		targetArray = transform.GetComponentsInChildren<UITexture>(true);
	}

	void OnDestroy() {
		if(targetArray != null) {
			foreach(UITexture x in targetArray) {
				x.UnloadTextureAndMaterial();
			}
		}
        targetArray = null;
    }
}
