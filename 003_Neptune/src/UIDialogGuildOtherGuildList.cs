/*
 * Builds one UIPartsGuildMemberList under grid for each member in guildWork.TeamInfo, then
 * repositions the grid and gives the summary view the team data. When memberList is null, no items
 * are created and the summary stays unset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIDialogGuildOtherGuildList : UIDialog
{
	bool connectFin;

	[SerializeField] protected UIGrid grid = null;

	[SerializeField] protected UIViewGuildCommonSummary viewGuildCommonSummary = null;
	List<uTeamMemberList> memberList;

	protected override IEnumerator Init () {
		if (masterDataManager.guildWork.TeamInfo.memberList != null) {
			memberList = masterDataManager.guildWork.TeamInfo.memberList;

			foreach (uTeamMemberList data in memberList)
			{
				UIPartsGuildMemberList matListObj = RsGUIManager.CreateUI<UIPartsGuildMemberList>("UIPartsGuildMemberList", grid.gameObject, true);
				matListObj.name = "memberItem";
				matListObj.TeamMember = data;
			}

			grid.repositionNow = true;

			viewGuildCommonSummary.TeamData = masterDataManager.guildWork.TeamInfo.teamData;

		}

		yield break;
	}
}
