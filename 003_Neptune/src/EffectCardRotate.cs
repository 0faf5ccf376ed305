/*
 * Slides this object from its current local position to (-28, -1, 0) over 0.5 s with particles on.
 * 0.2 s after arriving it runs the caller's callback, then turns the particles off, zeroes the
 * position and deactivates the object.
 */
using UnityEngine;
using GameScene;
using System;
using System.Reflection;

public class EffectCardRotate : AnimatorBase {
	Action _callback;

	public void StartAnimation(Action callback) {
		// Only the latest callback is kept in this field.
		_callback = callback;
		float _delay = 0.0f;

		float _time = 0.5f;

		float _delayCallBack = 0.2f;

		gameObject.SetActive(true);
		Vector3 _original = gameObject.transform.localPosition;
		ParticleActivation _ParticleActivation = gameObject.GetComponent<ParticleActivation>();
		_ParticleActivation.SetActivate(true);

		Component _ComponentPos = gameObject.GetComponent("Transform");
		PropertyInfo methodInfoPos = _ComponentPos.GetType().GetProperty("localPosition");
		AMTween.PropertyTo(_ComponentPos, AMTween.Hash("delay", _delay, "time", _time, "propertyinfo", methodInfoPos, "from", _original, "to", new Vector3(-28, -1, 0), "easetype", "easeInQuad"));
		

		// 0 + 0.5 + 0.2 means the callback fires 0.7 s after the start.
		AMInvoke(ExecuteCallback, _delay + _time + _delayCallBack);

	}

	private void ExecuteCallback() {
		if (_callback != null) {
			_callback();
		}
	
		//元に戻しとく
		ParticleActivation _ParticleActivation = gameObject.GetComponent<ParticleActivation>();
		_ParticleActivation.SetActivate(false);
		// Resets to the origin rather than the starting position, so the next run tweens from the
		// origin.
		gameObject.transform.localPosition = new Vector3(0, 0 ,0);
		gameObject.SetActive(false);
	
	}

}
