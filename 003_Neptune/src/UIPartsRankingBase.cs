/*
 * Base for the ranking panels. It holds the shared ranking dialog, the "near me" flag, the
 * player's real rank and offset, and helpers that fill popup lists from master data. Its virtual
 * request builders return null or 0 by default, so each subclass supplies its own requests and
 * response handling. Call SetCommonRanking before SetRefineLeagueId or SetRefineEventId, because
 * those two write through the dialog reference without a null check. The read-only refine
 * properties return 0 while no dialog is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPartsRankingBase
{
	protected UIDialogCommonRanking m_CommonRanking;
	protected bool m_IsNearMe;

	/// <summary>
	/// Size of the "near me" window. Half of it (25) is the centre used by GetOffsetForNearMe and
	/// GetOffsetShow.
	/// </summary>
	protected readonly int NEAR_ME_RANKING_NUM = 50;
	protected int totalRankNum = 1000;

	protected bool m_IsDefaultRanking;
	protected int myRealRank = 0;
	protected int myRankOffset;
	private Dictionary<int, string> dicTime;

    public UIPartsRankingBase()
	{
	}

	/// <summary>
	/// Subclasses treat 0, including the value returned when no dialog is set, as "no league
	/// chosen" and fall back to the player's own league.
	/// </summary>
	protected int nowRefineLeagueId
    {
        get
        {
            if (m_CommonRanking == null)
            {
                return 0;
            }
            return m_CommonRanking.nowRefineLeagueId;
        }
    }

	protected int nowRefineEventId
	{
		get
		{
			if (m_CommonRanking == null)
			{
				return 0;
			}
			return m_CommonRanking.nowRefineEventId;
		}
	}


	protected void SetupCustomPopListForGvg(UICustomPopupList popupListLeague)
	{
		if (popupListLeague == null)
		{
			return;
		}
		popupListLeague.IsEnableStartAutoSelect = false;
		
		// Keys are league ids and labels get a prefix. A repeated id keeps the last label, and a
		// null master list leaves the popup empty.
		Dictionary<int, string> dicLeague = new Dictionary<int, string>();
		List<GuildbattleLeagueData> dataGuildbattleLeagues = masterDataManager.Instance.MasterGuildbattleLeagueList;
		if (dataGuildbattleLeagues != null)
		{
			foreach (GuildbattleLeagueData data in dataGuildbattleLeagues)
			{
				dicLeague[data.GuildbattleLeagueId] = "リーグ" + data.LeagueName;
			}
		}

		BuildCustomPopupList(popupListLeague, "所属リーグ", dicLeague);
	}

    public virtual void RebuildCustomPopListForRaidLeague(int eventId, UICustomPopupList popupLeague)
    {

    }

	protected void SetupCustomPopListForRaidLeague(int eventId, UICustomPopupList popupLeague)
	{
		if (popupLeague != null)
		{
			popupLeague.IsEnableStartAutoSelect = false;

			Dictionary<int, string> dicLeague = new Dictionary<int, string>();
			List<RareRaidbossLeagueData> data = masterDataManager.Instance.MasterRaidbossLeagueList;
			if (data != null)
			{
				// Keeps only the leagues that belong to the requested event.
				List <RareRaidbossLeagueData> resultList = data.FindAll(delegate (RareRaidbossLeagueData x) { return x.RareRaidbossEventId == eventId; });
				foreach (RareRaidbossLeagueData x in resultList)
				{
					dicLeague[x.RareRaidbossLeagueId] = x.RareRaidbossLeagueName;
				}
			}

			BuildCustomPopupList(popupLeague, "所属部隊", dicLeague);
		}
	}

	/// <summary>
	/// Probes each id from 1 to eventIdMax and skips ids that have no master entry. For example,
	/// eventIdMax 3 with entries for ids 1 and 3 gives two items. dicTime is replaced on every
	/// call, and an empty map is returned when the popup is null.
	/// </summary>
	protected Dictionary<int, string> SetupCustomPopListForRaidEventId(int eventId, int eventIdMax, UICustomPopupList popupEventId)
	{
		dicTime = new Dictionary<int, string>();
		if (popupEventId != null)
		{
			popupEventId.IsEnableStartAutoSelect = false;

			int min = 1;
			List<RareRaidbossEventData> data = masterDataManager.Instance.MasterRaidbossEventList;
			if (data != null)
			{
				for (int i = min; i <= eventIdMax; ++i)
				{
					RareRaidbossEventData d = data.Find(delegate (RareRaidbossEventData x) { return x.RareRaidbossEventId == i; });
					if (d == null)
					{
						continue;
					}
					dicTime[d.RareRaidbossEventId] = UISupporter.FormatTimeFromTo(d.StartTime, d.EndTime);
				}
			}

			BuildCustomPopupList(popupEventId, "期間", dicTime);

			// Selection runs after the items are built so that eventId can be found among them.
			popupEventId.SetupSelectItem(eventId);
		}
		return dicTime;
	}

	public void SetTotalRankNum(int num)
	{
		totalRankNum = num;
	}

	public void SetMyRealRank(int rank)
	{
		myRealRank = rank;
	}

	public void SetRefineLeagueId(int leagueId)
	{
		// Needs SetCommonRanking to have run first.
		m_CommonRanking.nowRefineLeagueId = leagueId;
	}

	public void SetRefineEventId(int eventId)
	{
		m_CommonRanking.nowRefineEventId = eventId;
	}

	public void SetCommonRanking(UIDialogCommonRanking commonRanking)
	{
		m_CommonRanking = commonRanking;
	}

	/// <summary>
	/// Worked examples with centre 25. realRank 10 gives 0. realRank 100 with total 1000 leaves
	/// restNum 900, so the result is 100-25-1 = 74. realRank 990 with total 1000 leaves restNum 10,
	/// so the result is 990-25-15 = 950. In that last case 950 plus the 50-row limit equals the
	/// total exactly.
	/// </summary>
	protected int GetOffsetForNearMe(int realRank, int totalNum)
	{
		int center = NEAR_ME_RANKING_NUM / 2;
		Debug.LogWarning("@@@ realRank = " + realRank + ", totalNum = " + totalNum + ", center = " + center);
		if (realRank <= center)
		{
			return 0;
		}
		else
		{
			int restNum = totalNum - realRank;
			if (restNum < center)
			{
				return Mathf.Max(realRank - center - (center - restNum), 0);
			}
			else
			{
				return Mathf.Max(realRank - center - 1, 0);
			}
		}
	}

	/// <summary>
	/// Returns 25, or the real rank when it is smaller; for example, rank 7 returns 7.
	/// </summary>
	public int GetOffsetShow()
	{
		int center = NEAR_ME_RANKING_NUM / 2;
		if (myRealRank < center)
		{
			center = myRealRank;
		}
		return center;
	}

	public virtual void BuildCustomPopupList(UICustomPopupList popupList, string title, Dictionary<int, string> dic)
	{
		popupList.dialogTitle = title;
		// Clearing first makes repeated builds replace the items instead of appending to them.
		// popupList must not be null, which is why callers check it.
		popupList.items.Clear();
		popupList.SetItems(dic);
	}



	/// <summary>
	/// The base returns null, and each subclass overrides this with its own header request.
	/// </summary>
	public virtual APIRequestBase RankingMyInfoApi(int userId, int teamId)
	{
		return null;
	}

	public virtual APIRequestBase RankingApi(int offset, int limit)
	{
		return null;
	}

	public virtual APIRequestBase RankingItemNum()
	{
		return null;
	}
	public virtual int GetUserLeagueId()
	{
		return 0;
	}
	public virtual int GetUserEventId()
	{
		return 0;
	}

	public virtual APIRequestBase MarqueeApi()
	{
		return null;
	}
	public virtual void OnSuccess_RequestApi(APIResponseCommonRankingGuild req)
	{

	}
	public void SetIsNearMe(bool isNearMe)
	{
		m_IsNearMe = isNearMe;
	}
	public bool GetIsNearMe()
	{
		return m_IsNearMe;
	}

	public int GetMyRankOffset()
	{
		return myRankOffset;
	}
	public void SetIsDefaultRanking(bool isDefaultRanking)
	{
		LogHelper.Log("dev_log !!!!! SetIsDefaultRanking : " + isDefaultRanking);
		m_IsDefaultRanking = isDefaultRanking;
	}
	public bool GetIsDefaultRanking()
	{
		return m_IsDefaultRanking;
	}
    public virtual void ChangeRaidName()
    {

    }

	/// <summary>
	/// Empty coroutine; a subclass overrides it when it must load data asynchronously.
	/// </summary>
	public virtual IEnumerator SetData()
	{
		yield break;
	}
}
