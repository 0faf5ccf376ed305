/*
 * Provides read-only lookups over the master-data lists held by masterDataManager, covering
 * trophies, teams, guild battles, raid bosses, PvP, battle scenes, quests, missions, login
 * bonuses, mirage, full moon, metal rush, hunt and gacha. Almost every method filters one list
 * with List<T>.Find, which returns the first match in list order or null, or with FindAll, which
 * returns a new list that is empty when nothing matches. The lists must be loaded before any call,
 * and none of these methods change them. A few methods add logic of their own:
 * GetRaidbossLastReward looks up the boss and then picks among its reward rows, GetEnemyScale
 * wraps GetEnemyData, GetAbilitySceneData falls back to job 0, and GetAvalonGachaData clamps the
 * step number.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using JsonFx.Json;

using System;
using System.Text.RegularExpressions;

using MasterData;

public partial class masterDataManager : MonoBehaviour 
{
	/// <summary>
	/// Returns the first row whose TrophyId matches, or null. If ids were ever duplicated, the row
	/// earlier in the list would win.
	/// </summary>
	public TrophyData GetTrophyData(int trophyId)
	{
		return MasterTrophyList.Find(x => x.TrophyId == trophyId);
	}

	/// <summary>
	/// All three of event type, condition type and condition value must match exactly; the first
	/// such row in list order is returned.
	/// </summary>
	public TrophyData GetTrophyDataRefine(TrophyData.eEventType eventType, TrophyData.eConditionType conditionType, int conditionValue)
	{
		return MasterTrophyList.Find(x => x.EventType == eventType && x.ConditionType == conditionType && x.ConditionValue == conditionValue);
	}

	public List<TrophyData> GetTrophyDataByEventType(TrophyData.eEventType eventType)
	{
		// FindAll gives a new list, so callers get an empty list rather than null when no trophy
		// has this event type.
		return MasterTrophyList.FindAll(x => x.EventType == eventType);
	}

	public TeamRoleData GetTeamRoleData(int teamRoleId)
	{
		return MasterTeamRoleList.Find(x => x.TeamRoleId == teamRoleId);
	}

	public TeamEffectData GetTeamEffectData(int teamEffectId)
	{
		return MasterTeamEffectList.Find(x => x.TeamEffectId == teamEffectId);
	}

	public TeamAdditionalMemberData GetTeamAdditionalMemberData(int teamAdditionalMemberId)
	{
		return MasterTeamAdditionalMemberList.Find(x => x.TeamAdditionalMemberId == teamAdditionalMemberId);
	}

	public GuildbattleTimeData GetGuildbattleTimeData(int guildbattleTimeId)
	{
		// Id 0 returns null at once without scanning the list; any other id that is absent also
		// yields null through Find.
		if (guildbattleTimeId == 0)
		{
			return null;
		}

		return MasterGuildbattleTimeList.Find(x => x.GuildbattleTimeId == guildbattleTimeId);
	}

	public List<GuildbattleTimeData> GetGuildbattleTimeList(bool active)
	{
		// Compares the Active flag for equality, so passing false returns only the inactive rows.
		return MasterGuildbattleTimeList.FindAll(x => x.Active == active);
	}

	public RaidbossData GetRaidbossData(int raidbossId)
	{
		return MasterRaidbossList.Find(x => x.RaidbossId == raidbossId);
	}

	public List<RaidbossRewardData> GetRaidbossRewardListGroupRaidbossId(int raidbossId)
	{
		// Collects every reward row for the boss, in master-list order, with no filtering by count
		// or target.
		return MasterRaidbossRewardList.FindAll(x => x.RaidbossId == raidbossId);
	}

	public RaidbossRewardData GetRaidbossLastReward(int raidbossId)
	{
		// The id must be present in MasterRaidbossList, because raid is read directly on the next
		// line.
		RaidbossData raid = GetRaidbossData(raidbossId);

		if (raid.RaidbossType == RaidbossData.eRaidbossType.Rare)
		{
			// For a rare boss, keeps only the discoverer rewards that are counted by match; the
			// row with the highest Count is treated as the last reward.
			List<RaidbossRewardData> matches = MasterRaidbossRewardList.FindAll(x => x.RaidbossId == raidbossId && x.CountTarget == RaidbossRewardData.eCountTarget.Discoverer && x.CountType == RaidbossRewardData.eCountType.Match);
			// Sorts the filtered copy in descending Count order. For counts 3, 10 and 5 the order
			// becomes 10, 5, 3, so the row with 10 is returned. The master list itself is not
			// reordered.
			matches.Sort((a, b) => { return b.Count - a.Count; });
			// An empty filter result returns null rather than indexing into the list.
			if (matches.Count == 0)
			{
				return null;
			}

			return matches[0];
		}
		else
		{
			// For other boss types, the last reward is the discoverer match row whose Count equals
			// the boss's RaidbossMaxLevel; if no row has that exact count, the result is null.
			return MasterRaidbossRewardList.Find(x => x.RaidbossId == raidbossId && x.CountTarget == RaidbossRewardData.eCountTarget.Discoverer && x.CountType == RaidbossRewardData.eCountType.Match && x.Count == raid.RaidbossMaxLevel);
		}
	}

	public RareRaidbossData GetRareRaidbossDataEventId(int eventId)
	{
		return MasterRareRaidbossList.Find(x => x.RareRaidbossEventId == eventId);
	}

	public RareRaidbossEventData GetRaidbossEventData(int eventId)
	{
		return MasterRaidbossEventList.Find(x => x.RareRaidbossEventId == eventId);
	}

	public RareRaidbossLeagueData GetRaidbossLeagueDataLeagueId(int leagueId)
	{
		return MasterRaidbossLeagueList.Find(x => x.RareRaidbossLeagueId == leagueId);
	}

	public List<RareRaidbossLeagueData> GetRaidbossLeagueDataEventId(int eventId)
	{
		return MasterRaidbossLeagueList.FindAll(x => x.RareRaidbossEventId == eventId);
	}

	public List<RareRaidbossFirstAttackRankRewardData> GetRareRaidbossFirstAttackRankRewardListEventId(int eventId)
	{
		return MasterRareRaidbossFirstAttackRankRewardList.FindAll(x => x.RareRaidbossEventId == eventId);
	}

	public List<RareRaidbossFirstAttackRankRewardData> GetRareRaidbossFirstAttackRankRewardListEventId(int eventId, int rank)
	{
		// A row covers the ranks from RankUpper through RankLower, so RankUpper is the smaller
		// number. A row with 1 and 10 matches rank 5, but not rank 11.
		return MasterRareRaidbossFirstAttackRankRewardList.FindAll(x => x.RareRaidbossEventId == eventId && x.RankUpper <= rank && x.RankLower >= rank);
	}

	public List<RareRaidbossFirstAttackRankRewardData> GetRareRaidbossFirstAttackRankRewardListLeagueId(int leagueId)
	{
		return MasterRareRaidbossFirstAttackRankRewardList.FindAll(x => x.RareRaidbossLeagueId == leagueId);
	}

	public List<RareRaidbossFirstAttackRankRewardData> GetRareRaidbossFirstAttackRankRewardListLeagueId(int leagueId, int rank)
	{
		// Same inclusive rank window as the event overload, but keyed by league instead of event.
		return MasterRareRaidbossFirstAttackRankRewardList.FindAll(x => x.RareRaidbossLeagueId == leagueId && x.RankUpper <= rank && x.RankLower >= rank);
	}

	public RareRaidbossFirstAttackRankRewardData GetRareRaidbossFirstAttackRankRewardData(int eventId, int leagueId, int rank)
	{
		// Narrows to one event, one league and the rank window, and returns the first row that
		// covers the rank, or null.
		return MasterRareRaidbossFirstAttackRankRewardList.Find(x => x.RareRaidbossEventId == eventId && x.RareRaidbossLeagueId == leagueId && x.RankUpper <= rank && x.RankLower >= rank);
	}

	public List<RareRaidbossRaidPointRankRewardData> GetRareRaidbossRaidPointRankRewardListEventId(int eventId)
	{
		return MasterRareRaidbossRaidPointRankRewardList.FindAll(x => x.RareRaidbossEventId == eventId);
	}

	public List<RareRaidbossRaidPointRankRewardData> GetRareRaidbossRaidPointRankRewardListEventId(int eventId, int rank)
	{
		// Every raid-point reward row of the event whose inclusive RankUpper to RankLower window
		// contains the rank.
		return MasterRareRaidbossRaidPointRankRewardList.FindAll(x => x.RareRaidbossEventId == eventId && x.RankUpper <= rank && x.RankLower >= rank);
	}

	public List<RareRaidbossRaidPointRankRewardData> GetRareRaidbossRaidPointRankRewardListLeagueId(int leagueId)
	{
		return MasterRareRaidbossRaidPointRankRewardList.FindAll(x => x.RareRaidbossLeagueId == leagueId);
	}

	public List<RareRaidbossRaidPointRankRewardData> GetRareRaidbossRaidPointRankRewardListLeagueId(int leagueId, int rank)
	{
		return MasterRareRaidbossRaidPointRankRewardList.FindAll(x => x.RareRaidbossLeagueId == leagueId && x.RankUpper <= rank && x.RankLower >= rank);
	}

	public RareRaidbossRaidPointRankRewardData GetRareRaidbossRaidPointRankRewardData(int eventId, int leagueId, int rank)
	{
		// Same three-key match as GetRareRaidbossFirstAttackRankRewardData, but on the raid-point
		// ranking list.
		return MasterRareRaidbossRaidPointRankRewardList.Find(x => x.RareRaidbossEventId == eventId && x.RareRaidbossLeagueId == leagueId && x.RankUpper <= rank && x.RankLower >= rank);
	}

	public PlatinaRaidbossData GetPlatinaRaidbossData(int platinaRaidbossId)
	{
		return MasterPlatinaRaidbossList.Find(x => x.PlatinaRaidbossId == platinaRaidbossId);
	}	

	public PlatinaRaidbossData GetPlatinaRaidbossDataByRaidbossId(int raidbossId)
	{
		// Searches on the general RaidbossId field rather than PlatinaRaidbossId, mapping a raid
		// boss back to its platina entry.
		return MasterPlatinaRaidbossList.Find(x => x.RaidbossId== raidbossId);
	}
	public List<PlatinaRaidbossRewardData> GetPlatinaRaidbossRewardListGroupRaidbossId(int platinaRaidbossId)
	{
		return MasterPlatinaRaidbossRewardList.FindAll(x => x.PlatinaRaidbossId == platinaRaidbossId);
	}

	public List<PlatinaRaidbossScheduleData> GetPlatinaRaidbossScheduleList(int groupId, int platinaRaidbossId)
	{
		// Both the group id and the platina boss id must match; rows from other groups for the
		// same boss are excluded.
		return MasterPlatinaRaidbossScheduleList.FindAll(x => x.PlatinaRaidbossGroupId == groupId && x.PlatinaRaidbossId == platinaRaidbossId);
	}
	
	public QuestRaidData GetQuestRaidbossList(int raidId)
	{
		return MasterQuestRaidBossList.Find(x => x.questRaidbossId == raidId);
	}

	public List<BattleTowerRankRewardData> GetPvpRewardListForRank(int _rankId)
	{
		// Returns only the rank-up bonus rows for the rank; the stay bonus rows are returned by
		// GetPvpStayRewardListForRank.
		return MasterPvpRewardList.FindAll(x => x.Rank == _rankId && x.rewardType == BattleTowerRankRewardData.RewardType.RankupBonus);
	}

	public List<BattleTowerRankRewardData> GetPvpStayRewardListForRank(int _rankId)
	{
		return MasterPvpRewardList.FindAll(x => x.Rank == _rankId && x.rewardType == BattleTowerRankRewardData.RewardType.StayBonus);
	}


	public PvpMonthlyPointMappingData GetPvpMonthlyPointMappingData(int _rank, PvpMonthlyPointMappingData.eBattleResult _result)
	{
		// The rank and the battle result together select one mapping row; the first match is
		// returned.
		return MasterPvpMonthlyPointMappingList.Find(x => x.rank == _rank && x.battleResult == _result);
	}

	public BattleSEData GetBattleSEData(int avatarId, string kindName)
	{
		// Kindname is compared with string ==, so the match is ordinal and case-sensitive.
		return MasterBattleSEList.Find(x => x.AvatarId == avatarId && x.Kindname == kindName);
	}

	public StagingSEData GetStagingSEdData(string id)
	{
		return MasterStagingSEList.Find(x => x.Id == id);
	}

	public AvatarSkeletonData GetAvatarSkeletonData(int avatarId)
	{
		return MasterAvatarSkeletonList.Find(x => x.AvatarId == avatarId);
	}

	public AbilitySceneData GetAbilitySceneData(int abilityId, int jobAvatarId = 0)
	{
		// First tries the row specific to this job avatar. With the default jobAvatarId of 0, this
		// and the fallback search for the same key.
		AbilitySceneData data = MasterAbilitySceneList.Find(x => x.AbilityId == abilityId && x.JobAvatarId == jobAvatarId);
		if ( data != null )
			return data;

		// Falls back to the generic row stored under JobAvatarId 0. For ability 5 and job 12 with
		// no row of its own, the row for ability 5 and job 0 is returned.
		return MasterAbilitySceneList.Find(x => x.AbilityId == abilityId && x.JobAvatarId == 0);
	}

	public SubjugationRaidbossAbilitySceneData GetSubjugationRaidbossAbilitySceneData(int subjugationRaidbossAbilityId)
	{
		return MasterSubjugationRaidbossAbilitySceneList.Find(x => x.SubjugationRaidbossAbilityId == subjugationRaidbossAbilityId);
	}

	public EffectData GetEffectData(int EffectId)
	{
		return MasterEffectList.Find(x => x.EffectId == EffectId);
	}

	public StorySceneData GetStorySceneData(int storyId)
	{
		return MasterStorySceneList.Find(x => x.StoryId == storyId);
	}

	public OpeningSceneData GetOpeningSceneData(int openingId)
	{
		return MasterOpeningSceneList.Find(x => x.OpeningId == openingId);
	}

	public UserExperienceData GetUserExperienceData(int level)
	{
		return MasterUserExperienceList.Find(x => x.Level == level);
	}

	public UserExperienceData GetUserExperienceByExp(int exp)
	{
		// Picks the highest level whose ExperienceNum threshold is at most exp. With thresholds of
		// 0, 100 and 250 for levels 1, 2 and 3, exp 180 gives level 2. If exp is below every
		// threshold, First throws InvalidOperationException.
		return MasterUserExperienceList.FindAll(x => x.ExperienceNum <= exp).OrderByDescending(x => x.Level).First();
	}

	public GuildbattleLeagueData GetGuildbattleLeagueData(int guildbattleLeagueId)
	{
		return MasterGuildbattleLeagueList.Find(x => x.GuildbattleLeagueId == guildbattleLeagueId);
	}

	public GuildbattleLeagueData GetGuildbattleLeagueDataByRank(GuildbattleLeagueData.eType type, int rank)
	{
		// Finds the league of this type whose inclusive rank band, UpperRank through LowerRank,
		// contains the rank.
		return MasterGuildbattleLeagueList.Find(x => x.Type == type && x.UpperRank <= rank && x.LowerRank >= rank);
	}

	public List<GuildbattleLeagueData> GetGuildbattleLeagueListGroupType(GuildbattleLeagueData.eType type)
	{
		return MasterGuildbattleLeagueList.FindAll(x => x.Type == type);
	}

	public List<GuildbattleRewardData> GetGuildbattleRewardList(int guildbattleLeagueId, GuildbattleRewardData.eRewardType rewardType)
	{
		// The league id and the reward type must both match, so one league yields separate lists
		// per reward type.
		return MasterGuildbattleRewardList.FindAll(x => x.guildbattleLeagueId == guildbattleLeagueId && x.rewardType == rewardType);
	}

	public List<GuildbattleRewardData> GetGuildbattleRewardListForGrade(int teamGrade)
	{
		return MasterGuildbattleRewardList.FindAll(x => x.teamGrade == teamGrade);
	}

	public QuestWorldData GetQuestWorldData(int id)
	{
		return MasterQuestWorldList.Find(x => x.QuestWorldId == id);
	}

	public QuestAreaData GetQuestAreaData(int areaId)
	{
		return MasterQuestAreaList.Find(x => x.QuestAreaId == areaId);
	}

	public List<QuestAreaData> GetQuestAreaList(int worldId)
	{
		return MasterQuestAreaList.FindAll(x => x.QuestWorldId == worldId);
	}

	public QuestStageData GetQuestStageData(int id)
	{
		return MasterQuestStageList.Find(x => x.QuestStageId == id);
	}

	public QuestMissionData GetQuestMissionData(int id)
	{
		return MasterQuestMissionList.Find(x => x.QuestMissionId == id);
	}

	public QuestMissionClearRewardData GetQuestMissionClearRewardData(int id)
	{
		return MasterQuestMissionClearRewardList.Find(x => x.QuestMissionClearRewardId == id);
	}

	public QuestAreaClearRewardData GetQuestAreaClearRewardData(int id)
	{
		// The parameter is compared against QuestAreaId, so callers pass an area id.
		return MasterQuestAreaClearRewardList.Find(x => x.QuestAreaId == id);
	}

	public List<QuestAreaClearChoiceRewardData> GetQuestAreaClearChoiceRewardList(int questWorldId)
	{
		return MasterQuestAreaClearChoiceRewardList.FindAll(x => x.QuestWorldId == questWorldId);
	}

	public QuestStageCompleteRewardData GetQuestStageCompleteRewardData(int id)
	{
		// Keyed by quest stage id; returns one completion reward row or null.
		return MasterQuestStageCompleteRewardList.Find(x => x.QuestStageId == id);
	}

	public EnemyData GetEnemyData(int id)
	{
		return MasterEnemyList.Find(x => x.EnemyId == id);
	}

	public float GetEnemyScale(int id)
	{
		EnemyData data = GetEnemyData(id);
		// A missing enemy gives a scale of 0 instead of null, so callers must treat 0 as "no enemy
		// data".
		if (data == null)
		{
			return 0;
		}

		return data.Scale;
	}

	public MissionResultBannerData GetMissionResultBannerData(int id)
	{
		return MasterMissionResultBannerList.Find(x => x.MissionResultBannerId == id);
	}

	public QuestStageBossData GetQuestStageBossData(int questStageId)
	{
		return MasterQuestStageBossList.Find(x => x.QuestStageId == questStageId);
	}

	public QuestJobAvatarMotionData GetQuestJobAvatarMotionData(int jobAvatarId)
	{
		return MasterQuestJobAvatarMotionList.Find(x => x.JobAvatarId == jobAvatarId);
	}

	public MissionRookieData GetMissionRookieData(int id)
	{
		return MasterMissionRookieList.Find(x => x.BeginnerMissionId == id);
	}

	public MissionRookieRewardData GetMissionRookieRewardData(int id)
	{
		return MasterMissionRookieRewardList.Find(x => x.BeginnerMissionRewardId == id);
	}

	public MissionRookieRewardData GetMissionRookieRewardDataFromMissonId(int missionId)
	{
		// Finds the reward through the mission it belongs to (BeginnerMissionId) rather than
		// through its own reward id.
		return MasterMissionRookieRewardList.Find(x => x.BeginnerMissionId == missionId);
	}

	public NormalMissionRewardData GetMissionRewardData(int id)
	{
		// The reward row is keyed by NormalMissionId, the same key that GetNormalMissionData uses.
		return MasterMissionRewardList.Find(x => x.NormalMissionId == id);
	}

	public List<NormalMissionRewardData> GetMissionRewardDataFromCategory(int CategoryId)
	{
		// Filters on AssetCategoryId, the category of the reward asset, not on the mission
		// category.
		return MasterMissionRewardList.FindAll(x => x.AssetCategoryId == CategoryId);
	}

	public NormalMissionCategoryData GetMissionCategoryData(int id)
	{
		return MasterMissionCategoryList.Find(x => x.NormalMissionCategoryId == id);
	}

	public SpecialMissionRewardData GetMissionSpecialRewardData(int id)
	{
		return MasterMissionSpecialRewardList.Find(x => x.SpecialMissionId == id);
	}

	public NormalMissionData GetNormalMissionData(int id)
	{
		return MasterMissionNormalList.Find(x => x.NormalMissionId == id);
	}

	//指定されたカテゴリのNormalMissionリストを取得
	public List<NormalMissionData> GetNormalMissionDataList(int _categoryId)
	{
		return MasterMissionNormalList.FindAll(x => x.NormalMissionCategoryId == _categoryId);
	}

	public LoginBonusData GetLoginBonusData(int _loginBonusId)
	{
		return MasterLoginBonusList.Find(x => x.LoginBonusId == _loginBonusId);
	}
	
	public List<LoginBonusRewardData> GetLoginBonusRewardData(int _loginBonusId)
	{
		// Returns the full reward schedule for the bonus; the overload with a count picks a single
		// day.
		return MasterLoginBonusRewardList.FindAll(x => x.LoginBonusId == _loginBonusId);
	}

	public LoginBonusRewardData GetLoginBonusRewardData(int _loginBonusId, int _count)
	{
		// Requires an exact LoginCount match; a day without a row returns null.
		return MasterLoginBonusRewardList.Find(x => x.LoginBonusId == _loginBonusId && x.LoginCount == _count);
	}
	public List<LoginBonusRewardData> GetLoginBonusPickUpData(int loginBonusId, int count)
	{
		// Upcoming pickup rewards: rows with a login count strictly greater than count and
		// PickupFlg 1. With count 3, flagged rows for days 4, 5 and later are returned, but day 3
		// is not.
		return MasterLoginBonusRewardList.FindAll(x => x.LoginBonusId == loginBonusId && x.LoginCount > count && x.PickupFlg == 1);
	}

//mirage
	public MirageAreaData GetMirageAreaDataFromAreaId(int _areaId)
	{
		return MasterMirageAreaList.Find(x => x.MirageAreaId == _areaId);
	}

	public MirageStageData GetMirageStageDataFromStageId(int _StageId)
	{
		return MasterMirageStageList.Find(x => x.MirageStageId == _StageId);
	}

	public MirageMissionData GetMirageMissionDataFromMissionId(int _MissionId)
	{
		return MasterMirageMissionList.Find(x => x.MirageMissionId == _MissionId);
	}

	public MirageRaidbossData GetMirageRaidbossDataFromRaidbossId(int _RaidbossId)
	{
		// The mirage boss list is keyed by the shared RaidbossId field.
		return MasterMirageRaidbossList.Find(x => x.RaidbossId == _RaidbossId);
	}

	public MirageCompItemDropData GetMirageCompItemDropDataFromCompItemDropId(int _CompItemDropId)
	{
		return MasterMirageCompItemDropList.Find(x => x.MirageCompItemDropId == _CompItemDropId);
	}
	
	public List<MirageCompItemDropData> GetMirageCompItemDropDataFromStageId(int stageId)
	{
		// All drop rows attached to a mirage stage, in list order.
		return MasterMirageCompItemDropList.FindAll(x => x.MirageStageId == stageId);
	}

//full moon
	public FullmoonAreaBossData GetFullmoonAreaBossData(int id)
	{
		return MasterFullmoonAreaBossList.Find(x => x.FullmoonAreaBossId == id);
	}

	public FullmoonRaidbossData GetFullmoonRaidbossData(int id)
	{
		return MasterFullmoonRaidbossList.Find(x => x.FullmoonRaidbossId == id);
	}

	// Metal Rush
	public MetalRushEggData GetMetalRushEggData(int id)
	{
		return MasterMetalRushEggDataList.Find(x => x.EggId == id);
	}

	public MetalRushEggPointData GetMetalRushEggPointData(int id)
	{
		return MasterMetalRushEggPointDataList.Find(x => x.EggPointId == id);
	}

	public MetalRushEggPointData GetMetalRushEggPointDataByWin(int eggid,int winCount)
	{
		// Selects the point row for one egg at an exact win count; an unlisted win count returns
		// null.
		return MasterMetalRushEggPointDataList.Find(x => x.EggId == eggid && x.Win == winCount);
	}

	//hunt
	public HuntData GetHuntData(int id)
	{
		return MasterHuntList.Find(x => x.HuntId == id);
	}
	public HuntMissionData GetHuntMissionData(int id)
	{
		return MasterHuntMissionList.Find(x => x.HuntMissionId == id);
	}
	public HuntScheduleData GetHuntScheduleData(int id)
	{
		// The schedule list is searched by HuntMissionId, so callers pass a hunt mission id here.
		return MasterHuntScheduleList.Find(x => x.HuntMissionId == id);
	}

	//gacha
	public GachaThemeData GetGachaThemeData(int themeId)
	{
		return MasterGachaThemeList.Find(x =>x.GachaThemeId == themeId);
	}

	public GachaThemePriceTypeData GetGachaThemePriceTypeData(int gachaThemeId ,GachaThemePriceTypeData.ASSET_VALUE assetValue)
	{
		// Returns the first matching row whether or not it is flagged as deleted, unlike
		// IsGachaThemePriceTypeData.
		return MasterGachaThemePriceTypeList.Find(x => x.GachaThemeId == gachaThemeId  && x.AssetValue == assetValue);	}

	//ガチャテーマに指定の消費アイテムが入っているか
	public bool IsGachaThemePriceTypeData(int gachaThemeId ,GachaThemePriceTypeData.ASSET_VALUE assetValue)
	{
		// Matches only rows that are not deleted (DeleteFlg 0), as the gacha buttons check.
		GachaThemePriceTypeData data = MasterGachaThemePriceTypeList.Find(x => {
			if ( x.GachaThemeId == gachaThemeId  
				&& x.AssetValue == assetValue
				&& x.DeleteFlg == 0){
				return true;
			}
			return false;
		});
		
		// Only the presence of a row matters; the row found is discarded.
		return data != null;
	}

	public AvatarGachaJobMappingData GetAvatarGachaJobMappingData(int gachaThemaId)
	{
		return AvatarGachaJobMappingList.Find(x =>x.GachaThemeId == gachaThemaId);
	}

	public AvalonGachaJobMappingData GetAvalonGachaJobMappingData(int gachaThemeId)
	{
		// Matches the first mapping whose GachaThemeIdList contains the theme. If a theme appears
		// in several mappings, the earlier one wins.
		return AvalonGachaJobMappingList.Find(x =>x.GachaThemeIdList.Contains(gachaThemeId));
	}

	public LocalGachaSR10Data GetLocalGachaSR10Data(int localId)
	{
		return LocalGachaSR10List.Find(x =>x.GachaSr10LocalId == localId);
	}
		
	public GachaTopData GetGachaTopData(int topId)
	{
		return MasterGachaTopList.Find(x =>x.GachaTopId == topId);
	}
	
	// 無限ガチャ用マスターデータ
	public AvalonGachaData GetAvalonGachaData(int stepNum, bool isLoop = true)
	{
		// The maximum is read from the last element, which assumes the list is in ascending
		// StepNum order; an empty list makes the index -1 and throws.
		int maxStepNum = MasterAvalonGachaList[MasterAvalonGachaList.Count -1].StepNum;
		// With a maximum of 5, step 8 is clamped to 5 when isLoop is true. When isLoop is false,
		// step 8 is searched as is and yields null.
		if ( isLoop && maxStepNum <  stepNum)	//ループ有効時は現在の最大ステップ以上は最大ステップのデータを返す
		{
			stepNum = maxStepNum;
		}
		// The theme is not checked, so the first row with this step in any theme is returned.
		return MasterAvalonGachaList.Find(x => x.StepNum == stepNum);
	}

	// ガチャテーマの無限ガチャ用マスターデータを取得
	public AvalonGachaData GetAvalonGachaData(int gachaThemeId, int stepNum)
	{
		// Scoped to one theme and not clamped; a step beyond that theme's rows returns null.
		return MasterAvalonGachaList.Find(x => x.GachaThemeId == gachaThemeId && x.StepNum == stepNum);
	}
}
