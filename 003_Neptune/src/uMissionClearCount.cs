/*
 * Holds the user's mission clear counts and the limited-mission time window, and is stored in
 * masterDataManager when received. MissionClearCount sums the normal, daily and limited counts;
 * for example, 2 + 1 + 3 = 6.
 */
using MasterDataTable;
using System;

/// <summary>
/// 項目がだいたいレスポンスと違うから注意
/// ユーザーがよく使うミッション状態クラス
/// </summary>
public class uMissionClearCount : APIResponseBase
{
	/// <summary>
	/// 通常ミッション達成数.
	/// </summary>
	public int normalMissionClearCnt;

	/// <summary>
	/// デイリーミッション達成数.
	/// </summary>
	public int dailyMissionClearCnt;

	/// <summary>
	/// 期間限定ミッション達成数.
	/// </summary>
	public int limitedMissionClearCnt;

	/// <summary>
	/// このユーザーが商品を購入できるかできないかを返す
	/// </summary>
	public bool dailyMissionIsOpen;

	/// <summary>
	/// このユーザーが商品を購入できるかできないかを返す
	/// </summary>
	public bool limitedMissionIsOpen;

	/// <summary>
	/// 期間限定購入タイマー.
	/// </summary>
	public string limitedMissionStartTime = string.Empty;

	/// <summary>
	/// 期間限定購入タイマー.
	/// </summary>
	public string limitedMissionEndTime = string.Empty;


	public DateTime LimitedMissionStart
	{
		get
		{
			DateTime a = System.DateTime.Now;
			// TryParse sets its out value to DateTime.MinValue on failure, so an empty or
			// malformed string yields MinValue, not the preset current time.
			DateTime.TryParse(this.limitedMissionStartTime, out a);
			return a;
		}
	}

	public DateTime LimitedMissionEnd
	{
		get
		{
			DateTime a = System.DateTime.Now;
			// The same parsing rule applies to the end time.
			DateTime.TryParse(this.limitedMissionEndTime, out a);
			return a;
		}
	}

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserMissionClearCount = this;
	}

	public int MissionClearCount
	{
		get
		{
			return this.normalMissionClearCnt + this.dailyMissionClearCnt + this.limitedMissionClearCnt;
		}
	}
}
