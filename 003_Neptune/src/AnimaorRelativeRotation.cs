/*
 * Every frame, including in the editor, copies the rotation of the object named "CameraMAIN" onto
 * this object, in world or local space depending on WorldSpace, and then adds the Euler offset
 * built from FrontFace.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimaorRelativeRotation : MonoBehaviour {
	private Vector3 FrontFace = new Vector3( 0.0f, 0.0f, 0.0f );
	[SerializeField]public bool	WorldSpace = true;
	GameObject	origin;
	Vector3 _FrontFaceOrigin = Vector3.zero;
	Quaternion _AdjustEuler = Quaternion.Euler( 0.0f, 0.0f, 0.0f );

	void Start () {
		// The lookup runs only once, in Start, so if no such object exists then origin stays null
		// and Update does nothing from then on.
		origin = GameObject.Find( "CameraMAIN" );

		_AdjustEuler = Quaternion.Euler( _FrontFaceOrigin.x, _FrontFaceOrigin.y, _FrontFaceOrigin.z );
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(origin == null)
		{
			return;
		}
		
		if( _FrontFaceOrigin != FrontFace )
		{
			_FrontFaceOrigin = FrontFace;
			_AdjustEuler = Quaternion.Euler( _FrontFaceOrigin.x, _FrontFaceOrigin.y, _FrontFaceOrigin.z );
		}
		if(WorldSpace)
		{
			gameObject.transform.rotation = origin.transform.rotation;
		}
		else
		{
			gameObject.transform.localRotation = origin.transform.localRotation;
		}
		// The rotation is overwritten just above, so the offset is applied fresh each frame and
		// does not build up.
		gameObject.transform.localRotation *= _AdjustEuler;

	}
}
