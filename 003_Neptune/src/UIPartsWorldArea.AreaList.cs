using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The area rows of the selected world (uWorldData, which SetList picks before this runs).
/// </summary>
public partial class UIPartsWorldArea
{
	/// <summary>
	/// One row per area of the world, in the world's area order, each showing its clear and lock
	/// state; the rows of an earlier build are removed first. Row names count down, so
	/// DelayReposition's descending name sort keeps the list order.
	/// </summary>
	private IEnumerator co_SetAreaList(bool toRightPage, bool isNoTime)
	{
		IsInitialized = false;
		foreach (UIPartsWorldAreaListItem old in m_areaList)
		{
			if (old != null)
			{
				Destroy(old.gameObject);
			}
		}
		m_areaList.Clear();
		m_areaIdList.Clear();

		List<uAreaListData> areas = (uWorldData.areaList != null) ? uWorldData.areaList : new List<uAreaListData>();
		int count = areas.Count;
		for (int i = 0; i < count; i++)
		{
			uAreaListData area = areas[i];
			UIPartsWorldAreaListItem item = RsGUIManager.CreateUI<UIPartsWorldAreaListItem>("Quest/UIPartsWorldAreaListItem", tableAreaList.gameObject, true);
			item.name = (count - i).ToString("D3");
			item.RootObj = this;
			item.uAreaData = area;
			item.callbackDetail = OnClick_Detail;
			item.SetData();
			m_areaList.Add(item);
			m_areaIdList.Add(area.worldAreaId);
			dicAreaParts[area.worldAreaId] = item;

			// Five rows a frame, to spread the creation cost.
			if (i % 5 == 4)
			{
				yield return null;
			}
		}

		yield return RsUtil.StartCoroutineSafe(this, DelayReposition(toRightPage, isNoTime));
		IsCompSet = true;
	}
}
