/*
 * Lets a timeline read and write the local position, scale and rotation of the scene object named
 * _objectName, and send it messages. It uses the same cached lookup as the skeleton helpers.
 */
using UnityEngine;

public class TimelineObject : MonoBehaviour {
	public string _objectName;
	private GameObject _go;
	private GameObject go { get {
			if(_objectName.Length <= 0) { return null; }
			if(Application.isPlaying) { _go = _go ?? GameObject.Find(_objectName); return _go; }
			else { return GameObject.Find(_objectName); }
		} }
	public Vector3 localPosition { get {
			// Without an object, reads give zero position, unit scale and zero angles, and writes
			// are dropped.
			return (go == null) ? Vector3.zero : go.transform.transform.localPosition;
		} set {
			if(go) { go.transform.localPosition = value; }
		}
	}
	public Vector3 localScale { get {
			return (go == null) ? Vector3.one : go.transform.transform.localScale;
		} set {
			if(go) { go.transform.localScale = value; }
		}
	}
	public Vector3 localEulerAngle { get {
			return (go == null) ? Vector3.zero : go.transform.transform.localEulerAngles;
		} set {
			if(go) { go.transform.localEulerAngles = value; }
		}
	}
	public void Send(string _methodName) {
		if(go) { go.SendMessage(_methodName); }
	}
}
