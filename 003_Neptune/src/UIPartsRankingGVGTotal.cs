/*
 * Guild total ranking with no event filter. The header request uses the team id, and a negative id
 * clears the shared header response and skips the request. Page requests use either the caller's
 * offset and limit or a 50-row window centred on the player's rank. OnSuccess_RequestApi sets the
 * header and the right tab from the static header response and then applies the response to the
 * weekly time widget.
 */
using UnityEngine;

public class UIPartsRankingGVGTotal : UIPartsRankingBase
{
	int m_TeamId;

	public UIPartsRankingGVGTotal()
	{
		m_TeamId = 0;
	}

	public override APIRequestBase RankingMyInfoApi(int userId, int teamId)
	{
		m_TeamId = teamId;
		// Team id 0 still sends a request; only negative ids skip it.
		if (teamId >= 0)
		{
			return new APIRequestCommonRankingGuildHeader_GvgTotal()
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
		APIRequestCommonRankingGuild_GvgTotal api = new APIRequestCommonRankingGuild_GvgTotal();

		if (m_IsNearMe)
		{
			Debug.LogWarning("@@@@ base.myRank = " + myRealRank + ", totalNum = " + totalRankNum + ", count = " + APIResponseCommonRankingGuildItemNum.LastResponse.count);
			// Centres the window using the last item-count response, which must already be
			// present.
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

	public override APIRequestBase RankingItemNum()
	{
		APIRequestCommonRankingGvgTotalNum api = new APIRequestCommonRankingGvgTotalNum();
		return api;
	}

	public override APIRequestBase MarqueeApi()
	{
		APIRequestUserMarquee api = new APIRequestUserMarquee();
		api.SetCategory(APIRequestUserMarquee.CATEGORY.RANKING_GVG_TOTAL);
		return api;
	}

	public override void OnSuccess_RequestApi(APIResponseCommonRankingGuild res)
	{
		// Any one non-empty or non-zero field is enough to treat the header as present.
		if (APIResponseCommonRankingGuildHeader.LastResponse != null
			&& APIResponseCommonRankingGuildHeader.LastResponse.rankData != null
			&& (
			!string.IsNullOrEmpty(APIResponseCommonRankingGuildHeader.LastResponse.rankData.teamName)
			|| APIResponseCommonRankingGuildHeader.LastResponse.rankData.pt != 0
			|| APIResponseCommonRankingGuildHeader.LastResponse.rankData.ranking != 0
			|| APIResponseCommonRankingGuildHeader.LastResponse.rankData.jobAvatarId != 0))
		{
			int rank = APIResponseCommonRankingGuildHeader.LastResponse.rankData.ranking;
			m_CommonRanking.get_Toggle_MyInfo_GvgGuild.booleanValue = false;
			m_CommonRanking.SetEnableTabR(rank > 0);
			m_CommonRanking.get_MyInfo_GvgGuild.ApplyParam(APIResponseCommonRankingGuildHeader.LastResponse.rankData, true);
		}
		else
		{
			m_CommonRanking.SetEnableTabR(false);
			// Outside a guild the header object is activated and its toggle is set to true.
			if (!m_CommonRanking.IsJoinGuild())
			{
				m_CommonRanking.get_MyInfo_GvgGuild.gameObject.SetActive(true);
				m_CommonRanking.get_Toggle_MyInfo_GvgGuild.booleanValue = true;
			}
		}

        Debug.LogWarning("@@@@ OKOKOKOKOK");
        res.DumpLog();

        m_CommonRanking.get_Weekly_GvgGuild_Time.ApplyParam(res);
    }
}
