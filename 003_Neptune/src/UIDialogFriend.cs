using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フレンド一覧: one dialog for the friends, the requests sent, the requests waiting for an answer,
/// the bookmarks and the blacklist, chosen by ListType right after the dialog is requested. The
/// rows are UIPartsFriendList in a table view; ApiAccess fetches the list again.
/// </summary>
public class UIDialogFriend : UIDialog, UITableViewListener
{
	public enum eListType
	{
		NONE,
		FRIEND,
		APPLICATION,
		UNAPPROVED,
		BOOKMARK,
		BLACKLIST,
	}

	[SerializeField]
	private UITableViewWrapper TableView;

	[SerializeField]
	private GameObject LabelNothing;

	private List<uFriendListData> ListForTableView = new List<uFriendListData>();

	public eListType ListType { get; set; }

	/// <summary>
	/// Waits for ListType, which the opener sets after ReqDialog returns.
	/// </summary>
	protected override IEnumerator Init()
	{
		TableView.Listener = this;
		while (ListType == eListType.NONE)
		{
			yield return null;
		}
		yield return ApiAccessCoroutine();
	}

	/// <summary>
	/// 一覧を取り直して表示し直す
	/// </summary>
	public void ApiAccess()
	{
		ApiAccessCoroutine();
	}

	private Coroutine ApiAccessCoroutine()
	{
		switch (ListType)
		{
			case eListType.APPLICATION:
				return APIAgent.Instance.Access(new APIRequestFriendApplicationList(), (uFriendList res) => SetList(res.friendList), (APIError e) => { });
			case eListType.UNAPPROVED:
				return APIAgent.Instance.Access(new APIRequestFriendUnaprovedList(), (uFriendList res) => SetList(res.friendList), (APIError e) => { });
			case eListType.BOOKMARK:
				return APIAgent.Instance.Access(new APIRequestUserBookMarkList(), (uUserBookmarkList res) => SetList(res.bookMarkList), (APIError e) => { });
			case eListType.BLACKLIST:
				return APIAgent.Instance.Access(new APIRequestUserBlackListList(), (uBlackList res) => SetList(res.blackList), (APIError e) => { });
			default:
				return APIAgent.Instance.Access(new APIRequestFriendList(), (uFriendList res) => SetList(res.friendList), (APIError e) => { });
		}
	}

	/// <summary>
	/// Rows without user data are left out.
	/// </summary>
	private void SetList(List<uFriendListData> _list)
	{
		ListForTableView = (_list == null) ? new List<uFriendListData>() : _list.FindAll(x => x.userData != null);
		if (LabelNothing != null)
		{
			LabelNothing.SetActive(ListForTableView.Count == 0);
		}
		TableView.Rebuild(0, true);
	}

	public int NumberOfCell()
	{
		return ListForTableView.Count;
	}

	/// <summary>
	/// Reuses a pooled row when there is one; its buttons follow ListType.
	/// </summary>
	public GameObject CellForRowAtIndexPath(int index)
	{
		if (index < 0 || ListForTableView.Count <= index)
		{
			return null;
		}
		UIPartsFriendList parts;
		if (TableView.HasPooledObj())
		{
			GameObject pooledObj = TableView.GetPooledObj();
			pooledObj.SetActive(true);
			parts = pooledObj.GetComponent<UIPartsFriendList>();
		}
		else
		{
			parts = RsGUIManager.CreateUI<UIPartsFriendList>("Others/UIPartsFriendList");
		}
		parts.name = "UIPartsFriendList" + index;
		uFriendListData data = ListForTableView[index];
		parts.Initialize(true, GetButtonType());
		parts.Equip = data.userData.leaderEquipment;
		parts.SetUserStatusData(data.userData, data.createTime);
		parts.Dialog = this;
		return parts.gameObject;
	}

	public void CellRemove(int index, GameObject obj)
	{
		TableView.AddObjToPool(obj);
	}

	private UIPartsFriendList.BUTTON_TYPE GetButtonType()
	{
		switch (ListType)
		{
			case eListType.APPLICATION: return UIPartsFriendList.BUTTON_TYPE.APPLICATION;
			case eListType.UNAPPROVED: return UIPartsFriendList.BUTTON_TYPE.UNAPPROVED;
			case eListType.BOOKMARK: return UIPartsFriendList.BUTTON_TYPE.IS_BOOKMARK;
			case eListType.BLACKLIST: return UIPartsFriendList.BUTTON_TYPE.BLACKLIST;
			default: return UIPartsFriendList.BUTTON_TYPE.FRIEND;
		}
	}
}
