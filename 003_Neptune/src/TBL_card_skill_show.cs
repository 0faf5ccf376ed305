using UnityEngine;
using System;

// カードスキル表示文テーブルMaster.
[Serializable]
public class CardSkillShowData : response_BASE
{
    // nmUT_CardSkillShowMaster
    public int CardSkillShowId;     // カードスキル表示ID

    // nmUT_CardSkillShowMaster
    public string Detail;           // 表示文

    // nmUT_CardSkillShowMaster
    public int Min;                 // 最小値

    // nmUT_CardSkillShowMaster
    public int Max;                 // 最大値
}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class CardSkillShowMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<CardSkillShowData> list = new System.Collections.Generic.List<CardSkillShowData>();
}
