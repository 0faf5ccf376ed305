using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The stage rows of the selected area: its quests grouped by StageId.
/// </summary>
public partial class UIPartsWorldStage
{
	/// <summary>
	/// Builds one row per stage of the selected area, from the area's current data, with the rows
	/// of an earlier build removed first. A stage is locked when its first quest is, cleared when
	/// all its quests are; the last stage gets the LAST banners. Rows are named by their number,
	/// which DelayReposition sorts by. A tap on a row's banner opens or closes its quest list.
	/// </summary>
	private IEnumerator co_SetStageList(bool toRightPage, bool isNoTime)
	{
		IsInitialized = false;
		if (m_stageList != null)
		{
			foreach (UIPartsWorldStageListItem old in m_stageList)
			{
				if (old != null)
				{
					Destroy(old.gameObject);
				}
			}
		}
		m_stageList = new List<UIPartsWorldStageListItem>();
		m_stageDataList = new List<uStageListData>();
		_mainTarget = null;
		_subTarget = null;

		uAreaListData area = UISupporter.GetAreaListDataForAreaId(masterDataManager.questWork.SelectAreaId);
		uAreaData = (area != null) ? area : masterDataManager.questWork.SelectAreaData;
		List<uQuestListData> quests = (uAreaData != null && uAreaData.questList != null) ? uAreaData.questList : new List<uQuestListData>();
		foreach (IGrouping<int, uQuestListData> group in quests.GroupBy(x => x.StageId).OrderBy(x => x.Key))
		{
			List<uQuestListData> list = group.ToList();
			uStageListData data = new uStageListData();
			data.localStageId = group.Key;
			data.stageName = "ステージ " + group.Key;
			data.achievementFlg = list.All(x => x.achievementFlg) ? 1 : 0;
			data.lockingFlg = list[0].lockingFlg;
			data.questList = list;
			m_stageDataList.Add(data);
		}
		totalStageNum = m_stageDataList.Count;
		totalMissionNum = quests.Count;

		for (int i = 0; i < m_stageDataList.Count; i++)
		{
			uStageListData data = m_stageDataList[i];
			bool isLast = (i == m_stageDataList.Count - 1);
			UIPartsWorldStageListItem item = RsGUIManager.CreateUI<UIPartsWorldStageListItem>("Quest/UIPartsWorldStageListItem", tableStageList.gameObject, true);
			item.name = (i + 1).ToString();
			item.rootObj = rootObj;
			item.uStageData = data;
			item.IsLastStage = isLast;
			item.clearQuestId = rootObj.clearQuestId;
			UIScreenWorldQuestList.BANNER_TYPE bannerType = isLast
				? (data.lockingFlg ? UIScreenWorldQuestList.BANNER_TYPE.LAST_LOCK : UIScreenWorldQuestList.BANNER_TYPE.LAST)
				: (data.lockingFlg ? UIScreenWorldQuestList.BANNER_TYPE.NORMAL_LOCK : UIScreenWorldQuestList.BANNER_TYPE.NORMAL);
			if (item.textureStageFrame != null)
			{
				item.textureStageFrame.material = rootObj.GetStageBannerImage(bannerType);
			}
			if (item.BtStageBanner != null)
			{
				int stageId = data.localStageId;
				item.BtStageBanner.CallbackOnClick.Add(new EventDelegate(() => OnClick_Stage(stageId)));
			}
			m_stageList.Add(item);
			yield return RsUtil.StartCoroutineSafe(this, item.SetData());
		}

		yield return RsUtil.StartCoroutineSafe(this, DelayReposition(toRightPage, isNoTime));
	}

	/// <summary>
	/// After a clear, the stage whose first quest is the one after the cleared quest has just
	/// opened: it plays its new-stage effect. Nothing plays when the next quest is inside a stage
	/// already open, or there is none.
	/// </summary>
	private IEnumerator NextStageOpenEffect()
	{
		int nextId = UISupporter.GetQuestNextId(rootObj.clearQuestId);
		foreach (UIPartsWorldStageListItem item in m_stageList)
		{
			List<uQuestListData> list = item.uStageData.questList;
			if (list.Count > 0 && list[0].worldQuestId == nextId)
			{
				yield return RsUtil.StartCoroutineSafe(this, item.PlayStageNew());
				yield break;
			}
		}
	}
}
