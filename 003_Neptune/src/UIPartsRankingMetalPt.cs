/*
 * Supplies the Metal Rush ranking for one world at a time. The SetData coroutine loads start and
 * end times for the worlds running the event, keeps those whose window is open, sorts them by
 * start time and fills the period popup, selecting the earliest. That world id (or one set through
 * WorldId) is then sent by both the list and the my-info requests. OnSuccess_RequestApi reads the
 * player's row from master data rather than from its argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UIPartsRankingMetalPt : UIPartsRankingBase
{
	/// <summary>
	/// Start and end of one world's event window, kept together so the worlds can be sorted by
	/// start.
	/// </summary>
	private struct popdata
	{
		public DateTime start;

		public DateTime end;

		public popdata(DateTime start, DateTime end)
		{
			this.start = start;
			this.end = end;
		}
	}

	private UICustomPopupList m_popupList;

	private UIPartsCommonRankingHeaderWeeklyTime mWeeklyTime;

	private UIPartsCommonRankingGuildHeader myInfo;

	/// <summary>
	/// Selected world; written by SetData or the WorldId setter and read by both request builders.
	/// </summary>
	private int m_worldId;

	public int WorldId
	{
		set
		{
			m_worldId = value;
		}
		get
		{
			return m_worldId;
		}
	}

	/// <summary>
	/// Only stores the panels; the popup is built later by SetData.
	/// </summary>
	public UIPartsRankingMetalPt(UIPartsCommonRankingGuildHeader metalPt, UIPartsCommonRankingHeaderWeeklyTime weeklyTime, UICustomPopupList popuplist)
	{
		myInfo = metalPt;
		mWeeklyTime = weeklyTime;
		m_popupList = popuplist;
	}

	public override IEnumerator SetData()
	{
		DateTime now = DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
		Dictionary<int, popdata> c_dic = new Dictionary<int, popdata>();
		int[] lists = UISupporter.GetWorldIdListForEvent(UISupporter.EVENT_TYPE.METAL_RUSH);
		// Waits for the times to load before GetMasterServer reads them below.
		yield return UISupporter.LoadWorldStartEndTime(lists, null);
		foreach (int worldId in lists)
		{
			StartEndTimeM masterServer = UISupporter.GetMasterServer(worldId);
			if (masterServer != null && UISupporter.IsOpenedStartEndTime(masterServer.execStartTime, masterServer.execEndTime))
			{
				DateTime result = default(DateTime);
				DateTime result2 = default(DateTime);
				// A failed parse leaves default(DateTime), which sorts ahead of every real start
				// time.
				DateTime.TryParse(masterServer.execStartTime, out result);
				DateTime.TryParse(masterServer.execEndTime, out result2);
				c_dic[worldId] = new popdata(result, result2);
			}
		}
		// LINQ orderby is stable, so worlds with equal start times keep their dictionary
		// enumeration order.
		IOrderedEnumerable<KeyValuePair<int, popdata>> sortdic = from x in c_dic
			orderby x.Value.start
			select x;
		Dictionary<int, string> dic = new Dictionary<int, string>();
		int count = 0;
		foreach (KeyValuePair<int, popdata> elm in sortdic)
		{
			dic[elm.Key] = UISupporter.FormatTimeFromToDateTime(elm.Value.start, elm.Value.end);
			// The world with the earliest start is selected first; with no open worlds m_worldId
			// keeps its previous value.
			if (count == 0)
			{
				m_worldId = elm.Key;
			}
			count++;
		}
		// Auto-select is off so the earliest world chosen above is selected explicitly.
		m_popupList.IsEnableStartAutoSelect = false;
		BuildCustomPopupList(m_popupList, "期間", dic);
		m_popupList.SetupSelectItem(m_worldId);
	}

	public override APIRequestBase RankingApi(int offset, int limit)
	{
		APIRequestMetalRushRankingList request = new APIRequestMetalRushRankingList();
		request.worldId = m_worldId;
		if (m_IsNearMe)
		{
			// Near-me paging centres on myRealRank within totalRankNum.
			request.offset = GetOffsetForNearMe(myRealRank, totalRankNum);
			request.limit = NEAR_ME_RANKING_NUM;
		}
		else
		{
			request.offset = offset;
			request.limit = limit;
		}
		return request;
	}

	public override APIRequestBase RankingMyInfoApi(int userId, int teamId)
	{
		APIRequestMetalRushRankingData request = new APIRequestMetalRushRankingData();
		// userId and teamId are ignored; only the selected world is sent.
		request.worldId = m_worldId;
		return request;
	}

	public override void OnSuccess_RequestApi(APIResponseCommonRankingGuild req)
	{
		// Element 0 of ranking is read as the player's own row; an empty array takes the no-row branch.
		if (masterDataManager.Instance.MetalRushRankingDataList != null && masterDataManager.Instance.MetalRushRankingDataList.ranking != null && masterDataManager.Instance.MetalRushRankingDataList.ranking.Any() && masterDataManager.Instance.MetalRushRankingDataList.ranking[0].userData != null)
		{
			string nickname = masterDataManager.Instance.MetalRushRankingDataList.ranking[0].userData.nickname;
			int jobAvatarId = masterDataManager.Instance.MetalRushRankingDataList.ranking[0].userData.jobData.jobAvatarId;
			int ranking = masterDataManager.Instance.MetalRushRankingDataList.ranking[0].ranking;
			int point = masterDataManager.Instance.MetalRushRankingDataList.ranking[0].status.point;
			int maxWin = masterDataManager.Instance.MetalRushRankingDataList.ranking[0].status.maxWin;
			myInfo.ApplyParamMetal(nickname, jobAvatarId, ranking, point, maxWin);
			// The R tab is enabled only for a positive ranking.
			m_CommonRanking.SetEnableTabR(ranking > 0);
		}
		else
		{
			// With no own row, the panel is hidden and the R tab disabled.
			myInfo.gameObject.SetActive(false);
			m_CommonRanking.SetEnableTabR(isEnable: false);
		}
	}
}
