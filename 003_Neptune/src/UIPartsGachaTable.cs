using UnityEngine;
using System.Collections.Generic;


public class UIPartsGachaTable : UITable {

	#region override
	//-- ソースコードがNGUIそのものだったので派生クラスにして新たにRepositionVariableSize2メソッドを作る
	[ContextMenu("Execute")]
	public override void Reposition()
	{
		if (Application.isPlaying && !mInitDone && NGUITools.GetActive(this)) Init();
		mReposition = false;

		Transform myTrans = transform;
		List<Transform> ch = GetChildList();

		// With no children the layout pass is skipped, but the panel constraint and the
		// onReposition callback still run.
		if (ch.Count > 0) RepositionVariableSize2(ch);

		if (keepWithinPanel && mPanel != null)
		{
			mPanel.ConstrainTargetToBounds(myTrans, true);
			UIScrollView sv = mPanel.GetComponent<UIScrollView>();
			if (sv != null) sv.UpdateScrollbars(true);
		}

		// Notify the widget container that the contents have been repositioned
		if (onReposition != null) onReposition();
	}

	/// <summary>
	/// Recalculate the position of all elements within the table, using previously calculated bounds.
	/// </summary>
	protected void RepositionVariableSize2 (List<Transform> children)
	{
		float x = 0f, y = 0f;

		// For example 7 children in 3 columns give 7/3+1 = 3 groups; an exact multiple such as 6
		// allocates one spare group.
		int cols = columns > 0 ? children.Count / columns + 1 : 1;
		int rows = columns > 0 ? columns : children.Count;

		Bounds[,] bounds = new Bounds[cols, rows];
		Bounds[] boundsRows = new Bounds[rows];
		Bounds[] boundsCols = new Bounds[cols];

		int colIndex = 0;
		int rowIndex = 0;

		// Calculate maximum size for each row and column
		for (int i = 0, imax = children.Count; i < imax; ++i)
		{
			Transform t = children[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, !hideInactive);			
			// sets widget scale
			Vector3 scale = t.localScale;			
			// Apply the origin offset
			b.min = Vector3.Scale( b.min, scale );
			// The bounds are scaled by the child's own localScale so that scaled widgets take up
			// their visible size.
			b.max = Vector3.Scale( b.max, scale );
			// Put it into the bounds table
			bounds[colIndex, rowIndex] = b;

			// Extend the current column and row's maximum width and height using the scaled width of current bounds
			boundsRows[rowIndex].Encapsulate(b);
			boundsCols[colIndex].Encapsulate(b);

			// When columns is 0 every child stays in group 0 and lines up along one axis.
			if (++rowIndex >= columns && columns > 0)
			{
				rowIndex = 0;
				++colIndex;
			}
		}

		// Move to the first child and reset the index counters
		rowIndex = 0;
		colIndex = 0;

		// Center is used as default here to avoid issues when keepWithinPanel is true.
		Vector2 pOffset = NGUIMath.GetPivotOffset(cellAlignment);

		// Reposition all elements
		for (int i = 0, imax = children.Count; i < imax; ++i)
		{
			Transform t = children[i];
			Bounds b = bounds[colIndex, rowIndex];
			Bounds br = boundsRows[rowIndex];
			Bounds bc = boundsCols[colIndex];

			Vector3 pos = t.localPosition;
			pos.x = x + b.extents.x - b.center.x;
			pos.x -= Mathf.Lerp(0f, (b.max.x - b.min.x) - (br.max.x - br.min.x), pOffset.x) - padding.x;

			var cellWidth = 0f;
			if (direction == Direction.Down)
			{ 
				pos.y = -y - b.extents.y - b.center.y;
				cellWidth = Mathf.Lerp((b.max.y - b.min.y) - (bc.max.y - bc.min.y), 0f, pOffset.y);
				pos.y += Mathf.Lerp((b.max.y - b.min.y) - (bc.max.y - bc.min.y), 0f, pOffset.y) - padding.y;
			}
			else
			{ 
				pos.y = y + b.extents.y - b.center.y;
				pos.y -= Mathf.Lerp(0f, (b.max.y - b.min.y) - (bc.max.y - bc.min.y), pOffset.y) - padding.y;
			}

			// The advance uses the widest child in this slot plus padding on both sides.
			x += br.size.x + padding.x * 2f;
			t.localPosition = pos;

			if (++rowIndex >= columns && columns > 0)
			{
				rowIndex = 0;
				++colIndex;
				x = 0f;
				y += bc.size.y + padding.y * 2f;
			}
		}

		// Apply the origin offset
		if (pivot != UIWidget.Pivot.TopLeft)
		{
			// Children with a SpringPosition have their target shifted instead of their position,
			// so the animation does not override the offset.
			pOffset = NGUIMath.GetPivotOffset(pivot);

			float lx, ly;

			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
			lx = Mathf.Lerp(0f, b.size.x, pOffset.x);
			ly = Mathf.Lerp(-b.size.y, 0f, pOffset.y);

			Transform myTrans = transform;
			for (int i = 0; i < myTrans.childCount; ++i)
			{
				Transform t = myTrans.GetChild(i);
				SpringPosition sp = t.GetComponent<SpringPosition>();

				if (sp != null)
				{
					sp.target.x -= lx;
					sp.target.y -= ly;
				}
				else
				{
					Vector3 pos = t.localPosition;
					pos.x -= lx;
					pos.y -= ly;
					t.localPosition = pos;
				}
			}
		}
	}
	#endregion
}
