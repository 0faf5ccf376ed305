/// <summary>
/// Guild damage ranking for a rare raid event, built on the base with the GUILD background and no
/// league popup; requests carry only EventId. A team id of 0 or below clears the cached header so
/// UpdateMyInfo treats the player as unranked.
/// </summary>
public class UIPartsRankingRareRaidGuildDamage : UIPartsRankingRaidBase
{
	public UIPartsRankingRareRaidGuildDamage(UIDialogCommonRanking commonRanking, UIPartsCommonRankingGuildHeader myInfo, UICompositeToggle toggleMyInfo, UIPartsCommonRankingHeaderWeeklyTime weeklyTime, UILabel labelRaidbossName, UITexture textureRaidboss, int eventIdMax, UICustomPopupList popupEventId)
		: base(RAID_TYPE.GUILD, commonRanking, myInfo, toggleMyInfo, weeklyTime, labelRaidbossName, textureRaidboss, eventIdMax, null, popupEventId)
	{
	}

	public override APIRequestBase RankingMyInfoApi(int userId, int teamId)
	{
		if (teamId > 0)
		{
			return new APIRequestCommonRankingGuild_RaidDamageHeader
			{
				eventId = EventId
			};
		}
		APIResponseCommonRankingPvpPtHeader.LastResponse = null;
		return null;
	}

	public override APIRequestBase RankingApi(int offset, int limit)
	{
		APIRequestCommonRankingGuild_RaidDamage request = new APIRequestCommonRankingGuild_RaidDamage();
		request.eventId = EventId;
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
		request.SetCategory(APIRequestUserMarquee.CATEGORY.RANKING_RAID_GUILD);
		return request;
	}

	public override void OnSuccess_RequestApi(APIResponseCommonRankingGuild res)
	{
		// The argument is not used; UpdateMyInfo reads the cached header response.
		UpdateMyInfo("ダメージ");
	}
}
