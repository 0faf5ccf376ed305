/*
 * Shows only the current guild-battle action count. Init calls InitFailed when there is no status,
 * and OnShown fades the canvas in.
 */
using System.Collections;
using UnityEngine;

public class UIDialogGVGActionReward3rd : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;
	[SerializeField]
	private UILabel			Label_nowActionNum = null;

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();

		// チーム情報が取れていないと何もできない
		if (UIScreenGuildBattle.GvgStatus == null)
		{
			base.InitFailed();
			yield break;
		}

		int actionCount = UIScreenGuildBattle.GvgStatus.ActionCount;

		if (Label_nowActionNum)
		{
			Label_nowActionNum.text = actionCount.ToString();
		}

		yield break;
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
	}
}
