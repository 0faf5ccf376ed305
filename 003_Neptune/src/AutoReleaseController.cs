/*
 * On Start, adds AutoReleaseForUITexture and AutoDestoryMaterial to this object so their
 * destroy-time cleanup runs.
 */
using UnityEngine;

public class AutoReleaseController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// InactiveでSetActiveされる時にOnDisableが呼ばれて
		// 再利用リソースが削除されるので、自動削除スクリプトで対応
		if(this.gameObject != null) {
			this.gameObject.AddComponent<AutoReleaseForUITexture>();
			this.gameObject.AddComponent<AutoDestoryMaterial>();
		}
	}
}
