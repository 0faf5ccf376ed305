/*
 * Choice reward rows that add an id, a world id and a choice group to uRewardListData.
 * QuestAreaClearChoiceRewardMasterData stores the rows in a ScriptableObject asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestAreaClearChoiceRewardData : uRewardListData
{
    public int QuestAreaClearChoiceRewardId;
    public int QuestWorldId;        // extraのQuestAreaIdではなく、extraのQuestWorldIdと紐づく為
    public int ChoiceGroup;
}

[Serializable]
public class QuestAreaClearChoiceRewardMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestAreaClearChoiceRewardData> list = new List<QuestAreaClearChoiceRewardData>();
}
