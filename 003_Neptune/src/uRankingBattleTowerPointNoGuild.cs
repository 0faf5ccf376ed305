/*
 * Battle tower point ranking without guild data; PostProc stores the wrapper as
 * RankingBattleTowerPointNoGuild.
 */
using System.Collections.Generic;

public class uRankingBattleTowerPointNoGuild : APIResponseBase
{
    public List<uRankingBattleTowerPointNoGuildData> ranking;

	#region APIResponseBase
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.RankingBattleTowerPointNoGuild = this;
	}
	#endregion
}

public class uRankingBattleTowerPointNoGuildData : APIResponseBase
{
    public int userId; //! ユーザーID
    public uUserStatusData userData; //! ステータス情報
    public int solicitationFlg; //! 勧誘状態（0:未加入 1:加入済み）
    public int totalStatus; //! ステータス合計値
    public int rank; //! 順位
    public int point; //! ランキングポイント
    /// <summary>
    /// rank and ranking are both kept as sent; this class does not reconcile them.
    /// </summary>
    public int ranking; //! ランキング情報、0～	ランキング順位または「ランクインして以外の場合0」
}
