using UnityEngine;

/// <summary>
/// Stored as the shared QuestCountStop on every reply.
/// </summary>
public class uQuestCountStop : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int bannerId;
	public bool invitationBanner;

	/// <summary>
	/// APIを呼んだ後の後処理
	/// </summary>
	/// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
	public override void PostProc(string activityId){
		// このクエリのデータを所定の場所に追加
		masterDataManager.Instance.QuestCountStop = this;
	}	
}
