/*
 * Shows the yell history in a daily table and a weekly table. Init requests UserAreList for the
 * current player, then SetDisplayData fills the tables from masterDataManager. The daily table
 * gets one row per received entry, and the count and reward toggle come from Mypage todayGreetCnt.
 * Tapping a daily row stores its user ID in profileWork and opens the common profile dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogProfileYellHistory : UIDialog
{
	public enum TabType
	{
		DAILY,
		WEEKLY,
	}

	[SerializeField]
	private UITable tableDaily;

	[SerializeField]
	private UITable tableWeekly;

	[SerializeField]
	private UILabel labelDailyCount;

	[SerializeField]
	private UICompositeToggle toggleDailyRewardRecived;

	[SerializeField]
	private UICompositeToggle toggleDailyNoMessage;

	private bool connectFin;

	protected override IEnumerator Init()
	{
		LogHelper.Log("zaltenia init");
		connectFin = false;

		APIRequestUserAreList request = new APIRequestUserAreList();
		// Requests the list for the logged-in player's own user ID.
		request.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;

		// Both callbacks are empty, so the display is built from whatever UserAreList holds after
		// the call.
		yield return APIAgent.Instance.Access<APIResponseBase>(request, delegate(APIResponseBase res)
		                                      {
		}, delegate (APIError error)
		{
		});

		yield return RsUtil.StartCoroutineSafe(this, SetDisplayData());

		this.TabChanged((int)TabType.DAILY);

		yield return null;
	}

	public void TabChanged(int _tabId)
	{
	}

	private void test()
	{
		RsUtil.StartCoroutineSafe(this, SetDisplayData());
	}

	private IEnumerator SetDisplayData()
	{
		List<uUserAreData> userAreList = masterDataManager.Instance.UserAreList.receiveList;
		// A null or empty list turns on the "no message" toggle and creates no daily rows.
		if(userAreList!=null && userAreList.Count>0)
		{
			foreach(uUserAreData data in userAreList)
			{
				UIPartsYellHistory_Daily parts = RsGUIManager.CreateUI<UIPartsYellHistory_Daily>("UIPartsYellHistory_Daily", tableDaily, true);
				parts.UserAreData = data;
				parts.OnClick += OnClick_DailyParts;
			}

			// Asks the table to lay out the new rows on its next update.
			tableDaily.repositionNow = true;

			toggleDailyNoMessage.booleanValue = false;
		}
		else
		{
			toggleDailyNoMessage.booleanValue = true;
		}

		// Treated as received when the remaining count is zero or below; for example, 0 gives true
		// and 3 gives false.
		bool dailyRewardRecived = masterDataManager.Instance.Mypage.userInfo.todayGreetCnt <= 0;
		toggleDailyRewardRecived.booleanValue = dailyRewardRecived;

		labelDailyCount.text = masterDataManager.Instance.Mypage.userInfo.todayGreetCnt.ToString();

		for (int i = 0 ; i < 10 ; ++i)
		{
			UIPartsYellHistory_Weekly parts = RsGUIManager.CreateUI<UIPartsYellHistory_Weekly>("UIPartsYellHistory_Weekly", tableWeekly, true);
			parts.ApplyParam("2/1 〜 2/7", Random.Range(1, 500));
			parts.OnClick += OnClick_DailyParts;
		}

		yield return null;
	}

	private void OnClick_DailyParts(MonoBehaviour _parts)
	{
		// The as-cast gives null for weekly rows, so taps on them do nothing.
		UIPartsYellHistory_Daily parts = _parts as UIPartsYellHistory_Daily;

		if (parts != null && parts.UserAreData != null)
		{
			// This is the same field that UIDialogProfilePlayData sends as targetUserId, so it
			// must be set before the profile dialog is requested.
			masterDataManager.profileWork.TargetUserId = parts.UserAreData.userId;
			RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile");
		}
	}
}
