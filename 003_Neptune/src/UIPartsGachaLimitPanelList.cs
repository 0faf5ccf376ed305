/*
 * Builds a row of gacha panels inside a table. SetPanelList must run first, because it names the
 * row and creates the empty list that AddPanel uses.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPartsGachaLimitPanelList : UIParts
{
	public		int line;

	public		List<UIPartsGachaLimitPanel>		panels;
	
	[SerializeField] private UITable table;
	[SerializeField] private UIWidget widget;
	
	public void SetPanelList(int line)
	{
		this.line = line;
		name = string.Format("PanelList_{0}", this.line);

		panels	= new List<UIPartsGachaLimitPanel> ();
	}

	public bool AddPanel(UIPartsGachaLimitPanel panel)
	{
		// A panel whose bonus level is already in the row is refused, and the method returns
		// false.
		if(panels.FindIndex ((x) => { return x.bonusLevel == panel.bonusLevel; } ) > -1)return false;

		panel.transform.parent			= table.transform;
		panel.transform.localScale		= Vector3.one;
		panel.transform.localPosition	= Vector3.zero;

		panels.Add (panel);

		// The row height is the tallest panel so far, and the table is raised by half of it. For
		// example, 200 gives y 100.
		widget.height	= Mathf.Max (widget.height, panel.height);

		//まだ下から上につみあげるタイプのテーブルになってる
		RsUtil.SetLocalY (table.transform, widget.height /2);

		return true;
	}

	public void Sort()
	{
		// Only flags the table, which lays out its children on its own update.
		table.repositionNow	= true;
	}
}
