/*
 * Shows another user's recruitment profile. Init needs TargetUserProfile set beforehand: it shows
 * the canvas without animation, requests recruit data for that user id, and fails the init if none
 * comes back. It then fills the text labels from the response, keeps the corrected comment and
 * binds the profile summary. OnShown fades the canvas in, and the comment button opens a read-only
 * self-introduction dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogGuildInfoScout : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvasAnim;

	[SerializeField] private UILabel Label_GvgPace;			//gvgペース
	[SerializeField] private UILabel Label_EventPace;			//イベントペース
	[SerializeField] private UILabel Label_PlayTime;			//プレイ時間
	[SerializeField] private UILabel Label_FreeWard;			//フリー文章

	[SerializeField]
	private UIViewUserProfileSummary userSummary;

	uTeamUserRecruitData recruitData;
	private List<GuildbattleTimeData> guildbattleTimeList = null;

	[System.NonSerialized]
	public uUserProfile TargetUserProfile;

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override IEnumerator Init () 
	{
		// アニメ無し表示
		canvasAnim.CanvasIn();

		uTeamUserRecruitData recruitData = null;

		APIRequestTeamUserRecruit request = new APIRequestTeamUserRecruit();
		request.targetUserId = TargetUserProfile.userData.userId;

		yield return APIAgent.Instance.Access<uTeamUserRecruit>(
			request,
			(res) => { recruitData = res.userRecruitData; },
			(err) => {}
		);

		if( recruitData == null) {
			InitFailed();
			yield break;
		}

		Label_GvgPace.text = recruitData.gvgPaceStr;
		Label_EventPace.text = recruitData.eventPaceStr;
		Label_PlayTime.text = recruitData.playTimeStr;
		Label_FreeWard.text = InputMessageController.CorrectStringForDisplay(recruitData.recruitComment);
		
		// Kept so the comment viewer can show the same corrected text.
		m_commentText = InputMessageController.CorrectStringForDisplay(recruitData.recruitComment);

		userSummary.UserProfile = TargetUserProfile;
	}

	protected override void OnShown ()
	{
		base.OnShown ();
		RsUtil.StartCoroutineSafe( this, canvasAnim.FadeIn() );
	}

	private string m_commentText = string.Empty;
	private void OnClick_CommentView()
	{
		// The dialog is read-only; the comment goes through the shared guildWork with
		// DefaultComment cleared.
		UIDialogSelfIntroduction dialog = RsGUIManager.ReqDialog<UIDialogSelfIntroduction>( "UIDialogSelfIntroduction", true );
		dialog.CanEdit = false;
		masterDataManager.guildWork.Comment = m_commentText;
		masterDataManager.guildWork.DefaultComment = string.Empty;
	}
}
