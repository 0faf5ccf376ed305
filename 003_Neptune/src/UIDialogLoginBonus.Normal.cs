using System.Collections;
using UnityEngine;

/// <summary>
/// The setup for a day that has a normal reward.
/// </summary>
public partial class UIDialogLoginBonus
{
	/// <summary>
	/// With a normal reward to show, the objects of hideObjectList (meant for a day without one)
	/// are hidden. Waits one frame first, so the canvases Init creates are in place.
	/// </summary>
	private IEnumerator SetupExistNormal()
	{
		yield return null;
		if (hideObjectList == null)
		{
			yield break;
		}
		foreach (GameObject go in hideObjectList)
		{
			if (go != null)
			{
				go.SetActive(false);
			}
		}
	}
}
