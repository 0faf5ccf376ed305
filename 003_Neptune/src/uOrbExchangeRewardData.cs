/*
 * Has the same fields as uOrbExchangeInfoRewardData and serves as the element type of
 * uOrbExchange.rewardList.
 */
using UnityEngine;

public class uOrbExchangeRewardData : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public int saveExchangeRewaradId;
	public int saveExchangeId;
	public int exchangeCount;
	public int assetCategoryId;
	public int assetValue;
	public int assetNum;
}
