/*
 * Holds fullmoon event area rows, each tied to a fullmoon by FullmoonId and carrying a priority,
 * name, description, type and the ID of the area that must be cleared first.
 * FullmoonAreaMasterData stores all rows as a serialized list.
 */
using UnityEngine;
using System;


[Serializable]
public class FullmoonAreaData : response_BASE
{
    /// <summary>
    /// The Priority field uses this enum, so stored values 0 to 2 correspond to these members.
    /// </summary>
    public enum PRIORITY
    {
        INFINITY = 0,
        FIRST = 1,
        LETTER = 2,
    }

    // nmUT_FullmoonAreaMaster
    public int FullmoonAreaId;		// フルムーンエリアID

    // nmUT_FullmoonAreaMaster
    public int FullmoonId; 	// イベント

    // nmUT_FullmoonAreaMaster
    public PRIORITY Priority;  // 優先順位

    // nmUT_FullmoonAreaMaster
    public string Name; // エリアの名称

    // nmUT_FullmoonAreaMaster
    public string Description; // エリアの説明文

    // nmUT_FullmoonAreaMaster
    public int Type;    // エリアのタイプ

    // nmUT_FullmoonAreaMaster
    public int PrerequisiteAreaId;	// 前提クリアエリアID
}

[Serializable]
public class FullmoonAreaMasterData : UnityEngine.ScriptableObject
{
    [SerializeField]
    public System.Collections.Generic.List<FullmoonAreaData> list = new System.Collections.Generic.List<FullmoonAreaData>();
}
