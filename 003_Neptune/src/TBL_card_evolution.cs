using UnityEngine;
using System;

// カード進化テーブルMaster.
[Serializable]
public class CardEvolutionData : response_BASE
{
    // nmUT_CardEvolutionMaster
    public int CardEvolutionId;         // 進化情報ID

    // nmUT_CardEvolutionMaster
    public int CardSeriesId;            // カードの種類

    // nmUT_CardEvolutionMaster
    public int EvolutionStep1;          // 進化段数1

    // nmUT_CardEvolutionMaster
    public int EvolutionStep2;          // 進化段数2

    // nmUT_CardEvolutionMaster
    public int EvolutionStep3;          // 進化段数3

    // nmUT_CardEvolutionMaster
    public int EvolutionStep4;          // 進化段数4

    // nmUT_CardEvolutionMaster
    public int EvolutionStep5;          // 進化段数5

    // nmUT_CardEvolutionMaster
    public int EvolutionStep6;          // 進化段数6

    // nmUT_CardEvolutionMaster
    public int EvolutionStep7;          // 進化段数7

    /// <summary>
    /// Seven fixed step columns per series; a series with more than seven steps cannot be stored in
    /// this row.
    /// </summary>
    public override void DumpLog()
    {
        base.DumpLog();
    }
}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class CardEvolutionMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<CardEvolutionData> list = new System.Collections.Generic.List<CardEvolutionData>();
    }
