/*
 * Bundles one exchange definition, its reward rows and the user's status for that exchange.
 * PostProc assigns the whole bundle to masterDataManager.Instance.UserOrbExchangeInfo. All three
 * parts carry a saveExchangeId field, which is how they relate to one another.
 */
using System.Collections.Generic;
using UnityEngine;

public class uOrbExchangeInfo : APIResponseBase {
    /* サーバーからのレスポンス要素 */
    public uOrbExchangeInfoExchangeData exchangeData;
    public List<uOrbExchangeInfoRewardData> rewardList;
    public uOrbExchangeInfoUserStatus userStatus;

    /// <summary>
    /// APIを呼んだ後の後処理
    /// </summary>
    /// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
    public override void PostProc(string activityId) {

        // このクエリのデータを所定の場所に追加
        masterDataManager.Instance.UserOrbExchangeInfo = this;
    }
}
