/*
 * UITable subclass that, in play mode, requests another reposition after Start, Init, Reposition
 * and every LateUpdate whenever CheckUpdate reports a change. With alwaysUpdate on, that is every
 * time. Otherwise a change means a new child count, or a differing bounds width or height,
 * depending on sorting.
 */
using UnityEngine;

[ExecuteInEditMode]
[DisallowMultipleComponent]
public class UIAutoTable : UITable
{
	[SerializeField] private bool alwaysUpdate = true;

	int
	m_childCnt;

	Bounds
	m_size;
	
	protected override void Start() 
	{
		// In edit mode the base Start is skipped entirely.
		if (!Application.isPlaying) return;

		base.Start();

		if (CheckUpdate())
		{
			repositionNow = true;
		}
	}

	protected override void Init()
	{	
		if (!Application.isPlaying) return;

		base.Init();

		if (CheckUpdate())
		{
			repositionNow = true;
		}
	}

	[ContextMenu("Execute")]
	public override void Reposition() 
	{
		base.Reposition();

		if (CheckUpdate())
		{
			repositionNow = true;
		}
	}

	protected override void LateUpdate()
	{
		base.LateUpdate();

		if (CheckUpdate())
		{
			repositionNow = true;
		}
	}

	protected bool CheckUpdate ()
	{
		if (alwaysUpdate)
			return true;

		int curCnt = transform.childCount;

		// The count starts at 0, so a table with children reports a change on its first check.
		if (m_childCnt != curCnt)
		{
			m_childCnt = curCnt;
			return true;
		}
		
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transform, false);

		LogHelper.Log("size : " + bounds + "  m_size : " + m_size);
		if (sorting == Sorting.Horizontal)
		{
			if (m_size.size.x != bounds.size.x)
				return true;
		}

		if (sorting == Sorting.Vertical)
		{
			if (m_size.size.y != bounds.size.y)
				return true;
		}

		return false;
	}
}
