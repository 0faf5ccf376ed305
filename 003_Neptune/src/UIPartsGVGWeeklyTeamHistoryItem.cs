/*
 * Fills one weekly team battle history row: background material, date range, ranking and win/loss
 * text. Grand prix entries show a ranking and load a material chosen by event type, while plain
 * guild battle entries hide the ranking and use a fixed material. Boot stores the data, and the
 * detail handler reads it back, so Boot must run before a click.
 */
using UnityEngine;
using System;

public class UIPartsGVGWeeklyTeamHistoryItem : MonoBehaviour
{
	[SerializeField] UILabel Label_StartEndDate;
	[SerializeField] UILabel Label_WinLoseDraw;

	[SerializeField] GameObject Obj_Ranking;
	[SerializeField] UILabel Label_Ranking;

	[SerializeField] UITexture Texture_Bg;
	
	private uGuildbattleWeeklyHistoryData HistoryData;

	public void Boot(uGuildbattleWeeklyHistoryData _data)
	{
		HistoryData = _data;
		
		if(Texture_Bg)
		{
			if (_data.IsGrandPrix) {
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(
					GVGEventResources.GvgHistoryParts(_data.eventType),
					delegate (Material x) {
						Texture_Bg.material = x;
					}
				);
			} else {
				RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>("Guild_GuildBattleWeeklyKos_GVG", delegate(Material x)
				{
					Texture_Bg.material = x;
				});
			}
		}

		if(Label_StartEndDate)
		{
			//日付をセットする
			DateTime start_date = DateTime.Parse(_data.startTime);
			// DateTime.Parse reads the strings with the current culture and throws on text it
			// cannot parse. The start date is shown with its year and the end date without.
			DateTime end_date = DateTime.Parse(_data.endTime);
			Label_StartEndDate.text = string.Format("{0}〜{1}", UISupporter.GetDateString(start_date), UISupporter.GetDateStringNoYear(end_date));
		}

		if (_data.IsGrandPrix) {
			if (Obj_Ranking) {
				Obj_Ranking.SetActive(true);
			}
			if (Label_Ranking) {
				// A ranking of 0 or below shows "---"; 1234 shows as "1,234位".
				if ( _data.eventRanking > 0 ) {
					Label_Ranking.text = string.Format("{0:#,0}位", _data.eventRanking);
				} else {
					Label_Ranking.text = "---";
				}
			}
		} else {
			//ギルドバトルは表示しない
			if (Obj_Ranking) {
				Obj_Ranking.SetActive(false);
			}
		}

		if(Label_WinLoseDraw)
		{
			//戦績を文章にする
			if (_data.drawCount > 0) {
				Label_WinLoseDraw.text = string.Format("{0:#,0}勝{1:#,0}敗{2:#,0}分", _data.winCount, _data.loseCount, _data.drawCount);
			} else {
				Label_WinLoseDraw.text = string.Format("{0:#,0}勝{1:#,0}敗", _data.winCount, _data.loseCount);
			}
		}

		// Layout is readjusted after the texts and the ranking object change.
		UILayoutOrder.StartAdjustLayoutCoroutine(gameObject);
	}

	private void OnClick_DetailButton()
	{
		// The dialog is given the stored schedule and grand prix identifiers so it lists the same
		// week this row shows.
		UIDialogGVGTeamHistoryList dialog = RsGUIManager.ReqDialog<UIDialogGVGTeamHistoryList>("Guild/UIDialogGVGTeamHistoryList");
		dialog.guildbattleScheduleId = HistoryData.guildbattleScheduleId;
		dialog.IsGrandPrix = HistoryData.IsGrandPrix;
		dialog.GrandprixEventId = HistoryData.grandprixEventId;
		dialog.GrandprixEventType = HistoryData.eventType;
		dialog.IsSetOther = true;
	}
}
