using UnityEngine;

#region RESPONSE

/// <summary>
/// お知らせカウント情報
/// </summary>
public class uUserNewsCountInfo:APIResponseBase{

	/// <summary> 新規フレンド申請数 </summary>
	public int newFriendApplicationCnt;
	/// <summary> 新規ユーザー掲示板数 </summary>
	public int newUserBbsCnt;
	/// <summary> 新規チーム掲示板数 </summary>
	public int newTeamBbsCnt;
	/// <summary> 新規フレンド承認数 </summary>
	public int newFriendApprovalCnt;
	/// <summary> 新規チーム勧誘数 </summary>
	public int newTeamSolicitationCnt;

	public override void PostProc (string activityId)
	{
        masterDataManager.Instance.UserNewsCountInfo = this;

        SocialEventManager.ExecuteSocialDataChange();
		// The team BBS count is used as the chat unread count.
		RsSingleton<ChatManager>.Instance.ChatUnreadCnt = newTeamBbsCnt;
    }

}
#endregion
