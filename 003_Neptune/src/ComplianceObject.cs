/*
 * Each frame copies local position, rotation and scale onto a controlled object, taken from
 * _target when one is set and from the three stored vectors otherwise. The controlled object is
 * _object if assigned, or else found by _objectName; in play mode the name lookup is cached.
 */
using UnityEngine;

public class ComplianceObject : MonoBehaviour {

	[SerializeField] public Transform _object;
	[SerializeField] public string _objectName;

	[SerializeField] public Transform _target;
	[SerializeField] public Vector3 _localPosition;
	[SerializeField] public Vector3 _localEulerAngles;
	[SerializeField] public Vector3 _localScale;
	
	GameObject _go;
	
	GameObject go {
		get {
			if ( _object != null ) {
				return _object.gameObject;
			}
			// An empty name means there is no object.
			if (_objectName.Length <= 0) {
				return null;
			}
			// In play mode the first found object is cached in _go; outside play mode the lookup
			// runs on every access.
			if (Application.isPlaying) {
				_go = _go ?? GameObject.Find (_objectName);
				return _go;
			}
			return GameObject.Find (_objectName);
		}
	}
	
	public Vector3 localPosition {
		get {
			// Returns zero position, unit scale or zero rotation when there is no object.
			return go == null ? Vector3.zero : go.transform.transform.localPosition;
		}
		set {
			if ( go != null ) {
				go.transform.localPosition = value;
			}
		}
	}
	
	public Vector3 localScale {
		get {
			return go == null ? Vector3.one : go.transform.transform.localScale;
		}
		set {
			if ( go != null ) {
				go.transform.localScale = value;
			}
		}
	}

	public Vector3 localEulerAngle {
		get {
			return go == null ? Vector3.zero : go.transform.transform.localEulerAngles;
		}
		set {
			if ( go != null ) {
				go.transform.localEulerAngles = value;
			}
		}
	}
	
	/// <summary>
	/// Any other change to the object's transform is overwritten here every frame.
	/// </summary>
	void Update() {
		if( go != null ){
			if( _target != null ){
				go.transform.localPosition = _target.transform.localPosition;
				go.transform.localEulerAngles = _target.transform.localEulerAngles;
				go.transform.localScale = _target.transform.localScale;
			}
			else {
				go.transform.localPosition = _localPosition;
				go.transform.localEulerAngles = _localEulerAngles;
				go.transform.localScale = _localScale;
			}
		}
	}
	
	public void Send( string _methodName ) {
		if ( go != null ) {
			// Calls the named method on every component of the object.
			go.SendMessage( _methodName );
		}
	}
}
