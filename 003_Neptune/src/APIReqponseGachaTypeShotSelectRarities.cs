/*
 * Response holding a list of integer rarities; its constructor does nothing beyond chaining to
 * APIResponseBase.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ビッグガチャ用選択レアリティリスト
/// </summary>
public class APIReqponseGachaTypeShotSelectRarities : APIResponseBase {
    /// <summary>選択レアリティリスト</summary>
    public List<int> selectRarities = new List<int>();

    public APIReqponseGachaTypeShotSelectRarities()
        : base() { }
}
