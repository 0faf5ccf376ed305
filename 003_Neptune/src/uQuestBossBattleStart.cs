using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// hitReward holds reward ids, while stageBossBattleReward holds the full reward entries.
/// </summary>
public class uQuestBossBattleStart : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int defeatAttackCount;					// ボスに必要な撃破数
	public List<int> hitReward;						// ボス倒すと獲得できる報酬Id
	public List<uQuestRewardData> stageBossBattleReward;						// 報酬

	/// <summary>
	/// APIを呼んだ後の後処理
	/// </summary>
	/// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
	public override void PostProc(string activityId){
		// このクエリのデータを所定の場所に追加
		masterDataManager.Instance.QuestBossBattleStart = this;
	}
}
