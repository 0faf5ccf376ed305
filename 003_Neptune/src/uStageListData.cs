/*
 * Plain data for one stage: its name, clear and lock flags, and quests.
 */
using UnityEngine;
using System.Collections.Generic;

public class uStageListData
{
    public int localStageId;
    public string stageName;
    public int achievementFlg;
    public bool lockingFlg;
    public List<uQuestListData> questList;
}
