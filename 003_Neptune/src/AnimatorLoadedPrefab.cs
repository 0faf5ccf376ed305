using UnityEngine;

/// <summary>
/// Holds references to objects loaded with the prefab.
/// </summary>
public class AnimatorLoadedPrefab : MonoBehaviour
{
    public GameObject[] go;
}
