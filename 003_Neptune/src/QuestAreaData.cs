/*
 * Row type for quest areas, linked to a world and to a prerequisite area, with priority, type,
 * raid boss id and integer open and close times. QuestAreaMasterData stores the rows in a
 * ScriptableObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestAreaData : response_BASE
{
    public int QuestAreaId;
    public int QuestWorldId;
    public int Priority;
    public string Name;
    public string Description;
    public int Type;
    public int PrerequisiteQuestAreaId;
    public int RaidbossId;
    public int OpenTime;
    public int CloseTime;
}

[Serializable]
public class QuestAreaMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestAreaData> list = new List<QuestAreaData>();
}
