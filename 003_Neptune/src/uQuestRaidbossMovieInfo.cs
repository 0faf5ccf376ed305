using UnityEngine;

public class uQuestRaidbossMovieInfo : APIResponseBase 
{
	/* サーバーからのレスポンス要素 */
	public int openingRaidbossId;					// オープニングレイドボスId
	public int endingRaidbossId;					// エンディングレイドボスId
	
	/// <summary>
	/// APIを呼んだ後の後処理
	/// </summary>
	/// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
	public override void PostProc(string activityId){
		// このクエリのデータを所定の場所に追加
		masterDataManager.Instance.QuestRaidbossMovieInfo = this;
	}		
}
