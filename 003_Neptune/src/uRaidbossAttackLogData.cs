using UnityEngine;

/// <summary>
/// ネットワーク：戦闘実行ログ項目情報
/// </summary>
public class uRaidbossAttackLogData : APIResponseBase
{
	/// <summary>
	/// アタック情報判別タイプ
	/// </summary>
	public enum eHistoryType {
		None = 0,//なし
		Attack = 1,//アタック情報
		Support = 2,//サポート情報
	}

	public int userRaidbossAttackLogId;	//! レイドボス戦闘ログID
	public int userId;						//! 対象ユーザーID
	public int raidbossCpuBattleUserId;		//! CPU戦ユーザーID
	public int raidbossCpuAssistUserId;		//! スパーク中の助っ人CPUユーザーID
	public eHistoryType historyType;		//! アタック情報判別タイプ
	public int skillId;						//! レイドボススキルID
	public int chainUserId;					//! 連鎖討伐ユーザーID
	public int chainCount;					//! 連鎖討伐数
	public int userRaidbossId;				//! 戦闘対象のユーザーレイドボスID
	public int ownerUserId;					//! 戦闘対象のユーザーID
	public int raidbossId;					//! 戦闘対象のレイドボスID
	public int damage;						//! 総メインダメージ
	public bool criticalFlg;				//! クリティカルフラグ
	public int raidbossHp;					//! メインダメージ後レイドボスHP
	public bool winFlg;						//! 勝敗フラグ
	/// <summary>
	/// Follows the field's own rule: 0 means outside the top five, 6 means not registered.
	/// </summary>
	public int maxDamageRank;				//! 最大ダメージ順位（5 以降は「0」を設定、未登録は「6」を設定）
	public int jobId;						//! 現在の職業ID
	public int jobAvatarId;					//! 現在の職業アバターID
	public string createTime;				//! 作成日時
	public string nickname;					//! ユーザーニックネーム
	public string name;						//! レイドボス名
}
