using UnityEngine;

/// <summary>
/// オブジェクトをゆらす. After delay the object shakes by up to offset on each axis for time
/// seconds; then it is put back where it was and the component removes itself.
/// </summary>
public class CameraShakeScript : MonoBehaviour
{
	private Vector3 offset;
	private float time;
	private float delay;
	private float elapsed;
	private Vector3 origin;
	private bool shaking;

	public void SetVibration(Vector3 offset, float time, float delay = 0f)
	{
		this.offset = offset;
		this.time = time;
		this.delay = delay;
		elapsed = 0f;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
		{
			return;
		}
		if (!shaking)
		{
			origin = transform.localPosition;
			shaking = true;
		}
		if (elapsed >= delay + time)
		{
			Destroy(this);
			return;
		}
		transform.localPosition = origin + new Vector3(Random.Range(-offset.x, offset.x), Random.Range(-offset.y, offset.y), Random.Range(-offset.z, offset.z));
	}

	private void OnDestroy()
	{
		if (shaking)
		{
			transform.localPosition = origin;
		}
	}
}
