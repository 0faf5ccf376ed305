/*
 * Carries next and lastTime as strings; the PostProc override assigns the whole response to
 * masterDataManager.Instance.NextChangeItem.
 */
using UnityEngine;

public class uNextChangeItem : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public string next{get;set;}
	public string lastTime{get;set;}

	/// <summary>
	/// APIを呼んだ後の後処理
	/// </summary>
	/// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
	public override void PostProc(string activityId){
		// このクエリのデータを所定の場所に追加
		masterDataManager.Instance.NextChangeItem = this;
	}
}
