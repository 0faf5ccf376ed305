using UnityEngine;

/// <summary>
/// パーティクルの表示倍率. The particles under the object are drawn at particleScale.
/// </summary>
public class ParticleSizer : MonoBehaviour
{
	public float particleScale = 1f;
}
