/*
 * Holds the current raid boss state: boss, owner, battle log, progress and rare or event raid
 * data. PostProc turns the relative chainLimitSecond into the absolute ChainLimitTime, then stores
 * the object as UserRaidbossInfo. uRaidbossAttack.PostProc later updates battlePoint and
 * isAssistCall on it.
 */
using System;
using System.Collections.Generic;

public class uRaidbossInfo : APIResponseBase
{	

	public uRaidbossUserData			ownerUserData;			 //! 全ボス情報交換しているPOST情報を反映する攻撃者情報データ
	public int battlePoint; //! 　戦闘ポイント
	public bool isAssistCall; //! 救援要請中かどうか
	public int limitSecond;

	public bool     assistUserAttackFlg;   //!助っ人の攻撃フラグ

	public uRaidbossData            userRaidbossData;      //! 全ボス情報交換しているPOST情報を反映する出現ボス情報データ

	//戦闘ログ
	public List<uRaidbossAttackLogData> userRaidbossLogList;

	//進行情報	
	public uRaidbossInfoProgressData raidbossProgressData;//! レイドボス進行状況データ
	//レアレイドボスイベント情報
	public uRaidbossInfoRareRaidData rareRaidData;							//!	レアレイドボスイベント情報
	//魔物アタック祭り
	public uRaidbossInfoEventRaidData eventRaidData;							//!	魔物アタック祭り情報

	// QL-814 撃破者ボーナスの待機時間(秒)を追加する予定だったが、処理毎にHPがとられるので、
	//        サーバーが受け取った時間を本体で管理しようと思う。
	public int chainLimitSecond;               //! 連鎖討伐可能の余り

	//QL-519 アイテム使用後のゲージ計算を正しくするために、途中に入ってくる画面遷移の間、変数を保持しなければならなかt
	public DateTime ChainLimitTime;
	
	public override void PostProc(string activityId)
	{
		// Uses local time at receipt, so chainLimitSecond 30 gives a deadline 30 seconds after
		// this line runs; the value is not recomputed later.
		ChainLimitTime = System.DateTime.Now.AddSeconds( chainLimitSecond ); //	情報受け取った時間を保持する
		//ネットワーク受け取り
		masterDataManager.Instance.UserRaidbossInfo = this;
	}
}
