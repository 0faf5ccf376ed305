/// <summary>
/// Personal damage ranking for a rare raid event, built on the base with the PERSONAL background, a
/// league popup and no my-info toggle. The list request sends both EventId and LeagueId, and the
/// header request always sends EventId whatever the team.
/// </summary>
public class UIPartsRankingRareRaidParsonalDamage : UIPartsRankingRaidBase
{
	public UIPartsRankingRareRaidParsonalDamage(UIDialogCommonRanking commonRanking, UIPartsCommonRankingGuildHeader myInfo, UIPartsCommonRankingHeaderWeeklyTime weeklyTime, UILabel labelRaidbossName, UITexture textureRaidboss, int eventIdMax, UICustomPopupList popupLeague, UICustomPopupList popupEventId)
		: base(RAID_TYPE.PERSONAL, commonRanking, myInfo, null, weeklyTime, labelRaidbossName, textureRaidboss, eventIdMax, popupLeague, popupEventId)
	{
	}

	public override APIRequestBase RankingMyInfoApi(int userId, int teamId)
	{
		return new APIRequestCommonRankingParsonal_RaidDamageHeader
		{
			eventId = EventId
		};
	}

	public override APIRequestBase RankingApi(int offset, int limit)
	{
		APIRequestCommonRankingParsonal_RaidDamage request = new APIRequestCommonRankingParsonal_RaidDamage();
		request.eventId = EventId;
		// The league comes from the refined popup selection or the user's own league.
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
		request.SetCategory(APIRequestUserMarquee.CATEGORY.RANKING_RAID_DAMAGE);
		return request;
	}

	public override void OnSuccess_RequestApi(APIResponseCommonRankingGuild res)
	{
		UpdateMyInfo("ダメージ");
	}
}
