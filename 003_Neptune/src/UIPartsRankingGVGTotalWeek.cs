/*
 * Supplies the weekly GVG guild ranking: the constructor fills the period popup from the weekly
 * term master list and preselects the newest term, the request builders produce header, list,
 * count and marquee requests, and OnSuccess_RequestApi shows the result. The guild league comes
 * from the user's team rank, and the near-me offset uses the item count from
 * APIResponseCommonRankingGuildItemNum.LastResponse, so the count request must have been answered
 * before a near-me list request is built.
 */
using System;
using System.Collections.Generic;

public class UIPartsRankingGVGTotalWeek : UIPartsRankingBase
{
	/// <summary>
	/// Team id from the latest RankingMyInfoApi call; the constructor starts it at 0.
	/// </summary>
	private int m_TeamId;

	public UIPartsRankingGVGTotalWeek(UICustomPopupList popupList)
	{
		m_TeamId = 0;
		popupList.IsEnableStartAutoSelect = false;

		Dictionary<int, string> dataDisp = new Dictionary<int, string>();
		List<uRankingGuildWeeklyTermCntx> list = masterDataManager.Instance.RankingGuildWeeklyTerm.termList;
		// Holds the largest event id whatever the list order, e.g. ids 3, 5, 4 give 5; with an
		// empty list it stays 0.
		int lastEventId = 0;
		foreach (uRankingGuildWeeklyTermCntx context in list)
		{
			int eventId = context.eventId;
			DateTime dtStart = DateTime.Parse(context.startTime);
			DateTime dtEnd = DateTime.Parse(context.endTime);
			// A repeated event id overwrites the earlier label.
			dataDisp[eventId] = UISupporter.GetDateString(dtStart) + " 〜 " + UISupporter.GetDateString(dtEnd);
			if (lastEventId < eventId)
			{
				lastEventId = eventId;
			}
		}
		BuildCustomPopupList(popupList, "ランキング開催期間", dataDisp);
		// Auto-select is off, so the newest term is picked here explicitly.
		popupList.SetupSelectItem(lastEventId);
	}

	protected int EventId
	{
		get
		{
			// A positive refine id wins; 0 or below falls back to GetUserEventId.
			if (nowRefineEventId > 0)
			{
				return nowRefineEventId;
			}
			return GetUserEventId();
		}
	}

	public override APIRequestBase RankingMyInfoApi(int userId, int teamId)
	{
		m_TeamId = teamId;
		// A negative team id clears the cached header response, so OnSuccess_RequestApi cannot
		// show a previous team's row.
		if (teamId >= 0)
		{
			return new APIRequestCommonRankingGuildHeader_GvgWeekly
			{
				teamId = teamId
			};
		}
		else
		{
			APIResponseCommonRankingGuildHeader.LastResponse = null;
			return null;
		}
	}

	public override APIRequestBase RankingApi(int offset, int limit)
	{
		APIRequestCommonRankingGuild_GvgWeekly request = new APIRequestCommonRankingGuild_GvgWeekly();
		request.leagueId = GuildLeagueId;
		if (m_IsNearMe)
		{
			// If the count response was never stored, reading .count here fails.
			request.offset = GetOffsetForNearMe(myRealRank, APIResponseCommonRankingGuildItemNum.LastResponse.count);
			request.limit = NEAR_ME_RANKING_NUM;
		}
		else
		{
			LogHelper.Log("dev_log !!!!! request.leagueId : " + request.leagueId);
			request.offset = offset;
			request.limit = limit;
		}
		return request;
	}

	public override APIRequestBase RankingItemNum()
	{
		return new APIRequestCommonRankingGvgWeekNum
		{
			leagueId = GuildLeagueId
		};
	}

	private int GuildLeagueId
	{
		get
		{
			// Missing team data or a team rank of 0 or below maps to league 1; e.g. rank 0 gives
			// 1, rank 3 gives 3.
			int result = 1;
			if (masterDataManager.Instance.UserTeamInfo != null && masterDataManager.Instance.UserTeamInfo.teamData != null)
			{
				result = ((masterDataManager.Instance.UserTeamInfo.teamData.teamRank <= 0) ? 1 : masterDataManager.Instance.UserTeamInfo.teamData.teamRank);
			}
			return result;
		}
	}

	public override APIRequestBase MarqueeApi()
	{
		APIRequestUserMarquee request = new APIRequestUserMarquee();
		request.SetCategory(APIRequestUserMarquee.CATEGORY.RANKING_GVG_WEEK);
		return request;
	}

	public override void OnSuccess_RequestApi(APIResponseCommonRankingGuild res)
	{
		// The header counts as an entry if any of teamName, pt, ranking or jobAvatarId is set; an
		// all-empty rankData takes the else branch.
		if (APIResponseCommonRankingGuildHeader.LastResponse != null && APIResponseCommonRankingGuildHeader.LastResponse.rankData != null && (!string.IsNullOrEmpty(APIResponseCommonRankingGuildHeader.LastResponse.rankData.teamName) || APIResponseCommonRankingGuildHeader.LastResponse.rankData.pt != 0 || APIResponseCommonRankingGuildHeader.LastResponse.rankData.ranking != 0 || APIResponseCommonRankingGuildHeader.LastResponse.rankData.jobAvatarId != 0))
		{
			int ranking = APIResponseCommonRankingGuildHeader.LastResponse.rankData.ranking;
			Debug.LogWarning("@@@@@ OnSuccess_RequestApi : OK2 @@@@");
			m_CommonRanking.get_Toggle_MyInfo_GvgGuild.booleanValue = false;
			// The R tab is enabled only for a positive ranking.
			m_CommonRanking.SetEnableTabR(ranking > 0);
			m_CommonRanking.get_MyInfo_GvgGuild.ApplyParam(APIResponseCommonRankingGuildHeader.LastResponse.rankData, isEntry: true);
		}
		else
		{
			Debug.LogWarning("@@@@@ OnSuccess_RequestApi : OK3 @@@@");
			m_CommonRanking.SetEnableTabR(isEnable: false);
			// A user with no guild still sees the panel, with the toggle switched on.
			if (!m_CommonRanking.IsJoinGuild())
			{
				m_CommonRanking.get_MyInfo_GvgGuild.gameObject.SetActive(value: true);
				m_CommonRanking.get_Toggle_MyInfo_GvgGuild.booleanValue = true;
			}
		}
		res.DumpLog();
		// The weekly period is applied from res on both branches.
		m_CommonRanking.get_Weekly_GvgGuild_Time.ApplyParam(res);
	}
}
