/*
 * Post-processes the raid boss attack response by storing itself as UserRaidbossAttack on the
 * masterDataManager singleton and patching shared state from it. For the tutorial attack it only
 * copies battlePoint into the stored UserRaidbossInfo. For the normal attack it copies battlePoint
 * and stops if wonFlg is set. Otherwise it copies isAssistCall, recomputes capped job exp and
 * level into battleResult and UserJob, and may set a talk event. Last, unless that early return
 * fired, it flags deck cards that hit the boss's weakness or are raid killers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ネットワーク：戦闘実行
/// </summary>
public class uRaidbossAttack : APIResponseBase
{
	public bool timeOverFlg;		//! 制限時間経過フラグ
	public bool wonFlg;		//! 勝利フラグ
	public bool battlePointLess;		//! 戦闘pt不足フラグ
	public bool userLimitOver;		//! 救援回数オーバーフラグ
	public uRaidbossAttackResult battleResult;		//! バトルサーバ戦闘結果
	public int battlePoint;		//! 戦闘ポイント
	public bool isAssistCall;		//! 救援要請状態フラグ
	public int limitSecond;		//! 制限時間

	// 戦闘アノテーション
	public List<uRaidbossAttackLogData> userRaidbossLogList;	//！ユーザーレイドボスログリスト

	public uRaidbossAttackResultRareRaidData rareRaidData;							//!	レアレイドボスイベント情報
	public uRaidbossAttackResultEventRaidData eventRaidData;							//!	イベントレイドボス情報
	public uRaidbossAttackResultCpuAssistData cpuAssistData;
	public uRaidbossAttackResultFullMoonRaidData fullmoonRaidData;						//!	フルムーンレイドボスイベント情報
	#region APIResponseBase
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserRaidbossAttack = this;

		// The tutorial path skips the win check and the job experience update; only battle point
		// is synced, and only when UserRaidbossInfo was already received.
		if (activityId == APIRequestTutorialRaidAttack.ActivityId)//チュートリアル
		{

			if (masterDataManager.Instance.UserRaidbossInfo != null) {
				//総戦闘ポイント追加
				masterDataManager.Instance.UserRaidbossInfo.battlePoint = masterDataManager.Instance.UserRaidbossAttack.battlePoint;
			}

		}
		else if (activityId == APIRequestRaidbossAttack.ActivityId)
		{
			// 総戦闘ポイント反映
			if (masterDataManager.Instance.UserRaidbossInfo != null) {
				masterDataManager.Instance.UserRaidbossInfo.battlePoint = masterDataManager.Instance.UserRaidbossAttack.battlePoint;
			}

			// result is this same instance, stored on the singleton at the top of PostProc.
			uRaidbossAttack result = masterDataManager.Instance.UserRaidbossAttack;

			// 勝利していれば以降の計算はしない
			if (masterDataManager.Instance.UserRaidbossAttack.wonFlg) return;

			// 救援要請状態フラグ代入
			if (masterDataManager.Instance.UserRaidbossInfo != null)
			{
				masterDataManager.Instance.UserRaidbossInfo.isAssistCall = result.isAssistCall ? true : false;
			}

			if ( result.battleResult != null ) {
				// 職業経験値加算
				if (result.battleResult.userJobData != null)
				{
					uJobListData jobData = result.battleResult.userJobData;
					JobData data = masterDataManager.Instance.GetJobData(jobData.jobId);
					// The experience row at the job's MaxLevel supplies the cap: before and after
					// exp are both clamped to its ExperienceNum, then turned into levels by
					// accumulated exp. Example: cap 5000, exp 4800 and addJobExp 500 give
					// beforeExp 4800 and afterExp 5000; the after level is then also clamped to
					// MaxLevel.
					JobExperienceData beforeDataNoLimit = masterDataManager.Instance.GetJobExperience(data.ExperienceType, data.MaxLevel);
					int beforeExp = Mathf.Min(result.battleResult.userJobData.exp, beforeDataNoLimit.ExperienceNum);
					int afterExp = Mathf.Min(result.battleResult.userJobData.exp + result.battleResult.addJobExp, beforeDataNoLimit.ExperienceNum);
					int beforeLv = masterDataManager.Instance.GetJobExperienceByAccumExp(data.ExperienceType, beforeExp).Level;
					int afterLv = masterDataManager.Instance.GetJobExperienceByAccumExp(data.ExperienceType, afterExp).Level;
					afterLv = Mathf.Min(afterLv, data.MaxLevel);

					result.battleResult.beforeJExp = beforeExp;
					result.battleResult.afterJExp = afterExp;
					result.battleResult.beforeJLv = beforeLv;
					result.battleResult.afterJLv = afterLv;

					// jobData is the same object as battleResult.userJobData, so these writes
					// change the result in place; the object is then also stored as UserJob.
					jobData.exp = afterExp;
					jobData.level = afterLv;
					
					result.battleResult.userJobData = jobData;
					//レベル更新
					masterDataManager.Instance.UserJob = jobData;
				}
				//CPU戦イベントアタック実行フラグ
				if (result.battleResult.cpuBattleFirstAttackFlg)
				{
					// Passes the raid boss talk event type and the CPU-battle-first-attack event
					// id to SetTalkEventStatus only when the server set cpuBattleFirstAttackFlg.
					masterDataManager.Instance.SetTalkEventStatus((int)TstTalkEventData.TYPE.RAIDBOSS, (int)TstTalkEventData.EVENT.RAIDBOSS_CPU_BATTLE_FIRST_ATTACK);
				}
			}
		}
		// ダメージボーナス計算用に属性とかたち
		if (battleResult != null && battleResult.userRaidbossData != null) {
			// Reads this.battleResult after either branch, and for other activity ids too. A card
			// counts as weak if its CardTypeId equals the boss WeakType or its Attribute is in
			// WeakAttributeList; weakFlg is only set to true here, never cleared. Cards missing
			// from card data are skipped.
			RaidbossData raidboss = masterDataManager.Instance.GetRaidbossData(battleResult.userRaidbossData.raidbossId);
			if (battleResult.userDeck.attackDeck != null) {
				foreach (uBattleDeckData deckdata in battleResult.userDeck.attackDeck) {
					CardData card = masterDataManager.Instance.GetCardData (deckdata.cardId);
					if (card == null) {
						continue;
					}
					if ((int)card.CardTypeId == raidboss.WeakType || raidboss.WeakAttributeList.Contains ((int)card.Attribute)) {
						deckdata.weakFlg = true;
					}
					// Overwritten from card data for every card found, whether true or false.
					deckdata.raidKillerFlg = card.IsRaidKiller;
				}
			}
			// The defense deck gets the same marking; WeakExecCount in
			// uRaidbossAttackResultDamageData counts these flags.
			if (battleResult.userDeck.defenseDeck != null) {
				foreach (uBattleDeckData deckdata in battleResult.userDeck.defenseDeck) {
					CardData card = masterDataManager.Instance.GetCardData (deckdata.cardId);
					if (card == null) {
						continue;
					}
					if ((int)card.CardTypeId == raidboss.WeakType || raidboss.WeakAttributeList.Contains ((int)card.Attribute)) {
						deckdata.weakFlg = true;
					}
					deckdata.raidKillerFlg = card.IsRaidKiller;
				}
			}
		}
	}

	#endregion
}
