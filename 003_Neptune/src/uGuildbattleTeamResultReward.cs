/*
 * One reward line of a finished guild battle: its kind, plus the granted asset's category, value
 * and count.
 */
using System;

/// <summary>
/// ギルバト終了情報の報酬データ
/// </summary>
public class uGuildbattleTeamResultReward : APIResponseBase
{
	public GvgRewardType	rewardType;
	public int				rewardValue;
	public int				assetCategoryId;
	public int				assetValue;
	public int				assetNum;
	public string			description;

	// ギルドバトル追加報酬の種類
	public enum GvgRewardType
	{
		Win = 1,				// 勝利
		Mpv = 2,
		Action = 3,
		ContinuousWin = 4,      // 連続勝利(選手権専用)
	};
}
