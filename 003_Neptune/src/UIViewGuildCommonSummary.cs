/*
 * Fills a guild summary panel from whichever guild record it is given and refreshes its widgets.
 * Callers assign any of three data properties (team data, recruit data, guild battle data). Each
 * setter raises the inherited isChanged flag, and a guild-data-changed event does the same while
 * the component is enabled. CoApplyParam, a coroutine override, merges the sources in a fixed
 * order: team data, the cached team info it matches, recruit data, then battle data, so later
 * sources overwrite earlier ones. It then normalizes the battle times and league, and writes each
 * assigned widget. NothingGuildDataInfo hides the recruit toggles and the arrow for an empty
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIViewGuildCommonSummary : UIView
{
	/// <summary>
	/// Subscribes while enabled, so a guild data change only marks the view for refresh. OnDisable
	/// can remove the handler even though it passes a new delegate, because delegates compare equal
	/// when they share the same target and method.
	/// </summary>
	private void OnEnable()
	{
		GuildEventManager.OnGuildDataChanged += new Action(this.viewUpdate);
	}

	private void OnDisable()
	{
		// Must mirror OnEnable; if the handler stayed attached, the static event would keep
		// referencing this component after it is disabled.
		GuildEventManager.OnGuildDataChanged -= new Action(this.viewUpdate);
	}

	/// <summary>
	/// Only raises the inherited isChanged flag, the same flag each data setter raises; it reads no
	/// guild data itself.
	/// </summary>
	private void viewUpdate()
	{
		this.isChanged = true;
	}

	/// <summary>
	/// The setter stores the record and raises isChanged. CoApplyParam can also replace the stored
	/// value directly through the field, bypassing this setter, when the team id matches the
	/// player's own team.
	/// </summary>
	public uTeamData TeamData
	{
		get
		{
			return this.teamData;
		}
		set
		{
			this.teamData = value;
			this.isChanged = true;
		}
	}

	public uTeamRecruitData TeamRecruitData
	{
		get
		{
			return this.teamRecruitData;
		}
		set
		{
			this.teamRecruitData = value;
			this.isChanged = true;
		}
	}

	/// <summary>
	/// Besides raising isChanged, the setter sets m_isGuildBattleInfo, which this class never
	/// clears. Assigning null therefore still lets CoApplyParam get past its early exit and draw
	/// default values.
	/// </summary>
	public uGuildbattleData GuildBattleData
	{
		get
		{
			return this.guildBattleData;
		}
		set
		{
			this.guildBattleData = value;
			this.isChanged = true;
			this.m_isGuildBattleInfo = true;
		}
	}

	/// <summary>
	/// Runs as a coroutine. Everything up to the header step happens in one frame, and the header
	/// table is repositioned one frame later. Locals start at zero or empty strings and are filled
	/// source by source before any widget is written, so a source that sets a value hides what an
	/// earlier source set for it.
	/// </summary>
	protected override IEnumerator CoApplyParam()
	{
		// When there is no record and no battle-info assignment has ever been made, nothing is
		// shown and the widgets keep their previous contents.
		if (this.TeamData == null && this.TeamRecruitData == null && this.GuildBattleData == null && !this.m_isGuildBattleInfo)
		{
			yield break;
		}
		uTeamInfo __teamInfo = null;
		uTeamMemberList __guildMaster = null;
		List<uTrophyList> trophyList = null;
		string GuildName = string.Empty;
		string GuildDescription = string.Empty;
		string FirstBattleTimeStr = string.Empty;
		string SecondBattleTimeStr = string.Empty;
		string FirstBattleTimeSingleStr = string.Empty;
		string SecondBattleTimeSingleStr = string.Empty;
		string FirstBattleTimeSingleColorStr = string.Empty;
		string SecondBattleTimeSingleColorStr = string.Empty;
		string TeamMasterName = string.Empty;
		int GuildbattleLeagueId = 0;
		int TeamMasterRank = 0;
		int TeamMoney = 0;
		int MemberNowCount = 0;
		int MemberLimitCount = 0;
		int TeamGrade = 0;
		int GvgWinCount = 0;
		int GvgLoseCount = 0;
		int GvgDrowCount = 0;
		int GvgRankingRank = 0;
		int GvgPoint = 0;
		int GuildStatusAvg = 0;
		int GuildRankAvg = 0;
		string GvgLeagueName = string.Empty;
		int GuildMasterAvatarId = 0;
		int trophyPlatinaOwnedNum = 0;
		int trophyGoldOwnedNum = 0;
		int trophySilverOwnedNum = 0;
		int trophyBronzeOwnedNum = 0;
		string TeamCreateTime = string.Empty;
		string GuildRecruitComment = string.Empty;
		int GuildTypeBit = 0;
		int AutoAcceptInt = 0;
		int AcceptRookieInt = 0;
		string GuildLastUpdateTime = string.Empty;
		string GuildBookmarkTime = string.Empty;
		int Strength = 0;
		int EventPace = 0;
		int GvgPace = 0;
		int ChatPace = 0;
		string StrengthStr = string.Empty;
		string EventPaceStr = string.Empty;
		string GvgPaceStr = string.Empty;
		string ChatPaceStr = string.Empty;
		int HopeStartTime1 = 0;
		int HopeStartTime2 = 0;
		int _teamRank = 0;
		int _guildbattleRankingRank = 0;
		// Matches the given record by reference against three cached team infos, tried in this
		// order: the player's own team, the guild work entry, the enemy team. The first match
		// supplies the master, trophies and hope entries. A record that equals none of them leaves
		// __teamInfo null, so those parts stay at their defaults.
		if (this.TeamData != null)
		{
			if (masterDataManager.Instance.UserTeamInfo != null && this.TeamData == masterDataManager.Instance.UserTeamInfo.teamData)
			{
				__teamInfo = masterDataManager.Instance.UserTeamInfo;
			}
			else if (masterDataManager.guildWork.TeamInfo != null && this.TeamData == masterDataManager.guildWork.TeamInfo.teamData)
			{
				__teamInfo = masterDataManager.guildWork.TeamInfo;
			}
			else if (masterDataManager.Instance.EnemyTeamInfo != null && this.TeamData == masterDataManager.Instance.EnemyTeamInfo.teamData)
			{
				__teamInfo = masterDataManager.Instance.EnemyTeamInfo;
			}
		}
		if (this.TeamData != null)
		{
			LogHelper.Log("dev_log !!!!! UIView _teamRank1 : " + _teamRank);
			// When the ids match but the objects differ, the field is swapped for the player's own
			// copy without going through the setter. isChanged is therefore not raised, and later
			// reads of TeamData use that copy. The reference match above has already run and is
			// not redone.
			if (masterDataManager.Instance.UserTeamInfo != null && masterDataManager.Instance.UserTeamInfo.teamData != null && this.TeamData.teamId == masterDataManager.Instance.UserTeamInfo.teamData.teamId)
			{
				this.teamData = masterDataManager.Instance.UserTeamInfo.teamData;
			}
			// _teamRank feeds only the IsGuildTop branch and the top rank toggles. Recruit and
			// battle data never change it or _guildbattleRankingRank; only a matched team info
			// re-reads the ranking rank.
			_teamRank = this.TeamData.teamRank;
			LogHelper.Log("dev_log !!!!! UIView _teamRank2 : " + _teamRank);
			_guildbattleRankingRank = this.TeamData.GuildBattleRankingRank;
			LogHelper.Log("dev_log !!!!! UIView _guildbattleRankingRank : " + _guildbattleRankingRank);
			GvgRankingRank = this.TeamData.GuildBattleRankingRank;
			GuildName = this.TeamData.teamName;
			// The team and recruit comments pass through CorrectStringForDisplay before display.
			// Recruit data later replaces the recruit comment in the same way.
			GuildDescription = InputMessageController.CorrectStringForDisplay(this.TeamData.teamComment);
			GuildRecruitComment = InputMessageController.CorrectStringForDisplay(this.TeamData.recruitComment);
			TeamMoney = this.TeamData.teamMoney;
			MemberNowCount = this.TeamData.memberCount;
			MemberLimitCount = this.TeamData.maxMemberNum;
			TeamGrade = this.TeamData.teamGrade;
			TeamCreateTime = this.TeamData.createTime;
			GvgWinCount = this.TeamData.winCount;
			GvgLoseCount = this.TeamData.loseCount;
			GvgDrowCount = this.TeamData.drawCount;
			// The team avatar is only a fallback. The guild master found in team info, the recruit
			// user or the battle user overwrites it when present.
			GuildMasterAvatarId = this.TeamData.teamAvatar;
			GuildTypeBit = this.TeamData.guildTypeBit;
			GvgPoint = this.TeamData.guildbattlePoint;
			GuildStatusAvg = this.TeamData.statusAvg;
			GuildRankAvg = this.TeamData.rankAvg;
			AutoAcceptInt = this.TeamData.autoAcceptFlg;
			AcceptRookieInt = this.TeamData.welcomeRookie;
			Strength = this.TeamData.strength;
			GvgPace = this.TeamData.gvgPace;
			EventPace = this.TeamData.eventPace;
			ChatPace = this.TeamData.chatPace;
			StrengthStr = this.TeamData.strengthStr;
			GvgPaceStr = this.TeamData.gvgPaceStr;
			EventPaceStr = this.TeamData.eventPaceStr;
			ChatPaceStr = this.TeamData.chatPaceStr;
			// DateTime.Parse uses the current culture and throws on text it cannot read. A null or
			// empty bookmark time skips parsing and leaves the bookmark label empty.
			if (!string.IsNullOrEmpty(this.TeamData.bookmarkTime))
			{
				DateTime _bookmarkDate = DateTime.Parse(this.TeamData.bookmarkTime);
				// Month, day and hour are unpadded, while D2 pads the minute to two digits, so
				// minute 5 prints as 05.
				GuildBookmarkTime = string.Format("開催期間 {0}/{1} {2}:{3:D2}", new object[]
				{
					_bookmarkDate.Month,
					_bookmarkDate.Day,
					_bookmarkDate.Hour,
					_bookmarkDate.Minute
				});
			}
		}
		// Team info overrides the ranking rank taken from the team data. For example, a team data
		// rank of 0 with a team info rank of 12 ends as 12.
		if (__teamInfo != null)
		{
			LogHelper.Log("dev_log !!!!! UIView GvgRankingRank1 : " + GvgRankingRank);
			GvgRankingRank = __teamInfo.GvgRankingRank;
			LogHelper.Log("dev_log !!!!! UIView GvgRankingRank2 : " + GvgRankingRank);
			_guildbattleRankingRank = __teamInfo.teamData.GuildBattleRankingRank;
			LogHelper.Log("dev_log !!!!! UIView _guildbattleRankingRank : " + _guildbattleRankingRank);
			// Only the first two hope entries are read. With one entry the second time stays 0,
			// and with none both stay 0.
			if (__teamInfo.battleHopeEntryList != null)
			{
				if (__teamInfo.battleHopeEntryList.Count > 0)
				{
					HopeStartTime1 = __teamInfo.battleHopeEntryList[0].hopeStartTime;
				}
				if (__teamInfo.battleHopeEntryList.Count > 1)
				{
					HopeStartTime2 = __teamInfo.battleHopeEntryList[1].hopeStartTime;
				}
				FirstBattleTimeStr = masterDataManager.GetBattleStartTimeString(HopeStartTime1);
				SecondBattleTimeStr = masterDataManager.GetBattleStartTimeString(HopeStartTime2);
			}
			// The master is the first member whose teamRoleId is 1. With no such member, the
			// master name and rank stay empty and zero and the avatar keeps the team avatar.
			__guildMaster = __teamInfo.memberList.Find((uTeamMemberList x) => x.teamRoleId == 1);
			if (__guildMaster != null)
			{
				TeamMasterName = __guildMaster.userData.nickname;
				TeamMasterRank = __guildMaster.userData.level;
				GuildMasterAvatarId = __guildMaster.userData.jobData.jobAvatarId;
			}
			trophyList = __teamInfo.teamTrophyList;
			// Counts are reset here so that only this trophy list contributes. Each trophy id is
			// looked up in master data; ids without master data are skipped, and categories other
			// than the four tested are not counted. Example: trophies ranked Gold, Gold, Bronze
			// give 0, 2, 0, 1 for platinum, gold, silver and bronze.
			if (trophyList != null)
			{
				trophyPlatinaOwnedNum = 0;
				trophyGoldOwnedNum = 0;
				trophySilverOwnedNum = 0;
				trophyBronzeOwnedNum = 0;
				foreach (uTrophyList data in trophyList)
				{
					TrophyData _trophy = masterDataManager.Instance.GetTrophyData(data.trophyId);
					if (_trophy == null)
					{
						continue;
					}
					TrophyData.eRankCategory _rankValue = _trophy.RankCategory;
					if (_rankValue == TrophyData.eRankCategory.Platina)
					{
						trophyPlatinaOwnedNum++;
					}
					if (_rankValue == TrophyData.eRankCategory.Gold)
					{
						trophyGoldOwnedNum++;
					}
					if (_rankValue == TrophyData.eRankCategory.Silver)
					{
						trophySilverOwnedNum++;
					}
					if (_rankValue == TrophyData.eRankCategory.Bronze)
					{
						trophyBronzeOwnedNum++;
					}
				}
			}
		}
		// The league id comes from the matched team info when present, otherwise from the team
		// data; both read teamRank. Recruit or battle data can still replace it below.
		if (__teamInfo != null)
		{
			GuildbattleLeagueId = __teamInfo.teamData.teamRank;
		}
		else if (this.TeamData != null)
		{
			GuildbattleLeagueId = this.TeamData.teamRank;
		}
		LogHelper.Log(string.Concat(new object[]
		{
			"dev_log @@@@@ BEF : ",
			HopeStartTime1,
			" - A : ",
			HopeStartTime2
		}));
		// Recruit data overwrites most values already collected. It leaves alone the description,
		// guild money, guild battle points, creation time, bookmark time, trophies and rank
		// average.
		if (this.TeamRecruitData != null)
		{
			GuildbattleLeagueId = this.TeamRecruitData.teamRank;
			TeamGrade = this.TeamRecruitData.teamGrade;
			GuildName = this.TeamRecruitData.teamName;
			GuildStatusAvg = this.TeamRecruitData.statusAvg;
			GvgRankingRank = this.teamRecruitData.teamRanking;
			HopeStartTime1 = this.TeamRecruitData.battleStartTime1;
			HopeStartTime2 = this.TeamRecruitData.battleStartTime2;
			FirstBattleTimeStr = masterDataManager.GetBattleStartTimeString(this.TeamRecruitData.battleStartTime1);
			SecondBattleTimeStr = masterDataManager.GetBattleStartTimeString(this.TeamRecruitData.battleStartTime2);
			GvgWinCount = this.TeamRecruitData.winCount;
			GvgLoseCount = this.TeamRecruitData.loseCount;
			GvgDrowCount = this.TeamRecruitData.drawCount;
			MemberNowCount = this.TeamRecruitData.memberCount;
			// The recruit record carries no maximum member count, so the limit is built as the
			// base maximum plus the extra slots; with 5 additional slots the limit is
			// baseMaxMemberNum + 5.
			MemberLimitCount = this.TeamRecruitData.additionalMember + uTeamData.baseMaxMemberNum;
			GuildRecruitComment = InputMessageController.CorrectStringForDisplay(this.TeamRecruitData.recruitComment);
			GuildTypeBit = this.TeamRecruitData.guildTypeBit;
			AutoAcceptInt = this.TeamRecruitData.autoAcceptFlg;
			AcceptRookieInt = this.TeamRecruitData.welcomeRookie;
			Strength = this.TeamRecruitData.strength;
			GvgPace = this.TeamRecruitData.gvgPace;
			EventPace = this.TeamRecruitData.eventPace;
			ChatPace = this.TeamRecruitData.chatPace;
			StrengthStr = this.TeamRecruitData.strengthStr;
			GvgPaceStr = this.TeamRecruitData.gvgPaceStr;
			EventPaceStr = this.TeamRecruitData.eventPaceStr;
			ChatPaceStr = this.TeamRecruitData.chatPaceStr;
			// The master name, level and avatar come from the recruit's attached user and override
			// anything found in team info. Without that user, they stay as they were.
			if (this.TeamRecruitData.userData != null)
			{
				TeamMasterName = this.TeamRecruitData.userData.nickname;
				TeamMasterRank = this.TeamRecruitData.userData.level;
				GuildMasterAvatarId = this.TeamRecruitData.userData.jobData.jobAvatarId;
			}
			// Uses the same parse-and-format as the bookmark time but without the leading label
			// text. An empty update time leaves the label blank.
			if (!string.IsNullOrEmpty(this.TeamRecruitData.updateTime))
			{
				DateTime _updateDate = DateTime.Parse(this.TeamRecruitData.updateTime);
				GuildLastUpdateTime = string.Format("{0}/{1} {2}:{3:D2}", new object[]
				{
					_updateDate.Month,
					_updateDate.Day,
					_updateDate.Hour,
					_updateDate.Minute
				});
			}
		}
		LogHelper.Log("dev_log @@@@@ GuildCommonSummary gameObject.name : " + base.gameObject.name);
		LogHelper.Log(string.Concat(new object[]
		{
			"dev_log @@@@@ BEF : ",
			HopeStartTime1,
			" - B : ",
			HopeStartTime2
		}));
		// Battle data wins over every earlier source for the fields it sets. Its hope times are
		// taken from the player's own team info, not from the battle record.
		if (this.GuildBattleData != null)
		{
			if (masterDataManager.Instance.UserTeamInfo.battleHopeEntryList.Count > 0)
			{
				HopeStartTime1 = masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[0].hopeStartTime;
			}
			if (masterDataManager.Instance.UserTeamInfo.battleHopeEntryList.Count > 1)
			{
				HopeStartTime2 = masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[1].hopeStartTime;
			}
			GvgPoint = this.GuildBattleData.rankingPoint;
			// A team rank of 0 is read as league 1. The ranking rank is kept only from league 5
			// upward, so league 3 forces it to 0 unless teamData below supplies one.
			GuildbattleLeagueId = ((this.GuildBattleData.teamRank != 0) ? this.GuildBattleData.teamRank : 1);
			if (GuildbattleLeagueId < 5)
			{
				GvgRankingRank = 0;
			}
			else
			{
				GvgRankingRank = this.GuildBattleData.rankingRank;
			}
			if (this.GuildBattleData.teamStatus != null)
			{
				GvgWinCount = this.GuildBattleData.teamStatus.winCount;
				GvgLoseCount = this.GuildBattleData.teamStatus.loseCount;
				GvgDrowCount = this.GuildBattleData.teamStatus.drawCount;
				GuildName = this.GuildBattleData.teamStatus.teamName;
			}
			// teamStatus is applied first and teamData second, so when both exist the name comes
			// from teamData. teamData's league, points and rank replace the values above without
			// the league-5 check or the 0-to-1 fallback.
			if (this.guildBattleData.teamData != null)
			{
				GuildName = this.GuildBattleData.teamData.teamName;
				GuildbattleLeagueId = this.GuildBattleData.teamData.teamRank;
				GvgPoint = this.GuildBattleData.teamData.guildbattlePoint;
				GvgRankingRank = this.GuildBattleData.teamData.rankingRank;
			}
			LogHelper.Log("dev_log @@@@@  GuildName : " + GuildName);
			// The avatar is replaced only when both userData and its jobData exist.
			if (this.GuildBattleData.userData != null && this.GuildBattleData.userData.jobData != null)
			{
				GuildMasterAvatarId = this.GuildBattleData.userData.jobData.jobAvatarId;
				LogHelper.Log("dev_log @@@@@ GuildMasterAvatarId : " + GuildMasterAvatarId);
			}
		}
		else if (this.TeamRecruitData == null && __teamInfo != null && __teamInfo.battleHopeEntryList != null)
		{
			if (__teamInfo.battleHopeEntryList.Count > 0)
			{
				HopeStartTime1 = __teamInfo.battleHopeEntryList[0].hopeStartTime;
			}
			if (__teamInfo.battleHopeEntryList.Count > 1)
			{
				HopeStartTime2 = __teamInfo.battleHopeEntryList[1].hopeStartTime;
			}
			LogHelper.Log(string.Concat(new object[]
			{
				"dev_log @@@@@ A : ",
				HopeStartTime1,
				" - B : ",
				HopeStartTime2
			}));
		}
		// Moves a lone second choice into first place, so times 0 and 7 become 7 and 0. A negative
		// second value is not moved.
		if (HopeStartTime1 == 0 && 0 < HopeStartTime2)
		{
			HopeStartTime1 = HopeStartTime2;
			HopeStartTime2 = 0;
		}
		// Clamps to the lowest league so the league lookup, icon loads and index toggles get at
		// least 1; for example, 0 or -2 becomes 1. No upper bound is applied.
		if (GuildbattleLeagueId < 1)
		{
			GuildbattleLeagueId = 1;
		}
		// When the league exists in master data, its name is used and its id is written back. When
		// it is missing, the name stays empty and the clamped id is kept.
		GuildbattleLeagueData __guildbattleLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData(GuildbattleLeagueId);
		if (__guildbattleLeagueData != null)
		{
			GvgLeagueName = __guildbattleLeagueData.LeagueName;
			GuildbattleLeagueId = __guildbattleLeagueData.GuildbattleLeagueId;
		}
		// Hope times are ids into this time list, matched on GuildbattleTimeId. An id that is not
		// in the list yields null and the unset text below.
		List<GuildbattleTimeData> guildbattleTimeList = masterDataManager.Instance.GetGuildbattleTimeList(true);
		GuildbattleTimeData __timeFirst = guildbattleTimeList.Find((GuildbattleTimeData x) => x.GuildbattleTimeId == HopeStartTime1);
		GuildbattleTimeData __timeSecond = guildbattleTimeList.Find((GuildbattleTimeData x) => x.GuildbattleTimeId == HopeStartTime2);
		if (__timeFirst != null)
		{
			// Remove(5) keeps the first five characters of the time text and needs at least five.
			// A value such as 18:00:00 becomes 18:00, giving 18:00〜 for the single variants and
			// 18:00〜 plus the trimmed end time for the range.
			FirstBattleTimeSingleStr = __timeFirst.StartTime.Remove(5) + "〜";
			FirstBattleTimeSingleColorStr = __timeFirst.StartTime.Remove(5) + "〜";
			FirstBattleTimeStr = __timeFirst.StartTime.Remove(5) + "〜" + __timeFirst.EndTime.Remove(5);
		}
		else
		{
			// The colour variant wraps the unset text in NGUI colour markup so it renders grey;
			// the other two variants use the bare text.
			FirstBattleTimeSingleStr = "未設定";
			FirstBattleTimeSingleColorStr = "[b2b2b2]未設定[-]";
			FirstBattleTimeStr = "未設定";
		}
		if (__timeSecond != null)
		{
			SecondBattleTimeSingleStr = __timeSecond.StartTime.Remove(5) + "〜";
			SecondBattleTimeSingleColorStr = __timeSecond.StartTime.Remove(5) + "〜";
			SecondBattleTimeStr = __timeSecond.StartTime.Remove(5) + "〜" + __timeSecond.EndTime.Remove(5);
		}
		else
		{
			SecondBattleTimeSingleStr = "未設定";
			SecondBattleTimeSingleColorStr = "[b2b2b2]未設定[-]";
			SecondBattleTimeStr = "未設定";
		}
		LogHelper.Log("dev_log ::::: FirstBattleTimeStr : " + FirstBattleTimeStr);
		LogHelper.Log("dev_log ::::: SecondBattleTimeStr : " + SecondBattleTimeStr);
		LogHelper.Log("dev_log ::::: FirstBattleTimeSingleColorStr : " + FirstBattleTimeSingleColorStr);
		LogHelper.Log("dev_log ::::: SecondBattleTimeSingleColorStr : " + SecondBattleTimeSingleColorStr);
		// Unity objects convert to false when unassigned or destroyed, so each widget block below
		// is skipped when its reference is missing. The == null checks used elsewhere rely on
		// Unity's overloaded equality and behave the same way.
		if (this.labelTeamName)
		{
			this.labelTeamName.text = GuildName;
		}
		if (this.labelTeamNameBold)
		{
			this.labelTeamNameBold.text = GuildName;
		}
		// The opponent name appears only with battle data; every other case shows fixed text in
		// its place.
		if (this.labelBattleTeamName != null)
		{
			if (this.GuildBattleData != null)
			{
				this.labelBattleTeamName.text = GuildName;
			}
			else
			{
				this.labelBattleTeamName.text = "対戦ギルド未決定";
			}
		}
		if (this.labelTeamDescription)
		{
			this.labelTeamDescription.text = GuildDescription;
		}
		if (this.labelFirstBattle)
		{
			this.labelFirstBattle.text = FirstBattleTimeStr;
		}
		// FirstTimeList and SecondTimeList are read without a null check, so they must be
		// non-null; Unity serializes them as lists. Every label in each list gets the same full
		// time range.
		if (this.FirstTimeList.Count > 0)
		{
			foreach (UILabel uilabel in this.FirstTimeList)
			{
				uilabel.text = FirstBattleTimeStr;
			}
		}
		if (this.SecondTimeList.Count > 0)
		{
			foreach (UILabel uilabel2 in this.SecondTimeList)
			{
				uilabel2.text = SecondBattleTimeStr;
			}
		}
		if (this.labelSecondBattle)
		{
			this.labelSecondBattle.text = SecondBattleTimeStr;
		}
		if (this.labelFirstBattleSingle)
		{
			this.labelFirstBattleSingle.text = FirstBattleTimeSingleStr;
		}
		if (this.labelSecondBattleSingle)
		{
			this.labelSecondBattleSingle.text = SecondBattleTimeSingleStr;
		}
		if (this.labelFirstBattleSingleColor)
		{
			this.labelFirstBattleSingleColor.text = FirstBattleTimeSingleColorStr;
		}
		if (this.labelSecondBattleSingleColor)
		{
			this.labelSecondBattleSingleColor.text = SecondBattleTimeSingleColorStr;
		}
		// Only the value 1 reads as enabled, and 0, 2 or any other value shows the disabled text.
		// The toggles further down use the same == 1 test.
		if (this.labelAutoAcceptFlg)
		{
			this.labelAutoAcceptFlg.text = ((AutoAcceptInt != 1) ? "なし" : "あり");
		}
		if (this.labelAcceptRookieFlg)
		{
			this.labelAcceptRookieFlg.text = ((AcceptRookieInt != 1) ? "なし" : "あり");
		}
		if (this.labelWinCount)
		{
			// [ffcc00]…[-] is NGUI colour markup. The #,0 format inserts group separators, so 1234
			// wins print as 1,234, and 0 prints as 0 rather than blank.
			this.labelWinCount.text = string.Format("[ffcc00]{0:#,0}[-]勝 [ffcc00]{1:#,0}[-]敗 [ffcc00]{2:#,0}[-]分", GvgWinCount, GvgLoseCount, GvgDrowCount);
		}
		if (this.labelWinCountWhite)
		{
			this.labelWinCountWhite.text = string.Format("{0:#,0}[-]勝 {1:#,0}[-]敗 {2:#,0}[-]分", GvgWinCount, GvgLoseCount, GvgDrowCount);
		}
		if (this.labelWinCountSingle)
		{
			this.labelWinCountSingle.text = string.Format("{0}", GvgWinCount);
		}
		if (this.labelWinCount_WithUnit)
		{
			this.labelWinCount_WithUnit.text = string.Format("{0} 勝", GvgWinCount);
		}
		if (this.labelLoseCountSingle)
		{
			this.labelLoseCountSingle.text = string.Format("{0}", GvgLoseCount);
		}
		if (this.labelDrawCountSingle)
		{
			this.labelDrawCountSingle.text = string.Format("{0}", GvgDrowCount);
		}
		if (this.tmWinCountSingle)
		{
			this.tmWinCountSingle.text = string.Format("{0}", GvgWinCount);
		}
		if (this.tmLoseCountSingle)
		{
			this.tmLoseCountSingle.text = string.Format("{0}", GvgLoseCount);
		}
		if (this.labelGuildPoint != null)
		{
			// labelGuildPoint, labelGuildPointNoColor_WithUnit and labelGP show the guild money
			// (TeamMoney). labelGuildPointNoColor, labelGuildPointUnitNoColor and
			// lablelRankingPoint show the guild battle points (GvgPoint).
			this.labelGuildPoint.text = string.Format("[ffcc00]{0:#,0}[-]Pt", TeamMoney);
		}
		if (this.labelGuildPointNoColor_WithUnit != null)
		{
			this.labelGuildPointNoColor_WithUnit.text = string.Format("{0:#,0} Pt", TeamMoney);
		}
		if (this.labelGuildPointNoColor != null)
		{
			this.labelGuildPointNoColor.text = string.Format("{0:#,0}", GvgPoint);
		}
		if (this.labelGuildPointUnitNoColor != null)
		{
			this.labelGuildPointUnitNoColor.text = string.Format("{0:#,0}", GvgPoint);
		}
		if (this.lablelRanking)
		{
			// This is a three-section format. Positive values get group separators (1234 → 1,234),
			// negatives use the # section and print without a minus sign (-3 → 3), and zero prints
			// --.
			this.lablelRanking.text = string.Format("{0:#,0;#;--}", GvgRankingRank);
		}
		if (this.lablelRankingWithUnit)
		{
			if (GvgRankingRank > 0)
			{
				this.lablelRankingWithUnit.text = string.Format("[ffff00]{0}[-]位", GvgRankingRank);
			}
			else
			{
				this.lablelRankingWithUnit.text = string.Empty;
			}
		}
		if (this.lablelRankingPoint != null)
		{
			this.lablelRankingPoint.text = string.Format("{0:#,0}", GvgPoint);
		}
		// Top-screen instances decide the ranking display from _teamRank and
		// _guildbattleRankingRank; other instances use GvgRankingRank. In both branches the two
		// display-type toggles are set as opposites, and the guild name labels get the name.
		if (this.IsGuildTop)
		{
			bool _isDispRanking = false;
			// The ranking shows only for team rank 5 or more together with a positive ranking
			// rank. Rank 6 with ranking 3 shows 3位, while rank 4 or ranking 0 clears the label.
			if (_teamRank < 5)
			{
				_isDispRanking = false;
			}
			else if (_guildbattleRankingRank > 0)
			{
				_isDispRanking = true;
			}
			if (_isDispRanking)
			{
				if (this.lablelRankingWithUnitWhite)
				{
					this.lablelRankingWithUnitWhite.text = string.Format("{0:#,0}位", _guildbattleRankingRank);
				}
				if (this.toggleTeamRankingDispType != null)
				{
					this.toggleTeamRankingDispType.booleanValue = true;
				}
				if (this.toggleTeamNameDispType != null)
				{
					this.toggleTeamNameDispType.booleanValue = false;
				}
				if (this.lablelLeagueRanking != null)
				{
					this.lablelLeagueRanking.text = string.Format("[ffcc00]{0:#,0}[-]", _guildbattleRankingRank);
				}
				if (this.labelGuildName != null)
				{
					this.labelGuildName.text = GuildName;
				}
				if (this.labelGuildNameNoRank != null)
				{
					this.labelGuildNameNoRank.text = GuildName;
				}
			}
			else
			{
				if (this.lablelRankingWithUnitWhite)
				{
					this.lablelRankingWithUnitWhite.text = string.Empty;
				}
				if (this.toggleTeamRankingDispType != null)
				{
					this.toggleTeamRankingDispType.booleanValue = false;
				}
				if (this.toggleTeamNameDispType != null)
				{
					this.toggleTeamNameDispType.booleanValue = true;
				}
				if (this.labelGuildName != null)
				{
					this.labelGuildName.text = GuildName;
				}
				if (this.labelGuildNameNoRank != null)
				{
					this.labelGuildNameNoRank.text = GuildName;
				}
			}
		}
		else
		{
			if (this.lablelRankingWithUnitWhite)
			{
				if (GvgRankingRank > 0)
				{
					this.lablelRankingWithUnitWhite.text = string.Format("{0:#,0}位", GvgRankingRank);
				}
				else
				{
					this.lablelRankingWithUnitWhite.text = string.Empty;
				}
			}
			// Here any positive GvgRankingRank shows the ranking with no league check. The
			// league-5 rule reaches this branch only through battle data zeroing the rank.
			if (GvgRankingRank > 0)
			{
				if (this.toggleTeamRankingDispType != null)
				{
					this.toggleTeamRankingDispType.booleanValue = true;
				}
				if (this.toggleTeamNameDispType != null)
				{
					this.toggleTeamNameDispType.booleanValue = false;
				}
				if (this.lablelLeagueRanking != null)
				{
					this.lablelLeagueRanking.text = string.Format("[ffcc00]{0:#,0}[-]", GvgRankingRank);
				}
				if (this.labelGuildName != null)
				{
					this.labelGuildName.text = GuildName;
				}
				if (this.labelGuildNameNoRank != null)
				{
					this.labelGuildNameNoRank.text = GuildName;
				}
			}
			else
			{
				if (this.toggleTeamRankingDispType != null)
				{
					this.toggleTeamRankingDispType.booleanValue = false;
				}
				if (this.toggleTeamNameDispType != null)
				{
					this.toggleTeamNameDispType.booleanValue = true;
				}
				if (this.labelGuildName != null)
				{
					this.labelGuildName.text = GuildName;
				}
				if (this.labelGuildNameNoRank != null)
				{
					this.labelGuildNameNoRank.text = GuildName;
				}
			}
		}
		// The averages are written only when positive, so a zero leaves whatever text the label
		// already has.
		if (this.labelStatusAvg != null && GuildStatusAvg > 0)
		{
			this.labelStatusAvg.text = string.Format("{0:#,0}", GuildStatusAvg);
		}
		if (this.labelRankAvg != null && GuildRankAvg > 0)
		{
			this.labelRankAvg.text = string.Format("{0}", GuildRankAvg);
		}
		// The TextMeshPro <size=-8> tag shrinks the unit text by 8 relative to the current size. A
		// rank of 0 or less clears the text.
		if (this.tmRanking)
		{
			if (GvgRankingRank > 0)
			{
				this.tmRanking.text = string.Format("{0}<size=-8>位</size>", GvgRankingRank);
			}
			else
			{
				this.tmRanking.text = string.Empty;
			}
		}
		// Unlike the other rank labels, this one has no positive check, so a zero rank prints as
		// 0位.
		if (this.teamRanking)
		{
			this.teamRanking.text = string.Format("{0}位", GvgRankingRank);
		}
		if (this.labelMemberCount)
		{
			this.labelMemberCount.text = string.Format("{0}", MemberNowCount);
		}
		if (this.labelMemberLimitCount)
		{
			this.labelMemberLimitCount.text = string.Format("{0}", MemberLimitCount);
		}
		if (this.labelMemberCountAll)
		{
			this.labelMemberCountAll.text = string.Format("{0}/{1}", MemberNowCount, MemberLimitCount);
		}
		if (this.labelMemberRemainCount)
		{
			// Remaining slots are the limit minus the current members; for example, 30 and 27 give
			// 3. A full guild shows 0, and an over-full one shows a negative number.
			this.labelMemberRemainCount.text = string.Format("{0}", MemberLimitCount - MemberNowCount);
		}
		// labelEmptyCount is read without a null check. Every label in it gets the same vacancy
		// count wrapped in NGUI colour markup.
		if (this.labelEmptyCount.Count > 0)
		{
			int _empty = MemberLimitCount - MemberNowCount;
			foreach (UILabel uilabel3 in this.labelEmptyCount)
			{
				uilabel3.text = string.Format("[ffcc00]{0}名[-]空きあり", _empty);
			}
		}
		if (this.togglePanelBG != null)
		{
			// The background variant is on only while battle data is present.
			this.togglePanelBG.booleanValue = (this.GuildBattleData != null);
		}
		// The icon load starts even for avatar id 0, and the texture arrives in a later callback.
		// With id 0 the placeholder object is shown and the collider disabled; otherwise the
		// placeholder is hidden and the collider enabled.
		if (this.masterTextureIcon)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(GuildMasterAvatarId, delegate(Texture2D x)
			{
				this.masterTextureIcon.mainTexture = x;
			});
			if (this.masterTextureIconHatena != null)
			{
				if (GuildMasterAvatarId == 0)
				{
					this.masterTextureIconHatena.SetActive(true);
					if (this.masterTextureIconCollider != null)
					{
						this.masterTextureIconCollider.enabled = false;
					}
				}
				else
				{
					this.masterTextureIconHatena.SetActive(false);
					if (this.masterTextureIconCollider != null)
					{
						this.masterTextureIconCollider.enabled = true;
					}
				}
			}
		}
		if (this.masterTextureIconTall)
		{
			LogHelper.Log("dev_log !!!!! GuildMasterAvatarId : " + GuildMasterAvatarId);
			// The tall icon loads only for a positive avatar id, so with 0 the texture keeps its
			// previous image.
			if (GuildMasterAvatarId > 0)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync(GuildMasterAvatarId, delegate(Texture2D x)
				{
					this.masterTextureIconTall.mainTexture = x;
				}, true);
			}
		}
		if (this.labelGP)
		{
			this.labelGP.text = string.Format("[ff9900]{0:N0}[-]GP", TeamMoney);
		}
		// The displayed trophy is the first entry flagged for display. trophyList is set only from
		// matched team info, so views with only recruit or battle data leave the icon alone. With
		// no flagged trophy, the no-trophy label is left as it was.
		if (this.textureTrophyIcon)
		{
			uTrophyList displayTrophy = null;
			if (trophyList != null)
			{
				displayTrophy = trophyList.Find((uTrophyList x) => x.displayFlg == true);
			}
			if (displayTrophy != null)
			{
				int trophyId = displayTrophy.trophyId;
				if (this.labelNoToropy)
				{
					this.labelNoToropy.gameObject.SetActive(false);
				}
				// The icon is loaded by the trophy's image id from master data, not by the trophy
				// id. A missing master entry leaves the previous texture in place.
				TrophyData _tData = masterDataManager.Instance.GetTrophyData(trophyId);
				if (_tData != null)
				{
					RsSingleton<RsAssetManager>.Instance.LoadTrophyIconAsync(_tData.ImgId, delegate(Texture2D x)
					{
						this.textureTrophyIcon.mainTexture = x;
					});
				}
			}
		}
		if (this.labelTeamMasterName)
		{
			this.labelTeamMasterName.text = TeamMasterName;
		}
		if (this.spineSkeletonAvatarMaster != null)
		{
			this.spineSkeletonAvatarMaster.AvatarId = GuildMasterAvatarId;
		}
		if (this.labelTropyPlatinaNum)
		{
			this.labelTropyPlatinaNum.text = string.Format("{0}", trophyPlatinaOwnedNum);
		}
		if (this.labelTropyGoldNum)
		{
			this.labelTropyGoldNum.text = string.Format("{0}", trophyGoldOwnedNum);
		}
		if (this.labelTropySilverNum)
		{
			this.labelTropySilverNum.text = string.Format("{0}", trophySilverOwnedNum);
		}
		if (this.labelTropyBronzeNum)
		{
			this.labelTropyBronzeNum.text = string.Format("{0}", trophyBronzeOwnedNum);
		}
		// The creation date prints as year/month/day without padding. Only team data provides
		// TeamCreateTime, so other sources leave this label untouched.
		if (TeamCreateTime != null && TeamCreateTime != string.Empty)
		{
			DateTime _date = DateTime.Parse(TeamCreateTime);
			if (this.labelCreateTime != null)
			{
				this.labelCreateTime.text = string.Format("{0}/{1}/{2}", _date.Year, _date.Month, _date.Day);
			}
		}
		if (this.labelLeagueName)
		{
			this.labelLeagueName.text = string.Format("{0}", GvgLeagueName);
		}
		if (this.labelLeagueNameAddLeague)
		{
			this.labelLeagueNameAddLeague.text = string.Format("{0}", GvgLeagueName) + "リーグ";
		}
		if (this.labelLeagueNameBracket)
		{
			this.labelLeagueNameBracket.text = string.Format("(　  {0})", GvgLeagueName);
		}
		// Names longer than 7 characters lower the font size to 22. The size is set only on this
		// path.
		if (this.tmLeagueName && GvgLeagueName != string.Empty)
		{
			if (GvgLeagueName.Length > 7)
			{
				this.tmLeagueName.fontSize = 22f;
			}
			this.tmLeagueName.text = string.Format("{0}", GvgLeagueName);
		}
		if (this.labelTeamRecruitComment)
		{
			if (GuildRecruitComment == string.Empty)
			{
				GuildRecruitComment = string.Format("よろしくお願いします！", GuildName);
			}
			this.labelTeamRecruitComment.text = GuildRecruitComment;
		}
		if (this.labelTeamGrade)
		{
			this.labelTeamGrade.text = string.Format("Grade{0}", TeamGrade);
		}
		// Composite toggles are zero-based while grade and league are one-based, so grade 3
		// selects index 2 and league 1 selects index 0.
		if (this.toggleTeamGrade != null)
		{
			this.toggleTeamGrade.indexValue = TeamGrade - 1;
		}
		if (this.toggleTeamGRank != null)
		{
			this.toggleTeamGRank.indexValue = GuildbattleLeagueId - 1;
		}
		if (this.toggleTeamGRankNoRank != null)
		{
			this.toggleTeamGRankNoRank.indexValue = GuildbattleLeagueId - 1;
		}
		// The top rank toggles use _teamRank from team data. It stays 0 when only recruit or
		// battle data was given, which gives index -1.
		if (this.toggleTopTeamGRank != null)
		{
			this.toggleTopTeamGRank.indexValue = _teamRank - 1;
		}
		if (this.toggleTopTeamGRankNoRank != null)
		{
			this.toggleTopTeamGRankNoRank.indexValue = _teamRank - 1;
		}
		// The guild type flags pass straight through as a bit mask. The strength and pace values
		// below are used directly as indices, with no offset.
		if (this.cToggleSubCategory)
		{
			this.cToggleSubCategory.bitMaskValue = GuildTypeBit;
		}
		if (this.cToggleAutoAccept)
		{
			this.cToggleAutoAccept.booleanValue = (AutoAcceptInt == 1);
		}
		if (this.cToggleRookieAccept)
		{
			this.cToggleRookieAccept.booleanValue = (AcceptRookieInt == 1);
		}
		if (this.Toggle_Strength)
		{
			this.Toggle_Strength.indexValue = Strength;
		}
		if (this.Toggle_GvgPace)
		{
			this.Toggle_GvgPace.indexValue = GvgPace;
		}
		if (this.Toggle_EventPace)
		{
			this.Toggle_EventPace.indexValue = EventPace;
		}
		if (this.Toggle_ChatPace)
		{
			this.Toggle_ChatPace.indexValue = ChatPace;
		}
		if (this.Label_Strength)
		{
			this.Label_Strength.text = StrengthStr;
		}
		if (this.Label_GvgPace)
		{
			this.Label_GvgPace.text = GvgPaceStr;
		}
		if (this.Label_EventPace)
		{
			this.Label_EventPace.text = EventPaceStr;
		}
		if (this.Label_ChatPace)
		{
			this.Label_ChatPace.text = ChatPaceStr;
		}
		if (this.labelLastUpdateTime)
		{
			this.labelLastUpdateTime.text = GuildLastUpdateTime;
		}
		if (this.labelBookmarkTime)
		{
			this.labelBookmarkTime.text = GuildBookmarkTime;
		}
		if (this.textureLeagueIcon)
		{
			// Both league icons load asynchronously from the clamped league id, after the master
			// data check. Each callback assigns its own texture when loading completes.
			RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(GuildbattleLeagueId, delegate(Texture2D x)
			{
				this.textureLeagueIcon.mainTexture = x;
			});
		}
		if (this.textureLeagueIcon2)
		{
			RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(GuildbattleLeagueId, delegate(Texture2D x)
			{
				this.textureLeagueIcon2.mainTexture = x;
			});
		}
		if (this.labelTeamMasterRank)
		{
			this.labelTeamMasterRank.text = string.Format("{0}", TeamMasterRank);
		}
		// The master's league icon needs __guildMaster, which exists only with matched team info.
		// Its rank comes from that member's battle tower status.
		if (this.textureTeamMasterLeagueIcon && __guildMaster != null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync(__guildMaster.battleTowerStatus.rank, delegate(Texture2D x)
			{
				this.textureTeamMasterLeagueIcon.mainTexture = x;
			});
		}
		// The toggle is true unless there is both a positive ranking rank and a league of 5 or
		// higher. Rank 12 in league 6 gives false, and rank 12 in league 4 gives true.
		if (this.headerToggle != null)
		{
			bool _isRankDisp = !(GvgRankingRank > 0 && GuildbattleLeagueId >= 5);
			this.headerToggle.booleanValue = _isRankDisp;
		}
		// Waits one frame before Reposition, so the table lays itself out after the text and
		// toggle changes above have been applied.
		if (this.headerTable != null)
		{
			yield return null;
			this.headerTable.Reposition();
		}
		yield break;
	}

	/// <summary>
	/// Hides the auto-accept and rookie toggles and the arrow. Nothing in this class makes them
	/// active again.
	/// </summary>
	public void NothingGuildDataInfo()
	{
		if (this.cToggleAutoAccept)
		{
			this.cToggleAutoAccept.gameObject.SetActive(false);
		}
		if (this.cToggleRookieAccept)
		{
			this.cToggleRookieAccept.gameObject.SetActive(false);
		}
		if (this.arrowSprite)
		{
			this.arrowSprite.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Unity calls Reset in the editor when the component is added or reset; this one does nothing.
	/// </summary>
	public void Reset()
	{
	}

	/// <summary>
	/// Repositioned one frame after the data is applied.
	/// </summary>
	[SerializeField]
	private UITable headerTable;

	/// <summary>
	/// Driven by the rank-and-league test at the end of CoApplyParam.
	/// </summary>
	[SerializeField]
	private UICompositeToggle headerToggle;

	[Header("Guild")]
	[SerializeField]
	private UILabel labelTeamName;

	[SerializeField]
	private UILabel labelTeamNameBold;

	[SerializeField]
	private UILabel labelBattleTeamName;

	[SerializeField]
	private UILabel labelTeamDescription;

	[SerializeField]
	private UILabel labelTeamRecruitComment;

	[SerializeField]
	private UILabel labelTeamGrade;

	[SerializeField]
	private UICompositeToggle toggleTeamGrade;

	/// <summary>
	/// Must stay non-null, because CoApplyParam reads its Count without checking.
	/// </summary>
	[SerializeField]
	private List<UILabel> labelEmptyCount;

	[SerializeField]
	private UILabel labelStatusAvg;

	[SerializeField]
	private UILabel labelRankAvg;

	[SerializeField]
	private UICompositeToggle toggleTeamGRank;

	[SerializeField]
	private UICompositeToggle toggleTeamGRankNoRank;

	[SerializeField]
	private UICompositeToggle toggleTopTeamGRank;

	[SerializeField]
	private UICompositeToggle toggleTopTeamGRankNoRank;

	[SerializeField]
	private UICompositeToggle togglePanelBG;

	[SerializeField]
	private UILabel teamRanking;

	[Header("Guild Master")]
	[SerializeField]
	private UILabel labelTeamMasterName;

	[SerializeField]
	private UILabel labelTeamMasterRank;

	[SerializeField]
	private UITexture textureTeamMasterLeagueIcon;

	[SerializeField]
	private UITexture masterTextureIcon;

	[SerializeField]
	private UITexture masterTextureIconTall;

	[SerializeField]
	private GameObject masterTextureIconHatena;

	[SerializeField]
	private BoxCollider masterTextureIconCollider;

	[SerializeField]
	private NGUIForSpine spineSkeletonAvatarMaster;

	[Header("Members")]
	[SerializeField]
	private UILabel labelMemberLimitCount;

	[SerializeField]
	private UILabel labelMemberCount;

	[SerializeField]
	private UILabel labelMemberCountAll;

	[SerializeField]
	private UILabel labelMemberRemainCount;

	[Header("Win Lose Draw")]
	[SerializeField]
	private UILabel labelWinCount;

	[SerializeField]
	private UILabel labelWinCountWhite;

	[SerializeField]
	private UILabel labelWinCountSingle;

	[SerializeField]
	private UILabel labelWinCount_WithUnit;

	[SerializeField]
	private UILabel labelLoseCountSingle;

	[SerializeField]
	private UILabel labelDrawCountSingle;

	[SerializeField]
	private TextMeshPro tmWinCountSingle;

	[SerializeField]
	private TextMeshPro tmLoseCountSingle;

	[SerializeField]
	private UILabel labelGuildPoint;

	[SerializeField]
	private UILabel labelGuildPointNoColor_WithUnit;

	[SerializeField]
	private UILabel labelGuildPointNoColor;

	[SerializeField]
	private UILabel labelGuildPointUnitNoColor;

	[SerializeField]
	[Header("Ranking")]
	private UILabel lablelRanking;

	[SerializeField]
	private UILabel lablelRankingWithUnit;

	[SerializeField]
	private UILabel lablelRankingWithUnitWhite;

	[SerializeField]
	private TextMeshPro tmRanking;

	[SerializeField]
	private GameObject objUnit;

	[SerializeField]
	private UILabel lablelRankingPoint;

	[SerializeField]
	private UICompositeToggle toggleTeamRankingDispType;

	[SerializeField]
	private UICompositeToggle toggleTeamNameDispType;

	[SerializeField]
	private UILabel lablelLeagueRanking;

	[SerializeField]
	private UILabel labelGuildName;

	[SerializeField]
	private UILabel labelGuildNameNoRank;

	[Header("League")]
	[SerializeField]
	private UILabel labelLeagueName;

	[SerializeField]
	private UILabel labelLeagueNameBracket;

	[SerializeField]
	private TextMeshPro tmLeagueName;

	[SerializeField]
	private UITexture textureLeagueIcon;

	[SerializeField]
	private UITexture textureLeagueIcon2;

	[SerializeField]
	private UILabel labelLeagueNameAddLeague;

	[Header("Trophy")]
	[SerializeField]
	private UITexture textureTrophyIcon;

	[SerializeField]
	private UILabel labelNoToropy;

	[SerializeField]
	private UILabel labelTropyPlatinaNum;

	[SerializeField]
	private UILabel labelTropyGoldNum;

	[SerializeField]
	private UILabel labelTropySilverNum;

	[SerializeField]
	private UILabel labelTropyBronzeNum;

	[SerializeField]
	private UILabel labelGP;

	[SerializeField]
	private UILabel labelGuildBattleRank;

	[SerializeField]
	private UILabel labelCreateTime;

	[Header("Battle Setting")]
	[SerializeField]
	private UILabel labelFirstBattle;

	[SerializeField]
	private UILabel labelSecondBattle;

	[SerializeField]
	private UILabel labelFirstBattleSingle;

	[SerializeField]
	private UILabel labelSecondBattleSingle;

	[SerializeField]
	private UILabel labelFirstBattleSingleColor;

	[SerializeField]
	private UILabel labelSecondBattleSingleColor;

	/// <summary>
	/// Must stay non-null, like SecondTimeList below, because CoApplyParam reads Count on both
	/// without checking.
	/// </summary>
	[SerializeField]
	private List<UILabel> FirstTimeList;

	[SerializeField]
	private List<UILabel> SecondTimeList;

	[SerializeField]
	[Header("Recruit Setting")]
	private UILabel labelAttack;

	[SerializeField]
	private UILabel labelAutoAcceptFlg;

	[SerializeField]
	private UILabel labelAcceptRookieFlg;

	[SerializeField]
	private UICompositeToggle cToggleSubCategory;

	[SerializeField]
	private UICompositeToggle cToggleAutoAccept;

	[SerializeField]
	private UICompositeToggle cToggleRookieAccept;

	[SerializeField]
	private UILabel labelLastUpdateTime;

	[SerializeField]
	private UILabel labelBookmarkTime;

	[SerializeField]
	private UICompositeToggle Toggle_Strength;

	[SerializeField]
	private UICompositeToggle Toggle_EventPace;

	[SerializeField]
	private UICompositeToggle Toggle_GvgPace;

	[SerializeField]
	private UICompositeToggle Toggle_ChatPace;

	[SerializeField]
	private UILabel Label_Strength;

	[SerializeField]
	private UILabel Label_EventPace;

	[SerializeField]
	private UILabel Label_GvgPace;

	[SerializeField]
	private UILabel Label_ChatPace;

	/// <summary>
	/// Inspector switch that chooses which ranking rule CoApplyParam uses to decide the ranking
	/// display.
	/// </summary>
	[SerializeField]
	private bool IsGuildTop;

	[SerializeField]
	private UISprite arrowSprite;

	/// <summary>
	/// Backing fields for the three data properties. The setters raise isChanged, and CoApplyParam
	/// can replace teamData directly.
	/// </summary>
	private uTeamData teamData;

	private uTeamRecruitData teamRecruitData;

	/// <summary>
	/// Set only by the GuildBattleData setter and never cleared in this class. It keeps
	/// CoApplyParam from returning early even when all three records are null.
	/// </summary>
	private bool m_isGuildBattleInfo;

	private uGuildbattleData guildBattleData;
}
