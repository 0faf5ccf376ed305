/*
 * Each frame, places this object at the target's position plus the offset rotated into the
 * target's axes, then turns it to face the target.
 */
using UnityEngine;

public class LookAtObject : MonoBehaviour
{
	[SerializeField]
	private GameObject target;
	[SerializeField]
	private Vector3 offset;

	private void Update ()
	{
		// オフセットをワールド座標に変換する。
		Vector3 targetTransPos = target.transform.TransformDirection(offset);

		// オフセットを座標に加算を行う
		this.transform.position = target.transform.position + targetTransPos;

		// 注目する
		this.transform.LookAt(target.transform);
	}

}
