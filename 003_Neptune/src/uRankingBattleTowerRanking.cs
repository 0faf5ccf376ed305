/*
 * Defines the battle tower ranking response: a list of rows, each with nested user detail, job,
 * equipment, tower status and card status objects, plus a parallel set of Self types for the
 * player's own entry. Each wrapper's PostProc stores it in its own masterDataManager slot,
 * RankingBattleTowerRanking or RankingBattleTowerRankingSelf, so loading one does not replace the
 * other.
 */
using System.Collections.Generic;

public class uRankingBattleTowerRanking : APIResponseBase
{
    public List<uRankingBattleTowerRankingData> ranking; //! ランキングリスト

	#region APIResponseBase
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.RankingBattleTowerRanking = this;
	}
	#endregion
}

/// <summary>
/// Card ids of the leader's attack and defense weapons.
/// </summary>
public class uRankingBattleTowerRankingLeaderEquipment : APIResponseBase
{
    public int leaderAttackCardId; //! 攻撃担当武器
    public int leaderDefenseCardId; //! 防御担当武器
}

public class uRankingBattleTowerRankingStatus : APIResponseBase
{
    public int rank; //! 現在の順位
}

public class uRankingBattleTowerRankingJobData : APIResponseBase
{
    public int jobAvatarId; //! ジョブアバターID(「jobId」が0：存在しない職業のため「avatarId」で代用します。※ユーザーIDが0で「jobId」が0の場合は処理エラー)
    public int jobId; //! ジョブアバターID(「jobId」がnullまたは0の場合はユーザーの最後に使用した職業情報が入る)
}

public class uRankingBattleTowerRankingUserCardStatus : APIResponseBase
{
    public int totalStatus; //! ステータスの合計値(※ステータスはHPと各カードステータス(※装備中のカード)の合計値)
}

/// <summary>
/// Detail nested in each ranking row; loginTime and lastLoginTime are both plain strings, not
/// parsed here.
/// </summary>
public class uRankingBattleTowerRankingUserDetail : APIResponseBase
{
    public uRankingBattleTowerRankingStatus battleTowerStatus; //! ユーザーの現在の塔の状態情報
    public string description; //! 個人メッセージ
    public uRankingBattleTowerRankingJobData jobData; //! ジョブ情報
    public string lastLoginTime; //! (過去)最終ログイン日時
    public uRankingBattleTowerRankingLeaderEquipment leaderEquipment; //! リーダーの装備情報
    public int level; //! ユーザーレベル
	public string loginTime;
    public string nickname; //! ニックネーム
    public uRankingBattleTowerRankingUserCardStatus userCardStatus; //! ユーザーのカードステータス情報
    public int userId; //! ユーザーID
}

/// <summary>
/// One ranking row; rankingNum, rankingPointSum, totalWinNum and rank are kept as sent, with no
/// ordering or checks in this class.
/// </summary>
public class uRankingBattleTowerRankingData : APIResponseBase
{
    public int userId; //! ユーザーID
    public int rankingNum; //! ランキング
    public int rankingPointSum; //! ランキングポイント(ランキング集計対象の有効終了日数の集計値)
    public int totalWinNum; //! 勝利数
    public int rank; //! 順位
    public uRankingBattleTowerRankingUserDetail userDetail; //! ユーザーの詳細情報
}

/// <summary>
/// The Self types repeat the ranking types field for field under separate names, so a field added
/// to one set is not present in the other.
/// </summary>
public class uRankingBattleTowerRankingSelfEquipment : APIResponseBase
{
    public int leaderAttackCardId; //! 攻撃担当武器
    public int leaderDefenseCardId; //! 防御担当武器
}

public class uRankingBattleTowerRankingSelfJobData : APIResponseBase
{
    public int jobAvatarId; //! ジョブアバターID(「jobId」が0：存在しない職業のため「avatarId」で代用します。※ユーザーIDが0で「jobId」が0の場合は処理エラー)
    public int jobId; //! ジョブアバターID(「jobId」がnullまたは0の場合はユーザーの最後に使用した職業情報が入る)
}

public class uRankingBattleTowerRankingSelfStatus : APIResponseBase
{
    public int rank; //! 現在の順位
}

public class uRankingBattleTowerRankingSelfUserCardStatus : APIResponseBase
{
    public int totalStatus; //! ステータスの合計値(※ステータスはHPと各カードステータス(※装備中のカード)の合計値)
}

public class uRankingBattleTowerRankingSelfDetail : APIResponseBase
{
    public uRankingBattleTowerRankingSelfStatus battleTowerStatus; //! ユーザーの現在の塔の状態情報
    public string description; //! 個人メッセージ
    public uRankingBattleTowerRankingSelfJobData jobData; //! ジョブ情報
    public string lastLoginTime; //! (過去)最終ログイン日時
    public uRankingBattleTowerRankingSelfEquipment leaderEquipment; //! リーダーの装備情報
    public int level; //! ユーザーレベル
	public string loginTime;
    public string nickname; //! ニックネーム
    public uRankingBattleTowerRankingSelfUserCardStatus userCardStatus; //! ユーザーのカードステータス情報
    public int userId; //! ユーザーID
}

public class uRankingBattleTowerRankingSelfData : APIResponseBase
{
    /// <summary>
    /// Spelled userid, unlike userId in uRankingBattleTowerRankingData; code reading the self entry
    /// must use this spelling.
    /// </summary>
    public int userid; //! ユーザーID
    public int rankingNum; //! ランキング
    public int rankingPointSum; //! ランキングポイント(ランキング集計対象の有効終了日数の集計値)
    public int totalWinNum; //! 勝利数
    public int rank; //! 順位
    public uRankingBattleTowerRankingSelfDetail userDetail; //! ユーザーの詳細情報
}

/// <summary>
/// Wraps the single self entry rather than a list.
/// </summary>
public class uRankingBattleTowerRankingSelf : APIResponseBase
{
    public uRankingBattleTowerRankingSelfData self; //! Self情報

	#region APIResponseBase
	public override void PostProc(string activityId)
	{
		// Kept apart from RankingBattleTowerRanking, so both can be held at once.
		masterDataManager.Instance.RankingBattleTowerRankingSelf = this;
	}
	#endregion
}
