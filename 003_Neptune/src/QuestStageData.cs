/*
 * Row type for quest stages, linked to an area and a prerequisite stage, with priority, type and
 * integer open and close times. QuestStageMasterData stores the rows in a ScriptableObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestStageData : response_BASE
{
    public int QuestStageId;
    public int QuestAreaId;
    public int Priority;
    public string Name;
    public string Description;
    public int Type;
    public int PrerequisiteQuestStageId;
    public int OpenTime;
    public int CloseTime;
}

[Serializable]
public class QuestStageMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestStageData> list = new List<QuestStageData>();
}
