using UnityEngine;

/// <summary>
/// Sizes its particle effect to particleScale times the size it was made with, when it starts.
/// </summary>
public class ParticleSizer : MonoBehaviour
{
	public float particleScale = 1f;

	private void Start()
	{
		transform.localScale *= particleScale;
	}
}
