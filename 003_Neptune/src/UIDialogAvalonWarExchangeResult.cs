/*
 * Shows the holy water count after an exchange, read from UIAvalonWar.HolyWaterNum when Init runs;
 * the confirm dialog opens this dialog after its item and status reload. The OK button calls
 * RsGUIManager.RemoveDialogAllLastCall.
 */
using System.Collections;
using UnityEngine;

public class UIDialogAvalonWarExchangeResult : UIDialog
{

	#region SerializeField

	// デザイン加工の都合上canvaを設定できるオブジェクトにスクリプトがくっついてない
	[SerializeField]
	UICanvasWidgetBase canvas;

	// header ---------------------------

	[SerializeField]
	UILabel labelHelpHeader;

	// body -----------------------------

	[SerializeField]
	UILabel labelHolyWaterNum;

	#endregion


	#region public function and coroutine

	protected override IEnumerator Init()
	{
		UISupporter.UI.SetLabelSimple(labelHelpHeader, "AVALON_WAR_EXCHANGE_RESUlT_HEADER");

		UISupporter.UI.SetLabelFormat(labelHolyWaterNum, UIAvalonWar.HolyWaterNum);

		if (canvas) canvas.CanvasIn();

		yield break;
	}

	protected override void OnShown()
	{
		// Unlike the other exchange dialogs, ProcFadeIn is called here with false.
		if (canvas) canvas.ProcFadeIn(false);
	}

	#endregion


	#region private function and callback

	/// <summary>
	/// OKボタン押下
	/// </summary>
	void OnClick_Ok()
	{
		RsGUIManager.RemoveDialogAllLastCall();
	}

	#endregion

}
