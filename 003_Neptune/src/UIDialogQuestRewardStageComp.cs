/*
 * Lists stage reward summaries for the selected quest area, which it finds in the quest area list
 * by SelectAreaId, with one row per stage of that area. The counter shows cleared stages over all
 * stages, such as 2/5. The grid is flagged to reposition after the rows are added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogQuestRewardStageComp : UIDialog
{
	[SerializeField]
	private UIGrid grid;
	[SerializeField]
	public TMPro.TextMeshPro textmeshStageCompNum;

	protected override IEnumerator Init()
	{
		List<uQuestAreaListData> areaList = masterDataManager.Instance.QuestAreaList.areaList;
		uQuestAreaListData areaData = areaList.Find((uQuestAreaListData x) => { return x.areaId == masterDataManager.questWork.SelectAreaId; });
		List<uQuestStageListData> stageList = areaData.stageList;
		int compCnt = 0;
		foreach( uQuestStageListData stageData in stageList )
		{
			UIViewQuestStageRewardSummary item = RsGUIManager.CreateUI<UIViewQuestStageRewardSummary>("UIPartsQuestStageRewardItem",grid.gameObject,true);
			item.StageListData = stageData;

			if(stageData.stageStatus == uQuestStageListData.eStageStatus.Clear)
			{
				compCnt++;
			}
		}

		textmeshStageCompNum.text = string.Format("{0}/{1}",compCnt,stageList.Count);

		grid.repositionNow = true;

		yield break;
	}
}
