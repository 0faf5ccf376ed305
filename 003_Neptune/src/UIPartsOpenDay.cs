/*
 * Writes a start and end date into whichever of three optional labels are assigned, using
 * serialized formats. StartEndFormat holds the start format, the separator text and the end
 * format, so it needs three entries.
 */
using System;
using UnityEngine;

public class UIPartsOpenDay : MonoBehaviour {

	[Header("開始時間")]
	[SerializeField] private UILabel LabelStartTime;

	[Header("終了時間")]
	[SerializeField] private UILabel LabelEndTime;

	[Header("開始時間 〜 終了時間")]
	[SerializeField] private UILabel LabelStartEndTime;

	[Header("開催期日が1日未満のときに表示するカウントダウンタイマー")]
	[SerializeField] private UIPartsCountDownTimer PartsTimer;

	[SerializeField]private string StartTimeFormat = "MM/dd HH:mm";

	[SerializeField]private string EndTimeFormat = "MM/dd HH:mm";

	[SerializeField]private string[] StartEndFormat = new string[]{"MM/dd HH:mm","〜","MM/dd HH:mm"};

	public void SetData(DateTime startDate,DateTime endDate)
	{
		if(LabelStartTime){ LabelStartTime.text = startDate.ToString(StartTimeFormat); }
		if(LabelEndTime){ LabelEndTime.text = endDate.ToString(EndTimeFormat); }
		if(LabelStartEndTime){ LabelStartEndTime.text = startDate.ToString(StartEndFormat[0])+StartEndFormat[1]+endDate.ToString(StartEndFormat[2]); }
	}

	public void SetData(DateTime startDate,DateTime endDate,DateTime nowDate)
	{
		if(LabelStartTime){ LabelStartTime.text = startDate.ToString(StartTimeFormat); }
		if(LabelEndTime){ LabelEndTime.text = endDate.ToString(EndTimeFormat); }
		if(LabelStartEndTime){ LabelStartEndTime.text = startDate.ToString(StartEndFormat[0])+StartEndFormat[1]+endDate.ToString(StartEndFormat[2]); }
		// TimeSpan.Days truncates, so any gap under a full day arms the timer: 23 h 50 min gives
		// 0, while 30 h gives 1 and no timer. A past end date gives a negative value and also arms
		// it. PartsTimer is not checked like the labels, so it must be assigned.
		if((endDate-nowDate).Days < 1){ PartsTimer.SetEndTime(endDate); }
	}
}
