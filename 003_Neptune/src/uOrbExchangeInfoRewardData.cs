/*
 * One reward row for an exchange: its own id, the saveExchangeId it belongs to, an exchange count
 * and an asset triple.
 */
using UnityEngine;

public class uOrbExchangeInfoRewardData : APIResponseBase {
    /* サーバーからのレスポンス要素 */
    public int saveExchangeRewaradId;
    public int saveExchangeId;
    public int exchangeCount;
    public int assetCategoryId;
    public int assetValue;
    public int assetNum;
}
