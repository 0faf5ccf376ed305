/*
 * A guild member row that stores the member's data and user id in the guild and profile work areas
 * and then opens the common profile dialog.
 */
using UnityEngine;
using Master;

public class UIPartsGuildUserItem : UIViewGuildMemberCommonSummary
{
		protected override void ApplyParam ()
		{
				base.ApplyParam ();
		}
		
		void OnClick_DetailUserStatus ()
		{
				masterDataManager.guildWork.GuildMemberData = this.TeamUserRecruitListDat;
				masterDataManager.profileWork.TargetUserId = this.TeamUserRecruitListDat.userId;
				RsGUIManager.ReqDialog ("Profile/UIDialogCommonProfile", true);
		}
}
