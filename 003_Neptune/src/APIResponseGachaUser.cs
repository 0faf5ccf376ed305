/*
 * Holds a gacha theme list with display and execution time strings; PostProc stores it on
 * masterDataManager.Instance.GachaUserThemeList, and each theme can be copied with Clone.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGachaUser : APIResponseBase 
{
	
	// レスポンスから参照
    /// <summary>販売期間中のガチャテーマIDと開催情報リスト</summary>
	public List<APIResponseGachaUserTheme> themeList = new List<APIResponseGachaUserTheme>();
	
	// 共通
	/// <summary>
	/// レスポンスを受け取った後の処理
	/// </summary>
	/// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.GachaUserThemeList = this;
	}
}

public class APIResponseGachaUserTheme : APIResponseBase 
{
	/// <summary>ガチャテーマID</summary>
	public int	gachaThemeId;
	/// <summary>開催開始日時</summary>
	public string	displayStartTime;
	/// <summary>開催終了時刻</summary>
	public string	displayEndTime;
	/// <summary>ガチャ実行開始日時</summary>
	public string	execStartTime;
	/// <summary>ガチャ実行終了日時</summary>
	public string	execEndTime;
	
	/// <summary>
	/// Returns a new theme carrying the same five values; the strings are shared, and because
	/// strings are immutable, later assignments to either object do not affect the other.
	/// </summary>
	public APIResponseGachaUserTheme Clone()
	{
		return new APIResponseGachaUserTheme()
		{
			gachaThemeId = this.gachaThemeId,
			displayStartTime = this.displayStartTime,
			displayEndTime = this.displayEndTime,
			execStartTime = this.execStartTime,
			execEndTime = this.execEndTime
		};
	}
}
