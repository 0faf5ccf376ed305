/*
 * Confirmation dialog that closes through the base back-button handling; its next action is empty.
 */
using UnityEngine;

public class UIDialogCoinExchangeConfirm :UIDialog {

	//閉じるボタン
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	//次へボタン
	void OnClick_NextAction()
	{

	}
}
