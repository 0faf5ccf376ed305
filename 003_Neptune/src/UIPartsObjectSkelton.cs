/*
 * Enables the UISprite of each direct child of the target whose name is listed and disables the
 * rest; every child needs a UISprite.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIPartsObjectSkelton : MonoBehaviour {

	public UIPartsObjectSkelton ViewSelect(UIWidget _target, List<string> _viewObject) {
		
		
		foreach(Transform _tf in _target.transform) {
			
			var _targetWidget = _tf.gameObject.GetComponent<UISprite>();
			if(_viewObject.Contains(_tf.name)) {
				_targetWidget.enabled = true;
			}
			else {
				_targetWidget.enabled = false;
			}
		}
		
		return this;
	}
}
