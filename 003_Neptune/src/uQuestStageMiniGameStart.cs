/*
 * Holds mini-game start data: a history id, the hit reward ids, a reward table of uQuestGameReward
 * rows, each an asset triple with a lot, and uQuestGameRewardCount rows pairing a hitType with a
 * lotteryCount.
 */
using System.Collections.Generic;
using UnityEngine;

public class uQuestMiniGameStart : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int historyId;							//（番号）		クエスト履歴ＩＤ		
	public List<int> hitRewardIds;					//（番号・カン区切り） hitRewardIdsはいつでもとれる情報
	public List<uQuestGameReward> QuestGameReward;
	public List<uQuestGameRewardCount> QuestGameRewardCount;
}

public class uQuestGameReward : APIResponseBase{
	public int questGameRewardId;
	public int assetCategoryId;
	public int assetValue;
	public int assetNum;
	public int lot;
}

public class uQuestGameRewardCount : APIResponseBase{
	public int hitType;
	public int lotteryCount;
}
