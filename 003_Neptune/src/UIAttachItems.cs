using UnityEngine;

/// <summary>
/// Marks a row of a UITableViewController with its data index and heights, and tells whether the
/// row lies in the panel's visible area. An empty row is a placeholder of boundsHeight that the
/// table swaps for the real row later.
/// </summary>
public class UIAttachItems : MonoBehaviour
{
	/// <summary>
	/// 最も高い行の高さ; IsVisibleOn keeps this much room around the visible area.
	/// </summary>
	public static float panelHeight;

	public int index;

	/// <summary>
	/// The table's row height when the row was added.
	/// </summary>
	public float height;

	/// <summary>
	/// The row's own height.
	/// </summary>
	public int boundsHeight;

	public bool empty;

	/// <summary>
	/// Whether the row overlaps the panel's clip region.
	/// </summary>
	public bool IsVisible(UIPanel _panel)
	{
		return IsInside(_panel, 0f);
	}

	/// <summary>
	/// Like IsVisible, with one row height of room around the region, so a row just scrolled out
	/// is kept.
	/// </summary>
	public bool IsVisibleOn(UIPanel _panel)
	{
		return IsInside(_panel, panelHeight);
	}

	/// <summary>
	/// Moves the row back inside the panel's region.
	/// </summary>
	public void ConstrainInPanel(UIPanel _panel)
	{
		_panel.ConstrainTargetToBounds(transform, true);
	}

	/// <summary>
	/// Compares the row's vertical extent, in the panel's space (the rows are not scaled), with the
	/// clip region's.
	/// </summary>
	private bool IsInside(UIPanel _panel, float _margin)
	{
		Vector4 clip = _panel.finalClipRegion;
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transform);
		float y = 0f;
		for (Transform t = transform; t != null && t != _panel.transform; t = t.parent)
		{
			y += t.localPosition.y;
		}
		float top = y + bounds.max.y;
		float bottom = y + bounds.min.y;
		return bottom <= clip.y + clip.w / 2f + _margin && clip.y - clip.w / 2f - _margin <= top;
	}
}
