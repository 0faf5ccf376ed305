/*
 * Holds the ongoing mission, located from world down to mission together with its progress, plus a
 * list of uQuestWorldInfoData entries. PostProc assigns the whole response to
 * masterDataManager.Instance.QuestWorldInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class uQuestWorldInfo : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public uQuestWorldInfoGoingMission onGoingMission;
	public List<uQuestWorldInfoData> questWorldInfo;

	/// <summary>
	/// APIを呼んだ後の後処理
	/// </summary>
	/// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
	public override void PostProc(string activityId){
		// このクエリのデータを所定の場所に追加
		masterDataManager.Instance.QuestWorldInfo = this;
	}
}

public class uQuestWorldInfoGoingMission : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int questWorldId;
	public int questAreaId;
	public int questStageId;									// ステージId
	public int questMissionId;									// ミッションId
	public int progress;										// 進捗
}
