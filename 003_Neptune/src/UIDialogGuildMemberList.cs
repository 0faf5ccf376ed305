/*
 * Shows the guild member screen with four tabs, each backed by its own grid: members, an award
 * tab, invitations and join requests. OnClick_Tab shows only the chosen grid and records it in
 * currentIndex. It shows the sort button only for the member tab, and it builds a tab's rows the
 * first time that tab is opened. The member rows come straight from masterDataManager, while the
 * invite and join-request rows are built after an API request succeeds. The isCreated flags stop a
 * tab from being built again on a revisit. inviteCount and applyCount count the remaining rows, so
 * the "none" label appears after the last row reports a change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ギルドメンバー一覧ダイアログ.
/// </summary>
public class UIDialogGuildMemberList : UIDialog
{
	[SerializeField] private UIGrid gridMember;
	[SerializeField] private UIGrid gridRank;
	[SerializeField] private UIGrid gridInvite;
	[SerializeField] private UIGrid gridApply;
	[SerializeField] private UIViewGuildCommonSummary guildCommonSummary;
	[SerializeField] private UIScrollView scroll;
	[SerializeField] private UIToggleGroup toggleTab;
	[SerializeField] private UILabel	   labelAlertInvite;
	[SerializeField] private UILabel	   labelAlertApply;
	[SerializeField] private UIButtonTween buttonSort;

	/// <summary>
	/// Set from UserTeamInfo in Init, replaced by the sorted list in ViewGuildMember, and reloaded
	/// after a join request changes.
	/// </summary>
	private List<uTeamMemberList> memberList;
	/// <summary>
	/// Each isCreated flag becomes true once its tab has been built. OnClick_Tab builds a tab only
	/// while its flag is false, and OnClick_SortBtn rebuilds a tab only while its flag is true.
	/// </summary>
	private bool isCreatedMember = false;
	private bool isCreatedRank = false;
	private bool isCreatedInvite = false;
	private bool isCreatedApply = false;
	/// <summary>
	/// Number of invite rows still shown; Callback_InviteChange lowers it by one per change.
	/// </summary>
	private int inviteCount;
	private int applyCount;
	private bool isChangeMemberFlg = false;
	/// <summary>
	/// Position of the chosen sort popup value, which ViewGuildMember casts to MemberSortType.
	/// </summary>
	private int sortIndex = 0;
	/// <summary>
	/// Tab index from 0 to 3 that OnClick_Tab showed last; OnClick_SortBtn uses it to pick which
	/// grid to rebuild.
	/// </summary>
	private int currentIndex;

	protected override IEnumerator Init()
	{
		guildCommonSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;
		memberList = masterDataManager.Instance.UserTeamInfo.memberList;

		//遷移時にタブの表示を変更
		switch(masterDataManager.guildWork.guildMemberMenu)
		{
			case GuildWork.eGuildMemberMenu.MEMBER:
				OnClick_Tab(0);
				break;
			case GuildWork.eGuildMemberMenu.RANK:
				break;
			case GuildWork.eGuildMemberMenu.INVITE:
				OnClick_Tab(2);
				break;
			case GuildWork.eGuildMemberMenu.APPLY:
				OnClick_Tab(3);
				break;
		}

		yield return null;
	}

	private void OnClick_TabContent(UIToggleGroup _v)
	{
		OnClick_Tab(_v.indexValue);
	}

	/// <summary>
	/// タブ切り替え.
	/// </summary>
	/// <param name="_v"></param>
	private void OnClick_Tab(int _v)
	{
		APIAccessParameter param = new APIAccessParameter();

		switch(_v)
		{
			case 0:		//メンバー一覧
				// The grid is activated at once, while the coroutine fills it over the next
				// frames.
				if(!isCreatedMember)
				{
					RsUtil.StartCoroutineSafe(this, ViewGuildMember());
				}
				gridMember.gameObject.SetActive(true);
				gridRank.gameObject.SetActive(false);
				gridInvite.gameObject.SetActive(false);
				gridApply.gameObject.SetActive(false);
				currentIndex = 0;
				buttonSort.gameObject.SetActive(true);
				scroll.ResetPosition();
				break;
			case 1:		//表彰内容
				gridMember.gameObject.SetActive(false);
				gridRank.gameObject.SetActive(true);
				gridInvite.gameObject.SetActive(false);
				gridApply.gameObject.SetActive(false);
				currentIndex = 1;
				buttonSort.gameObject.SetActive(false);
				scroll.ResetPosition();
				break;
			case 2:		//勧誘中一覧
				if(!isCreatedInvite)
				{
					// If the request fails, the error callback does nothing and isCreatedInvite
					// stays false, so the next visit to this tab sends the request again.
					APIRequestTeamSolicitationMember request = new APIRequestTeamSolicitationMember();
					APIAgent.Instance.Access<uTeamSolicitationMember>(request
						, (uTeamSolicitationMember res) =>
					{
						RsUtil.StartCoroutineSafe(this, ViewGuildInvite());
					}
					, (e) =>
					{
					}
					);
				}
				gridMember.gameObject.SetActive(false);
				gridRank.gameObject.SetActive(false);
				gridInvite.gameObject.SetActive(true);
				gridApply.gameObject.SetActive(false);
				currentIndex = 2;
				buttonSort.gameObject.SetActive(false);
				scroll.ResetPosition();
				break;
			case 3:		//加入申請一覧
				if(!isCreatedApply)
				{
					APIRequestTeamJoinRequestMember request = new APIRequestTeamJoinRequestMember();
					APIAgent.Instance.Access<uTeamJoinRequestMember>(request
						, (uTeamJoinRequestMember res) =>
					{
						RsUtil.StartCoroutineSafe(this, ViewGuildApply());
					}
					, (e) =>
					{
					}
					);
				}
				gridMember.gameObject.SetActive(false);
				gridRank.gameObject.SetActive(false);
				gridInvite.gameObject.SetActive(false);
				gridApply.gameObject.SetActive(true);
				currentIndex = 3;
				buttonSort.gameObject.SetActive(false);
				scroll.ResetPosition();
				break;
		}
	}

	/// <summary>
	/// ギルドメンバー表示.
	/// </summary>
	/// <returns></returns>
	private IEnumerator ViewGuildMember()
	{
		// A null or empty member list leaves the grid untouched and isCreatedMember false.
		if(memberList!=null && memberList.Count>0)
		{
			UIGrid grid = gridMember;

			foreach (Transform child in grid.transform)
			{
				Destroy(child.gameObject);
			}

			// Rereads the list in the chosen order, so sortIndex 1 requests (MemberSortType)1.
			memberList = masterDataManager.Instance.GetSortedTeamMemberList((MemberSortType)sortIndex);

			// Waits a frame so the deferred Destroy calls above take effect before the new rows
			// are added.
			yield return null;

			foreach (uTeamMemberList data in memberList)
			{
				UIPartsGuildMemberList matListObj = RsGUIManager.CreateUI<UIPartsGuildMemberList>("UIPartsGuildMemberList", grid.gameObject);
				matListObj.transform.name = "memberItem";
				matListObj.TeamMember = data;
			}
			grid.repositionNow = true;

			isCreatedMember = true;

			yield return null;
			scroll.ResetPosition();
		}
	}

	/// <summary>
	/// ギルド勧誘中一覧表示.
	/// </summary>
	/// <returns></returns>
	private IEnumerator ViewGuildInvite()
	{
		UIGrid grid = gridInvite;
		bool isMember = true;

		// isMember ends false when the data is null or the list is empty; the alert label is then
		// shown instead of the grid layout.
		if(masterDataManager.Instance.UserTeamSolicitationMember == null)
		{
			isMember = false;
		}
		else
		{
			int _userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
			uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;
			List<uTeamSolicitationMemberData> _userTeamSolicitationList = masterDataManager.Instance.UserTeamSolicitationMember.solicitationMemberList;
			if(_userTeamSolicitationList != null && _userTeamSolicitationList.Count > 0)
			{
				inviteCount = _userTeamSolicitationList.Count;
				foreach(uTeamSolicitationMemberData data in _userTeamSolicitationList)
				{
					UIPartsGuildMemberSolicitation matListObj = RsGUIManager.CreateUI<UIPartsGuildMemberSolicitation>("UIPartsGuildMemberSolicitation", grid.gameObject);
					matListObj.transform.name = "memberItem";
					matListObj.SolicitationMember = data;
					// Every invite row reports to Callback_InviteChange; with 3 rows, the third
					// change brings inviteCount to 0 and shows the label.
					EventDelegate.Add(matListObj.OnValueChanged, Callback_InviteChange);
				}
			}
			else
			{
				isMember = false;
			}
		}
		if(!isMember)
		{
			labelAlertInvite.gameObject.SetActive(true);
			labelAlertInvite.text = "勧誘中のメンバーはいません";
		}
		else
		{
			grid.Reposition();
		}

		yield return null;

		scroll.ResetPosition();

		isCreatedInvite = true;

		yield return null;
	}

	/// <summary>
	/// ギルド勧誘中の表示を変更した時のイベント.
	/// </summary>
	private void Callback_InviteChange()
	{
		//勧誘中のメンバー数を減らす
		inviteCount -= 1;

		//勧誘中の人数が0の場合
		if(inviteCount == 0)
		{
			//ラベルを表示する
			labelAlertInvite.gameObject.SetActive(true);
			labelAlertInvite.text = "勧誘中のメンバーはいません";
		}
		//勧誘中の人数が0ではない場合
		else
		{
			//グリッドの表示を並び替え
			gridInvite.Reposition();
		}
	}

	/// <summary>
	/// ギルド加入申請一覧表示.
	/// </summary>
	/// <returns></returns>
	private IEnumerator ViewGuildApply()
	{
		bool isApply = true;

		if(masterDataManager.Instance.UserTeamJoinRequestMember == null)
		{
			isApply = false;
		}
		else
		{
			List<uJoinRequestMember> _userTeamJoinList = masterDataManager.Instance.UserTeamJoinRequestMember.joinRequestList;
			// A null join list counts as 0 requests.
			applyCount = _userTeamJoinList != null ? _userTeamJoinList.Count : 0;

			//データがあったら表示する
			if(_userTeamJoinList != null && _userTeamJoinList.Count > 0)
			{
				foreach(uJoinRequestMember data in _userTeamJoinList)
				{
					UIPartsGuildMemberApply matListObj = RsGUIManager.CreateUI<UIPartsGuildMemberApply>("UIPartsGuildMemberApply", gridApply.gameObject);
					matListObj.JoinRequestMember = data;
					// Every row's change runs Callback_ApplyChange, which lowers applyCount.
					EventDelegate.Add(matListObj.OnValueChanged, Callback_ApplyChange);
				}
			}
			else
			{
				isApply = false;
			}
		}

		if(!isApply)
		{
			labelAlertApply.gameObject.SetActive(true);
			labelAlertApply.text = "加入申請はありません";
		}
		else
		{
			gridApply.Reposition();
		}

		isCreatedApply = true;

		yield return null;
	}

	/// <summary>
	/// ギルド加入申請を受理・拒否した時のイベント.
	/// </summary>
	private void Callback_ApplyChange()
	{
		//申請中のメンバー数を減らす
		applyCount -= 1;

		//申請中の人数が0の場合.ラベルを表示する
		if(applyCount == 0)
		{
			labelAlertApply.gameObject.SetActive(true);
			labelAlertApply.text = "加入申請はありません";
		}
		//申請中の人数が0ではない場合.グリッドの表示を並び替え
		else
		{
			gridApply.repositionNow = true;
		}

		//加入承認した場合、メンバー一覧をリセットする（申請中から消えない対策）
		if(isCreatedMember)
		{
			//メンバー一覧グリッドの子要素を削除
			foreach(Transform child in gridMember.transform)
			{
				Destroy(child.gameObject);
			}

			//ユーザーのチーム情報を再格納する（ギルド情報を再取得しているため）
			memberList = masterDataManager.Instance.UserTeamInfo.memberList;

			//メンバー一覧の表示フラグをfalseに変更する（フラグをfalseにしないと再生成しないため）
			isCreatedMember = false;
		}
	}

	/// <summary>
	/// ソートボタンを押した時にソート順を変更する.
	/// </summary>
	public void OnClick_SortBtn()
	{
		// Reads the selection from the popup raising the event; IndexOf returns -1 when the value
		// is not among its items.
		sortIndex = UIPopupList.current.items.IndexOf(UIPopupList.current.value);

		// Rebuilds only the current tab and only once it has been built; the award tab has nothing
		// to sort.
		switch(currentIndex)
		{
			case 0:		//メンバー
				if(isCreatedMember)
				{
					RsUtil.StartCoroutineSafe(this, ViewGuildMember());
				}
				break;
			case 1:		//表彰内容
				break;
			case 2:		//招待中
				if(isCreatedInvite)
				{
					RsUtil.StartCoroutineSafe(this, ViewGuildInvite());
				}
				break;
			case 3:		//加入申請
				if(isCreatedApply)
				{
					RsUtil.StartCoroutineSafe(this, ViewGuildApply());
				}
				break;
		}
	}
}
