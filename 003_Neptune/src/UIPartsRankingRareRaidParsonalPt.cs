/// <summary>
/// Personal point ranking for a rare raid event, built on the base as PT, which has no background
/// case, so ChangeRaidName only sets the name label. Requests send EventId, plus LeagueId for the
/// list, and results show under the point label.
/// </summary>
public class UIPartsRankingRareRaidParsonalPt : UIPartsRankingRaidBase
{
	public UIPartsRankingRareRaidParsonalPt(UIDialogCommonRanking commonRanking, UIPartsCommonRankingGuildHeader myInfo, UIPartsCommonRankingHeaderWeeklyTime weeklyTime, UILabel labelRaidbossName, int eventIdMax, UICustomPopupList popupLeague, UICustomPopupList popupEventId)
		: base(RAID_TYPE.PT, commonRanking, myInfo, null, weeklyTime, labelRaidbossName, null, eventIdMax, popupLeague, popupEventId)
	{
	}

	public override APIRequestBase RankingMyInfoApi(int userId, int teamId)
	{
		return new APIRequestCommonRankingParsonal_RaidPtHeader
		{
			eventId = EventId
		};
	}

	public override APIRequestBase RankingApi(int offset, int limit)
	{
		APIRequestCommonRankingParsonal_RaidPt request = new APIRequestCommonRankingParsonal_RaidPt();
		request.eventId = EventId;
		request.leagueId = LeagueId;
		if (m_IsNearMe)
		{
			// Near-me paging uses a fixed total of 10000 ranks.
			request.offset = GetOffsetForNearMe(myRealRank, 10000);
			request.limit = NEAR_ME_RANKING_NUM;
		}
		else
		{
			request.offset = offset;
			request.limit = limit;
		}
		return request;
	}

	public override APIRequestBase MarqueeApi()
	{
		APIRequestUserMarquee request = new APIRequestUserMarquee();
		request.SetCategory(APIRequestUserMarquee.CATEGORY.RANKING_RAID_PT);
		return request;
	}

	public override void OnSuccess_RequestApi(APIResponseCommonRankingGuild res)
	{
		UpdateMyInfo("討伐Pt");
	}
}
