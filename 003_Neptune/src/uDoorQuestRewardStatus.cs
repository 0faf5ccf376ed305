/*
 * One reward tier: its mapping id, its border point, its list of rewards, and a receive status
 * flag.
 */
using System.Collections.Generic;

public class uDoorQuestRewardStatus : APIResponseBase
{
	public int doorPointMappingId;																										// 大鍵ポイントマッピングID
	public int borderPoint;																												// ボーダーポイント	
	public List<uDoorQuestRewardList> rewardList;																						//データチャンク
	public int receiveFlg;																												//アイテム受け取りステータス
}
