/*
 * Fills one trophy entry. Every assignment to teamInfoTrophy calls ApplyParam, with no change
 * check. ApplyParam uses trophyData, looking it up by trophyId only if it is null, and fills the
 * name, detail, acquisition date, image, condition text and display toggle. Callers can assign
 * trophyData first to skip the lookup. teamInfoTrophy must still be set, because the date and the
 * display flag come from it.
 */
using UnityEngine;
using System;

///----------------------------------------------------------------------------
/// <summary>
/// ギルドトロフィーアイテムビュー
/// </summary>
///----------------------------------------------------------------------------
public class UIViewGuildTrophyItemSummary : MonoBehaviour
{
	[SerializeField]
	protected UILabel			labelTrophyName;
	[SerializeField]
	protected UILabel			labelDescription;
	[SerializeField]
	protected UILabel			labelDescription_Member;
	[SerializeField]
	protected UILabel			labelGetTime;
	[SerializeField]
	protected UILabel			labelGetTime_WithTitle;
	[SerializeField]
	protected UITexture			textureTrophyIcon;
	[SerializeField]
	protected UILabel			labelRankingNum;
	[SerializeField]
	protected UICompositeToggle			toggleSetTrophy;

	private uTrophyList _teamInfoTrophy;
	public uTrophyList teamInfoTrophy
	{
		get { return _teamInfoTrophy; }
		set
		{
			_teamInfoTrophy = value;
			ApplyParam();
		}
	}

	[NonSerialized]
	public TrophyData			trophyData = null;
	
	public void ApplyParam()
	{	
		// The lookup happens only while trophyData is null, so reassigning teamInfoTrophy to a
		// different trophy keeps showing the first trophy's master data.
		if (trophyData == null && teamInfoTrophy != null) {
				// トロフィマスタデータ取得
				trophyData = masterDataManager.Instance.GetTrophyData(teamInfoTrophy.trophyId);
		}

		// ラベル情報
		if (labelTrophyName) {
			labelTrophyName.text = trophyData.TrophyName;
		}
		if (labelDescription) {
			labelDescription.text = trophyData.TrophyDetail;
		}
		if (labelDescription_Member != null) {
			labelDescription_Member.text = trophyData.TrophyDetail;
		}
		// createDate must be parseable by DateTime.Parse. The date is printed without padding, so
		// month 3 day 2 ends in "/3/2".
		DateTime createDate = DateTime.Parse (teamInfoTrophy.createDate);
		if (labelGetTime) {
			labelGetTime.text = string.Format("{0}/{1}/{2}", createDate.Year, createDate.Month, createDate.Day);
		}
		if (labelGetTime_WithTitle != null) {
			labelGetTime_WithTitle.text = string.Format("獲得日 {0}/{1}/{2}", createDate.Year, createDate.Month, createDate.Day);
		}

		// 画像情報
		if (textureTrophyIcon) {
			// A widget wider than 150 pixels, such as 200, loads the large trophy image; narrower
			// widgets load the icon.
			if(textureTrophyIcon.width > 150){
				RsSingleton<RsAssetManager>.Instance.LoadTrophyImageAsync (trophyData.ImgId, (Texture2D x)=>{
					textureTrophyIcon.mainTexture = x;
				});
			}else{
				RsSingleton<RsAssetManager>.Instance.LoadTrophyIconAsync (trophyData.ImgId, (Texture2D x)=>{
					textureTrophyIcon.mainTexture = x;
				});
			}
		}

		if (labelRankingNum != null) {
			// For a win streak of 5 the label shows "5勝". A ranking below 100000 shows "N位", a
			// ranking at or above 100000 shows "-", and other condition types leave the label
			// unchanged.
			if(trophyData.ConditionType == TrophyData.eConditionType.WinningStreak)
			{
				labelRankingNum.text = string.Format("{0}勝", trophyData.ConditionValue);
			}else if (trophyData.ConditionType == TrophyData.eConditionType.Ranking) 
			{
				if(trophyData.ConditionValue < 100000) {
					labelRankingNum.text = string.Format("{0}位", trophyData.ConditionValue);
				}
				else
				{
					labelRankingNum.text = "-";
				}
			}
		}

		if (toggleSetTrophy != null) {
			// A displayFlg of true selects index 1 and false selects index 0.
			toggleSetTrophy.indexValue = teamInfoTrophy.displayFlg ? 1 : 0;
		}
	}
}
