/*
 * Shared base for the rare raid rankings. The constructor builds the event popup and weekly period
 * with the league name, optionally the league popup, then stores the UI references and sets the
 * raid boss name and background. LeagueId and EventId prefer the refined popup selection and
 * otherwise fall back to the user's own league and the current event. Subclasses call UpdateMyInfo
 * from OnSuccess_RequestApi; it reads the cached PvP-pt header response to fill the player's panel
 * and the R tab.
 */
using System.Collections.Generic;

public class UIPartsRankingRaidBase : UIPartsRankingBase
{
	/// <summary>
	/// Chooses the background loader in ChangeRaidName; PT has no case, so it loads none.
	/// </summary>
	protected enum RAID_TYPE
	{
		PERSONAL,
		GUILD,
		PT
	}

	private UIPartsCommonRankingGuildHeader myInfo;

	private UICompositeToggle toggleMyInfo;

	private UIPartsCommonRankingHeaderWeeklyTime weeklyTime;

	private UILabel labelRaidbossName;

	private UITexture textureRaidboss;

	private RAID_TYPE raidType;

	protected string LeagueStr
	{
		get
		{
			int leagueId = LeagueId;
			RareRaidbossLeagueData leagueData = masterDataManager.Instance.GetRaidbossLeagueDataLeagueId(leagueId);
			if (leagueData == null)
			{
				// A league id absent from master data yields this diagnostic text instead of a
				// name.
				return "no league Id = " + leagueId;
			}
			return leagueData.RareRaidbossLeagueName;
		}
	}

	protected int LeagueId
	{
		get
		{
			// A positive refined league wins; otherwise the user's league from the common ranking
			// dialog.
			if (nowRefineLeagueId > 0)
			{
				return nowRefineLeagueId;
			}
			return GetUserLeagueId();
		}
	}

	protected int EventId
	{
		get
		{
			if (nowRefineEventId > 0)
			{
				return nowRefineEventId;
			}
			return GetUserEventId();
		}
	}

	protected UIPartsRankingRaidBase(RAID_TYPE raidType, UIDialogCommonRanking commonRanking, UIPartsCommonRankingGuildHeader myInfo, UICompositeToggle toggleMyInfo, UIPartsCommonRankingHeaderWeeklyTime weeklyTime, UILabel labelRaidbossName, UITexture textureRaidboss, int eventIdMax, UICustomPopupList popupLeague, UICustomPopupList popupEventId)
	{
		if (commonRanking != null)
		{
			// Must run before EventId and LeagueStr are used below, since LeagueStr reaches
			// m_CommonRanking through GetUserLeagueId.
			SetCommonRanking(commonRanking);
		}
		// Returns event id to period text; only an event present in it gets the weekly period
		// shown.
		Dictionary<int, string> dictionary = SetupCustomPopListForRaidEventId(EventId, eventIdMax, popupEventId);
		if (dictionary.ContainsKey(EventId))
		{
			if (weeklyTime != null)
			{
				weeklyTime.gameObject.SetActive(value: true);
				weeklyTime.ApplyParamDirect(dictionary[EventId], LeagueStr);
			}
		}
		else
		{
			Debug.LogWarning("illigal eventId = " + EventId + ". not exist @ MasterRaidbossLeagueList");
		}
		if (popupLeague != null)
		{
			// Runs before the fields are assigned, so its weeklyTime step is skipped here; the
			// league name was already applied with the period above.
			RebuildCustomPopListForRaidLeague(EventId, popupLeague);
		}
		this.raidType = raidType;
		this.textureRaidboss = textureRaidboss;
		this.labelRaidbossName = labelRaidbossName;
		this.toggleMyInfo = toggleMyInfo;
		this.myInfo = myInfo;
		this.weeklyTime = weeklyTime;
		// Called last because it reads labelRaidbossName, textureRaidboss and raidType.
		ChangeRaidName();
	}

	public override int GetUserLeagueId()
	{
		return m_CommonRanking.get_LeagueId;
	}

