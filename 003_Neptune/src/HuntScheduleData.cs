/*
 * Schedule row tying a HuntId and a HuntMissionId to a start and end window held as strings.
 */
using UnityEngine;
using System;

[Serializable]
//	狩猟イベント期間スケジュール
public class HuntScheduleData : response_BASE
{
	public int				HuntScheduleId;
	public int				HuntId;
	public int				HuntMissionId;
	public string			StartTime;			// 開始時刻
	public string 			EndTime;			// 終了時刻
}
