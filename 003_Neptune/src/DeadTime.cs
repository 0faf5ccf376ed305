using UnityEngine;

/// <summary>
/// deadTime 秒後にオブジェクトを破棄する
/// </summary>
public class DeadTime : MonoBehaviour
{
	public float deadTime;

	private void Start()
	{
		Destroy(gameObject, deadTime);
	}
}
