using UnityEngine;

/// <summary>
/// Skips the controllers of a staged animation: each stage's skip finishes the controllers up to
/// that stage.
/// </summary>
public class AnimationTransformSkipController : MonoBehaviour
{
	public AnimationTransformController[] controllerList = new AnimationTransformController[0];

	/// <summary>
	/// Brings the first _count controllers, or all of them for 0, to their end.
	/// </summary>
	public void Skip(int _count = 0)
	{
		int count = (0 < _count) ? Mathf.Min(_count, controllerList.Length) : controllerList.Length;
		for (int i = 0; i < count; i++)
		{
			if (controllerList[i] != null)
			{
				controllerList[i].Skip();
			}
		}
	}
}
