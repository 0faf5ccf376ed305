/*
 * Holds the detailed result of a finished guild battle and stores itself in the master data. It
 * splits historyDetail into the user's team and the other team by teamId. GetUser searches both
 * teams' member lists, and JoinSelf uses it for the logged-in user. UpdateInstance sets each
 * member's enemy and MVP flags through uGuildbattleTeamResult.__UpdateInstance.
 */
using System.Collections.Generic;

/// <summary>
/// ギルドバトル終了詳細
/// </summary>
public class uGuildbattleHistoryDetail : APIResponseBase
{
    public EVENT_TYPE eventType;     //失陥かそれ以外か
    public List<uGuildbattleTeamResult> historyDetail;
    public List<uGuildbattleTeamResultReward> rewardList;
    public List<uGrandPrixRewardItem> grandprixRewardList;	// グランプリ報酬
    public uGrandPrixBaseInfo grandprixEvent;				// グランプリイベント情報

    /// <summary>
    /// 後処理
    /// </summary>
    /// <param name="activityId"></param>
    public override void PostProc(string activityId)
    {
        //マスターの情報にためておく
        masterDataManager.Instance.UserGuildbattleHistoryDetail = this;
    }

	/// <summary>
	/// 自分のチーム
	/// </summary>
	public uGuildbattleTeamResult MyTeamResult
	{
		get 
		{
			if (historyDetail == null)
			{
				return null;
			}

			foreach (uGuildbattleTeamResult result in historyDetail)
			{
				// UserTeamInfo.teamData is read without a null check here, so team data must be
				// loaded before this property is read.
				if (result.teamId == masterDataManager.Instance.UserTeamInfo.teamData.teamId)
				{
					return result;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// 相手チーム
	/// </summary>
	public uGuildbattleTeamResult VsTeamResult
	{
		get
		{
			if (historyDetail == null)
			{
				return null;
			}

			foreach (uGuildbattleTeamResult result in historyDetail)
			{
				// Returns the first entry whose teamId differs from the user's team.
				if (result.teamId != masterDataManager.Instance.UserTeamInfo.teamData.teamId)
				{
					return result;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// 自分が参加してたか
	/// </summary>
	public bool JoinSelf
	{
		get
		{
			uGuildbattleTeamResultMember my = GetUser(masterDataManager.Instance.UserStatus.playerInfo.userId);
			if (my == null)
			{
				return false;
			}
			// A member found with joinFlg of zero or below counts as not having taken part.
			return my.joinFlg > 0;
		}
	}

	/// <summary>
	/// ユーザーデータを取得
	/// </summary>
	/// <param name="userId"></param>
	/// <returns></returns>
	public uGuildbattleTeamResultMember GetUser(int userId)
	{
		// Skips a missing team; a team that is present must have its teamStatus and
		// memberList set.
		uGuildbattleTeamResultMember result = MyTeamResult != null ? MyTeamResult.teamStatus.memberList.Find(x => x.userId == userId) : null;
		if (result != null)
		{
			return result;
		}
		// Reached only when the user's own team has no match.
		result = VsTeamResult != null ? VsTeamResult.teamStatus.memberList.Find(x => x.userId == userId) : null;
		return result;
	}

	/// <summary>
	/// インスタンス作成時処理
	/// </summary>
	protected override void UpdateInstance()
    {
		// Own members get IsEnemy false and opposing members get true. Each team property rescans
		// historyDetail on every access.
		if(MyTeamResult!=null)
		{
			MyTeamResult.__UpdateInstance(false);
		}
		if(VsTeamResult!=null)
		{
			VsTeamResult.__UpdateInstance(true);
		}
	}

	// 勝敗通常失陥かの種別
	public enum EVENT_TYPE
	{
		/// <summary>
		/// Values start at 1, so an eventType of zero matches no member.
		/// </summary>
		NORMAL = 1,
		SELECTION,
		SUBJUGATION,
		GRAND_PRIX,
	}
}
