/*
 * Shakes a target object, by default the one named "CameraMAIN", by adding a CameraShakeScript and
 * setting its offset and duration.
 */
using UnityEngine;

public class TimelineShake : MonoBehaviour {
//ターゲットとするオブジェクト
[SerializeField] private GameObject go;

/// <summary>
/// カメラをゆらがせる
/// </summary>
/// <param name="offset">オフセット</param>
/// <param name="time">時間（初期値）</param>
public void PlayShakeObject(Vector3 offset , float time = 0.5f) 
{	
	if( go == null )
	{
		go = GameObject.Find("CameraMAIN");
	}
	
	// Each call adds another CameraShakeScript component to the target.
	CameraShakeScript com = go. AddComponent<CameraShakeScript>();
	com.SetVibration(offset,time,0.0f);
}
}
