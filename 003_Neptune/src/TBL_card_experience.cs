/*
 * Holds the card experience table, where each row gives the experience amount for one experience
 * type and level. CardExperienceMasterData keeps the rows as a serialized list so Unity can store
 * the table as an asset.
 */
using UnityEngine;
using System;

// カード経験値テーブルMaster.
[Serializable]
public class CardExperienceData : response_BASE
{

    // nmUT_CardExperienceMaster
    public int CardExperienceId;            // カード経験値ID

    // nmUT_CardExperienceMaster
    public int ExperienceType;              // 経験値の取得タイプ

    // nmUT_CardExperienceMaster
    public int Level;                       // Lv

    // nmUT_CardExperienceMaster
    public int ExperienceNum;               // 経験値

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
public class CardExperienceMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<CardExperienceData> list = new System.Collections.Generic.List<CardExperienceData>();
}
