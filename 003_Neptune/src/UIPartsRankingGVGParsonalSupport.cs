/*
 * Supporter variant of the personal guild-battle ranking (rankingType 2), filtered by league.
 * League selection, the popup setup and the completeness check work as in the personal panel. The
 * difference is that a complete header response is applied straight to the header widget, and
 * nothing is drawn from the player's status.
 */
using UnityEngine;

public class UIPartsRankingGVGParsonalSupport : UIPartsRankingBase
{
	public UIPartsRankingGVGParsonalSupport(UICustomPopupList popupListLeague, UICompositeToggle toggle)
	{
		SetupCustomPopListForGvg(popupListLeague);

		popupListLeague.SetupSelectItem(GuildLeagueId);
        // No dialog is set during construction, so the toggle index follows the player's own
        // league minus one.
        toggle.indexValue = (GuildLeagueId - 1);
	}

	public override APIRequestBase RankingMyInfoApi(int userId, int teamId)
	{
		return new APIRequestCommonRankingGuildHeader_GvgParsonal()
		{
			userId = userId,
			rankingType = 2
		};
	}

	public override APIRequestBase RankingApi(int offset, int limit)
	{
		APIRequestCommonRankingGuild_GvgParsonal api = new APIRequestCommonRankingGuild_GvgParsonal();
		// Type 2 is used by all three requests here: the header, the page and the count.
		api.rankingType = 2;
		api.leagueId = GuildLeagueId;

		if (m_IsNearMe)
		{
			Debug.LogWarning("@@@@ base.myRank = " + myRealRank + ", totalNum = " + totalRankNum + ", count = " + APIResponseCommonRankingGuildItemNum.LastResponse.count);
			// Needs RankingItemNum's response first, because its count bounds the window.
			api.offset = GetOffsetForNearMe(myRealRank, APIResponseCommonRankingGuildItemNum.LastResponse.count);
			api.limit = NEAR_ME_RANKING_NUM;
		}
		else
		{
			api.offset = offset;
			api.limit = limit;
		}

		return api;
	}

	int GuildLeagueId
	{
		get
		{
			if (nowRefineLeagueId > 0)
			{
				return nowRefineLeagueId;
			}
			return GetUserLeagueId();
		}
	}
    public override int GetUserLeagueId()
    {
        // Defaults to league 1 when the user has no team or league data.
        int id = 1;
        if (masterDataManager.Instance.UserTeamInfo != null
			&& masterDataManager.Instance.UserTeamInfo.teamData != null
			&& masterDataManager.Instance.UserTeamInfo.leagueData != null)
		{
			id = masterDataManager.Instance.UserTeamInfo.leagueData.guildbattleLeagueId;
		}
        return id;
    }

	public override APIRequestBase RankingItemNum()
	{
		APIRequestCommonRankingGvgPersonalNum api =new APIRequestCommonRankingGvgPersonalNum()
		{
			leagueId = GuildLeagueId,
			rankingType = 2
		};
		return api;
	}

	public override APIRequestBase MarqueeApi()
	{
		APIRequestUserMarquee api = new APIRequestUserMarquee();
		api.SetCategory(APIRequestUserMarquee.CATEGORY.RANKING_GVG_PARSONAL_PT);
		return api;
	}

	/// <summary>
	/// Every field must be set, so a zero rank or zero points counts as no data.
	/// </summary>
	bool IsEnableData()
	{
		var res = APIResponseCommonRankingGuildHeader.LastResponse;
		if (res == null)
		{
			return false;
		}
		var data = res.rankData;
		if (data == null)
		{
			return false;
		}
		if (string.IsNullOrEmpty(data.nickname))
		{
			return false;
		}
		if (data.pt == 0)
		{
			return false;
		}
		if (data.ranking == 0)
		{
			return false;
		}
		if (data.jobAvatarId == 0)
		{
			return false;
		}

		var team = masterDataManager.Instance.UserTeamInfo;
		if (team == null)
			return false;
		if (team.leagueData == null)
			return false;

		return true;
	}

	public override void OnSuccess_RequestApi(APIResponseCommonRankingGuild res)
	{
		LogHelper.Log("dev_log @@@@@ GvG Sup OnSuccess_RequestApi");

		if (IsEnableData())
		{
			m_CommonRanking.get_Toggle_MyInfo_GvgParsonal.booleanValue = false;

			int rank = APIResponseCommonRankingGuildHeader.LastResponse.rankData.ranking;
			// The right tab is enabled only for a positive rank while the player's own league is
			// shown.
			m_CommonRanking.SetEnableTabR(rank > 0 && GuildLeagueId == GetUserLeagueId());
			m_CommonRanking.get_MyInfo_GvgParsonal.ApplyParam(APIResponseCommonRankingGuildHeader.LastResponse.rankData, true);
		}
		else
		{
			m_CommonRanking.SetEnableTabR(false);
			// Outside a guild the header toggle is set to true. For guild members nothing is
			// filled when the data is incomplete.
			if (!m_CommonRanking.IsJoinGuild())
			{
				m_CommonRanking.get_Toggle_MyInfo_GvgParsonal.booleanValue = true;
			}
		}

		m_CommonRanking.get_Weekly_GvgParsonal_Time.ApplyParam(res);
    }
}
