using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The stage rows of the area set through SetupAreaListData.
/// </summary>
public partial class UIPartsQuestStageListBase
{
	/// <summary>
	/// One row per stage of the area, by priority, with the rows of an earlier build removed
	/// first; each row is named by its number, which DelayReposition sorts by. The list opens at
	/// the first stage not yet cleared. A tap on a row hands its stage and its playable mission
	/// (the last one not locked) to OnClick_Mission.
	/// </summary>
	private IEnumerator co_SetStageList(bool toRightPage, bool isNoTime)
	{
		IsInitialized = false;
		foreach (UnityEngine.Transform child in tableStageList.GetChildList())
		{
			Destroy(child.gameObject);
		}

		List<uQuestStageListData> stages = (areaData != null && areaData.stageList != null)
			? areaData.stageList.OrderBy(x => x.priority).ToList()
			: new List<uQuestStageListData>();
		totalStageNum = stages.Count;
		totalMissionNum = 0;
		nowStageIndex = 0;
		nowMissionIndex = 0;
		bool found = false;
		for (int i = 0; i < stages.Count; i++)
		{
			uQuestStageListData stage = stages[i];
			List<uQuestMissionListData> missions = (stage.missionList != null) ? stage.missionList : new List<uQuestMissionListData>();
			totalMissionNum += missions.Count;
			if (!found && stage.stageStatus != uQuestStageListData.eStageStatus.Clear)
			{
				found = true;
				nowStageIndex = i;
			}

			UIPartsStageListNewItem item = RsGUIManager.CreateUI<UIPartsStageListNewItem>("Quest/UIPartsStageListNewItem", tableStageList.gameObject, true);
			item.name = (i + 1).ToString();
			item.IsQuestClear = isQuestClear && stage.stageStatus == uQuestStageListData.eStageStatus.Clear;
			item.StageNum = i + 1;
			item.uStageData = stage;
			if (item.BtStageBG != null)
			{
				uQuestMissionListData mission = missions.LastOrDefault(x => x.missionStatus != uQuestMissionListData.eMissionStatus.Lock);
				item.BtStageBG.CallbackOnClick.Add(new EventDelegate(() => OnClick_Mission(stage, mission)));
			}
			// Five rows a frame, to spread the creation cost.
			if (i % 5 == 4)
			{
				yield return null;
			}
		}
		if (totalStageNum == 0)
		{
			// DelayReposition divides by the stage count.
			IsInitialized = true;
			yield break;
		}

		yield return RsUtil.StartCoroutineSafe(this, DelayReposition(toRightPage, isNoTime));
	}
}
