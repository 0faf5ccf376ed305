/*
 * Shows another user's received board messages. Init requests the board for
 * profileWork.TargetUserId and yields on what the access call returns. It then clears the table,
 * waits for the end of the frame and builds a row per received message. RefleshData re-runs Init,
 * and the send dialog calls it after a message goes out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogProfileOthersMassage : UIDialog
{
	[SerializeField]
	protected UITable m_tableMessage;

	[SerializeField]
	protected GameObject m_objNoData;

	private bool connectFin;

	public UIDialogProfileOthersMassage()
	{
	}

	protected override IEnumerator Init()
	{
		LogHelper.Log("debug init");
		LogHelper.Log("debug targetUserId=" + masterDataManager.profileWork.TargetUserId);
		this.connectFin = false;
		APIRequestUserBbs request = new APIRequestUserBbs();
		request.targetUserId = masterDataManager.profileWork.TargetUserId;
		request.noSave = 1;
		// Clearing and rebuilding follow this yield, and neither callback stops them.
		yield return APIAgent.Instance.Access<uUserBbs>(request, delegate(uUserBbs res)
		{
			this.cbSuccessForUserBbs();
		}, delegate(APIError e)
		{
			this.cbErrorForUserBbs();
		}, null, false, false, false, false, -1, -1, 0f, false);
		foreach (Transform trans in this.m_tableMessage.GetChildList())
		{
			LogHelper.Log("delete child");
			UnityEngine.Object.Destroy(trans.gameObject);
		}
		this.m_tableMessage.Reposition();
		// Waiting lets the deferred Destroy calls finish before new rows are created.
		yield return new WaitForEndOfFrame();
		this.SetDisplayData();
		yield return null;
	}

	private void cbSuccessForUserBbs()
	{
		LogHelper.Log("cbSuccessForUserBbs");
		this.connectFin = true;
	}

	private void cbErrorForUserBbs()
	{
	}

	private void SetDisplayData()
	{
		LogHelper.Log("SetDisplayData");
		// Null board data leaves the table empty and the no-data object unchanged.
		if (masterDataManager.Instance.UserBbs == null)
		{
			return;
		}
		List<uUserBbsData> receiveList = masterDataManager.Instance.UserBbs.receiveList;
		if (receiveList != null && receiveList.Count > 0)
		{
			this.m_objNoData.SetActive(false);
			foreach (uUserBbsData current in receiveList)
			{
				UIPartsProfileMessageItem uIPartsProfileMessageItem = RsGUIManager.CreateUI<UIPartsProfileMessageItem>("UIPartsProfileMessageItem", this.m_tableMessage.gameObject, true);
				uIPartsProfileMessageItem.transform.name = "messageItem";
				// Unlike the own-board dialog, rows here get no MessageType.
				uIPartsProfileMessageItem.UserBbsData = current;
			}
			this.m_tableMessage.Reposition();
		}
		else
		{
			this.m_objNoData.SetActive(true);
		}
	}

	public void OnClick_SendMessage()
	{
		LogHelper.Log("OnClick_SendMessage");
		UIDialogProfileMessageSend uIDialogProfileMessageSend = RsGUIManager.ReqDialog<UIDialogProfileMessageSend>("Profile/UIDialogProfileMessageSend", true, null, null);
		// Registers this dialog so the send dialog can call RefleshData after sending.
		uIDialogProfileMessageSend.m_originDialog = this;
	}

	public void RefleshData()
	{
		RsUtil.StartCoroutineSafe(this, this.Init());
	}
}
