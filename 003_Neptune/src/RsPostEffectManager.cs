using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the objects that post effects leave out when they render, such as a UI with
/// disablePostEffect set.
/// </summary>
public class RsPostEffectManager
{
	private static readonly HashSet<GameObject> excludes = new HashSet<GameObject>();

	public static void AddExclude(GameObject _obj)
	{
		excludes.Add(_obj);
	}

	public static void RemoveExclude(GameObject _obj)
	{
		excludes.Remove(_obj);
	}
}