	public override int GetUserEventId()
	{
		return masterDataManager.Instance.RaidbossRareEventCurrent.eventId;
	}

	public override void RebuildCustomPopListForRaidLeague(int eventId, UICustomPopupList popupLeague)
	{
		// The bool casts are Unity null checks on the UI objects.
		if ((bool)popupLeague)
		{
			SetupCustomPopListForRaidLeague(eventId, popupLeague);
			popupLeague.SetupSelectItem(LeagueId);
		}
		if ((bool)weeklyTime)
		{
			weeklyTime.ApplyParamLeague(LeagueStr);
		}
	}

	protected void UpdateMyInfo(string ptLabel)
	{
		RareRaidbossLeagueData leagueData = masterDataManager.Instance.GetRaidbossLeagueDataLeagueId(LeagueId);
		// A league id missing from master data makes leagueData null and falls back to LeagueStr.
		string leagueName = (leagueData != null) ? leagueData.RareRaidbossLeagueName : LeagueStr;
		int ranking = 0;
		int score = 0;
		string guildFactionRankPoint = null;
		// The player counts as ranked only when both rankingNum and score are positive.
		if (APIResponseCommonRankingPvpPtHeader.LastResponse != null && APIResponseCommonRankingPvpPtHeader.LastResponse.rankingNum > 0 && APIResponseCommonRankingPvpPtHeader.LastResponse.score > 0)
		{
			LogHelper.Log("dev_log @@@@@ YES");
			int rankingNum = APIResponseCommonRankingPvpPtHeader.LastResponse.rankingNum;
			// The R tab is enabled only while viewing the user's own league.
			m_CommonRanking.SetEnableTabR(rankingNum > 0 && LeagueId == GetUserLeagueId());
			ranking = APIResponseCommonRankingPvpPtHeader.LastResponse.rankingNum;
			score = APIResponseCommonRankingPvpPtHeader.LastResponse.score;
			guildFactionRankPoint = ptLabel;
			if ((bool)toggleMyInfo)
			{
				toggleMyInfo.booleanValue = false;
			}
		}
		else
		{
			m_CommonRanking.SetEnableTabR(isEnable: false);
		}
		if ((bool)toggleMyInfo)
		{
			// A user with no guild gets the panel hidden and the toggle on, and nothing is
			// applied.
			if (!m_CommonRanking.IsJoinGuild())
			{
				myInfo.gameObject.SetActive(value: false);
				toggleMyInfo.booleanValue = true;
				return;
			}
		}
		// Without an entry, ranking and score stay 0 and the point label null.
		if (myInfo != null)
		{
			myInfo.ApplyParam(string.Empty, masterDataManager.Instance.UserStatus.playerInfo.nickname, masterDataManager.Instance.UserStatus.playerInfo.jobData.jobAvatarId, ranking, score, isEntry: true, 0, leagueName, guildFactionRankPoint, "未参加");
		}
	}

	public override void ChangeRaidName()
	{
		int raidbossId = m_CommonRanking.raidbossId;
		if ((bool)labelRaidbossName)
		{
			// Fallback label when no raid boss data exists for the id.
			string label = "レッドドラゴン";
			RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidbossId);
			if (raidbossData != null)
			{
				label = raidbossData.RaidbossSubName;
			}
			Debug.LogWarning("@@@@@ raidbossName = " + label);
			labelRaidbossName.text = label;
		}
		if ((bool)textureRaidboss)
		{
			LogHelper.LogWarning("ranking texture " + raidbossId, "blue");
			switch (raidType)
			{
			case RAID_TYPE.PERSONAL:
				RsSingleton<RsAssetManager>.Instance.LoadRankingRaidPersonalBg(raidbossId, delegate(UnityEngine.Texture x)
				{
					textureRaidboss.mainTexture = x;
				});
				break;
			case RAID_TYPE.GUILD:
				RsSingleton<RsAssetManager>.Instance.LoadRankingRaidGuildBg(raidbossId, delegate(UnityEngine.Texture x)
				{
					textureRaidboss.mainTexture = x;
				});
				break;
			}
		}
	}
}
