/*
 * During play, makes this widget a draggable surface over a scroll view: it ensures an enabled
 * collider and, when restructuring, a drag component sized and placed to the panel's clip area.
 */
using UnityEngine;

public class UIDraggableWidget : UIWidget {
	public UIScrollView		scrollview;
	public bool				restructOnStart = true;

	protected override void OnStart()
	{
		base.OnStart();

		// Skipped in edit mode, so no components are added there.
		if(!Application.isPlaying)
		{
			return;
		}

		BoxCollider bc = GetComponent<BoxCollider>();
		if(!bc) bc = gameObject.AddComponent<BoxCollider>();
		bc.enabled = true;

		autoResizeBoxCollider = true;

		if(scrollview && restructOnStart)
		{
			UIDragScrollView dsv = GetComponent<UIDragScrollView>();
			if(!dsv) dsv = gameObject.AddComponent<UIDragScrollView>();

			UIPanel pl = scrollview.GetComponentInParent<UIPanel>();
			// Size comes from the clip region's z and w, and the position from the clip offset
			// plus the panel's local position.
			width = (int)pl.finalClipRegion.z;
			height = (int)pl.finalClipRegion.w;
			
			transform.localPosition = new Vector3(pl.clipOffset.x, pl.clipOffset.y) + pl.transform.localPosition;
			
			// An already assigned scroll view is kept.
			if(dsv.scrollView == null) dsv.scrollView = scrollview;
		}
	}
}
