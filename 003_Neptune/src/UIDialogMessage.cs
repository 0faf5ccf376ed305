/*
 * Shows a user's message board in a table view and filters it by message type. Init loads the
 * new-message count and then fetches the board for profileWork.TargetUserId, waiting on
 * isConnectFin. The fetched list is kept whole in m_receiveList, and each filter copies a subset
 * of it into _messageBase.receiveList. CreateListCoroutine then rebuilds the table from that
 * subset and sets isConnectFin. Reloads started from a cell go through co_ReloadList and set
 * m_isUpdate, which makes the back button call ReloadCallback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogMessage : UIDialog, UITableViewListener
{
	[SerializeField]
	private UICanvasWidgetBase canvasList;

	[SerializeField]
	private UITableViewWrapper TableView;

	/// <summary>
	/// Rows shown by the table; null until the first list is built, and the table callbacks treat
	/// null as empty.
	/// </summary>
	private List<uUserBbsData> ListForTableView;

	private eBbsSortType currentMessageType;

	private uUserBbs _messageBase;

	[SerializeField]
	private UICompositeToggle cToggleButton;

	[SerializeField]
	private UILabel labelAlert;

	/// <summary>
	/// Completion flag for a fetch. ReloadList clears it; it is set when the list has been rebuilt
	/// or when the request fails.
	/// </summary>
	private bool isConnectFin;

	private int currentIndex;

	private Action<int> iconCallback;

	public bool IsFromHome;

	/// <summary>
	/// Unread count taken in Init; nothing else here reads it.
	/// </summary>
	private int m_newMsgCnt;

	/// <summary>
	/// Becomes true only after a reload finishes, and tells OnClick_BackButton to call
	/// ReloadCallback.
	/// </summary>
	private bool m_isUpdate;

	/// <summary>
	/// Always holds the full fetched list, so each filter starts from every message rather than
	/// from an earlier subset.
	/// </summary>
	private List<uUserBbsData> m_receiveList = new List<uUserBbsData>();

	public Action ReloadCallback;

	public void SetIconCallback(Action<int> callback)
	{
		iconCallback = callback;
	}

	/// <summary>
	/// The table listener is set before any rebuild. The connecting indicator stays visible and the
	/// loading dialog is turned off until the board has loaded.
	/// </summary>
	protected override IEnumerator Init()
	{
		TableView.Listener = this;
		APIAgent.Instance.ForceShowConnectingIndicator();
		APIAgent.Instance.ShowLoadingDialog = false;
		APIRequestUserLoginCountInfo request = new APIRequestUserLoginCountInfo();
		yield return APIAgent.Instance.AccessHidden<uLoginNewMsgList>(request, delegate
		{
		}, delegate
		{
		});
		// The first notification whose category findType is 99 gives the new-message count.
		if (masterDataManager.Instance.LoginNewMsgList != null && masterDataManager.Instance.LoginNewMsgList.notificationMessage != null && masterDataManager.Instance.LoginNewMsgList.notificationMessage.Count > 0)
		{
			foreach (uNotificationMessageData item in masterDataManager.Instance.LoginNewMsgList.notificationMessage)
			{
				if (item.category.findType == 99)
				{
					m_newMsgCnt = item.notification.count;
					break;
				}
			}
		}
		// When no count was found, the stored profileWork count is used and then reset to 0, so it
		// is read only once.
		if (m_newMsgCnt == 0)
		{
			m_newMsgCnt = masterDataManager.profileWork.newMessageCnt;
			masterDataManager.profileWork.newMessageCnt = 0;
		}
		currentMessageType = eBbsSortType.All;
		GetUserBBSRequest(currentMessageType);
		// isConnectFin is set when CreateListCoroutine finishes, or when the request fails, so
		// this wait ends either way.
		while (!isConnectFin)
		{
			yield return null;
		}
		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();
		m_isUpdate = false;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	/// <summary>
	/// Called through the Callback of each cell. isConnectFin is cleared before the coroutine
	/// starts so its wait loop blocks until the new fetch ends.
	/// </summary>
	private void ReloadList()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		isConnectFin = false;
		RsUtil.StartCoroutineSafe(this, co_ReloadList());
	}

	/// <summary>
	/// Fades the list out, fetches again with the current filter and fades back in after one extra
	/// frame. StartAutoPlay and FinishAutoPlay bracket the whole reload.
	/// </summary>
	private IEnumerator co_ReloadList()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasList.FadeOut());
		canvasList.CanvasOut();
		GetUserBBSRequest(currentMessageType);
		while (!isConnectFin)
		{
			yield return null;
		}
		yield return null;
		canvasList.CanvasIn();
		yield return RsUtil.StartCoroutineSafe(this, canvasList.FadeIn());
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		m_isUpdate = true;
	}

	/// <summary>
	/// The board belongs to profileWork.TargetUserId. On success the result is cached, and it is
	/// filtered with currentMessageType, not with the type parameter.
	/// </summary>
	private void GetUserBBSRequest(eBbsSortType type)
	{
		APIRequestUserBbs aPIRequestUserBbs = new APIRequestUserBbs();
		aPIRequestUserBbs.targetUserId = masterDataManager.profileWork.TargetUserId;
		aPIRequestUserBbs.messageType = 0;
		aPIRequestUserBbs.noSave = 0;
		APIRequestUserBbs parameter = aPIRequestUserBbs;
		APIAgent.Instance.AccessHidden(parameter, delegate(uUserBbs res)
		{
			OnSuccess_ApiMessage();
			GetUserBBSNoRequest(currentMessageType);
		}, delegate
		{
			isConnectFin = true;
		});
	}

	/// <summary>
	/// Filters without a network call. With stored types 1, 4 and 2, Original keeps the 1, Other
	/// keeps the 4, and All keeps all three. A type outside these cases builds nothing.
	/// </summary>
	private void GetUserBBSNoRequest(eBbsSortType type)
	{
		masterDataManager.Instance.UserBbs.DumpLog();
		uUserBbs userBbs = _messageBase;
		switch (type)
		{
		case eBbsSortType.All:
			userBbs.receiveList = m_receiveList;
			CreateList();
			break;
		case eBbsSortType.Original:
			userBbs.receiveList = m_receiveList.FindAll((uUserBbsData x) => x.messageType == 1);
			CreateList();
			break;
		case eBbsSortType.Other:
			userBbs.receiveList = m_receiveList.FindAll((uUserBbsData x) => x.messageType == 4 || x.messageType == 8 || x.messageType == 16 || x.messageType == 32);
			CreateList();
			break;
		}
	}

	/// <summary>
	/// Must run before any filtering, because both the subset target and the full list come from
	/// the fetched UserBbs.
	/// </summary>
	private void OnSuccess_ApiMessage()
	{
		_messageBase = masterDataManager.Instance.UserBbs;
		m_receiveList = masterDataManager.Instance.UserBbs.receiveList;
	}

	private void CreateList()
	{
		RsUtil.StartCoroutineSafe(this, CreateListCoroutine());
	}

	/// <summary>
	/// Waits one frame, shows the empty alert only when the subset is empty, and rebuilds the
	/// table. The completion flag is set only after the rebuild.
	/// </summary>
	private IEnumerator CreateListCoroutine()
	{
		yield return null;
		uUserBbs userBbs = _messageBase;
		if (userBbs.receiveList.Count > 0)
		{
			labelAlert.gameObject.SetActive(value: false);
		}
		else
		{
			labelAlert.gameObject.SetActive(value: true);
		}
		ListForTableView = userBbs.receiveList;
		yield return TableView.Rebuild();
		if (!isConnectFin)
		{
			isConnectFin = true;
		}
	}

	/// <summary>
	/// ReloadCallback runs only when at least one reload finished while the dialog was open.
	/// </summary>
	public override void OnClick_BackButton()
	{
		if (m_isUpdate && ReloadCallback != null)
		{
			ReloadCallback();
		}
		base.OnClick_BackButton();
	}

	/// <summary>
	/// Reached by name through the EventDelegate in CellForRowAtIndexPath, so renaming it breaks
	/// the icon buttons. The dialog stays open when it was opened from home.
	/// </summary>
	private void OnClick_partsIconClick(int _v)
	{
		if (!IsFromHome)
		{
			RsGUIManager.RemoveDialog(this);
		}
		iconCallback(_v);
	}

	/// <summary>
	/// Each press moves the toggle to the next state: 0 to Original (1), 1 to Other (2), and
	/// anything else back to All (0).
	/// </summary>
	private void OnClick_ToggleList()
	{
		if (cToggleButton.indexValue == 0)
		{
			currentMessageType = eBbsSortType.Original;
			GetUserBBSNoRequest(currentMessageType);
			cToggleButton.indexValue = 1;
		}
		else if (cToggleButton.indexValue == 1)
		{
			currentMessageType = eBbsSortType.Other;
			GetUserBBSNoRequest(currentMessageType);
			cToggleButton.indexValue = 2;
		}
		else
		{
			currentMessageType = eBbsSortType.All;
			GetUserBBSNoRequest(currentMessageType);
			cToggleButton.indexValue = 0;
		}
	}

	public int NumberOfCell()
	{
		if (ListForTableView == null)
		{
			return 0;
		}
		return ListForTableView.Count;
	}

	/// <summary>
	/// Returns null when the list is null or the index is out of range. Otherwise it reuses a
	/// pooled cell when there is one, or creates a new cell.
	/// </summary>
	public GameObject CellForRowAtIndexPath(int index)
	{
		if (ListForTableView == null)
		{
			return null;
		}
		if (ListForTableView.Count <= index)
		{
			return null;
		}
		if (index < 0)
		{
			return null;
		}
		UIPartsSocialCommonList uIPartsSocialCommonList = null;
		if (TableView.HasPooledObj())
		{
			GameObject pooledObj = TableView.GetPooledObj();
			pooledObj.SetActive(value: true);
			uIPartsSocialCommonList = pooledObj.GetComponent<UIPartsSocialCommonList>();
		}
		else
		{
			uIPartsSocialCommonList = RsGUIManager.CreateUI<UIPartsSocialCommonList>("UIPartsSocialCommonList");
		}
		uIPartsSocialCommonList.name = "UIPartsSocialCommonList" + index;
		uIPartsSocialCommonList.Callback = ReloadList;
		uUserBbsData uUserBbsData = ListForTableView[index];
		bool isNew = uUserBbsData.isNew == 1;
		uIPartsSocialCommonList.ApplyParam(uUserBbsData, isNew);
		// Handlers are cleared first because a pooled cell still has the ones from its previous
		// row; the new one passes this row's userId.
		if (iconCallback != null)
		{
			uIPartsSocialCommonList.buttonProfIcon.CallbackOnClick.Clear();
			EventDelegate.Add(uIPartsSocialCommonList.buttonProfIcon.CallbackOnClick, new EventDelegate(this, "OnClick_partsIconClick", uUserBbsData.userId));
		}
		return uIPartsSocialCommonList.gameObject;
	}

	/// <summary>
	/// Removed cells go back to the pool that CellForRowAtIndexPath takes from.
	/// </summary>
	public void CellRemove(int index, GameObject obj)
	{
		TableView.AddObjToPool(obj);
	}
}
