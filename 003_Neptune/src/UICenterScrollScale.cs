/*
 * Shrinks this object as it moves horizontally away from the clipOffset x of the nearest UIPanel
 * on itself or a parent: within distance.x it stays at scale.y, and from distance.x to distance.y
 * it drops linearly to scale.x.
 */
using UnityEngine;

public class UICenterScrollScale : MonoBehaviour {

	[SerializeField, RsMinMax(0, 480)]
	private Vector2 distance = new Vector2(0, 480);
	[SerializeField, RsMinMax(0, 2)]
	private Vector2 scale = new Vector2(0, 1);
	
	private Vector3 difScale, maxScale;
	
	void Start() {
        var dis = scale.y - scale.x;
        difScale = new Vector3(dis, dis, dis);
        maxScale = new Vector3(scale.y, scale.y, scale.y);
    }

	private UIPanel _panel;
	private UIPanel panel {
		get {
			if (_panel == null) _panel = GetComponentInParent<UIPanel>();
			return _panel;
		}
	}

	private float oldMagnitude;
	private void Update() {
		var magnitude = Mathf.Abs(transform.localPosition.x - panel.clipOffset.x);
		if (oldMagnitude != magnitude) {
			oldMagnitude = magnitude;
			var dis = scale.y - scale.x;
			difScale = new Vector3(dis, dis, dis);
			maxScale = new Vector3(scale.y, scale.y, scale.y);
			if (magnitude <= distance.x) {
				transform.localScale = new Vector3(scale.y, scale.y, scale.y);
			} else if (0 < (distance.y - distance.x)) {
				// With the defaults, 240 units off center gives value 0.5 and scale 1 - 1 × 0.5 =
				// 0.5; past 480 it stays 0.
				var value = Mathf.Clamp01((magnitude - distance.x) / (distance.y - distance.x));
				transform.localScale = maxScale - (difScale * value);
			}
		}
	}
}
