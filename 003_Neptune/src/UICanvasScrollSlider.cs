/*
 * Collects the UIWidget components under the grid, or under the table when no grid is set, and
 * registers them as slot 0 targets whenever the canvas comes in. Boot(list) first repositions the
 * grid and resets the scroll view, then registers the list. When both grid and table are set, only
 * the grid is used. Refreash destroys the grid's children and empties slot 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スクロールパーツを登録するクラス
/// </summary>
public class UICanvasScrollSlider : UICanvasWidgetBase
{
	[SerializeField,Header("UIGridとUITableは片方だけセットしてください.")]
	private UIGrid grid;
	[SerializeField]
	private UITable table;
	[SerializeField]
	private UIScrollView scroll;

	// Use this for initialization
	public void Boot()
	{

		List<UIWidget> list_scroll = new List<UIWidget>();

		// grid が非アクティブだと if の中は実行されない（GetChildList()内部）
		if( grid != null )
		{
			foreach( Transform item in grid.GetChildList() )
			{
				UIWidget widget = item.GetComponent<UIWidget>();

				if( widget )
				{
					list_scroll.Add( widget );
				}
			}
			
		}
		//テーブルの時
		else if(table != null)
		{
			foreach( Transform item in table.GetChildList() )
			{
				UIWidget widget = item.GetComponent<UIWidget>();

				if( widget )
				{
					list_scroll.Add( widget );
				}
			}
		}
		Boot( list_scroll );
	}
	public override void CanvasIn()
	{
		Boot();
		base.CanvasIn();
	}

	public void Boot( List<UIWidget> scrollItems )
	{
		if( grid )
		{
			grid.Reposition();
		}

		if( scroll )
		{
			scroll.ResetPosition();
		}

		AddTargetList(0, scrollItems);
	}

	public  void Refreash()
	{
		//自分自身のオブジェクト以外を消す。
		foreach( Transform obj in grid.GetChildList() )
		{
			obj.parent = this.gameObject.transform;
			// Destroy only takes effect at the end of the frame, so reparenting first takes the
			// child out of the grid right away.
			Destroy(obj.gameObject);
		}

		ClearTargetList(0, true);
	}
}
