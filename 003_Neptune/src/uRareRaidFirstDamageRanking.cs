/*
 * One response type serves three rare raid ranking requests. PostProc picks the masterDataManager
 * slot by activityId, and an unknown activityId stores nothing. Which list fields are filled
 * depends on the request, and none is checked here.
 */
using System.Collections.Generic;

public class uRareRaidFirstDamageRanking : APIResponseBase
{
	public int              rankCount;                      //! ランキング件数               
    public int              pageCount;                      //! ページ数

	//初撃ランキング
	public List<uRaidbossRankingData>   rareRaidFirstDamageRanking;        //! 初撃ランキング
	//レイドポイントランキング
	public List<uRaidbossRankingData>   rareRaidPointRanking;              //! レイドポイントランキング
	
	//初撃ランキング
	public List<uRaidbossRankingTeamData>   rareRaidTeamFirstDamageRanking;        //! 初撃ランキング
	
	public uRaidbossRankingScoreData userFirstDamageRank;
	public uRaidbossRankingScoreData userRaidPointRank;
	public uRaidbossRankingScoreData teamFirstDamageRank;


	#region  APIResponseBase
	public override void PostProc(string activityId)
	{
		// Guild ranking responses go only to RareRaidGuildDamageRanking; the branches below are
		// not reached for them.
		if(activityId == APIRequestRaidbossRareGuildRanking.ActivityId)
		{
			masterDataManager.Instance.RareRaidGuildDamageRanking = this;
			return;
		}
		else if(activityId == APIRequestRaidbossRareFirstDamageRanking.ActivityId ) {
			masterDataManager.Instance.RareRaidFirstDamageRanking = this;
		}
		else if(activityId == APIRequestRaidbossRarePointRanking.ActivityId ) {
			masterDataManager.Instance.RareRaidPointRanking = this;
		}
	}
	#endregion
}
