/*
 * Personal damage ranking for the METAL_RUSH event type, split by world. SetData loads each
 * world's start and end times, keeps only the worlds that are currently open, and sorts them by
 * start time. It then fills the "期間" popup keyed by world id and preselects the earliest one. The
 * chosen m_worldId feeds both request builders. OnSuccess_RequestApi fills the header from the
 * first entry of the MetalRush ranking data held by the master data manager.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UIWidgets;


class UIPartsRankingEventRaidDamage : UIPartsRankingBase
{
	UICustomPopupList m_popupList;
	UIPartsCommonRankingHeaderWeeklyTime mWeeklyTime;
	UIPartsCommonRankingGuildHeader myInfo;
	int m_worldId;

	public UIPartsRankingEventRaidDamage(UIDialogCommonRanking commonRanking, UIPartsCommonRankingGuildHeader myInfo,
		UIPartsCommonRankingHeaderWeeklyTime weeklyTime, UICustomPopupList popuplist)
	{
		this.myInfo = myInfo;
		this.mWeeklyTime = weeklyTime;
		this.m_popupList = popuplist;
	}

	public override IEnumerator SetData()
	{
		DateTime nowDateTime = DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);

		var c_dic = new Dictionary<int, popdata>();
		var lists = UISupporter.GetWorldIdListForEvent(UISupporter.EVENT_TYPE.METAL_RUSH);

		// Waits for the times to load before the server entries' execStartTime and execEndTime are
		// read.
		yield return UISupporter.LoadWorldStartEndTime(lists);
		foreach (var worldId in lists)
		{
			var data = UISupporter.GetMasterServer(worldId);
			if (data == null)
				continue;

			if(UISupporter.IsOpenedStartEndTime(data.execStartTime, data.execEndTime))
			{
				var start = new DateTime();
				var end = new DateTime();
				// A string that fails to parse leaves DateTime.MinValue, which then sorts first.
				DateTime.TryParse(data.execStartTime, out start);
				DateTime.TryParse(data.execEndTime, out end);
				c_dic[worldId] = new popdata(start, end);
			}
		}

		// Ascending by start time, so the first element in the loop is the earliest open period.
		var sortdic = c_dic.OrderBy(x => x.Value.start);

		var dic = new Dictionary<int, string>();
		var count = 0;
		foreach( var elm in sortdic)
		{
			dic[elm.Key] = UISupporter.FormatTimeFromToDateTime(elm.Value.start, elm.Value.end);

			// Only the first, earliest world is stored. With no open worlds m_worldId keeps its
			// previous value and the popup is empty.
			if(count == 0)
				m_worldId = elm.Key;
			count++;
		}

		//　初めは、最初
		m_popupList.IsEnableStartAutoSelect = false;
		BuildCustomPopupList(m_popupList, "期間", dic);
		m_popupList.SetupSelectItem(m_worldId);
	}
	/// <summary>
	/// Pairs a world's parsed start and end times so they can be sorted before being formatted.
	/// </summary>
	struct popdata
	{
		public DateTime start;
		public DateTime end;
		public popdata(DateTime start, DateTime end)
		{
			this.start = start;
			this.end = end;
		}
	}

	public int WorldId
	{
		get
		{
			return m_worldId;
		}
		set
		{
			m_worldId = value;
		}
	}

	public override APIRequestBase RankingMyInfoApi(int userId, int teamId)
	{
		return new APIRequestMetalRushRankingData()
		{
			worldId = m_worldId
		};
	}

	public override APIRequestBase RankingApi(int offset, int limit)
	{
		APIRequestCommonRankingParsonal_EventRaidDamage api = new APIRequestCommonRankingParsonal_EventRaidDamage();
		api.worldId = WorldId;

		if (m_IsNearMe)
		{
			// Uses a fixed total of 10000 instead of a fetched count. For example, rank 9990
			// leaves restNum 10, so the offset is 9990-25-15 = 9950.
			api.offset = GetOffsetForNearMe(myRealRank, 10000);
			api.limit = NEAR_ME_RANKING_NUM;
		}
		else
		{
			api.offset = offset;
			api.limit = limit;
		}

		return api;
	}

	public override void OnSuccess_RequestApi(APIResponseCommonRankingGuild res)
	{
		// Only ranking[0] is read, so an empty ranking array is treated as no data.
		if (masterDataManager.Instance.MetalRushRankingDataList != null
			&& masterDataManager.Instance.MetalRushRankingDataList.ranking != null
			&& masterDataManager.Instance.MetalRushRankingDataList.ranking.Any()
			&& masterDataManager.Instance.MetalRushRankingDataList.ranking[0].userData != null)
		{
			var data = masterDataManager.Instance.MetalRushRankingDataList.ranking[0];
			string nickName = data.userData.nickname;
			int jobAvatarID = data.userData.jobData.jobAvatarId;

			int rank = data.userFirstDamageRank.rank;
			int damage = data.userFirstDamageRank.score;
			int win = data.status.nowWin;

			// Fills the header with the player's first-damage rank and score.
			myInfo.ApplyParam(null, nickName, jobAvatarID, rank, damage,false, 1, string.Empty,string.Empty,string.Empty);
			// The right tab is enabled only for a positive rank.
			m_CommonRanking.SetEnableTabR(rank > 0);
		}
		else
		{
			// With no usable entry the header is hidden and the right tab is disabled.
			myInfo.gameObject.SetActive(false);
			m_CommonRanking.SetEnableTabR(false);
		}
	}
}
