/*
 * Holds a user's standing on one exchange: exchange and save counts plus the asset count the user
 * holds.
 */
using UnityEngine;

public class uOrbExchangeInfoUserStatus : APIResponseBase {
    /* サーバーからのレスポンス要素 */
    public int saveExchangeUserStatusId;
    public int saveExchangeId;
    public int userId;
    public int exchangeCount;
    public int saveCount;
    public int userAssetNum;
}
