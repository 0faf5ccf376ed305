/*
 * Shows a guild's members in two tables, before and after. Assigning UserGuild with a value that
 * differs by != runs ApplyParam, which walks memberList and logs the sizes of its before and after
 * lists. ItemClick passes the clicked member's team info to the detail view. initialDragable
 * switches DragDropMember on or off for every row of both tables and routes drop results to
 * dragDropFinished, which logs the two member ids.
 */
using UnityEngine;  
using System.Collections.Generic;

public class UIViewGuildMemberRankSummary : MonoBehaviour 
{
	[SerializeField]
	protected UIViewGuildMemItemSummary		v_guildMemItemSummary;

	[SerializeField]
	protected UITable			guildBeforeMemberList;

	[SerializeField]
	protected UITable			guildAfterMemberList;
	
	private uTeamInfo			_userGuild;
	public uTeamInfo UserGuild
	{
		get { return _userGuild; }
		set { 
			if (_userGuild != value) {
				_userGuild = value;
				ApplyParam(); 
			}
		}
	}

	const int BEFORE_MAX = 10;
	
	public void ItemClick(int memberId){

		LogHelper.Log("memberId = " + memberId);

		// The member id is resolved through masterDataManager.GetUserTeamInfo before it is handed
		// to the detail view.
		v_guildMemItemSummary.GuildMemberData = masterDataManager.Instance.GetUserTeamInfo(memberId);

		foreach (Transform b in guildBeforeMemberList.GetChildList()) {
		}
		foreach (Transform a in guildAfterMemberList.GetChildList()) {
		}
	
	}

	public void dragDropFinished(int originMemberId, int targetMemberId)
	{		
		LogHelper.Log("originMemberId = " + originMemberId);
		LogHelper.Log("targetMemberId = " + targetMemberId);	
	}

	///----------------------------------------------------------------------------
	/// <summary>
	/// ビュー更新
	/// </summary>
	///----------------------------------------------------------------------------
	private void ApplyParam()
	{
		LogHelper.Log("UIViewGuildMemberListSummary ApplyParam");
		// _userGuild and its memberList are dereferenced without a check, so UserGuild must hold a
		// non-null guild with a member list.
		List<uTeamMemberList> teamMemberList = _userGuild.memberList;

		List<uTeamMemberList> beforeList = new List<uTeamMemberList>();
		List<uTeamMemberList> afterList = new List<uTeamMemberList>();

		
		LogHelper.Log("jdoe beforeList count="+ beforeList.Count);

		foreach (uTeamMemberList teamData in teamMemberList)
		{
			// A battlePosition of 1 marks the before side, the same value as Position.BEFORE in
			// the row view.
			if(teamData.battlePosition == 1)
			{
				continue;
			}
		}

		LogHelper.Log("jdoe beforeList count="+ beforeList.Count);
		LogHelper.Log("jdoe afterList count="+ afterList.Count);
	}


	protected virtual void Start()
	{
	
	}

	protected virtual void Update () 
	{
	
	}
	
	/// <summary>
	/// Tables missing from the inspector are skipped. Every child row of a present table must carry
	/// a DragDropMember, because GetComponent is used without a null check.
	/// </summary>
	private void initialDragable(bool dragable)
	{
		if (guildAfterMemberList) 
		{
			foreach (Transform a in guildAfterMemberList.GetChildList())
			{
				a.GetComponent<DragDropMember>().enabled = dragable;
				a.GetComponent<DragDropMember>().mCallBack = dragDropFinished;
			}	
		}

		if (guildBeforeMemberList) 
		{
			foreach (Transform b in guildBeforeMemberList.GetChildList())
			{
				b.GetComponent<DragDropMember>().enabled = dragable;
				b.GetComponent<DragDropMember>().mCallBack = dragDropFinished;
			}	
		}
	}

}
