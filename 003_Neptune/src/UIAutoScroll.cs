using UnityEngine;

/// <summary>
/// Turns a UICenterOnChild carousel on to its next child every interval seconds, from the last
/// child back to the first. Restart starts the wait again, after a page was turned by hand.
/// </summary>
public class UIAutoScroll : MonoBehaviour
{
	[SerializeField]
	private UICenterOnChild centerOnChild;

	[SerializeField]
	private float interval = 5f;

	private float elapsed;

	public void Restart()
	{
		elapsed = 0f;
	}

	private void Update()
	{
		if (centerOnChild == null || centerOnChild.transform.childCount == 0)
		{
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed < interval)
		{
			return;
		}
		elapsed = 0f;
		int childCount = centerOnChild.transform.childCount;
		int next = (centerOnChild.centeredObject != null) ? (centerOnChild.centeredObject.transform.GetSiblingIndex() + 1) % childCount : 0;
		centerOnChild.CenterOn(centerOnChild.transform.GetChild(next));
	}
}
