/*
 * Shows friend-search results as a pooled table and lets the player check or apply to users. Init
 * waits for DialogType and refreshes the friend list. SetView then starts co_CreateFriendList,
 * which fills ListForTableView, rebuilds the table and sets m_isCompList. Init waits for that flag
 * before it animates the canvases and turns on background paging. For NAME and RECOMMEND,
 * AccessBackGround reuses the stored request with a new offset and limit and appends the rows.
 * CellForRowAtIndexPath and CellRemove serve the table through a pool. Check and apply callbacks
 * keep targetUsers and selfCanApplyCnt current.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIDialogFriendSearchResult : UIDialog, UITableViewListener
{
	public enum eDialogFriendSearchResultType
	{
		NONE,
		ID,
		NAME,
		RECOMMEND,
		BOOKMARK
	}

	[SerializeField]
	private UITableViewWrapper TableView;

	private List<uFriendListData> ListForTableView;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICanvasWidgetBase canvas2;

	[SerializeField]
	private UILabel LabelTitle;

	[SerializeField]
	private GameObject LabelNothing;

	/// <summary>
	/// Request reused for RECOMMEND background paging; it must be set from outside before paging
	/// starts.
	/// </summary>
	public APIRequestUserSearchRecomendEdit tmpRecomendEdit;

	/// <summary>
	/// Name-search request received from the narrow dialog and reused for NAME background paging.
	/// </summary>
	public APIRequestFriendSearchUserName tmpUserName;

	private bool m_AllCheck;

	/// <summary>
	/// Set to the size of the source list before filtering.
	/// </summary>
	private int m_CheckMax;

	/// <summary>
	/// Users whose row checkbox is on, with no duplicates, kept by OnValueChanged.
	/// </summary>
	private List<uUserStatusData> targetUsers = new List<uUserStatusData>();

	/// <summary>
	/// Friend applications the player may still send; it starts from friendApplicationFreeCount and
	/// is then adjusted locally by CallbackApply.
	/// </summary>
	private int selfCanApplyCnt;

	private eDialogFriendSearchResultType m_DialogType;

	/// <summary>
	/// The first page is 50 rows. Background loading starts at offset 50, fetches 100 more each
	/// time and stops at 10000.
	/// </summary>
	public static readonly int FRIEND_FIRST = 50;

	private static readonly int FRIEND_OFFSET_START_ACCESS_BG = FRIEND_FIRST;

	private static readonly int FRIEND_ADD = 100;

	private static readonly int FRIEND_MAX_NUM = 10000;

	/// <summary>
	/// Set by co_CreateFriendList when the list is built; Init polls it.
	/// </summary>
	private bool m_isCompList;

	/// <summary>
	/// Up to the first six row widgets, animated by canvas2.
	/// </summary>
	private List<UIWidget> m_targetList = new List<UIWidget>();

	private List<string> messageList;

	/// <summary>
	/// Only stores the value; Init polls m_DialogType until it is no longer NONE.
	/// </summary>
	public eDialogFriendSearchResultType DialogType
	{
		set
		{
			m_DialogType = value;
		}
	}

	protected override IEnumerator Init()
	{
		TableView.Listener = this;
		while (m_DialogType == eDialogFriendSearchResultType.NONE)
		{
			yield return 0;
		}
		APIRequestFriendList request = new APIRequestFriendList();
		// Both callbacks are empty; the friend list is refreshed before rows are built, and
		// CellForRowAtIndexPath reads UserFriendList to choose each row's button type.
		yield return APIAgent.Instance.Access<uFriendList>(request, delegate
		{
		}, delegate
		{
		});
		// The flag is cleared before SetView starts the coroutine, so the loop below waits for
		// this build and not an earlier one.
		m_isCompList = false;
		SetView();
		while (!m_isCompList)
		{
			yield return 0;
		}
		canvas.CanvasIn();
		// Clears canvas2's targets and refills them only when rows exist, so an empty result
		// leaves canvas2 hidden.
		canvas2.ClearTargetList(0, false);
		if (m_targetList.Count > 0)
		{
			canvas2.AddTargetList(0, m_targetList, null, null);
			canvas2.CanvasIn();
		}
		yield return 0;
		// Only NAME and RECOMMEND have a stored request to page with; ID and BOOKMARK show only
		// the first load.
		if (IsEnableBackGroundAccess())
		{
			TableView.EnableBackGroundAccess(AccessBackGround, GetNowListCount, FRIEND_ADD, FRIEND_OFFSET_START_ACCESS_BG, FRIEND_MAX_NUM);
		}
	}

	/// <summary>
	/// Lets the table view see how many rows are loaded so it can pick the next offset.
	/// </summary>
	private int GetNowListCount()
	{
		return ListForTableView.Count;
	}

	private bool IsEnableBackGroundAccess()
	{
		switch (m_DialogType)
		{
		case eDialogFriendSearchResultType.NAME:
		case eDialogFriendSearchResultType.RECOMMEND:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Changes the stored request object in place, so its offset and limit stay at the last page
	/// asked for. FinishAccessBg is called on success and on error alike. Unlike the first build,
	/// appended rows are not filtered against the player's id and are not added to
	/// currentProfileUserIds.
	/// </summary>
	private void AccessBackGround(int offset, int limit)
	{
		switch (m_DialogType)
		{
		case eDialogFriendSearchResultType.NAME:
		{
			APIRequestFriendSearchUserName aPIRequestFriendSearchUserName = tmpUserName;
			aPIRequestFriendSearchUserName.offset = offset;
			aPIRequestFriendSearchUserName.limit = limit;
			APIAgent.Instance.AccessHiddenForever(aPIRequestFriendSearchUserName, delegate(uFriendSearch res)
			{
				ListForTableView = TableView.RebuildListData(ListForTableView, res.friendList);
				TableView.FinishAccessBg();
			}, delegate(APIError e)
			{
				TableView.FinishAccessBg();
			});
			break;
		}
		case eDialogFriendSearchResultType.RECOMMEND:
		{
			APIRequestUserSearchRecomendEdit aPIRequestUserSearchRecomendEdit = tmpRecomendEdit;
			aPIRequestUserSearchRecomendEdit.offset = offset;
			aPIRequestUserSearchRecomendEdit.limit = limit;
			APIAgent.Instance.AccessHiddenForever(aPIRequestUserSearchRecomendEdit, delegate(uUserSearch res)
			{
				ListForTableView = TableView.RebuildListData(ListForTableView, res.userList);
				TableView.FinishAccessBg();
			}, delegate(APIError e)
			{
				TableView.FinishAccessBg();
			});
			break;
		}
		}
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartCanvasAnim());
	}

	/// <summary>
	/// canvas2 fades in only after canvas finishes, and only when there are row widgets to animate.
	/// </summary>
	public IEnumerator StartCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		if (m_targetList.Count > 0)
		{
			RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
		}
	}

	/// <summary>
	/// Only ID, NAME and RECOMMEND start the list build. The free application count is read behind
	/// null checks at the top, but the RECOMMEND branch reads it again with no check.
	/// </summary>
	private void SetView()
	{
		if (masterDataManager.Instance.UserFriendInfo != null && masterDataManager.Instance.UserFriendInfo.friendInfo != null)
		{
			selfCanApplyCnt = masterDataManager.Instance.UserFriendInfo.friendInfo.friendApplicationFreeCount;
		}
		APIAccessParameter aPIAccessParameter = new APIAccessParameter();
		if (m_DialogType == eDialogFriendSearchResultType.ID)
		{
			LabelTitle.text = "フレンドID検索結果";
			CreateFriendList();
		}
		else if (m_DialogType == eDialogFriendSearchResultType.NAME)
		{
			LabelTitle.text = "ユーザー名検索結果";
			CreateFriendList();
		}
		else if (m_DialogType == eDialogFriendSearchResultType.RECOMMEND)
		{
			LabelTitle.text = "検索結果";
			selfCanApplyCnt = masterDataManager.Instance.UserFriendInfo.friendInfo.friendApplicationFreeCount;
			CreateFriendList();
		}
	}

	/// <summary>
	/// Repeats the search from the criteria saved in profileWork. On success it refreshes friend
	/// info and the friend list in one batch, then rebuilds the rows. ID mode returns without a
	/// request.
	/// </summary>
	public void ApiAccess()
	{
		APIAccessParameter aPIAccessParameter = new APIAccessParameter();
		if (m_DialogType == eDialogFriendSearchResultType.ID)
		{
			return;
		}
		if (m_DialogType == eDialogFriendSearchResultType.NAME)
		{
			APIRequestFriendSearchUserName aPIRequestFriendSearchUserName = new APIRequestFriendSearchUserName();
			aPIRequestFriendSearchUserName.offset = 0;
			aPIRequestFriendSearchUserName.limit = FRIEND_FIRST;
			aPIRequestFriendSearchUserName.nickname = masterDataManager.profileWork.socialSearchFriendName;
			APIAgent.Instance.Access(aPIRequestFriendSearchUserName, delegate(uFriendSearch res)
			{
				List<APIRequestBase> list = new List<APIRequestBase>();
				list.Add(new APIRequestFriendInfo());
				list.Add(new APIRequestFriendList());
				APIAgent.Instance.Access<uFriendInfo>(list, delegate
				{
					selfCanApplyCnt = masterDataManager.Instance.UserFriendInfo.friendInfo.friendApplicationFreeCount;
					CreateFriendList();
				}, delegate
				{
				});
			}, delegate
			{
			});
			return;
		}
		if (m_DialogType == eDialogFriendSearchResultType.RECOMMEND)
		{
			Debug.LogWarning("@@@@@@@@ OKOKOKOKOK1");
			APIRequestUserSearchRecomendEdit aPIRequestUserSearchRecomendEdit = new APIRequestUserSearchRecomendEdit();
			aPIRequestUserSearchRecomendEdit.offset = 0;
			aPIRequestUserSearchRecomendEdit.limit = FRIEND_FIRST;
			// A filter is sent only when its saved value is above zero; otherwise the request
			// keeps its default.
			if (masterDataManager.profileWork.socialSearchFriendRank > 0)
			{
				aPIRequestUserSearchRecomendEdit.levelRangeId = masterDataManager.profileWork.socialSearchFriendRank;
			}
			if (masterDataManager.profileWork.socialSearchFriendBattlePower > 0)
			{
				aPIRequestUserSearchRecomendEdit.totalStatusRangeId = masterDataManager.profileWork.socialSearchFriendBattlePower;
			}
			if (masterDataManager.profileWork.socialSearchFriendEmptySeat > 0)
			{
				aPIRequestUserSearchRecomendEdit.friendLimit = masterDataManager.profileWork.socialSearchFriendEmptySeat;
			}
			APIAgent.Instance.Access(aPIRequestUserSearchRecomendEdit, delegate(uUserSearch res)
			{
				List<APIRequestBase> list = new List<APIRequestBase>();
				list.Add(new APIRequestFriendInfo());
				list.Add(new APIRequestFriendList());
				APIAgent.Instance.Access<uFriendInfo>(list, delegate
				{
					selfCanApplyCnt = masterDataManager.Instance.UserFriendInfo.friendInfo.friendApplicationFreeCount;
					CreateFriendList();
				}, delegate
				{
				});
			}, delegate
			{
			});
		}
	}

	private void CreateFriendList()
	{
		RsUtil.StartCoroutineSafe(this, co_CreateFriendList());
	}

	/// <summary>
	/// Rebuilds the rows from master data. The list comes from UserSocialSearch for RECOMMEND and
	/// from UserFriendSearch otherwise. Entries with no userData and the player's own entry are
	/// skipped. Kept user ids are added to currentProfileUserIds in row order. The first frame
	/// yield comes after the clears and before the lists are read.
	/// </summary>
	private IEnumerator co_CreateFriendList()
	{
		Debug.LogWarning("@@@@@@ CreateFriendList OK1");
		m_targetList.Clear();
		masterDataManager.profileWork.currentProfileUserIds.Clear();
		yield return 0;
		m_AllCheck = false;
		List<uFriendListData> _friendList = new List<uFriendListData>();
		if (m_DialogType == eDialogFriendSearchResultType.RECOMMEND)
		{
			_friendList = masterDataManager.Instance.UserSocialSearch.userList;
		}
		else
		{
			_friendList = masterDataManager.Instance.UserFriendSearch.friendList;
		}
		Debug.LogWarning("@@@@@@ CreateFriendList OK2 : " + _friendList.Count);
		ListForTableView = new List<uFriendListData>();
		for (int j = 0; j < _friendList.Count; j++)
		{
			if (_friendList[j].userData != null && _friendList[j].userData.userId != masterDataManager.Instance.UserStatus.playerInfo.userId)
			{
				Debug.LogWarning("@@@@@@ CreateFriendList OK3 : " + j);
				ListForTableView.Add(_friendList[j]);
				masterDataManager.profileWork.currentProfileUserIds.AddLast(_friendList[j].userData.userId);
			}
		}
		Debug.LogWarning("@@@@@@ CreateFriendList OK4");
		yield return TableView.Rebuild(0, true);
		List<UIWidget> widgetList = TableView.GetWidgetList();
		for (int i = 0; i < widgetList.Count; i++)
		{
			// i <= 5 keeps indices 0 to 5, so at most six widgets; with 10 widgets, indices 0 to 5
			// are added and the loop breaks at 6.
			if (i <= 5)
			{
				m_targetList.Add(widgetList[i]);
			}
			else
			{
				break;
			}
		}
		// This checks the list before filtering, so a result holding only the player hides
		// LabelNothing even though no rows are shown.
		if (_friendList.Count > 0)
		{
			if (LabelNothing != null)
			{
				LabelNothing.SetActive(false);
			}
			m_CheckMax = _friendList.Count;
		}
		else if (LabelNothing != null)
		{
			LabelNothing.SetActive(true);
		}
		yield return null;
		// Set last, after the table rebuild and the extra frame, which releases Init's wait loop.
		m_isCompList = true;
	}

	/// <summary>
	/// Returns 0 until the first build creates the list.
	/// </summary>
	public int NumberOfCell()
	{
		if (ListForTableView == null)
		{
			return 0;
		}
		return ListForTableView.Count;
	}

	/// <summary>
	/// Returns null for any index outside the loaded rows. Otherwise it reuses a pooled cell,
	/// reactivating it, or creates one. It renames the cell by index and fills it from
	/// ListForTableView. It also wires the check and apply callbacks back to this dialog.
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
		UIPartsFriendList uIPartsFriendList = null;
		if (TableView.HasPooledObj())
		{
			GameObject pooledObj = TableView.GetPooledObj();
			pooledObj.SetActive(true);
			uIPartsFriendList = pooledObj.GetComponent<UIPartsFriendList>();
		}
		else
		{
			uIPartsFriendList = RsGUIManager.CreateUI<UIPartsFriendList>("Others/UIPartsFriendListShort");
		}
		uIPartsFriendList.name = "UIPartsFriendListShort" + index;
		uFriendListData listData = ListForTableView[index];
		// A row is a FRIEND row when the user is already in the friend list and a SEARCH row otherwise.
		uFriendListData friendEntry = masterDataManager.Instance.UserFriendList.friendList.Find((uFriendListData x) => x.userData.userId == listData.userData.userId);
		UIPartsFriendList.BUTTON_TYPE type = ((friendEntry == null) ? UIPartsFriendList.BUTTON_TYPE.SEARCH : UIPartsFriendList.BUTTON_TYPE.FRIEND);
		uIPartsFriendList.Initialize(true, type);
		uIPartsFriendList.Equip = listData.userData.leaderEquipment;
		uIPartsFriendList.SetUserStatusData(listData.userData, string.Empty);
		uIPartsFriendList.CheckButtonCallback = OnValueChanged;
		uIPartsFriendList.ApplyButtonCallback = CallbackApply;
		uIPartsFriendList.DialogResult = this;
		return uIPartsFriendList.gameObject;
	}

	/// <summary>
	/// Returns the cell to the pool that CellForRowAtIndexPath takes from.
	/// </summary>
	public void CellRemove(int index, GameObject obj)
	{
		TableView.AddObjToPool(obj);
	}

	/// <summary>
	/// Adds the row's user when the box is checked and removes it when unchecked; the Contains
	/// checks keep repeated events from adding duplicates.
	/// </summary>
	private void OnValueChanged(Object obj)
	{
		UIPartsFriendList uIPartsFriendList = (UIPartsFriendList)obj;
		uUserStatusData userStatusData = uIPartsFriendList.UserStatusData;
		if (uIPartsFriendList.Check)
		{
			if (!targetUsers.Contains(userStatusData))
			{
				targetUsers.Add(userStatusData);
			}
		}
		else if (targetUsers.Contains(userStatusData))
		{
			targetUsers.Remove(userStatusData);
		}
		ChangeSelectNum();
	}

	private void ChangeSelectNum()
	{
		int selectCount = 0;
		selectCount = targetUsers.Count;
		// Sets isReloadSocialTop so the social top screen reloads its data.
		masterDataManager.profileWork.isReloadSocialTop = true;
	}

	/// <summary>
	/// Applying uses up one free application and cancelling gives one back. Only the low end is
	/// clamped: from 0, an apply stays at 0, and a later cancel raises it to 1.
	/// </summary>
	private void CallbackApply(bool isApply)
	{
		LogHelper.Log("======isApply");
		if (isApply)
		{
			selfCanApplyCnt--;
			if (selfCanApplyCnt < 0)
			{
				selfCanApplyCnt = 0;
			}
		}
		else
		{
			selfCanApplyCnt++;
		}
		masterDataManager.profileWork.isReloadSocialTop = true;
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void Callback_Invite()
	{
	}

	private void RequestSuccessCallback()
	{
		OnClick_BackButton();
	}

	private void cbSuccessForInvite()
	{
	}

	private void cbErrorForInvite()
	{
		LogHelper.Log("申請に失敗");
	}

	/// <summary>
	/// Clears targetUsers, flips m_AllCheck and pushes that state to the cells now under the table
	/// view; rows not currently instantiated are not touched.
	/// </summary>
	private void OnClick_AllSelect()
	{
		targetUsers.Clear();
		m_AllCheck = !m_AllCheck;
		foreach (Transform child in TableView.GetChildList())
		{
			UIPartsFriendList cell = child.GetComponent<UIPartsFriendList>();
			if (cell != null)
			{
				cell.SetCheckBox(m_AllCheck);
			}
		}
	}

	private void OnClick_Help()
	{
		UIDialogWebView.ShowDialog("フレンドとは", "help/HelpView/?helpId=8&isWebViewLaunch=1&id=section01", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	private void OnClick_SocialTop()
	{
		RsGUIManager.ReqScreen("UIScreenSocialTop", true, false, false, null);
	}
}
