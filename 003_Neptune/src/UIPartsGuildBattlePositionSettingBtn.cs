/*
 * Reflects the player's battle position on a front/back toggle and opens the battle user setting
 * dialog. When that dialog closes, the player's guild membership is checked again and a player
 * without a guild is sent back to the home screen.
 */
using UnityEngine;
using System;

public class UIPartsGuildBattlePositionSettingBtn : MonoBehaviour
{
	[SerializeField]
	private UICompositeToggle toggleLineFrontBack;

	private string m_dialogMsg = string.Empty;
	private Action<int> m_callback;

	public void OnUpdateNextLine()
	{
		uTeamMemberList teammemberlist = masterDataManager.Instance.GetUserTeamInfo (
			masterDataManager.Instance.UserStatus.playerInfo.userId);


		// No matching member entry leaves the toggle as it was.
		if (teammemberlist == null) {
			return;
		}

		LogHelper.Log (@"drararen_log @@@@@ teammemberlist.battlePosition : " + teammemberlist.battlePosition);

		// Position 1 shows the toggle off; every other value shows it on.
		if (teammemberlist.battlePosition == 1) {
			toggleLineFrontBack.booleanValue = false;
		} else {
			toggleLineFrontBack.booleanValue = true;
		}
	}

	/// <summary>
	/// 次陣ボタン
	/// </summary>
	void OnClick_NextLine() {

		// The callback runs when the dialog returns, so membership is rechecked after any change
		// made there.
		RsGUIManager.ReqDialog( "Guild/UIDialogGuildBattleUserSetting", true, ( x ) => {
			CheckOwnStatus();
		} );
	}

	/// <summary>
	/// ギルドに所属しているかチェックしてダメならホームへ
	/// </summary>
	private void CheckOwnStatus() {

		int _teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		uTeamInfo _teamInfo = masterDataManager.Instance.UserTeamInfo;

		// A team id of 0 or missing team info both count as not being in a guild.
		if(_teamId == 0 || _teamInfo == null) {
			m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";

			// IsBackMypage is set before the screen request, so the flag is already in place when
			// the screen changes.
			m_callback = ( x ) => {
				masterDataManager.guildWork.IsBackMypage = true;
				UISupporter.ReqScreenMyPage();
			};

			UIDialogMsg.ShowDialog( string.Empty, m_dialogMsg, UIDialog.CommandType.OK, m_callback, false, UIScreen.Tag.Impotant );
		}
	}
}
