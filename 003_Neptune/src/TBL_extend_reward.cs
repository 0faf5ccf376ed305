/*
 * Holds extended reward rows, each attaching a reward (asset category, ID, count) and a prize
 * message to a row of another table named by TableName, PrimaryKey and PrimaryId.
 * ConvartRewardData turns a row into the reward list type, and ExtendRewardMasterData keeps all
 * rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// 拡張報酬テーブルMaster.
[Serializable]
public class ExtendRewardData : response_BASE
{
    // nmUT_ExtendRewardMaster
    public int ExtendRewardId;      // 拡張報酬ID

    // nmUT_ExtendRewardMaster
    public string TableName;        // 拡張対象テーブル名

    // nmUT_ExtendRewardMaster
    public string PrimaryKey;       // 拡張対象テーブルのプライマリキー名

    // nmUT_ExtendRewardMaster
    public int PrimaryId;           // 拡張で指定したPrimary_Key値

    // nmUT_ExtendRewardMaster
    public string PrizeMessage;     // 報酬メッセージ

    // nmUT_ExtendRewardMaster
    public masterDataManager.eAssetCategory AssetCategoryId;     // 報酬カテゴリーID

    // nmUT_ExtendRewardMaster
    public int AssetValue;          // 報酬ID

    // nmUT_ExtendRewardMaster
    public int AssetNum;            // 報酬数

    /// <summary>
    /// リワードデータへ変換する
    /// </summary>
    public uRewardListData ConvartRewardData()
    {
        // Creates a fresh uRewardListData on each call and copies only the three asset fields; the
        // table link and PrizeMessage are not carried over.
        uRewardListData data = APIResponseBase.CreateInstance<uRewardListData>();

        data.AssetCategoryId = AssetCategoryId;
        data.AssetValue = AssetValue;
        data.AssetNum = AssetNum;

        return data;
    }
}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class ExtendRewardMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<ExtendRewardData> list = new System.Collections.Generic.List<ExtendRewardData>();
}
