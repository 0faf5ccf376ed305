/*
 * Lists the materials consumed to raise a card skill: for each rarity and skill level, a row gives
 * the asset category, ID and count. Rarity uses CardData.eCardRare, so it shares the card rarity
 * numbering, and CardSkillNeedAssetMasterData stores all rows as a serialized list.
 */
using UnityEngine;
using System;

// カードスキル向上の素材消費テーブルMaster.
[Serializable]
public class CardSkillNeedAssetData : response_BASE
{

    // nmUT_CardSkillNeedAssetMaster
    public masterDataManager.eAssetCategory AssetCategoryId;    // 素材カテゴリーID

    // nmUT_CardSkillNeedAssetMaster
    public int AssetValue;  // 素材ID

    // nmUT_CardSkillNeedAssetMaster
    public int AssetNum;    // 素材消費数

    // nmUT_CardSkillNeedAssetMaster
    public int CardSkillNeedAssetId;            // カードスキル素材ID

    // nmUT_CardSkillNeedAssetMaster
    public CardData.eCardRare Rare;           // レアリティ

    // nmUT_CardSkillNeedAssetMaster
    public int SkillLevel;              // スキルレベル

    /// <summary>
    /// Only forwards to the base log dump.
    /// </summary>
    public override void DumpLog()
    {
        base.DumpLog();
    }
}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class CardSkillNeedAssetMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<CardSkillNeedAssetData> list = new System.Collections.Generic.List<CardSkillNeedAssetData>();
}
