using System.Collections;
using UnityEngine;

/// <summary>
/// 満月クエストの結果画面, shown after the full moon is cleared: the floor reached and the limited
/// items got in total. A tap goes on to the full-moon top. Labels left unassigned in the
/// inspector are skipped.
/// </summary>
public class UIScreenFullMoonResult : UIScreen
{
	[SerializeField]
	private UICanvasWidgetBase canvas;
	[SerializeField]
	private UILabel labelFloor;			//! 到達階層
	[SerializeField]
	private UILabel labelDropItem;		//! 限定アイテムの獲得数

	private bool isNext;

	protected override IEnumerator Init()
	{
		isNext = false;
		if (labelFloor != null)
		{
			labelFloor.text = UIFullMoon.FloorCount + "/" + UIFullMoon.MaxFloor();
		}
		if (labelDropItem != null)
		{
			labelDropItem.text = UIFullMoon.GetTotalLimitDropItem(0).ToString();
		}
		if (canvas != null)
		{
			canvas.CanvasIn();
		}
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		if (canvas != null)
		{
			RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		}
	}

	//! 画面タップ: on to the full-moon top, once.
	private void OnClick_Next()
	{
		if (isNext)
		{
			return;
		}
		isNext = true;
		UIFullMoon.ReqScreenTop();
	}

	public override void OnClick_BackButton()
	{
		OnClick_Next();
	}
}
