/*
 * Each frame, in the editor as well, copies the camera's world or local rotation onto this object,
 * then turns it by the FrontFace Euler offset about its own axes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RsRelativeRotation : MonoBehaviour 
{

	[SerializeField]
	public Camera origin;
	[SerializeField]
	public bool WorldSpace;

	[SerializeField]
	public Vector3 FrontFace = new Vector3(0f, 0f, 0f);

	private Vector3 _FrontFaceOrigin = Vector3.zero;
	private Quaternion _AdjustEuler = Quaternion.Euler(0f, 0f, 0f);

	private static Vector3 tmpVec3;

	private void Start () 
	{
		_AdjustEuler = Quaternion.Euler (_FrontFaceOrigin.x, _FrontFaceOrigin.y, _FrontFaceOrigin.z);
	}

	private void Update()
	{
		if (origin == null)
		{
			return;
		}

		// The offset quaternion is rebuilt only when FrontFace changes; for example, (0,180,0)
		// makes the object face opposite the camera.
		if( _FrontFaceOrigin != FrontFace)
		{
			_FrontFaceOrigin = FrontFace;
			_AdjustEuler = Quaternion.Euler (_FrontFaceOrigin.x, _FrontFaceOrigin.y, _FrontFaceOrigin.z); 
		}

		if (WorldSpace) 
		{
			this.transform.rotation = origin.transform.rotation; 
		}
		else 
		{
			this.transform.localRotation = origin.transform.localRotation; 
		}
		this.transform.localRotation *= _AdjustEuler;
	}
}
