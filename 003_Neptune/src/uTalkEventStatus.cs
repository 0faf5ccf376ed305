/*
 * PostProc stores the whole talk event status list on masterDataManager, replacing the previous
 * object; each entry pairs an event ID with its receive status.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;
using GameDataEnums;

// トークイベントステータス
public class uTalkEventStatus : APIResponseBase
{
    public uTalkEventStatus () {
    }
	public List<uTalkEventStatusData> talkEventStatus{ get; set; }
	public override void PostProc (string activityId) {
		masterDataManager.Instance.TalkEventStatus = this;
	}
}

// トークイベントステータスデータ
public class uTalkEventStatusData : APIResponseBase
{
	public uTalkEventStatusData () {
	}
	// トークイベントID
	public int talkEventId{ get; set; }
	// 受取状況
	public int receiveStatus{ get; set; }
}
