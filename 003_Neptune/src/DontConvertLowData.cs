using UnityEngine;

/// <summary>
/// Component holding a single public includeChildren flag and no behaviour.
/// </summary>
public class DontConvertLowData : MonoBehaviour
{
	public bool includeChildren;
}
