/*
 * Bulk form of the overflow result dialog. Boot maps the counts and three flags onto one of five
 * toggle states, then fills the receive, overflow and auto-divide labels independently of that
 * state. Init slides the canvas in and OnShown starts the fade. Closing clears the shared warning
 * message and then broadcasts ReloadPresentBox to the panel root whatever was received.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogOverFlowItemBulk : UIDialog
{
	/// <summary>
	/// Cast to int for toggle.indexValue, so the member order defines indices 0 to 4.
	/// </summary>
	private enum TOGGLE_STATUS
	{
		NO_RECEIVE,
		RECEIVE,
		RECEIVE_ONLY,
		RECEIVE_ERROR,
		NO_RECEIVE_ERROR
	}

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private List<UILabel> receiveLabelList;

	[SerializeField]
	private List<UILabel> overflowLabelList;

	[SerializeField]
	private List<UILabel> autoDivideLabelList;

	[SerializeField]
	private UICompositeToggle toggle;

	public string ItemName = string.Empty;

	private void SetReceiveLabel(int receiveNum, int autodivideNum)
	{
		foreach (UILabel receiveLabel in receiveLabelList)
		{
			if (autodivideNum > 0)
			{
				receiveLabel.text = receiveNum + "件のプレゼントを受取りました\n" + autodivideNum + "個の武具を自動分解しました";
			}
			else
			{
				receiveLabel.text = receiveNum + "件のプレゼントを受取りました";
			}
		}
	}

	private void SetOverflowLabel(int overflowNum)
	{
		// The text is built here with the overflow count in it, rather than taken from master
		// data.
		string message = "所持制限に達しているため\n" + overflowNum + "件のプレゼントを\n受け取れませんでした";
		foreach (UILabel overflowLabel in overflowLabelList)
		{
			overflowLabel.alignment = NGUIText.Alignment.Center;
			overflowLabel.text = message;
		}
	}

	private void SetDivideLabel()
	{
		string message = masterDataManager.Instance.MessageForKey("RECEIVE_DIALOG_INFO_MANA_OVER");
		foreach (UILabel autoDivideLabel in autoDivideLabelList)
		{
			autoDivideLabel.alignment = NGUIText.Alignment.Center;
			autoDivideLabel.text = message;
		}
	}

	public void Boot(int receiveNum, int overflowNum, int autodivideNum, bool isMoneyOver, bool isReceiveCard, bool isDecompoCard)
	{
		// The base state is RECEIVE only when both isMoneyOver and isDecompoCard are true. Without
		// isReceiveCard, the state becomes NO_RECEIVE, or RECEIVE_ERROR when nothing was received
		// but something overflowed. With isReceiveCard, receiveNum 0 and overflowNum 2 give
		// NO_RECEIVE_ERROR when both flags are true and RECEIVE_ERROR otherwise. receiveNum 4 with
		// overflowNum 0 gives RECEIVE_ONLY, and when both counts are above zero the base state
		// stays.
		TOGGLE_STATUS indexValue = (!isMoneyOver || !isDecompoCard) ? TOGGLE_STATUS.NO_RECEIVE : TOGGLE_STATUS.RECEIVE;
		if (!isReceiveCard)
		{
			indexValue = TOGGLE_STATUS.NO_RECEIVE;
			if (receiveNum == 0 && overflowNum > 0)
			{
				indexValue = TOGGLE_STATUS.RECEIVE_ERROR;
			}
		}
		else if (receiveNum == 0 && overflowNum > 0)
		{
			indexValue = ((!isMoneyOver || !isDecompoCard) ? TOGGLE_STATUS.RECEIVE_ERROR : TOGGLE_STATUS.NO_RECEIVE_ERROR);
		}
		else if (receiveNum > 0 && overflowNum == 0)
		{
			indexValue = TOGGLE_STATUS.RECEIVE_ONLY;
		}
		LogHelper.Log((object)("dev_log !!!!! isMoneyOver : " + isMoneyOver + " - isDecompoCard : " + isDecompoCard));
		toggle.indexValue = (int)indexValue;
		// Several labels can be filled in one call. autodivideNum only adds a second line to the
		// receive text, and only when it is above zero.
		if (receiveNum > 0)
		{
			SetReceiveLabel(receiveNum, autodivideNum);
		}
		if (overflowNum > 0)
		{
			SetOverflowLabel(overflowNum);
		}
		// The divide label reads a fixed master-data key and does not use autodivideNum.
		if (isMoneyOver && isDecompoCard)
		{
			SetDivideLabel();
		}
	}

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	public override void OnClick_BackButton()
	{
		masterDataManager.Instance.warningMessage = null;
		base.OnClick_BackButton();
		panel.root.BroadcastMessage("ReloadPresentBox", SendMessageOptions.DontRequireReceiver);
	}
}
