/*
 * Ranking response with the user's league id, point rank, first-damage rank and a ranking list;
 * PostProc stores it as RaidbossRanking.
 */
using System.Collections.Generic;

public class uRaidbossRanking : APIResponseBase
{
	public int userLeagueId;                                            //! ユーザーリーグID
    public uRaidbossRankingScoreData     userRaidPointRank;                //! ユーザーレイドポイント順位
    public uRaidbossRankingScoreData     userFirstDamageRank;              //! ユーザー初撃ランキング順位
    public List<uRaidbossRankingData>    ranking;                                //! ランキングリスト


	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.RaidbossRanking = this;
	}
}
