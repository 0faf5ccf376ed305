using System.Collections.Generic;
using UnityEngine;

public class uQuestBossBattleResult : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int status;								// 報酬獲得可否(1:獲得できる、2:獲得できない)
	public int areaClearFlg;						// エリアボスクリアフラグ
	public int worldClearFlg;						// ワールドクリアフラグ

	public List<uQuestRewardData> stageBattleReward;       //func : 獲得報酬 ダブルチャンス等で増減
	public List<uQuestRewardData> questMissionClearReward; //func : ステージに紐付たレアドロ情報
	public List<uQuestRewardData> questAreaClearReward;    //func : ExtendRewardIdが存在していれば、クリア判定
	public List<uQuestRewardData> questWorldClearReward;    //func : ExtendRewardIdが存在していれば、クリア判定

	/// <summary>
	/// APIを呼んだ後の後処理
	/// </summary>
	/// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
	public override void PostProc(string activityId){
		// このクエリのデータを所定の場所に追加
		masterDataManager.Instance.QuestBossBattleResult = this;
	}
}
