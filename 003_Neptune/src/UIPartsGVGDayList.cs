/*
 * Shows one day's row in the guild battle day list with its start and end dates. Pressing it
 * passes its schedule id to the team history list, refreshes that list and closes the day list.
 */
using System;
using UnityEngine;

/// <summary>
/// ギルドバトル1日一覧の項目
/// </summary>
public class UIPartsGVGDayList : MonoBehaviour {
	[SerializeField] private UILabel Label_EventPeriod;	// 日付表示

	[HideInInspector]
	public int guildbattleScheduleId;						// テーブルID
	[HideInInspector]
	public UIDialogGVGDayList	parent_dialoglist;				// 親のやつ |テーブルにはしたくないので|
	[HideInInspector]
	public UIDialogGVGTeamHistoryList teamhistorylist;			// ボタンを押したら表示するやつ
	[HideInInspector]
	public uGuildbattleTeamHistorySchedule data;				// レスポンス 

	void ButtonCall()
	{
		// ボタンを押したら｜ギルドバトル1日一覧から７日分のチーム編成一覧画面に移動
		teamhistorylist.guildbattleScheduleId = this.guildbattleScheduleId;
		teamhistorylist.RefreshApi();
		RsGUIManager.RemoveDialog( parent_dialoglist );
	}

	public void UpdateDisp()
	{
		string time;
		// UpdateDisp needs data set first, and both times go through DateTime.Parse, which throws
		// on unparsable text.
		DateTime startTime_datetime = DateTime.Parse( data.startTime );
		DateTime endTime_datetime = DateTime.Parse( data.endTime );

		time = UISupporter.GetDateString( startTime_datetime ) + "～" + UISupporter.GetDateString( endTime_datetime );

		Label_EventPeriod.text = time;
	}
}
