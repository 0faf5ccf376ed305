using UnityEngine;

/// <summary>
/// Shakes its object, after delay, by up to offset on each axis for time seconds, less and less
/// towards the end; then puts it back and removes itself. Each shake is its own component, so
/// shakes overlap.
/// </summary>
public class CameraShakeScript : MonoBehaviour
{
	private Vector3 offset;
	private float time;
	private float delay;
	private float elapsed;
	private Vector3 shift;

	public void SetVibration(Vector3 _offset, float _time, float _delay = 0f)
	{
		offset = _offset;
		time = _time;
		delay = _delay;
		elapsed = 0f;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
		{
			return;
		}
		transform.localPosition -= shift;
		shift = Vector3.zero;
		if (delay + time <= elapsed)
		{
			Destroy(this);
			return;
		}
		float rate = 1f - (elapsed - delay) / time;
		shift = new Vector3(offset.x * Random.Range(-1f, 1f), offset.y * Random.Range(-1f, 1f), offset.z * Random.Range(-1f, 1f)) * rate;
		transform.localPosition += shift;
	}

	private void OnDestroy()
	{
		transform.localPosition -= shift;
	}
}
