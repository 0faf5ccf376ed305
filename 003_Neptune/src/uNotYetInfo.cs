/*
 * Holds a list of uNotYetInfoData entries, each pairing a category type with an unwatched count;
 * PostProc assigns the response to masterDataManager.Instance.UserNotYetInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class uNotYetInfo : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public List<uNotYetInfoData> unwatchedList;
	
	
	/// <summary>
	/// APIを呼んだ後の後処理
	/// </summary>
	/// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
	public override void PostProc(string activityId){
		// このクエリのデータを所定の場所に追加
		masterDataManager.Instance.UserNotYetInfo = this;
	}	
		
}
