using System.Collections.Generic;
using UnityEngine;

public class uPrizeReceive : APIResponseBase 
{
	/* サーバーからのレスポンス要素 */
	public List<uPrizeReceiveIdsData> nonPrizeReceiveIds {get;set;}		// 受取失敗一覧： userPrizeReceiveId
	public List<uPrizeReceiveIdsData> prizeReceiveIds {get;set;}			// 受取成功一覧： userPrizeReceiveId

	/* API収納用IF */
	public List<uRewardListData> divideRewardList;				// rewardList上限超ギフト所持リスト
	public bool		moneyOverFlg;									// お金のみ上限到達フラグ
	public eReceiveDialogInfo receiveDialogInfo;					// 受け取り後のダイアログ変更状態

	/// <summary>
	/// APIを呼んだ後の後処理
	/// </summary>
	/// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
	public override void PostProc(string activityId){
		// このクエリのデータを所定の場所に追加
		masterDataManager.Instance.PrizeReceive = this;
	}	
}
