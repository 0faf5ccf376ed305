/*
 * Two row types hold the same five effect name strings: three impact effects plus a boss final
 * effect and a boss preparation effect. QuestLocalEffectData is keyed by JobId and
 * QuestLocalEffectExtendData by AvatarId, and each type has its own ScriptableObject list asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestLocalEffectData : response_BASE
{
    public int JobId;            // ジョブID
    public string EffectName1st;  // 1回目のインパクトで利用するエフェクト
    public string EffectName2nd;  // 2回目のインパクトで利用するエフェクト
    public string EffectName3rd;  // 3回目のインパクトで利用するエフェクト
    public string BossEffectName;  // ボス演出用の最終発動用エフェクト
    public string BossEffectPrepareName;  // ボス演出用の準備エフェクト

}

[Serializable]
public class QuestLocalEffectExtendData : response_BASE
{
    /// <summary>
    /// The two row types share no base class beyond response_BASE, so a field added to one must be
    /// added to the other by hand.
    /// </summary>
    public int AvatarId;            // ジョブアバターID
    public string EffectName1st;  // 1回目のインパクトで利用するエフェクト
    public string EffectName2nd;  // 2回目のインパクトで利用するエフェクト
    public string EffectName3rd;  // 3回目のインパクトで利用するエフェクト
    public string BossEffectName;  // ボス演出用の最終発動用エフェクト
    public string BossEffectPrepareName;  // ボス演出用の準備エフェクト
}

public class QuestLocalEffectMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestLocalEffectData> list = new List<QuestLocalEffectData>();

}

public class QuestLocalEffectExtendMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestLocalEffectExtendData> list = new List<QuestLocalEffectExtendData>();
    
}
