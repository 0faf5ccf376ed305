using System.Collections.Generic;

/// <summary>
/// コインラビリンスミニゲーム開始
/// </summary>
public class uDailyQuestMiniGameStart : APIResponseBase {

	/// <summary>
	/// 履歴ID
	/// </summary>
	public int historyId { get; set; }

	/// <summary>
	/// 抽選表
	/// </summary>
	public uDailyQuestReward dailyQuestReward { get; set; }

	/// <summary>
	/// 抽選詳細
	/// </summary>
	public uDailyQuestHitTypeRewardDetail hitTypeRewardDetail { get; set; }
}


/// <summary>
/// 抽選表
/// </summary>
public class uDailyQuestReward : APIResponseBase {

	/// <summary>
	/// hitTypeごとの抽選テーブルID
	/// </summary>
	public int hitType1 { get; set; }

	/// <summary>
	/// hitTypeごとの抽選テーブルID
	/// </summary>
	public int hitType2 { get; set; }
}


/// <summary>
/// 抽選詳細
/// </summary>
public class uDailyQuestHitTypeRewardDetail : APIResponseBase {

	/// <summary>
	/// 抽選ルール
	/// </summary>
	public List<uDailyQuestHitTypeRewardDetailData> hitType1 { get; set; }

	/// <summary>
	/// 抽選ルール
	/// </summary>
	public List<uDailyQuestHitTypeRewardDetailData> hitType2 { get; set; }
}

/// <summary>
/// 抽選ルールごとに返却するデータ
/// </summary>
public class uDailyQuestHitTypeRewardDetailData : APIResponseBase {

	/// <summary>
	/// 報酬マスタ詳細ID
	/// </summary>
	public int dailyQuestRewardDetailId { get; set; }

	/// <summary>
	/// 報酬詳細グループID
	/// </summary>
	public int rewardDetailGroupId { get; set; }

	/// <summary>
	/// アセットカテゴリID
	/// </summary>
	public int assetCategoryId { get; set; }

	/// <summary>
	/// アセット値
	/// </summary>
	public int assetValue { get; set; }

	/// <summary>
	/// 報酬数
	/// </summary>
	public int assetNum { get; set; }
}
