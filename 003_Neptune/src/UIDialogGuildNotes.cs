/*
 * Shows guild notes whose text depends on role. Masters and sub-masters get the
 * GUILD_NOTICE_MASTER message and the master title; other members get GUILD_NOTICE_MEMBER.
 * SetMessage replaces the text and stops Init from overwriting it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildNotes : UIDialog {
	[SerializeField] UILabel labelNotice;		    // メッセージ
	[SerializeField] UICompositeToggle cToggleMasterTitle;	
	[SerializeField] UICanvasWidgetBase canvasAnim;	

	/// <summary>
	/// Cleared by SetMessage. If SetMessage runs before Init, the role-based text is not applied.
	/// </summary>
	bool initMaggage = true;

	protected override IEnumerator Init ()
	{
		canvasAnim.CanvasIn();

		uTeamInfo teamInfo = masterDataManager.Instance.UserTeamInfo;
		int userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		SimpleMessageData messageData;
		if (teamInfo.IsUserGuildMaster(userId) || teamInfo.IsUserSubGuildMaster(userId))
		{
			messageData = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_NOTICE_MASTER");
			cToggleMasterTitle.booleanValue = true;
		}
		else
		{
			messageData = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_NOTICE_MEMBER");
			cToggleMasterTitle.booleanValue = false;
		}

		if (messageData != null && initMaggage) {
			labelNotice.text = messageData.Message;
		}

		yield break;
	}

	public void SetMessage(SimpleMessageData messageData) {
		if (messageData != null) {
			labelNotice.text = messageData.Message;
			initMaggage = false;
		}
	}

	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn());
	}
}
