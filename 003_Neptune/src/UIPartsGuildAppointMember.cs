/*
 * Shows one guild member as a candidate for the role held in SettingTeamRoleId and appoints them
 * on confirmation. SetParam passes RoleData and TeamMemberData to the summary view. Role id 1
 * needs two confirmations (appoint, then losing your own master rights); other roles need one.
 * Both paths send a role set request batched with an action history request, and on success show a
 * message whose OK calls the owning dialog's SetRoleMember.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartsGuildAppointMember : UIPartsObjectSkelton
{
	[SerializeField]
	private UIViewGuildAppointMemberSummary Script_GuildAppointMemberSummary;

	public int SettingTeamRoleId;
	public TeamRoleData RoleData;
	public uTeamMemberList TeamMemberData;
	public UIDialogGuildAppointMember UiDialog;

	public void SetParam()
	{
		Script_GuildAppointMemberSummary.ApplyParam(RoleData, TeamMemberData);
	}

	// 役職に設定するボタン
	void OnClick_SelectBtn()
	{
		// The second dialog opens only from the first dialog's OK, so cancelling either leaves the
		// role unchanged.
		if (SettingTeamRoleId == 1) {
			// ギルドマスターとして認命するか確認ダイアログ
			UIDialogMsg.ShowDialog (string.Empty, "[ff9900]" + TeamMemberData.userData.nickname + "[-]を\nギルドマスターに任命しますか？", UIDialog.CommandType.YesNo, (x) => {
				if (x.Equals (RsCommandValue.OK)) {
					UIDialogMsg.ShowDialog (string.Empty, "あなたのマスター権限はなくなります\nよろしいですか？", UIDialog.CommandType.YesNo, (y) => {
						if (y.Equals (RsCommandValue.OK)) {
							List<APIRequestBase> reqList = new List<APIRequestBase> () {
								new APIRequestTeamRoleSet () { userId = TeamMemberData.userId, teamRoleId = SettingTeamRoleId },
								new APIRequestTeamUserActionHistory ()
							};
							// The trailing true is passed the same way on both paths.
							APIAgent.Instance.Access<APIResponseRequestTeamRoleSet> (reqList, (res) => {
								SuccessTeamRoleSet ();
							}, (e) => {
								ErrorTeamRoleSet ();
							}, true );
						}
					});
				}
			});
		}
		else {
			// 他の役職でじゃあ確認ダイアログ
			UIDialogMsg.ShowDialog (string.Empty, "設定しますがよろしいですか？", UIDialog.CommandType.YesNo, (x) => {
				if (x.Equals (RsCommandValue.OK)) {
					List<APIRequestBase> reqList = new List<APIRequestBase> () {
						new APIRequestTeamRoleSet () { userId = TeamMemberData.userId, teamRoleId = SettingTeamRoleId },
						new APIRequestTeamUserActionHistory ()
					};
					APIAgent.Instance.Access<APIResponseRequestTeamRoleSet> (reqList, (res) => {
						SuccessTeamRoleSet ();
					}, (e) => {
						ErrorTeamRoleSet ();
					}, true );
				}
			});
		}
	}

	// 役職設定成功直後
	private void SuccessTeamRoleSet()
	{
		// Only the message differs by role; both messages call SetRoleMember once the player
		// presses OK.
		if (SettingTeamRoleId == 1) {
			UIDialogMsg.ShowDialog (string.Empty, "ギルドマスターを交代しました", UIDialog.CommandType.OK, (x) => {
				// 役職設定処理
				UiDialog.SetRoleMember ();
			});
		}
		else {
			UIDialogMsg.ShowDialog (string.Empty, "役職が設定されました", UIDialog.CommandType.OK, (x) => {
				// 役職設定処理
				UiDialog.SetRoleMember ();
			});
		}
	}

	// 役職設定失
	private void ErrorTeamRoleSet()
	{

	}
}
