/*
 * Guild total ranking for one grand prix event. The constructor starts an asynchronous load of the
 * header material chosen by event type, and every ranking request carries the event's
 * grandprixEventId. A negative team id clears the shared header response and builds no request, so
 * OnSuccess_RequestApi takes its no-data branch. OnSuccess_RequestApi decides the header state
 * from that static response and stores the response's teamOffset for GetMyRankOffset.
 */
using UnityEngine;


public class UIPartsRankingGVGGrandPrixTotal : UIPartsRankingBase
{
	int m_TeamId;

	uGrandPrixBaseInfo GrandPrixBaseInfo;
	public UIPartsRankingGVGGrandPrixTotal(uGrandPrixBaseInfo _GrandPrixBaseInfo , UITexture texureHeader)
	{
		m_TeamId = 0;

		GrandPrixBaseInfo = _GrandPrixBaseInfo;

		var path = GVGEventResources.RankingHeader(_GrandPrixBaseInfo.eventType);

		// The material is assigned only when the load completes; until then the texture keeps its
		// current material.
		RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync(path, (x) =>
		{
			texureHeader.material = x;
		});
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
		APIRequestCommonRankingGuild_GrandPrixTotal api = new APIRequestCommonRankingGuild_GrandPrixTotal();

        Debug.Log("dev_log @@@@@ m_IsNearMe : " + m_IsNearMe);

        if (m_IsNearMe)
        {
            Debug.LogWarning("@@@@ base.myRank = " + myRealRank + ", totalNum = " + totalRankNum + ", count = " + APIResponseCommonRankingGuildItemNum.LastResponse.count);
            // Reads the count from the last item-count response, so RankingItemNum's response must
            // have arrived before a "near me" request is built.
            api.offset = GetOffsetForNearMe(myRealRank, APIResponseCommonRankingGuildItemNum.LastResponse.count);
            api.limit = NEAR_ME_RANKING_NUM;
        }
        else
        {
            api.offset = offset;
            api.limit = limit;
        }

		api.grandprixEventId = GrandPrixBaseInfo.grandprixEventId;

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
		// A header counts as present if any one of its four fields is non-empty or non-zero.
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
			// For a player outside a guild, the header object is shown and its toggle is set to
			// true.
			if (!m_CommonRanking.IsJoinGuild())
			{
				m_CommonRanking.get_MyInfo_GvgGuild.gameObject.SetActive(true);
				m_CommonRanking.get_Toggle_MyInfo_GvgGuild.booleanValue = true;
			}
		}

        Debug.LogWarning("@@@@ OKOKOKOKOK");
        res.DumpLog();
        Debug.Log("dev_log @@@@@ res.teamOffset : " + res.teamOffset);
        // Exposed through GetMyRankOffset.
        myRankOffset = res.teamOffset;

        m_CommonRanking.get_Weekly_GvgGuild_Time.ApplyParam(res);
	}
}
