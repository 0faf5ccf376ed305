/*
 * Row type QuestRaidData, with camel-case fields, links a quest raid boss id to a raid boss id, an
 * appearance order and opening reward text. QuestRaidbossMasterData stores the rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestRaidData : response_BASE
{
    public int questRaidbossId;
    public int raidbossId;
    public int appearanceOrder;
    public string openingRewardText;
}

[Serializable]
public class QuestRaidbossMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestRaidData> list = new List<QuestRaidData>();
}
