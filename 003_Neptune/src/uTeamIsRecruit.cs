using Network;
using GameDataEnums;

/// <summary>
/// 勧誘一覧新着チェック(ギルド)
/// </summary>
public class uTeamIsRecruit : APIResponseBase
{
	/// <summary>
	/// 勧誘一覧新着フラグ
	/// 0(新着無し)    1(新着有り)
	/// </summary>
	public int hasRecruit = 0;
	
	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// The same response type serves two requests; any other activity id leaves both caches
		// unchanged.
		if (activityId == APIRequestTeamIsRecruitGuild.ActivityId) {
			//　ギルド
			masterDataManager.Instance.HasRecruitTeam = this;
		} else if (activityId == APIRequestTeamIsRecruitMember.ActivityId) {
			//　ギルメン
			masterDataManager.Instance.HasRecruitMember = this;
		}
	}
}
