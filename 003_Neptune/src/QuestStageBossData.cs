/*
 * Stage boss rows linking a stage to a raid boss, with an area boss flag, an attack count and a
 * reward group id. QuestStageBossMasterData stores the rows in a ScriptableObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestStageBossData : response_BASE
{
    public int QuestStageBossId;
    public int QuestStageId;
    public int AreaBossFlg;
    public int AttackCount;
    public int RewardGroupId;
    public int RaidbossId;
}

[Serializable]
public class QuestStageBossMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestStageBossData> list = new List<QuestStageBossData>();
}
