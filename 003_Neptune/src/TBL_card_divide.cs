/*
 * Describes card breakdown rows: each row pairs a rarity, an evolution step and a skill level with
 * the material it yields, given as asset category, ID and count. CardDivideMasterData keeps all
 * rows in one serialized list for Unity.
 */
using UnityEngine;
using System;

// カード分解テーブルMaster.
[Serializable]
public class CardDivideData : response_BASE
{
    // nmUT_CardDivideMaster
    public masterDataManager.eAssetCategory AssetCategoryId;    // 素材カテゴリーID

    // nmUT_CardDivideMaster
    public int AssetValue;          // 素材ID

    // nmUT_CardDivideMaster
    public int AssetNum;            // 素材数

    // nmUT_CardDivideMaster
    public int CardDivideId;        // カード分解ID

    // nmUT_CardDivideMaster
    public CardData.eCardRare Rare;                 // レアリティ

    // nmUT_CardDivideMaster
    public int EvolutionStep;        // カードの進化段数

    // nmUT_CardDivideMaster
    public int CardSkillLevel;      // カードスキルのレベル

    /// <summary>
    /// Only forwards to the base dump, so these rows log whatever response_BASE logs.
    /// </summary>
    public override void DumpLog()
    {
        base.DumpLog();
    }
}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class CardDivideMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<CardDivideData> list = new System.Collections.Generic.List<CardDivideData>();
}
