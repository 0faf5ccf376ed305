/*
 * Once delay plus 0.01 seconds have passed after Start, finds the scene object named
 * targetObjectName and adds a CameraShakeScript that shakes it by offset for time; if no such
 * object exists, nothing happens.
 */
using UnityEngine;

public class SceneShakeObjectName : AnimatorBase {

	[SerializeField]
	private string		targetObjectName;
	[SerializeField]
	private Vector3		offset 	= Vector3.zero;
	[SerializeField]
	private float		delay	= 0.0f;
	[SerializeField]
	private float		time	= 0.0f;
	
	void Start()
	{
		AMInvoke(ShakeObject, delay + 0.01f);
	}
	
	public void ShakeObject()
	{
		GameObject go = GameObject.Find(targetObjectName);
		
		if (go == null)
		{
			return;
		}
		
		// Each call adds a new shake component instead of reusing one.
		CameraShakeScript scpt = go.AddComponent<CameraShakeScript>();

		scpt.SetVibration(offset, time ,0f);
	}
}
