/*
 * Shows the outcome of receiving presents when some could not be taken. It picks one of three
 * toggle states from the counts passed to Boot and fills the matching labels. Boot must run to set
 * the state and the text, Init slides the canvas in, and OnShown fades it. Closing clears the
 * shared warning message and, only when something was received, broadcasts ReloadPresentBox from
 * the panel root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogOverFlowItem : UIDialog
{
	/// <summary>
	/// toggle.indexValue is set from these members cast to int, so the order sets the indices:
	/// NO_RECEIVE is 0, RECEIVE is 1 and AUTO_DIVIDE is 2.
	/// </summary>
	private enum TOGGLE_STATUS
	{
		NO_RECEIVE,
		RECEIVE,
		AUTO_DIVIDE
	}

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private List<UILabel> receiveLabelList;

	[SerializeField]
	private List<UILabel> overflowLabelList;

	[SerializeField]
	private UILabel autoDivideLabel;

	[SerializeField]
	private UICompositeToggle toggle;

	public string ItemName = string.Empty;

	/// <summary>
	/// Set by Boot and true only when receiveNum was above zero; the back button reads it to decide
	/// whether to broadcast the reload.
	/// </summary>
	private bool m_isReload;

	private void SetReceiveLabel(int receiveNum)
	{
		foreach (UILabel receiveLabel in receiveLabelList)
		{
			receiveLabel.text = receiveNum + "件のプレゼントを受取りました";
		}
	}

	private void SetOverflowLabel(int overflowNum)
	{
		eReceiveDialogInfo receiveDialogInfo = masterDataManager.Instance.PrizeReceive.receiveDialogInfo;
		string alias = receiveDialogInfo.GetAlias();
		string message = masterDataManager.Instance.MessageForKey(alias);
		// The master-data message holds a [#ITEM_NAME] placeholder, so ItemName has to be assigned
		// before Boot for the name to appear.
		message = message.Replace("[#ITEM_NAME]", ItemName);
		foreach (UILabel overflowLabel in overflowLabelList)
		{
			overflowLabel.alignment = NGUIText.Alignment.Center;
			overflowLabel.text = message;
		}
	}

	private void SetDivideLabel()
	{
		autoDivideLabel.text = "武具を自動分解しました";
	}

	public void Boot(int receiveNum, int overflowNum, bool isAutoDivide)
	{
		// Auto divide overrides the receive state. For example, receiveNum 3 with isAutoDivide
		// true gives index 2, and only the divide label is filled, so the receive and overflow
		// labels keep whatever text they had.
		TOGGLE_STATUS indexValue = (receiveNum > 0) ? TOGGLE_STATUS.RECEIVE : TOGGLE_STATUS.NO_RECEIVE;
		LogHelper.Log((object)"dev_log !!!!! ");
		if (isAutoDivide)
		{
			indexValue = TOGGLE_STATUS.AUTO_DIVIDE;
		}
		toggle.indexValue = (int)indexValue;
		m_isReload = (receiveNum > 0);
		if (isAutoDivide)
		{
			SetDivideLabel();
			return;
		}
		if (receiveNum > 0)
		{
			SetReceiveLabel(receiveNum);
		}
		if (overflowNum > 0)
		{
			SetOverflowLabel(overflowNum);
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
		if (m_isReload)
		{
			panel.root.BroadcastMessage("ReloadPresentBox", SendMessageOptions.DontRequireReceiver);
		}
	}
}
