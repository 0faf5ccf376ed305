/*
 * Builds a dialog listing league capacity changes. SetData writes the change date and caution
 * text. For each league in the data it then creates a row under the grid and looks up that rank in
 * master data. Rows whose rank has no master entry are destroyed again. Other rows get the league
 * name, the master FixedNumber as the old capacity and changePoint as the new one. Rank icons load
 * asynchronously, so a texture may appear after the scroll view has been reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPVPLeagueChange : UIDialog
{
	[SerializeField]
	private UIScrollView m_Scroll;

	[SerializeField]
	private UIGrid m_Grid;

	[SerializeField]
	private UILabel m_ChangeTime;

	[SerializeField]
	private UILabel m_CoutionText;

	private UIDialogPVPLeagueChange.ChangeData m_Data;

	public void SetData(UIDialogPVPLeagueChange.ChangeData changeData)
	{
		this.m_ChangeTime.text = "変更日 " + changeData.changeTime;
		this.m_CoutionText.text = changeData.coutionText;
		this.m_Data = changeData;
		BattleTowerRankData battleTowerRankData = null;
		foreach (UIDialogPVPLeagueChange.ChangeDataLeague changeDataLeague in this.m_Data.leagues)
		{
			UIPartsPVPLeagueChangeList parts = RsGUIManager.CreateUI<UIPartsPVPLeagueChangeList>("UIPartsPVPLeagueChangeList", this.m_Grid.gameObject, true);
			battleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData(changeDataLeague.rank);
			if (battleTowerRankData == null)
			{
				UnityEngine.Object.Destroy(parts.gameObject);
			}
			else
			{
				parts.m_Label_RankName.text = battleTowerRankData.RankName;
				// A changePoint of zero is shown as unlimited instead of a count. Other values are
				// grouped by thousands, so 12000 becomes "12,000人".
				if (changeDataLeague.changePoint == 0)
				{
					parts.m_Label_RankAfter.text = " 無制限 ";
				}
				else
				{
					parts.m_Label_RankAfter.text = string.Format("{0:#,0}", changeDataLeague.changePoint) + "人";
				}
				parts.m_Label_RankBefore.text = string.Format("{0:#,0}", battleTowerRankData.FixedNumber) + "人";
				RsSingleton<RsAssetManager>.Instance.LoadLeagueRankOrgIconAsync(changeDataLeague.rank, delegate(Texture2D x)
				{
					parts.m_Texture_Rank.mainTexture = x;
				});
			}
		}
		this.m_Scroll.ResetPosition();
	}

	public class ChangeDataLeague : APIResponseBase
	{
		public int changePoint;

		public int rank;
	}

	public class ChangeData : APIResponseBase
	{
		public string endTime;

		public string startTime;

		public string changeTime;

		public string coutionText;

		public List<UIDialogPVPLeagueChange.ChangeDataLeague> leagues;
	}
}
