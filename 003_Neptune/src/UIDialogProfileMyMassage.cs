/*
 * Shows the player's own message board with a receive tab and a send tab. The fetch starts in
 * OnAwake, and Init waits for it to finish either way before opening tab 0. Each tab change clears
 * the table, waits for the end of the frame and fills the table from the stored board data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogProfileMyMassage : UIDialog
{
	/// <summary>
	/// Tab ids map by value: 0 is RECEIVE and 1 is SEND.
	/// </summary>
	public enum TabType
	{
		RECEIVE,
		SEND
	}

	[SerializeField]
	protected UITable m_tableMessage;

	[SerializeField]
	protected GameObject m_objNoData;

	/// <summary>
	/// Set by either callback of the fetch started in OnAwake; Init polls it.
	/// </summary>
	private bool connectFin;

	private UIDialogProfileMyMassage.TabType currentTab;

	public UIDialogProfileMyMassage()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		this.connectFin = false;
		APIRequestUserBbs aPIRequestUserBbs = new APIRequestUserBbs();
		aPIRequestUserBbs.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		aPIRequestUserBbs.noSave = 1;
		APIAgent.Instance.Access<uUserBbs>(aPIRequestUserBbs, delegate(uUserBbs res)
		{
			this.cbSuccessForUserBbs();
		}, delegate(APIError e)
		{
			this.cbErrorForUserBbs();
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	protected override IEnumerator Init()
	{
		LogHelper.Log("debug init");
		// Waits for the fetch to end. The success and the error callback both set connectFin.
		while (!this.connectFin)
		{
			yield return null;
		}
		this.TabChanged(0);
		yield return null;
		yield break;
	}

	private void cbSuccessForUserBbs()
	{
		LogHelper.Log("cbSuccessForUserBbs");
		this.connectFin = true;
	}

	private void cbErrorForUserBbs()
	{
		this.connectFin = true;
	}

	public void TabChanged(int _tabId)
	{
		LogHelper.Log("debug" + _tabId);
		// Any other id leaves the list null in SetDisplayData, so the no-data object is shown.
		this.currentTab = (UIDialogProfileMyMassage.TabType)_tabId;
		RsUtil.StartCoroutineSafe(this, this.DisplayData());
	}

	private IEnumerator DisplayData()
	{
		foreach (Transform trans in this.m_tableMessage.GetChildList())
		{
			LogHelper.Log("delete child");
			// Destroy takes effect at the end of the frame, which is why the routine waits before
			// new rows are added.
			UnityEngine.Object.Destroy(trans.gameObject);
		}
		this.m_tableMessage.Reposition();
		yield return new WaitForEndOfFrame();
		this.SetDisplayData();
		yield break;
	}

	private void SetDisplayData()
	{
		LogHelper.Log("SetDisplayData");
		// With no board data it returns before touching the no-data object or the table.
		if (masterDataManager.Instance.UserBbs == null)
		{
			return;
		}
		List<uUserBbsData> list = null;
		UIDialogProfileMyMassage.TabType tabType = this.currentTab;
		if (tabType != UIDialogProfileMyMassage.TabType.RECEIVE)
		{
			if (tabType == UIDialogProfileMyMassage.TabType.SEND)
			{
				list = masterDataManager.Instance.UserBbs.sendList;
			}
		}
		else
		{
			list = masterDataManager.Instance.UserBbs.receiveList;
		}
		if (list != null && list.Count > 0)
		{
			this.m_objNoData.SetActive(false);
			foreach (uUserBbsData current in list)
			{
				UIPartsProfileMessageItem uIPartsProfileMessageItem = RsGUIManager.CreateUI<UIPartsProfileMessageItem>("UIPartsProfileMessageItem", this.m_tableMessage.gameObject, true);
				uIPartsProfileMessageItem.transform.name = "messageItem";
				uIPartsProfileMessageItem.UserBbsData = current;
				// Each row gets the tab's numeric value, 0 or 1, as its MessageType.
				uIPartsProfileMessageItem.MessageType = (int)this.currentTab;
			}
			this.m_tableMessage.Reposition();
		}
		else
		{
			this.m_objNoData.SetActive(true);
		}
	}
}
