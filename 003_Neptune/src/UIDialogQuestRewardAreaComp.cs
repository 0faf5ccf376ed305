/*
 * Lists the quest area reward summaries, one row per area in the user's quest area list. It shows
 * how many of those areas are cleared over the total, such as 3/8 for three cleared out of eight.
 * Setting repositionNow asks the grid to lay out the new rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIDialogQuestRewardAreaComp : UIDialog
{

	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	public TMPro.TextMeshPro textmeshAreaCompNum;

	protected override IEnumerator Init()
	{

		uQuestAreaList _areaList = masterDataManager.Instance.QuestAreaList;
		List<uQuestAreaListData> areaList = _areaList.areaList;
		int compCnt = 0;
		foreach(uQuestAreaListData areaData in areaList )
		{
			UIViewQuestAreaRewardSummary item = RsGUIManager.CreateUI<UIViewQuestAreaRewardSummary>( "UIPartsQuestRewardItem", grid.gameObject, true );
			item.AreaListData = areaData;
			if(areaData.areaStatus == uQuestAreaListData.eAreaStatus.Clear)
			{
				compCnt++;
			}
		}
		textmeshAreaCompNum.text = string.Format("{0}/{1}",compCnt,areaList.Count);
		grid.repositionNow = true;
		yield break;
	}
}
