/*
 * Supplies the monthly PvP ranking. The constructor builds one popup entry per month, ids counting
 * up from 1, starting at a date read from the first unity-assign response and ending at the user's
 * current month, then selects the newest. RankingApi turns the selected id back into a year and
 * month through the stored month-start strings, falling back to the current month.
 * OnSuccess_RequestApi fills the player's panel from the PvP header response and records the
 * period's year and month.
 */
using System;
using System.Collections.Generic;

public class UIPartsRankingPvp : UIPartsRankingBase
{
	/// <summary>
	/// Year and month of the shown period, written only by OnSuccess_RequestApi.
	/// </summary>
	private string year;

	private string month;

	private UICustomPopupList popupList;

	/// <summary>
	/// Month id to month-start date string; GetYear and GetMonth parse these back.
	/// </summary>
	private Dictionary<int, string> dicEventIdDateTime = new Dictionary<int, string>();

	public UIPartsRankingPvp(UICustomPopupList popupList)
	{
		this.popupList = popupList;
		DateTime dateTime = DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
		// Shifting back five hours makes 04:00 on the first day of a month still count as the
		// previous month.
		dateTime = dateTime.AddHours(-5.0);
		Dictionary<int, string> dictionary = new Dictionary<int, string>();
		dicEventIdDateTime = new Dictionary<int, string>();
		// Requires the unity-assign response to be loaded and non-empty.
		uDataBaseUnityAssignData assignData = uDataBaseUnityAssign.LatestResponse[0];
		string unityValue = assignData.unityValue;
		DateTime monthStart = new DateTime();
		DateTime monthEnd = new DateTime();
		// A parse failure only logs and leaves monthStart at DateTime.MinValue, and the loop then adds
		// one popup entry for every month from year 1 onward.
		if (!DateTime.TryParse(unityValue, out monthStart))
		{
			Debug.LogError("illigal unity assign, because can't convert dateTime = " + unityValue);
		}
		int monthId = 1;
		// Runs while monthStart is not after the current month; a start two months before the
		// current one yields ids 1 to 3.
		while (monthStart.Year < dateTime.Year || (monthStart.Year == dateTime.Year && monthStart.Month <= dateTime.Month))
		{
			// End is the day before the next month's start.
			monthEnd = monthStart.AddMonths(1).AddDays(-1.0);
			dictionary[monthId] = UISupporter.FormatTimeFromToDateTime(monthStart, monthEnd);
			dicEventIdDateTime[monthId] = UISupporter.GetDateString(monthStart);
			monthId++;
			monthStart = monthStart.AddMonths(1);
		}
		this.popupList.IsEnableStartAutoSelect = false;
		BuildCustomPopupList(this.popupList, "期間", dictionary);
		// monthId - 1 is the last id added, the newest month; if the loop never ran this is 0.
		this.popupList.SetupSelectItem(monthId - 1);
	}

	public override APIRequestBase RankingMyInfoApi(int userId, int teamId)
	{
		return new APIRequestCommonRankingPvpPtHeader
		{
			targetId = userId
		};
	}

	public override APIRequestBase RankingApi(int offset, int limit)
	{
		APIRequestCommonRankingPvpPt request = new APIRequestCommonRankingPvpPt();
		request.offset = offset;
		request.limit = limit;
		int year = GetYear(EventId);
		int month = GetMonth(EventId);
		// GetYear returns 0 for an id out of range or an unparsable string, so the current month
		// (with the same five-hour shift) is requested instead.
		if (year == 0)
		{
			DateTime dateTime = DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
			dateTime = dateTime.AddHours(-5.0);
			request.year = dateTime.Year.ToString();
			request.month = $"{dateTime.Month:D2}";
		}
		else
		{
			request.year = year.ToString();
			request.month = $"{month:D2}";
		}
		return request;
	}

	private int GetYear(int eventId)
	{
		// Ids run from 1 to Count, so the newest id equals Count and is rejected here; RankingApi
		// then requests the current month.
		if (eventId <= 0 || dicEventIdDateTime.Count <= eventId)
		{
			return 0;
		}
		string s = dicEventIdDateTime[eventId];
		DateTime result = default(DateTime);
		bool parsed = DateTime.TryParse(s, out result);
		if (parsed)
		{
			return result.Year;
		}
		return 0;
	}

	private int GetMonth(int eventId)
	{
		if (eventId <= 0 || dicEventIdDateTime.Count <= eventId)
		{
			return 0;
		}
		string s = dicEventIdDateTime[eventId];
		DateTime result = default(DateTime);
		bool parsed = DateTime.TryParse(s, out result);
		if (parsed)
		{
			return result.Month;
		}
		return 0;
	}

	protected int EventId
	{
		get
		{
			// A refine id of 0 or more is used as is; a negative one becomes 0, which RankingApi
			// treats as the current month.
			if (nowRefineEventId >= 0)
			{
				return nowRefineEventId;
			}
			return 0;
		}
	}

	public override APIRequestBase MarqueeApi()
	{
		APIRequestUserMarquee request = new APIRequestUserMarquee();
		request.SetCategory(APIRequestUserMarquee.CATEGORY.RANKING_PVP);
		return request;
	}

	public override void OnSuccess_RequestApi(APIResponseCommonRankingGuild res)
	{
		int ranking = 0;
		int score = 0;
		if (APIResponseCommonRankingPvpPtHeader.LastResponse != null)
		{
			APIResponseCommonRankingPvpPtHeader lastResponse = APIResponseCommonRankingPvpPtHeader.LastResponse;
			ranking = lastResponse.rankingNum;
			score = lastResponse.score;
		}
		// The panel is always shown; with no header response ranking and score stay 0.
		m_CommonRanking.get_MyInfo_PvpPt.gameObject.SetActive(value: true);
		m_CommonRanking.get_MyInfo_PvpPt.ApplyParam(string.Empty, masterDataManager.Instance.UserStatus.playerInfo.nickname, masterDataManager.Instance.UserStatus.playerInfo.jobData.jobAvatarId, ranking, score, isEntry: false, 1, string.Empty, string.Empty, "圏外");
		m_CommonRanking.get_Weekly_PvpPt_Time.ApplyParam(res.startTime, res.endTime, string.Empty);
		// DateTime.Parse throws if res.startTime cannot be parsed.
		DateTime dateTime = DateTime.Parse(res.startTime);
		year = dateTime.Year.ToString();
		month = $"{dateTime.Month:D2}";
	}
}
