/*
 * Personal guild-battle ranking (rankingType 1), filtered by league. GuildLeagueId uses the
 * dialog's refined league when it is positive and otherwise the player's own league, which
 * defaults to 1. The constructor fills the league popup, selects that league and sets the toggle
 * index. OnSuccess_RequestApi checks the shared header response with IsEnableData and takes rank
 * and points only when the response is complete. For guild members it then fills the header from
 * the player's own status.
 */
using UnityEngine;

public class UIPartsRankingGVGParsonal : UIPartsRankingBase
{
	public UIPartsRankingGVGParsonal(UICustomPopupList popupListLeague, UICompositeToggle toggle)
	{
		SetupCustomPopListForGvg(popupListLeague);

		// No dialog is set yet during construction, so this is the player's own league. The toggle
		// index is zero-based: league 1 gives index 0.
		popupListLeague.SetupSelectItem(GuildLeagueId);
		toggle.indexValue = (GuildLeagueId - 1);
	}

	public override APIRequestBase RankingMyInfoApi(int userId, int teamId)
	{
		return new APIRequestCommonRankingGuildHeader_GvgParsonal()
		{
			userId = userId,
			rankingType = 1
		};
	}

	public override APIRequestBase RankingApi(int offset, int limit)
	{
		APIRequestCommonRankingGuild_GvgParsonal api = new APIRequestCommonRankingGuild_GvgParsonal();
		api.rankingType = 1;
		// The same league choice is used by RankingItemNum, so the count and the page match.
		api.leagueId = GuildLeagueId;

		if (m_IsNearMe)
		{
			Debug.LogWarning("@@@@ base.myRank = " + myRealRank + ", totalNum = " + totalRankNum + ", count = " + APIResponseCommonRankingGuildItemNum.LastResponse.count);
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
    /// <summary>
    /// Both teamData and leagueData must be present; otherwise league 1 is used.
    /// </summary>
    public override int GetUserLeagueId()
    {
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
		APIRequestCommonRankingGvgPersonalNum api = new APIRequestCommonRankingGvgPersonalNum()
		{
			leagueId = GuildLeagueId,
			rankingType = 1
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
	/// Unlike the total ranking's check, every field here must be non-empty or non-zero, and the
	/// player's league data must also exist.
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
		LogHelper.Log("dev_log @@@@@ GvG OnSuccess_RequestApi");

		int myRank = 0;
		int myPt = 0;

		if (IsEnableData())
		{
			m_CommonRanking.get_Toggle_MyInfo_GvgParsonal.booleanValue = false;

			int rank = APIResponseCommonRankingGuildHeader.LastResponse.rankData.ranking;
			// The right tab is enabled only when the list shown is the player's own league.
			m_CommonRanking.SetEnableTabR(rank > 0 && GuildLeagueId == GetUserLeagueId());

			myRank = APIResponseCommonRankingGuildHeader.LastResponse.rankData.ranking;
			myPt = APIResponseCommonRankingGuildHeader.LastResponse.rankData.pt;
		}
		else
		{
			m_CommonRanking.SetEnableTabR(false);
			if (!m_CommonRanking.IsJoinGuild())
			{
				m_CommonRanking.get_Toggle_MyInfo_GvgParsonal.booleanValue = true;
			}
		}

		// Guild members always get a header; when the data is incomplete it shows rank 0 and 0
		// points.
		if (m_CommonRanking.IsJoinGuild())
		{
			m_CommonRanking.get_MyInfo_GvgParsonal.ApplyParam(
				string.Empty,
				masterDataManager.Instance.UserStatus.playerInfo.nickname,
				masterDataManager.Instance.UserStatus.playerInfo.jobData.jobAvatarId,
				myRank,
				myPt,
				true,
				GetUserLeagueId(),
				string.Empty,
				string.Empty,
				string.Empty
			);
		}

		m_CommonRanking.get_Weekly_GvgParsonal_Time.ApplyParam(res);
    }
}
