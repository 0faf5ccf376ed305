/*
 * Builds one mission summary row for each mission in a stage whose ClearTextType is zero or less,
 * and places each row under a layout slot chosen by the number of rows. Boot finds the stage from
 * the current mission, pairs each row's missions by shared Priority and boots every row with the
 * current mission and the clear flag. Extecute, OffCurrentAura and OnCurrentAura pass the call on
 * to every row, so Boot must run first to create the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UIPartsStoryStageSummary : MonoBehaviour {

    [SerializeField]
    GameObject[] stage1Parent = new GameObject[1];
    [SerializeField]
    GameObject[] stage2Parent = new GameObject[2];
    [SerializeField]
    GameObject[] stage3Parent = new GameObject[3];
    [SerializeField]
    GameObject[] stage4Parent = new GameObject[4];
    [SerializeField]
    GameObject[] stage5Parent = new GameObject[5];

    [SerializeField]
    UICompositeToggle missionToggle;

    List<UIPartsStoryMissionSummary> stageSummaryList;

    int areaId;
    int missionNum;

    /// <summary>
    /// Uses the slot array sized for missionNum; a count of 3, or any count other than 1, 2, 4 or
    /// 5, falls back to stage3Parent. An index past the end of the array logs an error and uses
    /// slot 0, so six missions with index 4 land in stage3Parent[0].
    /// </summary>
    GameObject GetStageSummaryParent(int stageIndex)
    {
        GameObject[] list = stage3Parent;

        switch (missionNum) {
            case 1:
                list = stage1Parent;
                break;
            case 2:
                list = stage2Parent;
                break;
            case 4:
                list = stage4Parent;
                break;
            case 5:
                list = stage5Parent;
                break;
        }

        if (list.Length <= stageIndex) {
            LogHelper.LogError("illigal stageIndex = " + stageIndex + ", stage num = " + list.Length);
            stageIndex = 0;
        }


        return list[stageIndex];
    }

    public void Boot(int missionid, bool isNowCleared)
    {
        // The row list is replaced on each Boot.
        stageSummaryList = new List<UIPartsStoryMissionSummary>();
        int stageId = 0;

		var missions1 = masterDataManager.Instance.MasterStoryQuestMissionList;
		var mission = missions1.Find (x => x.StoryQuestMissionId == missionid);
		stageId = mission.StoryQuestStageId;
		

		// missions holds every mission of the stage sorted by id, while missions2 keeps only those
		// with ClearTextType zero or less, and that count sets the number of rows.
		var missions = missions1.FindAll (x => x.StoryQuestStageId == stageId).OrderBy(x=>x.StoryQuestMissionId).ToList();
		var missions2 = missions1.FindAll (x => x.StoryQuestStageId == stageId && x.ClearTextType <= 0).OrderBy(x=>x.StoryQuestMissionId).ToList();

        missionNum = missions2.Count;

        // One row selects toggle index 0, and with no rows the index is -1.
        missionToggle.indexValue = missionNum - 1;
		
		for (int i = 0; i < missionNum; i++) 
		{

			var missionPriority = missions2[i].Priority;
			// Missions sharing this priority come from the full sorted stage list; the first
			// becomes the quest id and the second, or the first again when it is alone, the story
			// id. For example, ids 21 and 22 pass story 22 and quest 21.
			var missionPriorities = missions.FindAll (x => x.Priority == missionPriority);
			
			
			var missionId1 = missionPriorities[0].StoryQuestMissionId;
			var missionId2 = missionPriorities.Count > 1 ? missionPriorities[1].StoryQuestMissionId : missionPriorities[0].StoryQuestMissionId;
			
			var summary = RsGUIManager.CreateUI<UIPartsStoryMissionSummary>("Quest/UIPartsStoryMissionSummary",GetStageSummaryParent(i), true);
			
			summary.Boot(missionId2, missionId1, missionid, isNowCleared);
			stageSummaryList.Add(summary);
		}
    }

    public void Extecute()
    {
        foreach (var summary in stageSummaryList)
        {
            summary.Extecute();
        }
    }

    public void OffCurrentAura()
    {
        foreach (var summary in stageSummaryList)
        {
            summary.OffCurrentAura();
        }
    }

    public void OnCurrentAura()
    {
        foreach (var summary in stageSummaryList)
        {
            summary.OnCurrentAura();
        }
    }
}
