using Network;
using GameDataEnums;

/// <summary>
/// チーム入会申請情報取得API(集金ダン)
/// </summary>
public class uTeamJoinRequestInfo : APIResponseBase
{
	/// <summary>
	///  申請中のチーム情報
	/// </summary>
	public uTeamJoinRequestData joinRequest = null;

	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Replaces the cached pending request; joinRequest is null when there is none.
		masterDataManager.Instance.UserTeamJoinRequestInfo = this;
	}
}

/// <summary>
/// チーム入会申請情報(集金ダン)
/// </summary>
public class uTeamJoinRequestData : APIResponseBase
{
	/// <summary>
	/// チームID
	/// </summary>
	public int teamId = 0;

	/// <summary>
	///  チーム名
	/// </summary>
	public string teamName = "";
}
