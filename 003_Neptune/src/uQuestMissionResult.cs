/*
 * Holds userRaidbossId and one uQuestMissionResultData. PostProc routes the response by
 * activityId: it is stored as FullMoonMissionResult when the id equals the full-moon request's
 * ActivityId, and as QuestMissionResult for any other id.
 */
using UnityEngine;

public class uQuestMissionResult : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int userRaidbossId;
	public uQuestMissionResultData missionResult;					// クエスト実行結果情報

	/// <summary>
	/// APIを呼んだ後の後処理
	/// </summary>
	/// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
	public override void PostProc(string activityId){
		// このクエリのデータを所定の場所に追加
		if(activityId == APIRequestFullMoonMissionResult.ActivityId){
			masterDataManager.Instance.FullMoonMissionResult = this;
		}else{
			masterDataManager.Instance.QuestMissionResult = this;
		}
	}	
}
