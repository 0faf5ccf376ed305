using UnityEngine;
using System;

// 拡張開始終了時刻テーブルMaster.
[Serializable]
public class ExtendStartEndTimeData : response_BASE
{
    // nmUT_ExtendStartEndTimeMaster
    public int ExtendStartEndTimeId;    // 拡張開始終了時刻ID

    // nmUT_ExtendStartEndTimeMaster
    public string TableName;            // 拡張対象テーブル名

    // nmUT_ExtendStartEndTimeMaster
    public string PrimaryKey;           // 拡張対象テーブルのプライマリキー名

    // nmUT_ExtendStartEndTimeMaster
    public int PrimaryId;               // 拡張で指定したPrimary_KEY値

    // nmUT_ExtendStartEndTimeMaster
    public string DisplayStartTime;     // 表示側の開始日時(null=未指定の場合はｍａｓｔｅｒのｓｔａｒｔ）

    // nmUT_ExtendStartEndTimeMaster
    public string DisplayEndTime;       // 表示側の終了日時（null=未指定の場合はｍａｓｔｅｒのｅｎｄ）

    // nmUT_ExtendStartEndTimeMaster
    public string ExecStartTime;        // 通常処理の開始日時（null=未指定の場合はｍａｓｔｅｒのｓｔａｒｔ）

    // nmUT_ExtendStartEndTimeMaster
    public string ExecEndTime;          // 通常処理の終了日時（null=未指定の場合はｍａｓｔｅｒのｅｎｄ）

    // nmUT_ExtendStartEndTimeMaster
    public int DisplayPriority;         // 表示優先順位(0="10000"、1="500"、N="10-N")
}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class ExtendStartEndTimeMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<ExtendStartEndTimeData> list = new System.Collections.Generic.List<ExtendStartEndTimeData>();
}
