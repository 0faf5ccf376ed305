/*
 * uTime keeps the server clock and, in PostProc, checks whether a new game day, starting at
 * CHANGE_DAY_HOUR, has begun since the locally saved date-change time; if so it resets daily flags
 * and saves. The other types only hold timeline fields.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Network;
using GameDataEnums;


/// <summary>
/// 時間
/// </summary>
public class uTime : APIResponseBase
{
	/// 日付変更判定時刻
	public const int CHANGE_DAY_HOUR = 5;

	public int    unixtime = 0;
	public string dateTime = null;
	
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserTime = this;
		
		RsSingleton<AccessTimeManager>.Instance.ResetDeltaCount();

       
        DateTime unixTimeDateChange = UISupporter.GetDateTime( RsSingleton<SaveDataManager>.Instance.localSaveData.unixTimeDateChange );
       

        DateTime date = DateTime.Parse( dateTime );

        // とりあえず全てのモノが 5時基準に変っているかもしれないので5時引いて考える
        unixTimeDateChange = unixTimeDateChange.AddHours((-CHANGE_DAY_HOUR));
        date              = date.AddHours((-CHANGE_DAY_HOUR));
    
    
        unixTimeDateChange = unixTimeDateChange.AddMinutes( 0 );
        // Example: a saved 04:00 on day D shifts to 23:00 on D-1, and a server time of 05:03 on D
        // shifts to 00:03 and then to 23:58 on D-1, so the dates match and nothing resets.
        date = date.AddMinutes((-5));  // 前の日付での実装結果、5分前に変更してしまっているのをなおす
    


        // 年月日が違っていたら
        if( unixTimeDateChange.Year != date.Year ||  unixTimeDateChange.Month != date.Month || unixTimeDateChange.Day != date.Day ) {
			
			RsSingleton<SaveDataManager>.Instance.localSaveData.IsTodayCampiagnWeb = false;
            // Stores this server time so later checks compare against the new day.
            RsSingleton<SaveDataManager>.Instance.localSaveData.unixTimeDateChange = (int)this.unixtime;
            RsSingleton<SaveDataManager>.Instance.localSaveData.isDateChangeForColosseumDailyReward = true;
			
			RsSingleton<SaveDataManager>.Instance.Save();

		}
	}

	public System.DateTime DateTime
	{
		get{
			DateTime ret = new DateTime();
			// TryParse yields DateTime.MinValue when dateTime is null or unparsable, so this
			// getter never throws.
			DateTime.TryParse(dateTime,out ret);
			return ret;
		}
	}
}

public class uTimeLineDetail : APIResponseBase
{
    // チュートリアルで一回だけ開いた時の用の通知
    // 0 気にしない　1 バトルタブ（マルチ）　2　ランキング（ギルバト）
    public int type = 0;
}
// タイムラインリスト
[System.Serializable]
public class uTimeLineList : APIResponseBase
{
	// タイムライン情報
	public List<uTimeLine> timeLineList;
}

// タイムライン
public class uTimeLine : APIResponseBase
{
	public int    timeLineId= 0;
	public string title	= "";
	public string message= "";
	public string time	= "";
	public int    newflg= 0;  //0:未読 1:既読
	
	public string createTimeStr = "";
}
