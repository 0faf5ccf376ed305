using Network;
using GameDataEnums;

/// <summary>
/// ランキングの種類
/// </summary>
public class uTeamRankBorder : APIResponseBase
{
	/// <summary>
	///  レベルアップに必要なポイント
	/// </summary>
	public int rankUpPoint = 0;
	
	/// <summary>
	///  レベルキープチェックに必要なポイント
	/// </summary>
	public int rankKeepPoint = 0;
	
	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Replaces the cached rank thresholds.
		masterDataManager.Instance.UserTeamRankBorder = this;
	}
}

/// <summary>
/// ランクアップ詳細
/// </summary>
public class uTeamRankBorderDetail : APIResponseBase
{
	/// チームランク
	public int teamRank = 0;
	
	/// 現在のランク
	public int rank = 0;
	
	/// 現在のポイント
	public int point = 0;
	
	/// 0(ランクアップ) 1(ランクキープ)
	public int type = 0;

	/// 現在のメンバー数
	public int memberCnt = 0;
	
	/// ランクアップに必要なランク
	public int rankUpNeedRank = 0;
	
	/// ランクアップに必要なポイント
	public int rankUpNeedPoint = 0;
	
	/// ランクアップに必要なメンバー数
	public int rankUpNeedMember = 0;
	
	/// ランクキープに必要なランク
	public int rankKeepNeedRank = 0;
	
	/// ランクキープに必要なポイント
	public int rankKeepNeedPoint = 0;
		
	/// ランクキープに必要なメンバー数
	public int rankKeepNeedMember = 0;

	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// type selects which set applies: 0 for rank up, 1 for rank keep.
		masterDataManager.Instance.UserTeamRankBorderDetail = this;
	}
}
