/*
 * Forwards drag and drag-end events received here to the assigned UIDragDrawer, if one is set.
 */
using UnityEngine;

public class UIDragDrawerNotifier : MonoBehaviour
{
	[SerializeField]
	private UIDragDrawer		drawer;

	void OnDrag(Vector2 delta)
	{
		if(drawer)
		{
			drawer.NotifyOnDrag(delta);
		}
	}

	void OnDragEnd()
	{
		if(drawer)
		{
			drawer.NotifyOnDragEnd();
		}
	}
}
