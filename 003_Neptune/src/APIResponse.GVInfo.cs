/*
 * Holds the member-side GV state: the current and next phase, the seconds until the phase changes,
 * and the battle details. uGVGData turns the server's relative countdowns into absolute local
 * times in UpdateInstance. ReminederTimeStart, ReminederTimeEnd and IsOpen then compare those
 * times with the device clock on every read.
 */
using UnityEngine;
using System;

/*==========================================================================*/
//--- uGVInfo - メンバー側GV情報取得 --------------------
public class uGVInfo : APIResponseBase
{
	public enum GVStatus {
		None   = 0,
		Normal = 1, //GV非開催時
		Select = 2, //GV開催時
		Spike  = 3, //GV後のスパイク中
	}

	public GVStatus currentStatus;
	public GVStatus nextStatus;
	public int secToNext;
	public uGVGData gvgData;
	public uGVSpikeData spikeData;

}

public class uGVGData : APIResponseBase
{
	/** 最前線ギルド戦ID **/
	public int guildbattleEntryId;
	/** 事前登録ギルド戦ID **/
	public int guildbattleId;
	/** チームID **/
	public int teamId;
	/** チーム名 **/
	public string teamName;
	/** 総合戦力 **/
	public int matchingValue1;
	/** 合計レベル **/
	public int matchingValue2;
	/** 平均階位 **/
	public int matchingValue3;
	/** 参加ステータスID **/
	public int joinFlg;
	/** 最前線ギルド戦最終得点 **/
	public int guildbattleTeamPoint;
	/** 事前登録ギルド戦結果 **/
	public int guildbattleBefore;
	/** ギルド最前線ギルド戦結果 **/
	public int guildbattleResult;
	/** ギルド戦開始時刻 **/
	public string guildbattleStart;
	/** ギルド戦終了時刻 **/
	public string guildbattleEnd;
	/** ギルド最前線ギルド戦ステータス **/
	public int status;
	/** ギルド戦開始までの秒数 **/
	public int reminderTimeStart;
	/** ギルド戦終了までの秒数 **/
	public int reminderTimeEnd;
	/** 対象チームID **/
	public int targetTeamId;

	/// <summary>
	/// Until UpdateInstance sets them, both times stay at DateTime.MinValue, the default for
	/// DateTime. A countdown of zero or less leaves the earlier value in place.
	/// </summary>
	public System.DateTime BattleStartTime;
	public System.DateTime BattleEndTime;

	public int ReminederTimeStart
	{
		get
		{
			// The cast truncates toward zero. Example: a start 90.7 seconds away returns 90, and
			// once the start has passed the result is negative.
			return (int)(this.BattleStartTime - System.DateTime.Now).TotalSeconds;
		}
	}

	public int ReminederTimeEnd
	{
		get
		{
			return (int)(this.BattleEndTime - System.DateTime.Now).TotalSeconds;
		}
	}

	protected override void UpdateInstance()
	{
		base.UpdateInstance();
		if (this.reminderTimeStart > 0) {
			this.BattleStartTime = System.DateTime.Now.AddSeconds(this.reminderTimeStart);
		}
		if (this.reminderTimeEnd > 0) {
			this.BattleEndTime = System.DateTime.Now.AddSeconds(this.reminderTimeEnd);
		}
	}

	public bool IsOpen {
		get {
			// If BattleEndTime is still MinValue because reminderTimeEnd was not positive, the end
			// check below is always true and IsOpen returns false.
			if (this.BattleStartTime > System.DateTime.Now) {
				return false;
			}
			if (this.BattleEndTime < System.DateTime.Now) {
				return false;
			}
			return true;
		}
	}

}

public class uGVSpikeData
{
}
