using System.Collections.Generic;

/// <summary>
/// デイリー巡回ミッション情報取得
/// </summary>
public class uDailyQuestInfo : APIResponseBase {

	/// <summary>
	/// Public parameterless constructor for JSON deserialization.
	/// </summary>
	public uDailyQuestInfo() {}

	/// <summary>
	/// 本日のクエスト種別
	/// </summary>
	/// 1：[攻]マイルーム育成
	/// 2：[攻]コインラビリンス
	/// 3：[攻]XP討伐
	/// 4：[攻]クエスト周回
	/// 5：[攻]周回TB
	/// 6：[守]コインラビリンス
	/// 7：[守]クエスト周回
	/// 8：[攻(両ジョブ対応)]マイルーム育成
	/// 9：[攻(両ジョブ対応)]コインラビリンス
	/// 10：[守(両ジョブ対応)]コインラビリンス
	/// 11：[攻ジョブ推奨]地下闘技場
	/// 12：[攻ジョブ推奨]周回地下闘技場
	/// 13：[守ジョブ推奨]地下闘技場
	/// 14：[守ジョブ推奨]周回地下闘技場
	/// 15：[守(両ジョブ対応)]周回TB
	/// 16：[攻(両ジョブ対応)]XP討伐
	/// 17：[守(両ジョブ対応)]地下闘技場
	/// 18：[守(両ジョブ対応)]周回地下闘技場
	public int todayType { get; set; }

	// クエスト種別ごとの情報一覧
	public List<uDailyQuestType> typeList { get; set; }

}


/// <summary>
/// デイリー巡回ミッション情報
/// </summary>
public class uDailyQuestType : APIResponseBase
{
	/// <summary>
	/// タイプ
	/// </summary>
	public int type { get; set; }

	/// <summary>
	/// 解放フラグ
	/// </summary>	
	public int unlockFlg { get; set; }

	/// <summary>
	/// スタミナ
	/// </summary>
	public int stamina { get; set; }

    /// <summary>
    /// スタミナ回復時間
    /// </summary>
    public int recoverySec { get; set; }
    
	/// <summary>
	/// 挑戦中
	/// </summary>
	public uDailyQuestMissionStatus userMissionStatus { get; set; }
}

/// <summary>
/// 進行状況
/// </summary>
public class uDailyQuestMissionStatus : APIResponseBase
{
	/// <summary>
	/// ID
	/// </summary>
	public int userDailyQuestMissionStatusId { get; set; }

	/// <summary>
	/// Which mission is in progress and how far it has got; questStatus 1 means in play, 0 means
	/// finished.
	/// </summary>
	public int dailyQuestMissionId { get; set; }

	public int endCount { get; set; }

	public int stayStep { get; set; }

	/// 遊び済みの場合は0、遊び中の場合は1
	public int questStatus { get; set; }

	public string updateTime { get; set; }

    /// <summary>
    /// 挑戦した難易度(1:初級、2：中級、3：上級、5：超上級)
    /// </summary>
    public int level { get; set; }

    /// <summary>
    /// レベルアップゲージの数
    /// </summary>
    public int levelUpCount { get; set; }
}
