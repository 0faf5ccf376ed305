/*
 * Request and response types for the grand prix event. The two response classes receive their
 * start and end times as strings, turn them into DateTime in UpdateInstance, and offer window
 * checks against the local clock. After a GR0001 call, APIResponseGrandPrixInfo publishes itself
 * to masterDataManager, but only when the request asked for the current schedule. The battle
 * history request uses the guild battle history list as its response type.
 */
using System;
using System.Collections.Generic;
// GPPクエスト情報
public class uGrandPrixBaseInfo : APIResponseBase
{
	public int guildbattleScheduleId;
	public int grandprixEventId;
	public int eventCategoryId;
	public int eventType;
	
	public string execStartTime;
	public string execEndTime;
	public string displayStartTime;
	public string displayEndTime;
	
	public DateTime ExecStartTime;
	public DateTime ExecEndTime;
	public DateTime DisplayStartTime;
	public DateTime DisplayEndTime;

	/// <summary>
	/// True while the current time is between ExecStartTime and ExecEndTime, both ends included.
	/// With a start of 10:00 and an end of 12:00, 11:00 gives true and 12:01 gives false.
	/// </summary>
	public bool InGrandPrix
	{
		get
		{
			if ( this.ExecStartTime > DateTime.Now )
			{
				return false;
			}
			else if ( this.ExecEndTime < DateTime.Now )
			{
				return false;
			}
			return true;
		}
	}
	public bool DisplayGrandPrix
	{
		get
		{
			if ( this.DisplayStartTime > DateTime.Now )
			{
				return false;
			}
			else if ( this.DisplayEndTime < DateTime.Now )
			{
				return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Runs from DisplayStartTime to ExecEndTime, so it turns true when display begins and false
	/// once execution ends, even if DisplayEndTime is later.
	/// </summary>
	public bool DisplayOpening
	{
		get
		{
			if ( this.DisplayStartTime > DateTime.Now )
			{
				return false;
			}
			else if ( this.ExecEndTime < DateTime.Now )
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Each string is parsed only when it is non-null, and a null leaves its DateTime as it was. A
	/// failed TryParse sets the field to DateTime.MinValue, which puts an end time in the past, so
	/// every check that uses that end returns false.
	/// </summary>
	protected override void UpdateInstance()
	{
		if ( this.execStartTime != null )
		{
			DateTime.TryParse ( execStartTime, out this.ExecStartTime );
		}
		if ( this.execEndTime != null )
		{
			DateTime.TryParse ( execEndTime, out this.ExecEndTime );
		}
		if ( this.displayStartTime != null )
		{
			DateTime.TryParse ( displayStartTime, out this.DisplayStartTime );
		}
		if ( this.displayEndTime != null )
		{
			DateTime.TryParse ( displayEndTime, out this.DisplayEndTime );
		}
	}
}
//--------------------------------------------------------------------------------
// GPP個人戦対戦履歴API
public class APIRequestGrandPrixBattleHistoryList : APIRequestBase
{
	public int grandprixEventId = 0;
	public int? teamId = null;
	
	public override string activityId { get { return "GR0002"; } }
	public override Type responseType { get { return typeof( uGuildbattleHistoryList ); } }
}
//--------------------------------------------------------------------------------
// GPPイベント(描画用)
public class APIRequestGrandPrixInfo : APIRequestBase
{
	public int teamId;
	public int scheduleId;

	public override string activityId { get { return "GR0001"; } }
	public override Type responseType { get { return typeof( APIResponseGrandPrixInfo ); } }
}
/// <summary>
/// Carries the team's points, ranking and win, lose and draw counts, along with the same four time
/// windows and parsing as uGrandPrixBaseInfo.
/// </summary>
public class APIResponseGrandPrixInfo : APIResponseBase
{
	public uGrandPrixSchedule schedule;
	public List<uHistoryListData> historyList;
	public List<uGrandPrixRewardItem> rewardList;
	
	//イベント情報
	public int eventId;
	public int eventType;
	public int teamEventPoint;
	public int teamPoint;
	public int teamRanking;
	public int winCount;
	public int loseCount;
	public int drawCount;
	
	public string execStartTime;
	public string execEndTime;
	public string displayStartTime;
	public string displayEndTime;
	
	public DateTime ExecStartTime;
	public DateTime ExecEndTime;
	public DateTime DisplayStartTime;
	public DateTime DisplayEndTime;

	public bool InGrandPrix
	{
		get
		{
			if ( this.ExecStartTime > DateTime.Now )
			{
				return false;
			}
			else if ( this.ExecEndTime < DateTime.Now )
			{
				return false;
			}
			return true;
		}
	}
	public bool DisplayGrandPrix
	{
		get
		{
			if ( this.DisplayStartTime > DateTime.Now )
			{
				return false;
			}
			else if ( this.DisplayEndTime < DateTime.Now )
			{
				return false;
			}
			return true;
		}
	}
	public bool DisplayOpening
	{
		get
		{
			if ( this.DisplayStartTime > DateTime.Now )
			{
				return false;
			}
			else if ( this.ExecEndTime < DateTime.Now )
			{
				return false;
			}
			return true;
		}
	}

	protected override void UpdateInstance()
	{
		if ( this.execStartTime != null )
		{
			DateTime.TryParse ( execStartTime, out this.ExecStartTime );
		}
		if ( this.execEndTime != null )
		{
			DateTime.TryParse ( execEndTime, out this.ExecEndTime );
		}
		if ( this.displayStartTime != null )
		{
			DateTime.TryParse ( displayStartTime, out this.DisplayStartTime );
		}
		if ( this.displayEndTime != null )
		{
			DateTime.TryParse ( displayEndTime, out this.DisplayEndTime );
		}
	}
	/// <summary>
	/// The cast requires that this response came from APIRequestGrandPrixInfo. Only a reply with
	/// scheduleId 0 replaces UserGrandPrixInfo; a lookup of a given schedule leaves it as it was.
	/// </summary>
	public override void PostProc( string activityId )
	{
		//scheduleId指定ありは現在状態更新なし
		if( ((APIRequestGrandPrixInfo)this.request).scheduleId == 0 )
		{
			masterDataManager.Instance.UserGrandPrixInfo = this;
		}
		
	}
}
//--------------------------------------------------------------------------------
// 対戦イベント
public class uGrandPrixSchedule : APIResponseBase
{
	public int guildbattleScheduleId;
	public int guildbattleStatus;
	/// <summary>
	/// Kept as raw strings; unlike the classes above, nothing here is parsed into DateTime.
	/// </summary>
	public string startTime;
	public string endTime;
}

// 報酬
public class uGrandPrixRewardItem : uRewardListData
{
	public int eventPoint;
}
