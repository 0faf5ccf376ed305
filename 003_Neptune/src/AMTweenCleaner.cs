/*
 * Editor context-menu helper that logs each object under this one, inactive included, carrying an
 * AMTween, then destroys all of those components immediately.
 */
using UnityEngine;

public class AMTweenCleaner : MonoBehaviour {
	// Editorでコンテキストメニューを使用し
	// AMTweenを全部削除するための下準備
	
	[ContextMenu("Delete All AMTween In Children")]
	void CleanAMTween () {
		var amTweenComponents = gameObject.GetComponentsInChildren<AMTween>(true);
		foreach(var comp in amTweenComponents) {
			var c = comp.GetComponent<AMTween>();
			if (c != null) {
				LogHelper.Log("[anim:y]CleanAMTween in : " + c.gameObject.name);
			}
		}
		for(int i = 0; i < amTweenComponents.Length; ++i) {
			GameObject.DestroyImmediate (amTweenComponents[i]);
		}
	}
}
