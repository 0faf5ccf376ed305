/*
 * Holds the raid boss battle log list and stores itself as UserRaidbossAttackLogList in PostProc.
 * LastAttackIsMe compares the first entry's userId with the current user's id from UserProfile and
 * returns false for a null or empty list.
 */
using System.Collections.Generic;
/// <summary>
/// ネットワーク：戦闘実行ログ
/// </summary>
public class uRaidbossAttackLogList : APIResponseBase
{
	/// <summary>
	/// 最後の戦闘記録が自分のものかを判別する
	/// true : mine false: another（ログが無い場合もfalse）
	/// </summary>
	public bool LastAttackIsMe {
		get {
			if (userRaidbossLogList == null) {
				return false;
			}

			if (userRaidbossLogList.Count == 0) {
				return false;
			}

			return userRaidbossLogList [0].userId == masterDataManager.Instance.UserProfile.userData.userId; 
		}
	}
	public List<uRaidbossAttackLogData> userRaidbossLogList;	//! 戦闘ログデータリスト

	#region APIResponseBase
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserRaidbossAttackLogList = this;
	}
	#endregion
}
