/*
 * Shakes the object named by GameObjectName by adding a CameraShakeScript with the given offset
 * and time. The object is found again on every call, and a missing object is silently skipped.
 */
using UnityEngine;

/// <summary>
///  TimelineShakeObjectName
/// </summary>
public class TimelineShakeObjectName : MonoBehaviour {
    	
    [SerializeField]
    public string GameObjectName;
    
    public void TimelineShakeAppCameraMain(Vector3 offset , float time = 0.5f) 
    {	
    	GameObject target = GameObject.Find( GameObjectName );
      if (target == null)
      {
          return;
      }
    	
    	CameraShakeScript com = target. AddComponent<CameraShakeScript>();
    	com.SetVibration(offset,time,0.0f);
    }
}
