/*
 * Lists the guild's members that can be expelled, then rebuilds that list when the sort order
 * changes or the member data is reloaded. Init waits for ReloadTeamInfo, reads the member list and
 * team data from masterDataManager, and starts CreateParts. It then polls m_isInitialized until
 * CreateParts sets it before it shows the list canvases. ReloadMemberList repeats that refetch and
 * rebuild after fading the list out. When a team notification with id 3 exists, it first shows a
 * grade-down message and waits for the user to press OK.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameProfile;

/// <summary>
/// ギルドメンバー解雇ダイアログ.
/// </summary>
public class UIDialogGuildMemberExpulsion : UIDialog
{
	[SerializeField] private UICanvasWidgetBase canvas;
	[SerializeField] private UICanvasWidgetBase canvas2;
	[SerializeField] private UICanvasWidgetBase canvas3;

	[SerializeField] public UIGrid         uiGrid;
	[SerializeField] protected GameObject  m_objNoData;

	/// <summary>
	/// Filled from UserTeamInfo.memberList in Init and co_ReloadMemberList, and replaced with a
	/// reordered copy by OnValueChange_Custom; CreateParts builds the rows from it in its current
	/// order.
	/// </summary>
	private List<uTeamMemberList> teamMemberList;
	[SerializeField] private UIViewGuildCommonSummary viewCommonSummary;
	[SerializeField] private UICustomPopupList customSort;

	/// <summary>
	/// Holds the widgets of at most the first seven rows CreateParts makes; canvas2 animates them
	/// as target list 0, and an empty list switches on m_objNoData.
	/// </summary>
	private List<UIWidget> m_targetList = new List<UIWidget>();

	public Action ReloadCallback;

	/// <summary>
	/// Index of the sort currently applied. Init copies it into the popup, and OnValueChange_Custom
	/// ignores a selection equal to it.
	/// </summary>
	public int sortId = 0;

	/// <summary>
	/// Completion flag that coroutines poll: CreateParts sets it after building rows, and the OK
	/// callback of the grade-down message also sets it.
	/// </summary>
	bool m_isInitialized;

	protected override IEnumerator Init()
	{
		m_isInitialized = false;

		// The member list below is read from masterDataManager only after this request coroutine
		// has finished.
		yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());
		teamMemberList = masterDataManager.Instance.UserTeamInfo.memberList;
		viewCommonSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;
		// CreateParts is not yielded on; the loop below waits for it to raise m_isInitialized
		// instead.
		RsUtil.StartCoroutineSafe(this, CreateParts());
		while(!m_isInitialized)
		{
			yield return null;
		}

		// The list is empty when every member was filtered out, for example when the only members
		// are a teamRoleId 1 member and the player.
		if(m_targetList.Count > 0)
		{
			m_objNoData.SetActive(false);
		}
		else
		{
			m_objNoData.SetActive(true);
		}

		customSort.valueIndex = sortId;

		canvas.CanvasIn();
		canvas2.AddTargetList(0, m_targetList);
		canvas2.CanvasIn();
	}

	/// <summary>
	/// started showing the UI.
	/// </summary>
	protected override void OnShown()
	{
		// canvas2 starts fading only after canvas has finished its fade-in.
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	/// <summary>
	/// フェードアニメーション開始.
	/// </summary>
	/// <returns></returns>
	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
	}

	/// <summary>
	/// チーム情報を再取得.
	/// </summary>
	public IEnumerator ReloadTeamInfo()
	{
		// Sends four requests in one Access call; both callbacks are empty, so callers only use
		// this to wait for completion.
		List<APIRequestBase> requestList = new List<APIRequestBase>();

		requestList.Add(new APIRequestTeamInfo());
		requestList.Add(new APIRequestGuildBattleEntryInfo());
		requestList.Add(new APIRequestTeamNotification());
		requestList.Add(new APIRequestTeamUserActionHistory());

		// リクエスト送信
		yield return APIAgent.Instance.Access<uTeamInfo>(requestList
			, (res) =>
			{
			}
		, (e) =>
			{
			}
		);
	}

	/// <summary>
	/// リスト作成.
	/// </summary>
	private IEnumerator CreateParts()
	{
		m_targetList.Clear();
		int _itemCnt = 0;

		// Skips members with teamRoleId 1 and the player's own entry; everyone else gets a row
		// that keeps a reference back to this dialog.
		foreach(uTeamMemberList teamMemberData in teamMemberList)
		{
			//解雇不可能な場合はリストを外す
			if(teamMemberData.teamRoleId == 1)
			{
				continue;
			}
			if(teamMemberData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
			{
				continue;
			}

			UIPartsGuildMemberExpulsion guildMemberExpulsionObj = RsGUIManager.CreateUI<UIPartsGuildMemberExpulsion>("UIPartsGuildMemberExpulsion", uiGrid.gameObject);
			guildMemberExpulsionObj.GuildMemberData = teamMemberData;
			guildMemberExpulsionObj.GuildMemberExpulsion = this;

			// 表示するキャラクターの数を制限
			if(_itemCnt < 7)
			{
				m_targetList.Add(guildMemberExpulsionObj.GetComponent<UIWidget>());
			}
			_itemCnt++;
		}

		//最後尾に隙間生成
		UIWidget w = NGUITools.AddWidget<UIWidget>(uiGrid.gameObject);
		w.width = 2;
		w.height = 10;

		uiGrid.Reposition();

		yield return null;
		m_isInitialized = true;
	}

	private void OnValueChange_Custom(UICustomPopupList _v)
	{
		if(sortId == _v.valueIndex)
			return;

		switch(_v.valueIndex)
		{
			case 0:		//レベル順
				// Each case sorts highest first on one field, such as level, total status, battle
				// tower rank or createTime.
				teamMemberList = teamMemberList.Select(x => new cvh<uTeamMemberList>(x)).OrderByDescending(x => x.x.userData.level).Select(x => x.x).ToList();
				break;
			case 1:		//総戦力順
				teamMemberList = teamMemberList.Select(x => new cvh<uTeamMemberList>(x)).OrderByDescending(x => x.x.totalStatus).Select(x => x.x).ToList();
				break;
			case 2:		//バトルタワー順
				teamMemberList = teamMemberList.Select(x => new cvh<uTeamMemberList>(x)).OrderByDescending(x => x.x.battleTowerStatus.rank).Select(x => x.x).ToList();
				break;
			case 3:		//入会日順
				teamMemberList = teamMemberList.Select(x => new cvh<uTeamMemberList>(x)).OrderByDescending(x => x.x.createTime).Select(x => x.x).ToList();
				LogHelper.Log("=========memberCnt: "+teamMemberList.Count);
				break;
		}

		// The rebuild runs through Delay; it neither resets m_isInitialized nor refreshes
		// canvas2's target list.
		RsUtil.StartCoroutineSafe(this, Delay());

		sortId = _v.valueIndex;
	}

	private IEnumerator Delay()
	{
		// Destroy is deferred by Unity, so two frames pass before new rows are created under the
		// grid.
		foreach(Transform child in uiGrid.transform)
		{
			Destroy(child.gameObject);
		}

		yield return null;
		yield return null;
		RsUtil.StartCoroutineSafe(this, CreateParts());
	}

	public void ReloadMemberList()
	{
		RsUtil.StartCoroutineSafe( this, co_ReloadMemberList() );
	}

	private IEnumerator co_ReloadMemberList()
	{
		LogHelper.Log("dev_log @@@@@ co_ReloadMemberList"
		);
		if( masterDataManager.Instance.TeamNotification != null ) {
			// Only a notification whose id is 3 triggers the message, and the same id is deleted
			// after OK.
			var noti = masterDataManager.Instance.TeamNotification.notificationList.Find( a => a.notificationId == 3 );
			if( noti != null ) {
				m_isInitialized = false;

				// Shows teamGrade and teamGrade minus one as reward grades; a teamGrade of 3
				// displays the alias of 3, then the alias of 2.
				var grade      = ( GuildWork.eGuildRewardGrade )viewCommonSummary.TeamData.teamGrade;
				var giveUpgrad = ( GuildWork.eGuildRewardGrade )(viewCommonSummary.TeamData.teamGrade - 1 );
				var msgParam   = string.Format( "ギルドメンバーが減ったため\nギルドの報酬グレードが\n[ff7f00]{0}[-]→[ff7f00]{1}[-]に\nグレードダウンしました", grade.GetAlias(), giveUpgrad.GetAlias() );
				UIDialogMsg.ShowDialog( string.Empty, msgParam, CommandType.OK, ( i ) => {
					// 申請を再開するにはデータを削除する
					m_isInitialized = true;
					APIRequestTeamNotificationDelete request = new APIRequestTeamNotificationDelete();
					request.notificationId = 3;
					APIAgent.Instance.AccessHidden<APIResponseTeamNotificationDelete>( request
																					 , (res) => {
																					 }, ( e ) => {

																					 } );
				}, false, UIScreen.Tag.Impotant );
				// Blocks the reload until the OK callback sets m_isInitialized.
				while( !m_isInitialized )
				{
					yield return null;
				}
			}
		}
		// The list fades out before the refetch.
		yield return RsUtil.StartCoroutineSafe( this, canvas2.FadeOut() );

		yield return RsUtil.StartCoroutineSafe( this, ReloadTeamInfo() );

		// ReloadCallback runs after the refetch but before this dialog rebuilds its own rows.
		if( ReloadCallback != null )
		{
			ReloadCallback();
		}

		teamMemberList = masterDataManager.Instance.UserTeamInfo.memberList;
		viewCommonSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;
		yield return null;

		foreach(Transform child in uiGrid.GetChildList())
		{
			Destroy(child.gameObject);
		}

		uiGrid.Reposition();
		yield return new WaitForEndOfFrame();
		// Cleared again so the wait below waits for the new CreateParts.
		m_isInitialized = false;
		RsUtil.StartCoroutineSafe(this, CreateParts());
		while(!m_isInitialized)
		{
			yield return null;
		}
		if(m_targetList.Count > 0)
		{
			m_objNoData.SetActive(false);
		}
		else
		{
			m_objNoData.SetActive(true);
		}
		// Old targets refer to destroyed rows and are cleared. When no rows remain, canvas2 stays
		// faded out and only m_objNoData shows.
		canvas2.ClearTargetList(0);
		if(m_targetList.Count > 0)
		{
			canvas2.AddTargetList(0, m_targetList);
			canvas2.CanvasIn();
			yield return null;
			yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
		}
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	public void ResignMember()
	{
		// Runs the base back-button handling, the same as OnClick_BackButton.
		base.OnClick_BackButton();
	}
}
