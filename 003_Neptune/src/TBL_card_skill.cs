/*
 * Holds card skill rows, each with a name, detail text, activation lot values at base and maximum,
 * and display power at base and maximum level. A shared constant of 10000 is exposed through Lot,
 * and CardSkillMasterData keeps the rows as a serialized list.
 */
using UnityEngine;
using System;

// カードスキルテーブルMaster.
[Serializable]
public class CardSkillData : response_BASE
{

    /// <summary>
    /// Private and read only through Lot, so outside code always sees 10000.
    /// </summary>
    static private int lot = 10000;
    public static int Lot
    {
        get
        {
            return lot;
        }
    }

    // nmUT_CardSkillMaster
    public int CardSkillId;             // カードスキルID

    // nmUT_CardSkillMaster
    public string CardSkillName;        // カードスキル名

    // nmUT_CardSkillMaster
    public string CardSkillDetail;          // カードスキル詳細

    // nmUT_CardSkillMaster
    public int SkillLot;        // カードのスキル発動抽選

    // nmUT_CardSkillMaster
    public int MaxSkillLot;     // カードのスキル発動抽選_Max

    /// <summary>
    /// スキル攻撃力。
    /// </summary>
    public int DisplayPower;

    /// <summary>
    /// スキル最大攻撃力。
    /// </summary>
    public int DisplayPowerMaxLevel;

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
public class CardSkillMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<CardSkillData> list = new System.Collections.Generic.List<CardSkillData>();
}
