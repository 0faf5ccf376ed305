using System;
using UnityEngine;

/// <summary>
/// レイドボス情報データ
/// </summary>
public class uRaidbossData : APIResponseBase
{
	public int userRaidbossId;					//! ユーザーレイドボスID
	public int userId;							//! 対象ユーザーID
	public int raidbossCpuBattleUserId;			//! CPU戦ユーザーID
	public int raidbossId;						//! レイドボスキャラクタ情報ID
	public int raidbossHp;						//! レイドボスの現在HP
	public int raidbossMaxHp;					//! レイドボスの最大HP
	public int raidbossLevel;					//! レイドボスのレベル（遭遇時のレベル）
	public RaidbossData.eRaidbossType raidbossType;	//! レイドボスの種別
	public bool sparkFlg;						//! スパークフラグ
    public int encountUnixtime;					//! 遭遇タイムスタンプ
	public bool helpFlg;						//! ヘルプリクエストフラグ
	public bool winFlg;							//! 勝敗フラグ
	public int chainLimitTime;					//! 連鎖討伐可能時間
	public int chainLimitSecond;				//! 連鎖討伐可能の残り秒数
	public int chainUserId;						//! 連鎖討伐ユーザーID
	public int chainCount;						//! 連鎖討伐数
	public int maxChainCount;					//! 最大連鎖討伐数
	public int joinUserCount;					//! 参加プレイヤー数
	public int limitSecond;						//! 制限時間の残り秒数
	public bool userAttackFlg;					//! 攻撃待ちフラグ
	public string createTime;					//! 作成日時
	public string createDate;					//! 作成日付
	public string escapeLimit;					//! 逃走可能時刻
	public int defeatTime;						//! 討伐までにかかった時間
	public DateTime FinishTime;					//! 終了(raidbossHp==0)時間

	/// <summary>
	/// Stamps the local time at the moment of parsing, not when the boss was actually defeated.
	/// </summary>
	protected override void UpdateInstance()
	{
		FinishTime = System.DateTime.Now;
	}
}
