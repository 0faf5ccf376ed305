/*
 * Holds the prize list together with its card and item counts. PostProc first assigns the response
 * to masterDataManager.Instance.PrizeList, then passes APIAgentAccessHistory.ID.PRESENT_BOX to
 * APIAgent.InstanceHistory.InsertForSpan, so every PostProc call also reaches that history call.
 */
using System.Collections.Generic;
using UnityEngine;

public class uPrizeList : APIResponseBase
{
	/* サーバーからのレスポンス要素 */
	public uPrizeList(){
		
	}
	
	public List<uPrizeListData>	prizeList {get;set;}			// お知らせ情報
	public int	cardPrizeCnt {get;set;}
	public int	itemPrizeCnt {get;set;}


	/// <summary>
	/// APIを呼んだ後の後処理
	/// </summary>
	/// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
	public override void PostProc(string activityId){
		// このクエリのデータを所定の場所に追加
		masterDataManager.Instance.PrizeList = this;
		
		APIAgent.InstanceHistory.InsertForSpan( APIAgentAccessHistory.ID.PRESENT_BOX );
	}
}
