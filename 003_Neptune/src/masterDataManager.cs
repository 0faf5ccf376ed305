/*
 * Gathers on one Unity MonoBehaviour the game's master data tables, the plan that ties each table
 * file to its list field, cached server responses, per-user state and screen settings. Each
 * MasterFileSettings entry pairs a LoadMasterType with a field name given as a string, a path
 * under DataFolderPath.GameResource or DataFolderPath.GameInstalled, and flags for streaming,
 * encryption and clearing before adding. The public List fields spelled by those strings are the
 * tables those entries point at. A private count, coroutine list, per-type flag dictionary and
 * wait flag sit beside the tables for load tracking, while static fields hold card sort filters,
 * the API parameter and scene animation data at type level.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// マスターデータ管理用クラス
/// </summary>
public partial class masterDataManager : MonoBehaviour
{
    /// <summary>
    /// テンポラリデータ
    /// </summary>
    public UserTemporary userTemporary;

    /// <summary>
    /// APアクセスパラメータ
    /// </summary>
    static public APIAccessParameter Parameter = null;

    /// <summary>
    /// SerializeField lets Unity store this private shader reference and show it in the Inspector.
    /// With no initializer it stays null unless it is assigned there or from code.
    /// </summary>
    [SerializeField]
    private Shader Shader_GrayScale;

    /// <summary>
    /// Set the same way as the other two shader slots. The class gives it no default, so any code
    /// that uses it has to allow for an Inspector slot that was left empty.
    /// </summary>
    [SerializeField]
    private Shader Shader_TransparentColored;

    /// <summary>
    /// The third Inspector-assigned shader. All three are private, so only members of this class
    /// can read them.
    /// </summary>
    [SerializeField]
    private Shader Shader_SpineEtcAlphaClip;

    /// <summary>
    /// The load list of the master data, built by LoadSettings on first use.
    /// </summary>
    private List<MasterSetting> MasterSettings;

    /// <summary>
    /// The master data files. Each entry's TypeMasterDataElementName is
    /// spelled exactly like one of the list fields declared below. Renaming a field therefore means
    /// changing the matching string here too.
    /// </summary>
    private List<MasterSetting> MasterFileSettings = new List<MasterSetting>() {
        new MasterSetting() { Type = LoadMasterType.Card, TypeMasterDataElementName = "MasterCardList", JsonFilePath = DataFolderPath.GameResource + "/M_CARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true},
        new MasterSetting() { Type = LoadMasterType.CardSeries, TypeMasterDataElementName = "MasterCardSeriesList", JsonFilePath = DataFolderPath.GameResource + "/M_CARD_SERIES", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.CardDivide, TypeMasterDataElementName = "MasterCardDivideList", JsonFilePath = DataFolderPath.GameResource + "/M_CARD_DIVIDE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.CardSkill, TypeMasterDataElementName = "MasterCardSkillList", JsonFilePath = DataFolderPath.GameResource + "/M_CARD_SKILL", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.CardSkillNeedAsset, TypeMasterDataElementName = "MasterCardSkillNeedAssetList", JsonFilePath = DataFolderPath.GameResource + "/M_CARD_SKILL_NEED_ASSET", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.CardEvolution, TypeMasterDataElementName = "MasterCardEvolutionList", JsonFilePath = DataFolderPath.GameResource + "/M_CARD_EVOLUTION", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.CardEvolutionNeedAsset, TypeMasterDataElementName = "MasterCardEvolutionNeedAssetList", JsonFilePath = DataFolderPath.GameResource + "/M_CARD_EVOLUTION_NEED_ASSET", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.CardExperience, TypeMasterDataElementName = "MasterCardExperienceList", JsonFilePath = DataFolderPath.GameResource + "/M_CARD_EXPERIENCE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.CardSkillEffect, TypeMasterDataElementName = "MasterSkillEffectList", JsonFilePath = DataFolderPath.GameResource + "/M_CARD_SKILL_EFFECT", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.Job, TypeMasterDataElementName = "MasterJobList", JsonFilePath = DataFolderPath.GameInstalled + "/M_JOB", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.Ability, TypeMasterDataElementName = "MasterAbilityList", JsonFilePath = DataFolderPath.GameResource + "/M_ABILITY", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.AbilityEffect, TypeMasterDataElementName = "MasterAbilityEffectList", JsonFilePath = DataFolderPath.GameResource + "/M_ABILITY_EFFECT", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.AbilityEffectType, TypeMasterDataElementName = "MasterAbilityEffectTypeList", JsonFilePath = DataFolderPath.GameResource + "/M_ABILITY_EFFECT_TYPE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.AbilityEffectTypeMessage, TypeMasterDataElementName = "MasterAbilityEffectTypeMessageList", JsonFilePath = DataFolderPath.GameResource + "/M_ABILITY_EFFECT_TYPE_MESSAGE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.JobRelation, TypeMasterDataElementName = "MasterJobRelationList", JsonFilePath = DataFolderPath.GameResource + "/M_JOB_RELATION", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.JobExperience, TypeMasterDataElementName = "MasterJobExperienceList", JsonFilePath = DataFolderPath.GameResource + "/M_JOB_EXPERIENCE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.JobAvatar, TypeMasterDataElementName = "MasterJobAvatarList", JsonFilePath = DataFolderPath.GameInstalled + "/M_JOB_AVATAR", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.JobTypeBonus, TypeMasterDataElementName = "MasterJobTypeBonusList", JsonFilePath = DataFolderPath.GameInstalled + "/M_JOB_TYPE_BONUS", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.JobTypeBonusRank, TypeMasterDataElementName = "MasterJobTypeBonusRankList", JsonFilePath = DataFolderPath.GameInstalled + "/M_JOB_TYPE_BONUS_RANK", IsStreamFile = false,IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.Item, TypeMasterDataElementName = "MasterItemList", JsonFilePath = DataFolderPath.GameResource + "/M_ITEM", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.BattleTowerRank, TypeMasterDataElementName = "MasterBattleRankList", JsonFilePath = DataFolderPath.GameResource + "/M_BATTLE_RANK", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.Trophy, TypeMasterDataElementName = "MasterTrophyList", JsonFilePath = DataFolderPath.GameResource + "/M_TROPHY", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.TeamRole, TypeMasterDataElementName = "MasterTeamRoleList", JsonFilePath = DataFolderPath.GameResource + "/M_TEAM_ROLE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.TeamEffect, TypeMasterDataElementName = "MasterTeamEffectList", JsonFilePath = DataFolderPath.GameResource + "/M_TEAM_EFFECT", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.TeamAdditionalMember, TypeMasterDataElementName = "MasterTeamAdditionalMemberList", JsonFilePath = DataFolderPath.GameResource + "/M_TEAM_ADDITIONAL_MEMBER", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GuildbattleTime, TypeMasterDataElementName = "MasterGuildbattleTimeList", JsonFilePath = DataFolderPath.GameResource + "/M_GUILDBATTLE_TIME", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.Raidboss, TypeMasterDataElementName = "MasterRaidbossList", JsonFilePath = DataFolderPath.GameResource + "/M_RAIDBOSS", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.RaidbossReward, TypeMasterDataElementName = "MasterRaidbossRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_RAIDBOSS_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.RareRaidboss, TypeMasterDataElementName = "MasterRareRaidbossList", JsonFilePath = DataFolderPath.GameResource + "/M_RARE_RAIDBOSS", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.RareRaidbossEvent, TypeMasterDataElementName = "MasterRaidbossEventList", JsonFilePath = DataFolderPath.GameResource + "/M_RARE_RAIDBOSS_EVENT", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.RareRaidbossLeague, TypeMasterDataElementName = "MasterRaidbossLeagueList", JsonFilePath = DataFolderPath.GameResource + "/M_RARE_RAIDBOSS_LEAGUE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.RareRaidbossFirstAttackRankReward, TypeMasterDataElementName = "MasterRareRaidbossFirstAttackRankRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_RARE_RAIDBOSS_FIRST_ATTACK_RANK_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.RareRaidbossRaidPointRankReward, TypeMasterDataElementName = "MasterRareRaidbossRaidPointRankRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_RARE_RAIDBOSS_RAID_POINT_RANK_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.PlatinaRaidboss, TypeMasterDataElementName = "MasterPlatinaRaidbossList", JsonFilePath = DataFolderPath.GameResource + "/M_PLATINA_RAIDBOSS", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.PlatinaRaidbossReward, TypeMasterDataElementName = "MasterPlatinaRaidbossRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_PLATINA_RAIDBOSS_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.PlatinaRaidbossSchedule, TypeMasterDataElementName = "MasterPlatinaRaidbossScheduleList", JsonFilePath = DataFolderPath.GameResource + "/M_PLATINA_RAIDBOSS_SCHEDULE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.RaidQuest, TypeMasterDataElementName = "MasterQuestRaidBossList", JsonFilePath = DataFolderPath.GameResource + "/M_QUEST_RAID", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.BattleTowerReward, TypeMasterDataElementName = "MasterPvpRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_PVP_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.PvpMonthlyPointMapping, TypeMasterDataElementName = "MasterPvpMonthlyPointMappingList", JsonFilePath = DataFolderPath.GameResource + "/M_PVP_MONTHLY_POINT_MAPPING", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.BattleTowerWinCountReward, TypeMasterDataElementName = "MasterBattleTowerWinCountRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_BATTLE_TOWER_WIN_COUNT_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.BattleSE, TypeMasterDataElementName = "MasterBattleSEList", JsonFilePath = DataFolderPath.GameResource + "/M_BATTLE_SE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StagingSE, TypeMasterDataElementName = "MasterStagingSEList", JsonFilePath = DataFolderPath.GameResource + "/M_STAGING_SE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.AvatarSkeleton, TypeMasterDataElementName = "MasterAvatarSkeletonList", JsonFilePath = DataFolderPath.GameInstalled + "/M_AVATAR_SKELETON", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.AbilityScene, TypeMasterDataElementName = "MasterAbilitySceneList", JsonFilePath = DataFolderPath.GameResource + "/M_ABILITY_SCENE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
		new MasterSetting() { Type = LoadMasterType.SubjugationRaidbossAbilityScene, TypeMasterDataElementName = "MasterSubjugationRaidbossAbilitySceneList", JsonFilePath = DataFolderPath.GameResource + "/M_SUBJUGATION_RAIDBOSS_ABILITY_SCENE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.Effect, TypeMasterDataElementName = "MasterEffectList", JsonFilePath = DataFolderPath.GameResource + "/M_EFFECT", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryScene, TypeMasterDataElementName = "MasterStorySceneList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_SCENE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.OpeningScene, TypeMasterDataElementName = "MasterOpeningSceneList", JsonFilePath = DataFolderPath.GameResource + "/M_OPENING_SCENE",IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GachaScene, TypeMasterDataElementName = "MasterGachaSceneDataList", JsonFilePath = DataFolderPath.GameResource + "/M_GACHA_SCENE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GachaLocalBall, TypeMasterDataElementName = "MasterGachaLocalBallDataList", JsonFilePath = DataFolderPath.GameResource + "/M_GACHA_LOCAL_BALL", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GachaLocalDischarge, TypeMasterDataElementName = "MasterGachaLocalDischargeList", JsonFilePath = DataFolderPath.GameResource + "/M_GACHA_LOCAL_DISCHARGE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GachaLocalOp, TypeMasterDataElementName = "MasterGachaLocalOpList", JsonFilePath = DataFolderPath.GameResource + "/M_GACHA_LOCAL_OP", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.SocialDialogMessage, TypeMasterDataElementName = "MasterSocialDialogMessageList", JsonFilePath = DataFolderPath.GameResource + "/M_SOCIAL_DIALOG_MESSAGE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.ValidateDialogMessage, TypeMasterDataElementName = "MasterValidateDialogMessageList", JsonFilePath = DataFolderPath.GameResource + "/M_VALIDATE_DIALOG_MESSAGE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.ErrorDialogMessage, TypeMasterDataElementName = "MasterErrorDialogMessageList", JsonFilePath = DataFolderPath.GameResource + "/M_ERROR_DIALOG_MESSAGE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.EnemyGroup, TypeMasterDataElementName = "MasterEnemyGroupList", JsonFilePath = DataFolderPath.GameResource + "/M_ENEMY_GROUP", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.Monitor, TypeMasterDataElementName = "MasterMonitorList", JsonFilePath = DataFolderPath.GameResource + "/M_MONITOR", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.QuestLocalEffect, TypeMasterDataElementName = "MasterQuestLocalEffectList", JsonFilePath = DataFolderPath.GameResource + "/M_QUEST_LOCAL_EFFECT", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.QuestLocalEffectExtend, TypeMasterDataElementName = "MasterQuestLocalEffectExtendList", JsonFilePath = DataFolderPath.GameResource + "/M_QUEST_LOCAL_EFFECT_EXTEND", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.NgWord, TypeMasterDataElementName = "MasterNgWordList", JsonFilePath = DataFolderPath.GameResource + "/M_NG_WORD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.UserExperience, TypeMasterDataElementName = "MasterUserExperienceList", JsonFilePath = DataFolderPath.GameResource + "/M_USER_EXPERIENCE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GuildbattleLeague, TypeMasterDataElementName = "MasterGuildbattleLeagueList", JsonFilePath = DataFolderPath.GameResource + "/M_GUILDBATTLE_LEAGUE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GuildbattleReward, TypeMasterDataElementName = "MasterGuildbattleRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_GUILDBATTLE_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.QuestWorld, TypeMasterDataElementName = "MasterQuestWorldList", JsonFilePath = DataFolderPath.GameResource + "/M_QUEST_WORLD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.QuestArea, TypeMasterDataElementName = "MasterQuestAreaList", JsonFilePath = DataFolderPath.GameResource + "/M_QUEST_AREA", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.QuestStage, TypeMasterDataElementName = "MasterQuestStageList", JsonFilePath = DataFolderPath.GameResource + "/M_QUEST_STAGE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.QuestMission, TypeMasterDataElementName = "MasterQuestMissionList", JsonFilePath = DataFolderPath.GameResource + "/M_QUEST_MISSION", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.QuestMissionClearReward, TypeMasterDataElementName = "MasterQuestMissionClearRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_QUEST_MISSION_CLEAR_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.QuestAreaClearReward, TypeMasterDataElementName = "MasterQuestAreaClearRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_QUEST_AREA_CLEAR_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.QuestAreaClearChoiceReward, TypeMasterDataElementName = "MasterQuestAreaClearChoiceRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_QUEST_AREA_CLEAR_CHOICE_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.QuestStageCompleteReward, TypeMasterDataElementName = "MasterQuestStageCompleteRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_QUEST_STAGE_COMPLETE_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.Enemy, TypeMasterDataElementName = "MasterEnemyList", JsonFilePath = DataFolderPath.GameResource + "/M_ENEMY", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MissionResultBanner, TypeMasterDataElementName = "MasterMissionResultBannerList", JsonFilePath = DataFolderPath.GameResource + "/M_MISSION_RESULT_BANNER", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.QuestStageBoss, TypeMasterDataElementName = "MasterQuestStageBossList", JsonFilePath = DataFolderPath.GameResource + "/M_QUEST_STAGE_BOSS", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.QuestJobAvatarMotion, TypeMasterDataElementName = "MasterQuestJobAvatarMotionList", JsonFilePath = DataFolderPath.GameResource + "/M_QUEST_JOB_AVATAR_MOTION", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MissionRookie, TypeMasterDataElementName = "MasterMissionRookieList", JsonFilePath = DataFolderPath.GameResource + "/M_MISSION_ROOKIE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MissionRookieReward, TypeMasterDataElementName = "MasterMissionRookieRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_MISSION_ROOKIE_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MissionReward, TypeMasterDataElementName = "MasterMissionRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_MISSION_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MissionCategory, TypeMasterDataElementName = "MasterMissionCategoryList", JsonFilePath = DataFolderPath.GameResource + "/M_MISSION_CATEGORY", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MissionSpecialReward, TypeMasterDataElementName = "MasterMissionSpecialRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_MISSION_SPECIAL_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MissionNormal, TypeMasterDataElementName = "MasterMissionNormalList", JsonFilePath = DataFolderPath.GameResource + "/M_MISSION_NORMAL", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.LoginBonus, TypeMasterDataElementName = "MasterLoginBonusList", JsonFilePath = DataFolderPath.GameResource + "/M_LOGIN_BONUS", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.LoginBonusReward, TypeMasterDataElementName = "MasterLoginBonusRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_LOGIN_BONUS_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.LoginBonusCampaign, TypeMasterDataElementName = "MasterLoginBonusLocalCampaignList", JsonFilePath = DataFolderPath.GameResource + "/M_LOGIN_BONUS_LOCAL_CAMPAIGN", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MirageArea, TypeMasterDataElementName = "MasterMirageAreaList", JsonFilePath = DataFolderPath.GameResource + "/M_MIRAGE_AREA", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MirageStage, TypeMasterDataElementName = "MasterMirageStageList", JsonFilePath = DataFolderPath.GameResource + "/M_MIRAGE_STAGE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MirageMission, TypeMasterDataElementName = "MasterMirageMissionList", JsonFilePath = DataFolderPath.GameResource + "/M_MIRAGE_MISSION", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MirageRaidboss, TypeMasterDataElementName = "MasterMirageRaidbossList", JsonFilePath = DataFolderPath.GameResource + "/M_MIRAGE_RAIDBOSS", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MirageCompItemDrop, TypeMasterDataElementName = "MasterMirageCompItemDropList", JsonFilePath = DataFolderPath.GameResource + "/M_MIRAGE_COMP_ITEM_DROP", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.FullmoonAreaBoss, TypeMasterDataElementName = "MasterFullmoonAreaBossList", JsonFilePath = DataFolderPath.GameResource + "/M_FULLMOON_AREA_BOSS", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.FullmoonRaidboss, TypeMasterDataElementName = "MasterFullmoonRaidbossList", JsonFilePath = DataFolderPath.GameResource + "/M_FULLMOON_RAIDBOSS", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MetalRushEgg, TypeMasterDataElementName = "MasterMetalRushEggDataList", JsonFilePath = DataFolderPath.GameResource + "/M_METAL_RUSH_EGG", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MetalRushEggPoint, TypeMasterDataElementName = "MasterMetalRushEggPointDataList", JsonFilePath = DataFolderPath.GameResource + "/M_METAL_RUSH_EGG_POINT", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.Hunt, TypeMasterDataElementName = "MasterHuntList", JsonFilePath = DataFolderPath.GameResource + "/M_HUNT", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.HuntMission, TypeMasterDataElementName = "MasterHuntMissionList", JsonFilePath = DataFolderPath.GameResource + "/M_HUNT_MISSION", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.HuntSchedule, TypeMasterDataElementName = "MasterHuntScheduleList", JsonFilePath = DataFolderPath.GameResource + "/M_HUNT_SCHEDULE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GachaTheme, TypeMasterDataElementName = "MasterGachaThemeList", JsonFilePath = DataFolderPath.GameResource + "/M_GACHA_THEME", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GachaThemePriceType, TypeMasterDataElementName = "MasterGachaThemePriceTypeList", JsonFilePath = DataFolderPath.GameResource + "/M_GACHA_THEME_PRICE_TYPE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.AvatarGachaJobMapping, TypeMasterDataElementName = "AvatarGachaJobMappingList", JsonFilePath = DataFolderPath.GameResource + "/M_AVATAR_GACHA_JOB_MAPPING", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.AvalonGachaJobMapping, TypeMasterDataElementName = "AvalonGachaJobMappingList", JsonFilePath = DataFolderPath.GameResource + "/M_AVALON_GACHA_JOB_MAPPING", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.LocalGachaSR10, TypeMasterDataElementName = "LocalGachaSR10List", JsonFilePath = DataFolderPath.GameResource + "/M_LOCAL_GACHA_SR10", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GachaTop, TypeMasterDataElementName = "MasterGachaTopList", JsonFilePath = DataFolderPath.GameResource + "/M_GACHA_TOP", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.AvalonGacha, TypeMasterDataElementName = "MasterAvalonGachaList", JsonFilePath = DataFolderPath.GameResource + "/M_AVALON_GACHA", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GachaLocalAvalonInfo, TypeMasterDataElementName = "MasterGachaLocalAvalonInfoList", JsonFilePath = DataFolderPath.GameResource + "/M_GACHA_LOCAL_AVALON_INFO", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GachaLocalLimit, TypeMasterDataElementName = "MasterGachaLocalLimitList", JsonFilePath = DataFolderPath.GameResource + "/M_GACHA_LOCAL_LIMIT", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.Omega72Gacha, TypeMasterDataElementName = "MasterOmega72GachaList", JsonFilePath = DataFolderPath.GameResource + "/M_OMEGA_72", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GachaLocalOpMapping, TypeMasterDataElementName = "GachaLocalOpMappingList", JsonFilePath = DataFolderPath.GameResource + "/M_GACHA_LOCAL_OP_MAPPING", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GachaLocalStep, TypeMasterDataElementName = "MasterGachaLocalStepList", JsonFilePath = DataFolderPath.GameResource + "/M_GACHA_LOCAL_STEP", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MasterCardSkillShow, TypeMasterDataElementName = "MasterCardSkillShowList", JsonFilePath = DataFolderPath.GameResource + "/M_CARD_SKILL_SHOW", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.AbilityText, TypeMasterDataElementName = "MasterAbilityTextList", JsonFilePath = DataFolderPath.GameResource + "/M_ABILITY_TEXT", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true},
        new MasterSetting() { Type = LoadMasterType.GvgLocalEventResources, TypeMasterDataElementName = "MasterGvgLocalEventResourcesList", JsonFilePath = DataFolderPath.GameResource + "/M_GVG_LOCAL_EVENT_RESOURCES", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.SimpleMessage, TypeMasterDataElementName = "MasterSimpleMessageList", JsonFilePath = DataFolderPath.GameResource + "/M_SIMPLE_MESSAGE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
		new MasterSetting() { Type = LoadMasterType.SimpleMessage, TypeMasterDataElementName = "MasterSimpleMessageAvalonWarList", JsonFilePath = DataFolderPath.GameInstalled + "/M_SIMPLE_MESSAGE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = false },
        new MasterSetting() { Type = LoadMasterType.SimpleNumber, TypeMasterDataElementName = "MasterSimpleNumberList", JsonFilePath = DataFolderPath.GameResource + "/M_SIMPLE_NUMBER", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.SimpleBgm, TypeMasterDataElementName = "MasterSimpleBgmList", JsonFilePath = DataFolderPath.GameResource + "/M_SIMPLE_BGM", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.SimpleSe, TypeMasterDataElementName = "MasterSimpleSeList", JsonFilePath = DataFolderPath.GameResource + "/M_SIMPLE_SE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
		new MasterSetting() { Type = LoadMasterType.SimpleNumber, TypeMasterDataElementName = "MasterSimpleNumberAvalonWarList", JsonFilePath = DataFolderPath.GameInstalled + "/M_SIMPLE_NUMBER", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = false },
        new MasterSetting() { Type = LoadMasterType.SimpleJson, TypeMasterDataElementName = "MasterSimpleJsonList", JsonFilePath = DataFolderPath.GameResource + "/M_SIMPLE_JSON", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.SimpleJsonResponse, TypeMasterDataElementName = "MasterSimpleJsonResponseList", JsonFilePath = DataFolderPath.GameResource + "/M_SIMPLE_JSON_REQUEST", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.WebviewUrl, TypeMasterDataElementName = "MasterWebviewUrlList", JsonFilePath = DataFolderPath.GameResource + "/M_WEBVIEW_URL", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryLocalBgm, TypeMasterDataElementName = "MasterStoryLocalBgmList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_LOCAL_BGM", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryLocalNpcList, TypeMasterDataElementName = "MasterStoryLocalNpcListList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_LOCAL_NPC_LIST", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryLocalMovieCategory, TypeMasterDataElementName = "MasterStoryLocalMovieCategoryList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_LOCAL_MOVIE_CATEGORY", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryLocalMovie, TypeMasterDataElementName = "MasterStoryLocalMovieList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_LOCAL_MOVIE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryQuestStageClearReward, TypeMasterDataElementName = "MasterStoryQuestStageClearRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_QUEST_STAGE_CLEAR_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryQuestMission, TypeMasterDataElementName = "MasterStoryQuestMissionList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_QUEST_MISSION", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryQuestArea, TypeMasterDataElementName = "MasterStoryQuestAreaList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_QUEST_AREA", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryQuestAttendCharacter, TypeMasterDataElementName = "MasterStoryQuestAttendCharacterList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_QUEST_ATTEND_CHARACTER", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryQuestMovie, TypeMasterDataElementName = "MasterStoryQuestMovieList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_QUEST_MOVIE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryQuestNpc, TypeMasterDataElementName = "MasterStoryQuestNpcList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_QUEST_NPC", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryQuestStage, TypeMasterDataElementName = "MasterStoryQuestStageList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_QUEST_STAGE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryTalk, TypeMasterDataElementName = "MasterStoryTalkDataList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_TALK", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.StoryQuestStageBoss, TypeMasterDataElementName = "MasterStoryQuestStageBossList", JsonFilePath = DataFolderPath.GameResource + "/M_STORY_QUEST_STAGE_BOSS", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.LoadingImage, TypeMasterDataElementName = "MasterLoadingImageList", JsonFilePath = DataFolderPath.GameResource + "/M_LOADING_IMAGE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.ChatStamp, TypeMasterDataElementName = "MasterChatStampList", JsonFilePath = DataFolderPath.GameResource + "/M_CHAT_STAMP", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.ChatFixedPhrase, TypeMasterDataElementName = "MasterChatFixedPhraseList", JsonFilePath = DataFolderPath.GameResource + "/M_CHAT_FIXED_PHRASE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GuiScreen, TypeMasterDataElementName = "MasterGuiScreenList", JsonFilePath = DataFolderPath.GameResource + "/M_GUI_SCREEN", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GuiDialog, TypeMasterDataElementName = "MasterGuiDialogList", JsonFilePath = DataFolderPath.GameResource + "/M_GUI_DIALOG", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.RankingRankPointMapping, TypeMasterDataElementName = "MasterRankingRankPointMappingList", JsonFilePath = DataFolderPath.GameResource + "/M_RANKING_RANK_POINT_MAPPING", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.ExtendReward, TypeMasterDataElementName = "MasterExtendRewardList", JsonFilePath = DataFolderPath.GameResource + "/M_EXTEND_REWARD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.ExtendReward, TypeMasterDataElementName = "MasterExtendRewardGachaList", JsonFilePath = DataFolderPath.GameResource + "/M_EXTEND_REWARD_GACHA", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.ExtendStartEndTime, TypeMasterDataElementName = "MasterExtendStartEndTimeList", JsonFilePath = DataFolderPath.GameResource + "/M_EXTEND_START_END_TIME", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        // M_GENERAL_ASSET_BUNDLEのみ、例外
        new MasterSetting() { Type = LoadMasterType.GeneralAssetBundle, TypeMasterDataElementName = "MasterGeneralAssetBundleList", JsonFilePath = DataFolderPath.GameInstalled + "/M_GENERAL_ASSET_BUNDLE", IsStreamFile = false, IsEncrypt = false, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.MaintenanceVersion, TypeMasterDataElementName = "MasterMaintenanceVersionList", JsonFilePath = DataFolderPath.GameResource + "/M_MAINTENANCE_VERSION", IsStreamFile = false, IsEncrypt = true,ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.HomeLocalTopBg, TypeMasterDataElementName = "MasterHomeLocalTopBgList", JsonFilePath = DataFolderPath.GameResource + "/M_HOME_LOCAL_TOPBG", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.GuildBattleLocalSubjugationEventMovie, TypeMasterDataElementName = "MasterGuildBattleLocalSubjugationEventMovieList", JsonFilePath = DataFolderPath.GameResource + "/M_GUILD_BATTLE_LOCAL_SUBJUGATION_EVENT_MOVIE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true},
        new MasterSetting() { Type = LoadMasterType.EventLocalMovie, TypeMasterDataElementName = "MasterEventLocalMovieList", JsonFilePath = DataFolderPath.GameResource + "/M_EVENT_LOCAL_MOVIE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.HomeLocalNotice, TypeMasterDataElementName = "MasterHomeLocalNoticeList", JsonFilePath = DataFolderPath.GameResource + "/M_HOME_LOCAL_NOTICE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.ShopPurchase, TypeMasterDataElementName = "MasterShopPurchaseList", JsonFilePath = DataFolderPath.GameResource + "/M_SHOP_PURCHASE", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true },
        new MasterSetting() { Type = LoadMasterType.AssetDownload, TypeMasterDataElementName = "MasterAssetDownloadList", JsonFilePath = DataFolderPath.GameResource + "/M_ASSET_DOWNLOAD", IsStreamFile = false, IsEncrypt = true, ClearAndAdd = true }
    };

    /// <summary>
    /// Paired by name with the first MasterFileSettings entry, LoadMasterType.Card, whose path is
    /// DataFolderPath.GameResource plus "/M_CARD" with IsEncrypt and ClearAndAdd both true. Like
    /// every table field here it has no initializer, so reading it before assignment gives null
    /// rather than an empty list.
    /// </summary>
    public List<CardData> MasterCardList;
    /// <summary>
    /// Named by the CardSeries entry, which points at M_CARD_SERIES under GameResource with the
    /// same flag values as the card table.
    /// </summary>
    public List<CardSeriesData> MasterCardSeriesList;
    /// <summary>
    /// Paired with LoadMasterType.CardDivide and the file M_CARD_DIVIDE.
    /// </summary>
    public List<CardDivideData> MasterCardDivideList;
    /// <summary>
    /// Target of the CardSkill entry. MasterSkillEffectList and MasterCardSkillShowList hold other
    /// skill tables, each named by its own setting and file.
    /// </summary>
    public List<CardSkillData> MasterCardSkillList;
    /// <summary>
    /// Matches the CardSkillNeedAsset entry and M_CARD_SKILL_NEED_ASSET. Its element type follows
    /// the same pattern as its name, CardSkillNeedAssetData.
    /// </summary>
    public List<CardSkillNeedAssetData> MasterCardSkillNeedAssetList;
    /// <summary>
    /// Named by the CardEvolution entry. The asset table for evolution sits in the next field under
    /// its own setting.
    /// </summary>
    public List<CardEvolutionData> MasterCardEvolutionList;
    /// <summary>
    /// Paired with CardEvolutionNeedAsset and M_CARD_EVOLUTION_NEED_ASSET under GameResource.
    /// </summary>
    public List<CardEvolutionNeedAssetData> MasterCardEvolutionNeedAssetList;
    /// <summary>
    /// Target of the CardExperience entry, which reads M_CARD_EXPERIENCE.
    /// </summary>
    public List<CardExperienceData> MasterCardExperienceList;
    /// <summary>
    /// Named by the CardSkillEffect entry, even though this field leaves out the word Card. The
    /// enum member and the field name do not have to agree, because the string
    /// "MasterSkillEffectList" alone links the two.
    /// </summary>
    public List<CardSkillEffectData> MasterSkillEffectList;
    /// <summary>
    /// One of eight entries whose path starts at DataFolderPath.GameInstalled instead of
    /// GameResource. The eight are M_JOB, M_JOB_AVATAR, M_JOB_TYPE_BONUS, M_JOB_TYPE_BONUS_RANK,
    /// M_AVATAR_SKELETON, the AvalonWar copies of M_SIMPLE_MESSAGE and M_SIMPLE_NUMBER, and
    /// M_GENERAL_ASSET_BUNDLE.
    /// </summary>
    public List<JobData> MasterJobList;
    /// <summary>
    /// Named by the Ability entry, which reads M_ABILITY under GameResource.
    /// </summary>
    public List<AbilityData> MasterAbilityList;
    /// <summary>
    /// Paired with AbilityEffect and M_ABILITY_EFFECT. The effect type and its message text live in
    /// the next two fields.
    /// </summary>
    public List<AbilityEffectData> MasterAbilityEffectList;
    /// <summary>
    /// Target of AbilityEffectType, which reads M_ABILITY_EFFECT_TYPE.
    /// </summary>
    public List<AbilityEffectTypeData> MasterAbilityEffectTypeList;
    /// <summary>
    /// Named by AbilityEffectTypeMessage, the M_ABILITY_EFFECT_TYPE_MESSAGE file.
    /// </summary>
    public List<AbilityEffectTypeMessageData> MasterAbilityEffectTypeMessageList;
    /// <summary>
    /// Its JobRelation setting uses GameResource, unlike M_JOB, which is read from GameInstalled.
    /// </summary>
    public List<JobRelationData> MasterJobRelationList;
    /// <summary>
    /// Paired with JobExperience and M_JOB_EXPERIENCE under GameResource.
    /// </summary>
    public List<JobExperienceData> MasterJobExperienceList;
    /// <summary>
    /// Named by the JobAvatar entry, whose file M_JOB_AVATAR lives under GameInstalled.
    /// </summary>
    public List<JobAvatarData> MasterJobAvatarList;
    /// <summary>
    /// Target of JobTypeBonus, M_JOB_TYPE_BONUS, also under GameInstalled.
    /// </summary>
    public List<JobTypeBonusData> MasterJobTypeBonusList;
    /// <summary>
    /// Paired with JobTypeBonusRank, M_JOB_TYPE_BONUS_RANK. The rank table and its base table both
    /// use GameInstalled paths.
    /// </summary>
    public List<JobTypeBonusRankData> MasterJobTypeBonusRankList;
    /// <summary>
    /// Named by the Item entry, which reads M_ITEM.
    /// </summary>
    public List<ItemData> MasterItemList;
    /// <summary>
    /// Paired with LoadMasterType.BattleTowerRank. The field, the file M_BATTLE_RANK and the enum
    /// member each use a different name, so search for the TypeMasterDataElementName string to find
    /// the entry that fills this list.
    /// </summary>
    public List<BattleTowerRankData> MasterBattleRankList;
    /// <summary>
    /// Target of the Trophy entry, M_TROPHY.
    /// </summary>
    public List<TrophyData> MasterTrophyList;
    /// <summary>
    /// Named by TeamRole, reading M_TEAM_ROLE. The next two fields hold the other team tables.
    /// </summary>
    public List<TeamRoleData> MasterTeamRoleList;
    /// <summary>
    /// Paired with TeamEffect and M_TEAM_EFFECT.
    /// </summary>
    public List<TeamEffectData> MasterTeamEffectList;
    /// <summary>
    /// Target of TeamAdditionalMember, M_TEAM_ADDITIONAL_MEMBER.
    /// </summary>
    public List<TeamAdditionalMemberData> MasterTeamAdditionalMemberList;
    /// <summary>
    /// Named by GuildbattleTime, which reads M_GUILDBATTLE_TIME.
    /// </summary>
    public List<GuildbattleTimeData> MasterGuildbattleTimeList;
    /// <summary>
    /// Paired with the Raidboss entry and M_RAIDBOSS. Rare, platina, mirage and fullmoon raid
    /// bosses each have their own separate table fields.
    /// </summary>
    public List<RaidbossData> MasterRaidbossList;
    /// <summary>
    /// Target of RaidbossReward, M_RAIDBOSS_REWARD.
    /// </summary>
    public List<RaidbossRewardData> MasterRaidbossRewardList;
    /// <summary>
    /// Named by RareRaidboss, which reads M_RARE_RAIDBOSS.
    /// </summary>
    public List<RareRaidbossData> MasterRareRaidbossList;
    /// <summary>
    /// The RareRaidbossEvent entry and the file M_RARE_RAIDBOSS_EVENT feed this field. The field
    /// name drops the Rare prefix, while its element type RareRaidbossEventData keeps it.
    /// </summary>
    public List<RareRaidbossEventData> MasterRaidbossEventList;
    /// <summary>
    /// Drops Rare in the same way: the RareRaidbossLeague entry reads M_RARE_RAIDBOSS_LEAGUE into a
    /// list of RareRaidbossLeagueData.
    /// </summary>
    public List<RareRaidbossLeagueData> MasterRaidbossLeagueList;
    /// <summary>
    /// Paired with RareRaidbossFirstAttackRankReward, the longest field name in the settings list.
    /// </summary>
    public List<RareRaidbossFirstAttackRankRewardData> MasterRareRaidbossFirstAttackRankRewardList;
    /// <summary>
    /// Target of RareRaidbossRaidPointRankReward, M_RARE_RAIDBOSS_RAID_POINT_RANK_REWARD.
    /// </summary>
    public List<RareRaidbossRaidPointRankRewardData> MasterRareRaidbossRaidPointRankRewardList;
    /// <summary>
    /// Named by PlatinaRaidboss, M_PLATINA_RAIDBOSS. Its reward and schedule tables follow.
    /// </summary>
    public List<PlatinaRaidbossData> MasterPlatinaRaidbossList;
    /// <summary>
    /// Paired with PlatinaRaidbossReward and M_PLATINA_RAIDBOSS_REWARD.
    /// </summary>
    public List<PlatinaRaidbossRewardData> MasterPlatinaRaidbossRewardList;
    /// <summary>
    /// Target of PlatinaRaidbossSchedule, M_PLATINA_RAIDBOSS_SCHEDULE.
    /// </summary>
    public List<PlatinaRaidbossScheduleData> MasterPlatinaRaidbossScheduleList;
    /// <summary>
    /// Target of LoadMasterType.RaidQuest, which reads M_QUEST_RAID. Its elements are
    /// QuestRaidData, although the field name says RaidBoss.
    /// </summary>
    public List<QuestRaidData> MasterQuestRaidBossList;
    /// <summary>
    /// The BattleTowerReward entry reads M_PVP_REWARD into this list of BattleTowerRankRewardData.
    /// Here the pvp and battle tower names refer to one table.
    /// </summary>
    public List<BattleTowerRankRewardData> MasterPvpRewardList;
    /// <summary>
    /// Paired with PvpMonthlyPointMapping, M_PVP_MONTHLY_POINT_MAPPING.
    /// </summary>
    public List<PvpMonthlyPointMappingData> MasterPvpMonthlyPointMappingList;
    /// <summary>
    /// Named by BattleTowerWinCountReward, M_BATTLE_TOWER_WIN_COUNT_REWARD.
    /// </summary>
    public List<BattleTowerWinCountRewardData> MasterBattleTowerWinCountRewardList;
    /// <summary>
    /// Target of BattleSE, M_BATTLE_SE. Staging sound effects have their own table in the next
    /// field.
    /// </summary>
    public List<BattleSEData> MasterBattleSEList;
    /// <summary>
    /// Paired with StagingSE and M_STAGING_SE.
    /// </summary>
    public List<StagingSEData> MasterStagingSEList;
    /// <summary>
    /// Named by AvatarSkeleton, one of the GameInstalled entries, with the file M_AVATAR_SKELETON.
    /// </summary>
    public List<AvatarSkeletonData> MasterAvatarSkeletonList;
    /// <summary>
    /// Target of AbilityScene, M_ABILITY_SCENE.
    /// </summary>
    public List<AbilitySceneData> MasterAbilitySceneList;
    /// <summary>
    /// Its setting is the SubjugationRaidbossAbilityScene entry, which reads
    /// M_SUBJUGATION_RAIDBOSS_ABILITY_SCENE under GameResource.
    /// </summary>
    [SerializeField]
    public List<SubjugationRaidbossAbilitySceneData> MasterSubjugationRaidbossAbilitySceneList;
    /// <summary>
    /// Named by the Effect entry, M_EFFECT.
    /// </summary>
    public List<EffectData> MasterEffectList;

    /// <summary> ストーリー演出データ一覧 </summary>
    public List<StorySceneData> MasterStorySceneList;

    /// <summary> オープニング演出データ一覧 </summary>
    public List<OpeningSceneData> MasterOpeningSceneList;

    /// <summary> ガチャ演出データ一覧 </summary>
    public List<GachaSceneData> MasterGachaSceneDataList;

    /// <summary> ローカルガチャ演出ボールデータ一覧 </summary>
    public List<GachaLocalBallData> MasterGachaLocalBallDataList;

    /// <summary> ローカルガチャ演出放電関連データ一覧 </summary>
    public List<GachaLocalDischargeData> MasterGachaLocalDischargeList;

    /// <summary> ローカルガチャ演出OP関連データ一覧 </summary>
    public List<GachaLocalOpData> MasterGachaLocalOpList;

    /// <summary>
    /// Target of SocialDialogMessage, M_SOCIAL_DIALOG_MESSAGE. Social, validation and error dialog
    /// texts each come from their own table and field.
    /// </summary>
    public List<SocialDialogMessageData> MasterSocialDialogMessageList;
    /// <summary>
    /// Paired with ValidateDialogMessage and M_VALIDATE_DIALOG_MESSAGE.
    /// </summary>
    public List<ValidateDialogMessageData> MasterValidateDialogMessageList;
    /// <summary>
    /// Named by ErrorDialogMessage, M_ERROR_DIALOG_MESSAGE.
    /// </summary>
    public List<ErrorDialogMessageData> MasterErrorDialogMessageList;
    /// <summary>
    /// Target of EnemyGroup, M_ENEMY_GROUP. Single enemies are in MasterEnemyList under their own
    /// Enemy entry.
    /// </summary>
    public List<EnemyGroupData> MasterEnemyGroupList;
    /// <summary>
    /// Paired with Monitor and M_MONITOR.
    /// </summary>
    public List<MonitorData> MasterMonitorList;
    /// <summary>
    /// Named by QuestLocalEffect, M_QUEST_LOCAL_EFFECT. The extended data sits in the next field as
    /// a separate list, not merged into this one.
    /// </summary>
    public List<QuestLocalEffectData> MasterQuestLocalEffectList;
    /// <summary>
    /// Target of QuestLocalEffectExtend, M_QUEST_LOCAL_EFFECT_EXTEND.
    /// </summary>
    public List<QuestLocalEffectExtendData> MasterQuestLocalEffectExtendList;
    /// <summary>
    /// Paired with NgWord, which reads M_NG_WORD under GameResource with encryption on.
    /// </summary>
    public List<NgWordData> MasterNgWordList;
    /// <summary>
    /// Named by UserExperience, M_USER_EXPERIENCE.
    /// </summary>
    public List<UserExperienceData> MasterUserExperienceList;
    /// <summary>
    /// Target of GuildbattleLeague, M_GUILDBATTLE_LEAGUE.
    /// </summary>
    public List<GuildbattleLeagueData> MasterGuildbattleLeagueList;
    /// <summary>
    /// Paired with GuildbattleReward, M_GUILDBATTLE_REWARD.
    /// </summary>
    public List<GuildbattleRewardData> MasterGuildbattleRewardList;
    /// <summary>
    /// Named by QuestWorld, M_QUEST_WORLD. The world, area and stage tables sit in three fields
    /// with three settings.
    /// </summary>
    public List<QuestWorldData> MasterQuestWorldList;
    /// <summary>
    /// Target of QuestArea, M_QUEST_AREA.
    /// </summary>
    public List<QuestAreaData> MasterQuestAreaList;
    /// <summary>
    /// Paired with QuestStage, M_QUEST_STAGE.
    /// </summary>
    public List<QuestStageData> MasterQuestStageList;
    /// <summary>
    /// Named by QuestMission, M_QUEST_MISSION. The clear reward for missions is a separate table in
    /// the next field.
    /// </summary>
    public List<QuestMissionData> MasterQuestMissionList;
    /// <summary>
    /// Target of QuestMissionClearReward, M_QUEST_MISSION_CLEAR_REWARD.
    /// </summary>
    public List<QuestMissionClearRewardData> MasterQuestMissionClearRewardList;
    /// <summary>
    /// Paired with QuestAreaClearReward. Area clear rewards with a choice are kept apart in the
    /// next field.
    /// </summary>
    public List<QuestAreaClearRewardData> MasterQuestAreaClearRewardList;
    /// <summary>
    /// Named by QuestAreaClearChoiceReward, M_QUEST_AREA_CLEAR_CHOICE_REWARD.
    /// </summary>
    public List<QuestAreaClearChoiceRewardData> MasterQuestAreaClearChoiceRewardList;
    /// <summary>
    /// Target of QuestStageCompleteReward, M_QUEST_STAGE_COMPLETE_REWARD.
    /// </summary>
    public List<QuestStageCompleteRewardData> MasterQuestStageCompleteRewardList;
    /// <summary>
    /// Paired with the Enemy entry and M_ENEMY.
    /// </summary>
    public List<EnemyData> MasterEnemyList;
    /// <summary>
    /// Named by MissionResultBanner, M_MISSION_RESULT_BANNER.
    /// </summary>
    public List<MissionResultBannerData> MasterMissionResultBannerList;
    /// <summary>
    /// Target of QuestStageBoss, M_QUEST_STAGE_BOSS. Story stages use MasterStoryQuestStageBossList
    /// instead.
    /// </summary>
    public List<QuestStageBossData> MasterQuestStageBossList;
    /// <summary>
    /// Paired with QuestJobAvatarMotion, M_QUEST_JOB_AVATAR_MOTION.
    /// </summary>
    public List<QuestJobAvatarMotionData> MasterQuestJobAvatarMotionList;
    /// <summary>
    /// Named by MissionRookie, M_MISSION_ROOKIE.
    /// </summary>
    public List<MissionRookieData> MasterMissionRookieList;
    /// <summary>
    /// Target of MissionRookieReward, M_MISSION_ROOKIE_REWARD.
    /// </summary>
    public List<MissionRookieRewardData> MasterMissionRookieRewardList;
    /// <summary>
    /// LoadMasterType.MissionReward reads M_MISSION_REWARD into a list typed
    /// NormalMissionRewardData, so the element type carries a Normal the enum member lacks.
    /// </summary>
    public List<NormalMissionRewardData> MasterMissionRewardList;
    /// <summary>
    /// The MissionCategory entry fills a list of NormalMissionCategoryData from M_MISSION_CATEGORY.
    /// </summary>
    public List<NormalMissionCategoryData> MasterMissionCategoryList;
    /// <summary>
    /// Paired with MissionSpecialReward. Its element type is SpecialMissionRewardData, with the
    /// word order reversed from the field name.
    /// </summary>
    public List<SpecialMissionRewardData> MasterMissionSpecialRewardList;
    /// <summary>
    /// Named by MissionNormal, M_MISSION_NORMAL, holding NormalMissionData.
    /// </summary>
    public List<NormalMissionData> MasterMissionNormalList;
    /// <summary>
    /// Target of LoginBonus, M_LOGIN_BONUS.
    /// </summary>
    public List<LoginBonusData> MasterLoginBonusList;
    /// <summary>
    /// Paired with LoginBonusReward, M_LOGIN_BONUS_REWARD.
    /// </summary>
    public List<LoginBonusRewardData> MasterLoginBonusRewardList;
    /// <summary>
    /// The LoginBonusCampaign entry reads M_LOGIN_BONUS_LOCAL_CAMPAIGN. The field and element type
    /// include Local, but the enum member does not.
    /// </summary>
    public List<LoginBonusLocalCampaignData> MasterLoginBonusLocalCampaignList;
    /// <summary>
    /// Named by MirageArea, M_MIRAGE_AREA. The five mirage tables follow one another in both the
    /// settings and the fields.
    /// </summary>
    public List<MirageAreaData> MasterMirageAreaList;
    /// <summary>
    /// Target of MirageStage, M_MIRAGE_STAGE.
    /// </summary>
    public List<MirageStageData> MasterMirageStageList;
    /// <summary>
    /// Paired with MirageMission, M_MIRAGE_MISSION.
    /// </summary>
    public List<MirageMissionData> MasterMirageMissionList;
    /// <summary>
    /// Named by MirageRaidboss, M_MIRAGE_RAIDBOSS.
    /// </summary>
    public List<MirageRaidbossData> MasterMirageRaidbossList;
    /// <summary>
    /// Target of MirageCompItemDrop, M_MIRAGE_COMP_ITEM_DROP.
    /// </summary>
    public List<MirageCompItemDropData> MasterMirageCompItemDropList;
    /// <summary>
    /// Paired with FullmoonAreaBoss, M_FULLMOON_AREA_BOSS.
    /// </summary>
    public List<FullmoonAreaBossData> MasterFullmoonAreaBossList;
    /// <summary>
    /// Named by FullmoonRaidboss, M_FULLMOON_RAIDBOSS.
    /// </summary>
    public List<FullmoonRaidbossData> MasterFullmoonRaidbossList;
    /// <summary>
    /// The MetalRushEgg entry names this field with a DataList suffix rather than List. The setting
    /// string has to carry the same suffix, as it does here.
    /// </summary>
    public List<MetalRushEggData> MasterMetalRushEggDataList;
    /// <summary>
    /// Paired with MetalRushEggPoint, M_METAL_RUSH_EGG_POINT, also with the DataList suffix.
    /// </summary>
    public List<MetalRushEggPointData> MasterMetalRushEggPointDataList;
    /// <summary>
    /// Named by Hunt, M_HUNT.
    /// </summary>
    public List<HuntData> MasterHuntList;
    /// <summary>
    /// Target of HuntMission, M_HUNT_MISSION.
    /// </summary>
    public List<HuntMissionData> MasterHuntMissionList;
    /// <summary>
    /// Paired with HuntSchedule, M_HUNT_SCHEDULE.
    /// </summary>
    public List<HuntScheduleData> MasterHuntScheduleList;
    /// <summary>
    /// Named by GachaTheme, M_GACHA_THEME. Do not confuse it with the GachaThemeList response
    /// field, which is a single APIResponseGacha, not a master table.
    /// </summary>
    public List<GachaThemeData> MasterGachaThemeList;
    /// <summary>
    /// Target of GachaThemePriceType, M_GACHA_THEME_PRICE_TYPE.
    /// </summary>
    public List<GachaThemePriceTypeData> MasterGachaThemePriceTypeList;
    /// <summary>
    /// One of four table fields without the Master prefix, along with AvalonGachaJobMappingList,
    /// LocalGachaSR10List and GachaLocalOpMappingList. Their setting strings leave it out in the
    /// same way.
    /// </summary>
    public List<AvatarGachaJobMappingData> AvatarGachaJobMappingList;
    /// <summary>
    /// Paired with AvalonGachaJobMapping, M_AVALON_GACHA_JOB_MAPPING, also unprefixed.
    /// </summary>
    public List<AvalonGachaJobMappingData> AvalonGachaJobMappingList;
    /// <summary>
    /// Named by LocalGachaSR10, M_LOCAL_GACHA_SR10.
    /// </summary>
    public List<LocalGachaSR10Data> LocalGachaSR10List;
    /// <summary>
    /// Target of GachaTop, M_GACHA_TOP.
    /// </summary>
    public List<GachaTopData> MasterGachaTopList;
    /// <summary>
    /// Paired with AvalonGacha, M_AVALON_GACHA.
    /// </summary>
    public List<AvalonGachaData> MasterAvalonGachaList;
    /// <summary>
    /// Named by GachaLocalAvalonInfo, M_GACHA_LOCAL_AVALON_INFO.
    /// </summary>
    public List<GachaLocalAvalonInfoData> MasterGachaLocalAvalonInfoList;
    /// <summary>
    /// Target of GachaLocalLimit, M_GACHA_LOCAL_LIMIT.
    /// </summary>
    public List<GachaLocalLimitData> MasterGachaLocalLimitList;
    /// <summary>
    /// The Omega72Gacha entry reads the file M_OMEGA_72, whose name has no GACHA in it.
    /// </summary>
    public List<Omega72GachaData> MasterOmega72GachaList;
    /// <summary>
    /// Paired with GachaLocalOpMapping, M_GACHA_LOCAL_OP_MAPPING, without the Master prefix.
    /// </summary>
    public List<GachaLocalOpMappingData> GachaLocalOpMappingList;
    /// <summary>
    /// Named by GachaLocalStep, M_GACHA_LOCAL_STEP.
    /// </summary>
    public List<GachaLocalStepData> MasterGachaLocalStepList;
    /// <summary>
    /// Its enum member, LoadMasterType.MasterCardSkillShow, is the only member used in the settings
    /// that itself begins with Master.
    /// </summary>
    public List<CardSkillShowData> MasterCardSkillShowList;
    /// <summary>
    /// Target of AbilityText, M_ABILITY_TEXT.
    /// </summary>
    public List<AbilityTextData> MasterAbilityTextList;
    /// <summary>
    /// Paired with GvgLocalEventResources, M_GVG_LOCAL_EVENT_RESOURCES.
    /// </summary>
    public List<GvgLocalEventResourcesData> MasterGvgLocalEventResourcesList;
    /// <summary>
    /// Target of the first of two LoadMasterType.SimpleMessage entries, which reads
    /// M_SIMPLE_MESSAGE under GameResource with ClearAndAdd true.
    /// </summary>
    public List<SimpleMessageData> MasterSimpleMessageList;
    /// <summary>
    /// The second SimpleMessage entry uses the same file name, M_SIMPLE_MESSAGE, but under
    /// GameInstalled. It is one of only two settings with ClearAndAdd false, and because it shares
    /// its LoadMasterType with the entry above, a lookup by type alone cannot tell the two apart.
    /// </summary>
    public List<SimpleMessageData> MasterSimpleMessageAvalonWarList;
    /// <summary>
    /// Target of the first LoadMasterType.SimpleNumber entry, M_SIMPLE_NUMBER under GameResource,
    /// with ClearAndAdd true.
    /// </summary>
    public List<SimpleNumberData> MasterSimpleNumberList;
    /// <summary>
    /// Named by SimpleBgm, M_SIMPLE_BGM.
    /// </summary>
    public List<SimpleBgmData> MasterSimpleBgmList;
    /// <summary>
    /// Paired with SimpleSe, M_SIMPLE_SE.
    /// </summary>
    public List<SimpleSeData> MasterSimpleSeList;
    /// <summary>
    /// The second SimpleNumber entry comes after SimpleSe in the settings list rather than beside
    /// its partner. It reads M_SIMPLE_NUMBER from GameInstalled with ClearAndAdd false, into the
    /// same element type as MasterSimpleNumberList.
    /// </summary>
    public List<SimpleNumberData> MasterSimpleNumberAvalonWarList;

    /// <summary>
    /// ハードコーディグから移行した簡易json
    /// </summary>
    public List<SimpleJsonData> MasterSimpleJsonList;

    /// <summary>
    /// ハードコーディグから移行した簡易json
    /// </summary>
    public List<SimpleJsonData> MasterSimpleJsonResponseList;

    /// <summary>
    /// webviewのurl情報（M_WEBVIEW_URL）
    /// </summary>
    public List<WebviewUrlData> MasterWebviewUrlList;

    // story
    /// <summary>
    /// シナリオ演出：ストーリー個別BGM
    /// </summary>
    public List<StoryLocalBgmData> MasterStoryLocalBgmList;
    /// <summary>
    /// シナリオ演出：登場キャラクター一覧
    /// </summary>
    public List<StoryLocalNpcListData> MasterStoryLocalNpcListList;
    /// <summary>
    /// シナリオ演出：ムービーカテゴリー
    /// </summary>
    public List<StoryLocalMovieCategoryData> MasterStoryLocalMovieCategoryList;
    /// <summary>
    /// シナリオ演出：ムービー情報
    /// </summary>
    public List<StoryLocalMovieData> MasterStoryLocalMovieList;
    /// <summary>
    /// ストーリーエリアステージ報酬用テーブル
    /// </summary>
    public List<StoryQuestStageClearRewardData> MasterStoryQuestStageClearRewardList;
    /// <summary>
    /// Named by StoryQuestMission, M_STORY_QUEST_MISSION. The story quest tables run in one block
    /// in both the settings and the fields.
    /// </summary>
    public List<StoryQuestMissionData> MasterStoryQuestMissionList;
    /// <summary>
    /// Target of StoryQuestArea, M_STORY_QUEST_AREA.
    /// </summary>
    public List<StoryQuestAreaData> MasterStoryQuestAreaList;
    /// <summary>
    /// Paired with StoryQuestAttendCharacter, M_STORY_QUEST_ATTEND_CHARACTER.
    /// </summary>
    public List<StoryQuestAttendCharacterData> MasterStoryQuestAttendCharacterList;
    /// <summary>
    /// Named by StoryQuestMovie, M_STORY_QUEST_MOVIE, separate from the StoryLocalMovie tables
    /// above.
    /// </summary>
    public List<StoryQuestMovieData> MasterStoryQuestMovieList;
    /// <summary>
    /// Target of StoryQuestNpc, M_STORY_QUEST_NPC. StoryLocalNpcList is a different table.
    /// </summary>
    public List<StoryQuestNpcData> MasterStoryQuestNpcList;
    /// <summary>
    /// Paired with StoryQuestStage, M_STORY_QUEST_STAGE.
    /// </summary>
    public List<StoryQuestStageData> MasterStoryQuestStageList;
    /// <summary>
    /// The StoryTalk entry names this field with the DataList suffix.
    /// </summary>
    public List<StoryTalkData> MasterStoryTalkDataList;
    /// <summary>
    /// Named by StoryQuestStageBoss, the last of the story quest block.
    /// </summary>
    public List<StoryQuestStageBossData> MasterStoryQuestStageBossList;
    /// <summary>
    /// ロード画面用画像定義テーブル
    /// </summary>
    public List<LoadingImageData> MasterLoadingImageList;
    /// <summary>
    /// Target of ChatStamp, M_CHAT_STAMP.
    /// </summary>
    public List<ChatStampData> MasterChatStampList;
    /// <summary>
    /// Paired with ChatFixedPhrase, M_CHAT_FIXED_PHRASE.
    /// </summary>
    public List<ChatFixedPhraseData> MasterChatFixedPhraseList;
    /// <summary>
    /// Named by GuiScreen, M_GUI_SCREEN.
    /// </summary>
    public List<GuiScreenData> MasterGuiScreenList;
    /// <summary>
    /// Target of GuiDialog, M_GUI_DIALOG.
    /// </summary>
    public List<GuiDialogData> MasterGuiDialogList;
    /// <summary>
    /// Paired with RankingRankPointMapping, M_RANKING_RANK_POINT_MAPPING.
    /// </summary>
    public List<RankingRankPointMappingData> MasterRankingRankPointMappingList;
    /// <summary>
    /// First of two LoadMasterType.ExtendReward entries, reading M_EXTEND_REWARD. Unlike the Simple
    /// pairs, both ExtendReward entries keep ClearAndAdd true and name different fields.
    /// </summary>
    public List<ExtendRewardData> MasterExtendRewardList;
    /// <summary>
    /// Second ExtendReward entry, reading M_EXTEND_REWARD_GACHA from GameResource into the same
    /// ExtendRewardData type as the field above.
    /// </summary>
    public List<ExtendRewardData> MasterExtendRewardGachaList;
    /// <summary>
    /// Named by ExtendStartEndTime, M_EXTEND_START_END_TIME.
    /// </summary>
    public List<ExtendStartEndTimeData> MasterExtendStartEndTimeList;
    /// <summary>
    /// Its GeneralAssetBundle setting differs from every other entry only in IsEncrypt, which is
    /// false; it reads M_GENERAL_ASSET_BUNDLE from GameInstalled with ClearAndAdd true.
    /// </summary>
    public List<GeneralAssetBundleData> MasterGeneralAssetBundleList;
    /// <summary>
    /// Target of MaintenanceVersion, M_MAINTENANCE_VERSION.
    /// </summary>
    public List<MaintenanceVersionData> MasterMaintenanceVersionList;
    /// <summary>
    /// Paired with HomeLocalTopBg. The file spells TOPBG as one word: M_HOME_LOCAL_TOPBG.
    /// </summary>
    public List<HomeLocalTopBgData> MasterHomeLocalTopBgList;
    /// <summary>
    /// Named by GuildBattleLocalSubjugationEventMovie,
    /// M_GUILD_BATTLE_LOCAL_SUBJUGATION_EVENT_MOVIE.
    /// </summary>
    public List<GuildBattleLocalSubjugationEventMovieData> MasterGuildBattleLocalSubjugationEventMovieList;
    /// <summary>
    /// Target of EventLocalMovie, M_EVENT_LOCAL_MOVIE.
    /// </summary>
    public List<EventLocalMovieData> MasterEventLocalMovieList;
    /// <summary>
    /// Paired with HomeLocalNotice, M_HOME_LOCAL_NOTICE.
    /// </summary>
    public List<HomeLocalNoticeData> MasterHomeLocalNoticeList;
    /// <summary>
    /// Named by ShopPurchase, M_SHOP_PURCHASE.
    /// </summary>
    public List<ShopPurchaseData> MasterShopPurchaseList;
    /// <summary>
    /// Named by the last settings entry, AssetDownload, which reads M_ASSET_DOWNLOAD into
    /// AssetDownloadLocalData elements. IsStreamFile is false here, as it is in every entry of the
    /// list.
    /// </summary>
    public List<AssetDownloadLocalData> MasterAssetDownloadList;

    /// <summary>
    /// An int field with no initializer, so it starts at 0. It is private and sits beside the other
    /// load-tracking fields.
    /// </summary>
    private int loadEndCount;
    /// <summary>
    /// Holds Coroutine handles, the objects StartCoroutine returns and StopCoroutine accepts. The
    /// list has no initializer, so it must be created before anything is added.
    /// </summary>
    private List<Coroutine> loadCoroutineList;
    /// <summary>
    /// Keyed by LoadMasterType, so it holds one flag per type, not per setting. MasterFileSettings
    /// has 150 entries, but SimpleMessage, SimpleNumber and ExtendReward each appear twice, so at
    /// most 147 keys exist. Dictionary.Add throws on a repeated key, while the indexer overwrites
    /// the earlier value.
    /// </summary>
    private Dictionary<LoadMasterType, bool> isLoadEndDic;
    /// <summary>
    /// Private bool that starts false.
    /// </summary>
    private bool isWaitLoadMaster;

    #region user data being held

    #region http response temporary data

    /// <summary>
    /// First of the cached HTTP responses in this region. Each is a single object reference with no
    /// initializer, so it is null until a response is stored.
    /// </summary>
    public APIResponseRaidbossSubdueHistoryOther RaidbossSubdueHistoryOther;
    public APIResponseUserMarquee UserMarquee;
    public APIResponseMissionNormalDetailList MissionNormalDetailList;
    public APIResponseMissionGetRankup MissionGetRankup;
    public APIResponseRemoteMaster_StepupGachaM StepupGachaM;
    public APIResponseRemoteMaster_WorldM WorldM;
    /// <summary>
    /// Holds one gacha status response. The many Gacha fields below are separate responses, not
    /// parts of this one.
    /// </summary>
    public APIResponseGachaStatus GachaStatus;
    public APIResponseRemoteMaster_StartEndTime StartEndTimeM;
    public APIResponseWorldQuestMarquee WorldQuestMarquee;
    public APIResponseWorldQuestAreaMarquee WorldQuestAreaMarquee;
    /// <summary>
    /// Plain bool that starts false.
    /// </summary>
    public bool IsFromQuestCardSelect;
    /// <summary>
    /// Starts at 0 because it has no initializer, so an assigned 0 reads the same as an unset
    /// value.
    /// </summary>
    public int OverwriteRaidId;
    public APIResponseFriendApproveInfo friendApproveInfo;
    /// <summary>
    /// Bool that starts false, kept among the response fields.
    /// </summary>
    public bool IsDeviceExitForSystemError;
    public APIResponseSystemDetectGet SystemDetectGet;
    public APIResponseBattleTowerNoticeRankMove BattleTowerNoticeRankMove;
    public APIResponseBattleTowerAnalysis BattleTowerAnalysis;
    public APIResponseRaidbossFreeCount RaidbossFreeCount;
    public APIResponseFriendInvitedCreateUrl FriendInvitedCreateUrl;
    public APIResponseFriendInvitedCodeInput FriendInvitedCodeInput;
    public APIResponseFriendInvitedCount FriendInvitedCount;
    public APIResponseFriendInvitedStatus FriendInvitedStatus;
    public APIResponsePrizeGetNum PrizeGetNum;
    public APIResponseRaidbossRareEventCurrent RaidbossRareEventCurrent;
    /// <summary>
    /// A single APIResponseGacha object, unrelated to the master table MasterGachaThemeList despite
    /// the similar name.
    /// </summary>
    public APIResponseGacha GachaThemeList;
    /// <summary>
    /// Holds the user side of the gacha theme data in its own response type, separate from
    /// GachaThemeList above.
    /// </summary>
    public APIResponseGachaUser GachaUserThemeList;
    public APIResponseGachaTopBannerList GachaTopBannerList;
    public APIResponseGachaSetList GachaSetList;
    public APIResponseGachaLimitBonus GachaLimitBonus;
    public APIResponseGachaLimitSetList GachaLimitSetList;
    public APIResponsePreReleaseExtendRewardId PreReleaseExtendRewardId;
    public APIResponseGachaOmega72LineUp GachaOmega72LineUp;
    public APIResponseGachaThousandSetList GachaThousandSetList;
    public APIResponseGachaTypeShot GachaTypeShot;
    public APIResponseGachaTypeShotSetList GachaTypeShotSetList;
    /// <summary>
    /// The response type is spelled APIReqponseGachaTypeShotSelectRarities. Any reference to it
    /// must use that spelling.
    /// </summary>
    public APIReqponseGachaTypeShotSelectRarities GachaTypeShotSelectRarities;
    public APIResponseGachaDischargePickup GachaDischargePickup;
    public APIResponseGachaStepUpLoopCount GachaStepUpLoopCount;
    public APIResponseGachaAttributeSetList GachaAttributeSetList;
    public APIResponseGachaAttributePickupList GachaAttributePickupList;
    public APIResponseGachaSheetList GachaSheetList;
    public APIResponseGachaSheetChange GachaSheetChange;
    public APIResponseGachaSheetViewList GachaSheetViewList;
    public APIResponseGachaBonusCatalog GachaBonusCatalog;
    public APIResponseGachaBox GachaBox;
    public APIResponseGachaBoxChange GachaBoxChange;
    /// <summary>
    /// Bool among the responses. It starts false.
    /// </summary>
    public bool IsLoadFont;
    public APIResponseCampaignColosseumReward CampaignColosseumReward;
    public APIResponseHideJobAvatarList HideJobAvatarList;
    /// <summary>
    /// Typed APIExchangeTicketShopList, without the APIResponse prefix used by most fields in this
    /// region.
    /// </summary>
    public APIExchangeTicketShopList ExchangeTicketShopConstList;
    /// <summary>
    /// An initialized list of asset label strings, so unlike most fields here it is never null at
    /// construction. Several entries end in "_" or "/", so they are partial names rather than whole
    /// labels. Some values, such as "spine/ui/mypage", appear more than once, so the list is not a
    /// set and its Count is larger than the number of distinct labels.
    /// </summary>
    public List<string> undeleteLabels = new List<string>{
        "limitation_event",
        "movie_opening",
        "movie_op_tanks",
        "shim_fsm",
        "shim_fsm/main",
        "shim_fsm/sense",
        "shim_fsm/support",
        "shim_fsm/wizard",
        "spine",
        "spine/job/tanks",
        "spine/job/sense",
        "spine/job/support",
        "spine/job/wizard",
        "spine/character/village",
        "spine/effect/battle",
        "spine/effect/battle_ability",
        "spine/effect/card_evolution",
        "spine/effect/card_skill",
        "spine/effect/card_upgrade",
        "spine/effect/common",
        "spine/scene/battle",
        "spine/scene/background",
        "spine/scene/background/battle_room",
        "spine/scene/background/card_evolution",
        "spine/scene/background/card_management",
        "spine/scene/background/card_skill",
        "spine/scene/background/card_upgrade",
        "spine/scene/background/common",
        "spine/scene/background/shared",
        "spine/scene/background/shop",
        "spine/scene/background/skill_tree",
        "spine/scene/exchange",
        "spine/scene/massive",
        "spine/scene/massive/battle",
        "spine/scene/massive/common",
        "spine/scene/massive/quest",
        "spine/scene/opening",
        "spine/scene/opening/common",
        "spine/scene/opening/common/v2",
        "spine/scene/opening/firstview",
        "spine/scene/opening/job",
        "spine/scene/opening/job/v2",
        "spine/scene/opening/v2",
        "spine/scene/staging",
        "spine/part/right",
        "spine/ui/exchange",
        "spine/ui/gacha",
        "spine/ui/guild",
        "spine/ui/mypage",
        "spine/ui/pvp",
        "spine/ui/quest",
        "spine/ui/rocook",
        "spine/ui/web_excode",
        "spine/ui/home",
        "spine/ui/worldquest/avatar/quest_job_",
        "spine/ui/worldquest/background/world_quest_background_",
        "spine/ui/worldquest/cut_in/cut_in_quest_job_",
        "spine/ui/worldquest/flick_tutorial/attack",
        "spine/ui/worldquest/flick_tutorial/block",
        "spine/ui/worldquest/flick_tutorial/support",
        "spine/ui/worldquest/logo/logo_quest_area_",
        "spine/ui/raid_battle_reward",
        "spine/ui/battle",
        "spine/ui/raid_battle_controller",
        "spine/npc_character/village/npc_c_village_",
        "story/actor/npc_news_front",
        "story/background/q_area_1_stage_5",
        "story/background/q_villiage",
        "story/background/common/",
        "story/background/q_shin",
        "story/background/ss_quest_area_",
        "story/background/ss_quest_villiage",
        "story/background/ss_quest_world_1_new_stage_5",
        "story/background/ss_tutorial_study",
        "story/background/sst_opening",
        "story/background/st_area_1_stage_5",
        "story/background/sze_story_bg",
        "story/background/q_ortus",
        "story/background/ss_quest_ortus",
        "item/card/tanks/tanks_card_",
        "item/card/sense/sense_card_",
        "item/card/support/support_card_",
        "item/card/wizard/wizard_card_",
        "map/earth_map",
        "map/earth_map_png",
        "map/earth_map_webp",
        "map/quest_map/map_category_1",
        "map/quest_map/map_category_2",
        "map/quest_map/map_category_3",
        "map/quest_map/map_category_4",
        "item/card/tanks",
        "item/card/sense",
        "item/card/support",
        "item/card/wizard",
        "m_effect",
        "web",
        "web_local",
        "web/excode",
        "web/excode/style",
        "web/excode/image",
        "web/rocook_agreement",
        "web/rocook",
        "web/rocook/css/",
        "web/rocook/image",
        "web/rocook/theme",
        "assets/game_resources/battle/ui/battle_command/",
        "assets/game_resources/battle/ui/battle_command/battle_command_category",
        "atom_png",
        "atom_png/atom_menu_icon",
        "atom_png/atom_menu_icon/atom_menu_icon.png",
        "ui/atom_list",
        "spine/ui/mypage",
        "spine/ui/mypage/mypage_speed_mode_button",
        "spine/ui/worldquest/background/world_quest_background_15",
        "spine/ui/worldquest/background/world_quest_background_16",
        "spine/ui/worldquest/background/world_quest_background_18",
        "spine/ui/worldquest/background/world_quest_background_19",
        "spine/ui/worldquest/background/world_quest_background_24",
        "spine/ui/worldquest/background/world_quest_background_25",
        "spine/ui/worldquest/background/world_quest_background_26",
        "spine/ui/worldquest/background/world_quest_background_28",
        "scene/massive/battle/battle_background/bg_metal_rush_",
        "scene/massive/battle/battle_background/bg_mine_gate_normal",
        "item/mine/mine_special",
        "battle/ui/hp_gauge",
        "battle/ui/battle_command",
        "scene/staging/staging_background/bg_mine_entrance",
        "battle/ui/bg_battle",
        "scene/staging/staging_background/bg_metal_rush_base",
        "scene/staging/staging_background/bg_metal_rush_battle_1",
        "scene/staging/staging_background/bg_metal_rush_battle_2",
        "scene/staging/staging_background/bg_metal_rush_battle_3",
        "scene/staging/staging_background/bg_metal_rush_battle_extra_1",
        "scene/staging/staging_background/bg_metal_rush_battle_extra_2",
        "scene/staging/staging_background/bg_metal_rush_egg_1",
        "scene/staging/staging_background/bg_metal_rush_egg_2",
        "scene/staging/staging_background/bg_metal_rush_gacha",
        "web_local/exchange_shop",
        "battle/ui/battle_omega_mode",
        "scene/massive/battle/battle_background/bg_mine_gate_extra",
        "scene/staging/staging_background/bg_scramble",
        "item/card/common/card_flame_frame",
        "spine/scene/common",
        "spine/scene/common/wait_cover",
        "spine/scene/common/wait_cover/window_wait_cover",
        "ui/chatfriends",
        "ui/chatfriends/frame",
        "ui/chatfriends/frame/ChatFriendsFrame",
        "assets/game_resources/res/model/equipments/common/abilities/card_flame_frame.melonpan",
        "spine/ui/worldquest/background/world_quest_background_22",
        "spine/scene/background/arena",
        "spine/scene/background/arena/arena_job_room",
        "spine/scene/background/arena_collection",
        "spine/effect/pvp",
        "spine/scene/background/battle_room_only_arena",
        "spine/scene/background/battle_room_only_arena_collection",
        "spine/scene/background/uni_card",
        "spine/effect/battle_common",
        "web/excode/css/style",
        "spine/ui/worldquest/background/world_quest_background_23",
        "spine/ui/worldquest/background/world_quest_background_27",
        "spine/ui/worldquest/background/world_quest_background_29",
        "spine/ui/worldquest/background/world_quest_background_30",
        "m_data_",
        "ui/hp_gauge",
        "battle/prefab/trigger_battle_skit",
        "m_sheets",
        "shim_fsm/huntingmission",
        "shim_fsm/metalrush",
        "shim_fsm/pvp",
        "scene/staging/staging_background/bg_forest",
        "battle/ui/hp_gauge/player/hp_gauge_player_forest",
        "battle/ui/hp_gauge/player/hp_gauge_player_metalrush",
        "spine/character/status_window/hontai_swim",
        "item/card/sense/sense_board_swim_",
        "spine/character/status_window/hontai_cracker",
        "item/card/sense/sense_board_cracker_",
        "apple_jump_character_cracker",
        "apple_jump_character_swim",
        "huntingmission",
        "assets/game_resources/location/battle/battle_btn_animation_altlarge.prefab",
        "assets/game_resources/location/battle/battle_btn_setting.prefab",
        "web/rocook/image/ic_qr_info.png",
        "web/rocook/image/ic_qr_paste.webp",
        "web/rocook/css/main.css",
        "battle/ui/battle_command/battle_command_small",
        "apple_jump_character_mitsuba",
        "spine/effect/cracker",
        "apple_jump_character_metalon",
        "shim_fsm/apple/sense/",
        "battle/prefab/battle_effect_trigger",
        "scene/staging/staging_background/bg_apple_jump",
        "scene/staging/staging_background/bg_pvp_affinity",
        "scene/staging/staging_background/bg_pvp_boss_guard",
        "spine/ui/worldquest/background/world_quest_background_32",
        "ui/chatfriends/button/ButtonChatfriendsDeckMode",
        "ui/chatfriends/button/ButtonChatfriendsErase",
    };
    /// <summary>
    /// A second initialized label list kept separate from undeleteLabels. Its entries include
    /// "dev/..." test paths and generic window assets, and none of them appears in the other list.
    /// </summary>
    public List<string> autoDeleteLabels = new List<string>
    {
        "ability_effect/",
        "alpha_mask",
        "challenge_quest",
        "character_dialog_icon",
        "dev",
        "dev/asset_bundle_test",
        "dev/asset_bundle_test/common",
        "dev/asset_bundle_test/common/label_sample1",
        "dev/asset_bundle_test/common/label_sample1/sample.txt",
        "dev/asset_bundle_test/massive_quest/label_sample1",
        "dev/asset_bundle_test/massive_quest/label_sample1/sample.txt",
        "dev/download_data_test/0B8D3A112D594EABE87E30FBD0FC6276/new.txt",
        "dev/download_data_test/1A65D7928B83E33FE34056AD990C9972/new.mp3",
        "dev/download_data_test/6527634680651053890/move01",
        "dev/download_data_test/6527634680651053890/move01/up4",
        "dev/download_data_test/6527634680651053890/move01/up4/PrefabTest.prefab",
        "ev_code",
        "ev_code2",
        "ev_code_common",
        "event_20160808",
        "game_resources",
        "generic",
        "generic/fx_node",
        "generic/prefab",
        "generic/prefab/block_144",
        "generic/prefab/block_540",
        "generic/prefab/block_576_32_32_192",
        "generic/prefab/block_900",
        "generic/prefab/column_576_24_48",
        "generic/prefab/column_576_32_96",
        "generic/prefab/column_576_topgap_0_24",
        "generic/prefab/column_576_topgap_32_96",
        "generic/prefab/column_900_topgap_0_12",
        "generic/prefab/column_900_topgap_120_480",
        "generic/prefab/column_para_white_full",
        "generic/prefab/full_screen_512",
        "generic/prefab/full_screen_832",
        "generic/prefab/window_fade_mask_544",
        "generic/prefab/window_header_frame",
        "generic/sound/bgm",
        "generic/sound/bgm/1_leftover_fruits_m",
        "generic/spine",
        "generic/spine/bg",
        "generic/spine/bg/camp",
        "generic/spine/overlay_line",
        "generic/spine/overlay_line/run_04",
        "generic/window",
        "generic/window/common",
        "generic/window/common/3pattern1l",
        "generic/window/common/3pattern1l/alert_window_large_title_bar_30b_header",
        "generic/window/common/3pattern1l/back_button_header",
        "generic/window/common/3pattern1l/bg_half_l",
        "generic/window/common/3pattern1l/bg_half_m",
        "generic/window/common/3pattern1l/bg_half_s",
        "generic/window/common/3pattern1l/bg_hukusuhyouji_1",
        "generic/window/common/3pattern1l/bg_hukusuhyouji_2",
        "generic/window/common/3pattern1l/bg_lefttitle_l",
        "generic/window/common/3pattern1l/bg_lefttitle_m",
        "generic/window/common/3pattern1l/bg_lefttitle_s",
        "generic/window/common/3pattern1l/bg_notitle_l",
        "generic/window/common/3pattern1l/bg_notitle_m",
        "generic/window/common/3pattern1l/bg_notitle_s",
        "generic/window/common/3pattern1l/bg_papertitle_s",
        "generic/window/common/3pattern1l/bg_righttitle_l",
        "generic/window/common/3pattern1l/bg_righttitle_s",
        "generic/window/common/3pattern1l/bg_taiou_l",
        "generic/window/common/3pattern1l/bg_taiou_m",
        "generic/window/common/3pattern1l/bg_taiou_s",
        "generic/window/common/3pattern1l/bg_title_l",
        "generic/window/common/3pattern1l/bg_title_m",
        "generic/window/common/3pattern1l/bg_title_s",
        "generic/window/common/3pattern1l/bg_title_ss",
        "generic/window/common/3pattern1l/conglatulations_2line_title_1",
        "generic/window/common/3pattern1l/conglatulations_1line_title",
        "generic/window/common/3pattern1l/frame_card_large_select_window_card_reward_blue_02"
    };
    #endregion http response temporary data

    /// <summary>
    /// The only one of the seven work objects marked SerializeField. The other six are private, not
    /// serialized and without initializers, so they stay null until code in this class assigns
    /// them.
    /// </summary>
    [SerializeField] SmithWork _smithWork;
    GuildWork _guildWork;
    ProfileWork _profileWork;
    StatusWork _statusWork;
    ShopWork _shopWork;
    QuestWork _questWork;
    EventWork _eventWork;

    /// <summary>
    /// Private sorted card list for attack cards. It and the three lists that follow start null.
    /// </summary>
    private List<uUserCard> _userAttackCardListSort;
    private List<uUserCard> _userDefenseCardListSort;
    /// <summary>
    /// Holds uOrbCardData rather than uUserCard, unlike the other three sorted lists.
    /// </summary>
    private List<uOrbCardData> _userOrbCardListSort;
    /// <summary>
    /// A fourth private card list, separate from the attack and defense sorted lists.
    /// </summary>
    private List<uUserCard> _userCardListAuto;

    #region system data

    /// <summary>
    /// A string holding manifest text. It starts null.
    /// </summary>
    public string AssetBundleManifestTemp;
    public uDeviceInfoRequest DeviceInfoRequest;
    /// <summary>
    /// Warning message text stored as a string, apart from the structured warningMessage list
    /// below.
    /// </summary>
    public string m_strApiWarningMessage;
    /// <summary>
    /// Typed udialogWarningList, written in lowercase as it stands.
    /// </summary>
    public udialogWarningList warningMessage;
    public uRewardList RewardList;
    public uAssetData AssetData;

    public uLogin UserLogin;
    public uBitStatus UserBitStatus;
    public uTalkEventStatus TalkEventStatus;
    /// <summary>
    /// The user card list object. The card count comes from its own response type in the next
    /// field.
    /// </summary>
    public uUserCardList UserCardList;
    /// <summary>
    /// An API response type stored among the u-prefixed user data.
    /// </summary>
    public APIResponseCardGetNum UserCardNum;
    public uUserCardDeckInfo UserCardDeckInfo;
    public uSpecialCardInfo UserSpecialCardInfo;
    public uCardMuseumList CardMuseumList;
    public uCardItemEvolution CardItemEvolution;
    public uUserStatus UserStatus;
    public uUserProfile UserProfile;
    public uUserHistory UserHistoryUser;
    public uGuildHistory UserHistoryGuild;
    
    public uMypage Mypage;
    public uUserLoginBonus Loginbonus;
    /// <summary>
    /// BannerList and SystemBannerList share the type APIResponseSystemBannerList but are two
    /// independent references.
    /// </summary>
    public APIResponseSystemBannerList BannerList;
    public APIResponseSystemBannerList SystemBannerList;
    /// <summary>
    /// Campaign list for users. The guild campaign list uses its own type in the next field.
    /// </summary>
    public uCampaignList CampaignList;
    public uCampaignListGuild CampaignListGuild;
    public uUserMonitor UserMonitor;
    public uLoginNewMsgList LoginNewMsgList;
    public uPlayDataList UserPlayData;
    public uUserBbs UserBbs;
    public uUserBbsDelete UserBbsDelete;
    public uUserBookmarkList UserBookmarkList;
    public uUserBookmarkGuildList UserBookmarkGuildList;
    public uUserAreList UserAreList;
    public uLoginBonusList LoginBonusList;
    public uLoginBonusDetail LoginBonusDetail;

    public uSocialMessageList UserSocialMessageList;
    public uUserTimelineList UserTimelineList;
    public uUserTimeline UserTimeline;
    public uUserTimelineHistory UserTimelineHistory;
    public uUserNewsCountInfo UserNewsCountInfo;
    public uUserChatPhraseList UserChatPhraseList;

    /// <summary>
    /// UserFriendList, UserFriendApplyList and UserFriendUnApplyList all use uFriendList. Each
    /// field holds its own reference, so changing one object does not touch the others unless they
    /// point at the same instance.
    /// </summary>
    public uFriendList UserFriendList;
    public uFriendList UserFriendApplyList;
    public uFriendList UserFriendUnApplyList;
    /// <summary>
    /// UserFriendInfo and UserFriendInfoOrigin are two uFriendInfo references.
    /// </summary>
    public uFriendInfo UserFriendInfo;
    public uFriendInfo UserFriendInfoOrigin;
    public uFriendSearch UserFriendSearch;
    public uUserSearch UserSocialSearch;
    public uBlackList UserBlackList;
    public uFriendCampaignApplication UserFriendCampaignApplication;
    public uFriendCampaignSearch UserFriendCampaignSearch;
    public uFriendCampaignApplicationLimit UserFriendCampaignApplicationLimit;
    public uFriendCampaignApplicationCount UserFriendCampaignApplicationCount;
    public uUserDetect UserDetect;

    //ItemShop
    public uUserItemList UserItemList;
    /// <summary>
    /// Crystal recovery data, grouped under the ItemShop heading with orb exchange and crystal
    /// detail.
    /// </summary>
    public uUserCrystalRecovery UserCrystalRecovery;
    public uOrbExchangeInfo UserOrbExchangeInfo;
    public uOrbExchange UserOrbExchange;
    public uCrystalDetail UserCrystalDetail;


    /// <summary>
    /// First of the gacha result objects. Each gacha mode has its own u-prefixed type and field.
    /// </summary>
    public uGachaPlay GachaPlay;
    public uGachaFreePlay GachaFreePlay;
    public uGachaRaid GachaRaid;
    public uGachaStepUp GachaStepUp;
    public uGachaAvalon GachaAvalon;
    public uGachaAvatar GachaAvatar;
    public uGachaDischargeCatalog GachaDischargeCatalog;

    /// <summary>
    /// Card gacha history. Avatar gacha history is kept in its own field and type.
    /// </summary>
    public uGachaHistoryCard GachaHistoryCard;

    public uGachaHistoryAvatar GachaHistoryAvatar;

    public uShopList ShopList;
    public uExchangeHistory ExchangeHistory;
    public uNextChangeItem NextChangeItem;
    public uShopNewInformation ShopNewInformation;
    /// <summary>
    /// Age registration data. Age checks and price limits by birthday follow in their own fields.
    /// </summary>
    public uRegisterAge RegisterAge;
    public uCheckAgeLogic CheckAgeLogic;
    public uLimitPriceByBirthday LimitPriceByBirthday;
    public uLimitPrice LimitPrice;

    //初回アケチュウ処理
    public uUserFirstAction UserFirstAction;

    //受け取り可能アベント
    public uPrizeList PrizeList;
    /// <summary>
    /// Holds the result of receiving a prize, kept apart from PrizeList.
    /// </summary>
    public uPrizeReceive PrizeReceive;

    /// <summary>
    /// First of the job fields.
    /// </summary>
    public uJobList UserJobList;
    public uJobStatusList UserJobStatusList;
    public uJobUseItem UserJobUseItem;
    public ujobAvatarExchangeList UserJobAvatarFlgList;
    public APIResponseJobShowList UserJobShowList;
    public APIResponseAvatarShowList UserAvatarShowList;
    /// <summary>
    /// userJob and userJobColosseum are private uJobListData references, separate from the public
    /// UserRaidbossAttackBeforeUserJobData of the same type.
    /// </summary>
    private uJobListData userJob;
    private uJobListData userJobColosseum;
    public uJobAvatarList UserJobAvatarList;
    public uJobAvatarCompReward UserJobAvatarCompReward;
    public uAbilityList UserAbilityList;
    public uAbilityDeck UserAbilityDeck;

    /// <summary>
    /// UserTeamInfo and EnemyTeamInfo share the type uTeamInfo, so the same team structure
    /// describes both sides.
    /// </summary>
    public uTeamInfo UserTeamInfo;
    public uTeamInfoSimple UserTeamInfoSimple;
    public uTeamRankBorder UserTeamRankBorder;
    public uTeamRankBorderDetail UserTeamRankBorderDetail;
    public uTeamActiveCount TeamTotalNum;
    /// <summary>
    /// HasRecruitTeam and HasRecruitMember are two references of the type uTeamIsRecruit.
    /// </summary>
    public uTeamIsRecruit HasRecruitTeam;
    public uTeamIsRecruit HasRecruitMember;
    public uTeamEffect UserTeamEffectData;
    public uTeamSolicitingApply SolicitingApplyResult;
    public uTeamMissionInfoList TeamMissionInfoList;
    public uTeamMissionCategoryList TeamMissionCategoryList;
    public uTeamEventProgressList TeamEventProgressList;
    public uTeamJoinRequestMember UserTeamJoinRequestMember;
    public uTeamJoinRequestInfo UserTeamJoinRequestInfo;
    /// <summary>
    /// The only team field that is a List, holding uTeamMemberList elements. It starts null.
    /// </summary>
    public List<uTeamMemberList> UserTargetTeamMemberList;
    public uTeamSolicitationList UserTeamSolicitationList;
    public uTeamUserRecruit UserTeamUserRecruit;
    public uTeamUserRecruitList UserTeamUserRecruitList;
    public uTeamSolicitationMember UserTeamSolicitationMember;
    public uTeamRecruitList UserTeamRecruitList;

    public uTeamRoleList UserTeamRoleList;
    public uTeamRoleInfo UserTeamRoleInfo;
    public uTeamRecruit UserTeamRecruit;
    public uTeamStore UserTeamStore;
    public uTeamUserActionHistory TeamUserActionHistory;
    public uTeamUserSearchSetting TeamUserSearchSetting;
    public uTeamInfo EnemyTeamInfo;

    /// <summary>
    /// Team notification stored as an API response type among the u-prefixed team fields.
    /// </summary>
    public APIResponseTeamNotification TeamNotification;
    public APIResponseTeamSetEntryTime TeamSetEntryTime;

    public uGuildbattleUserList UserGuildbattleUserList;

    public uTeamBbs TeamBbs;
    public uTeamBbsUnreadCount TeamBbsUnreadCount;

    public uGuildbattleEntryInfo UserGuildbattleEntryInfo;

    /// <summary>
    /// Grand prix base info and grand prix info are two separate API responses.
    /// </summary>
    public APIResponseGrandPrixBaseInfo UserGrandPrixBaseInfo;
    public APIResponseGrandPrixInfo UserGrandPrixInfo;
    /// <summary>
    /// Explicitly set to 0, which matches the default an int field gets anyway.
    /// </summary>
    public int TodayGvgCntSelf = 0;
    /// <summary>
    /// No initializer, so it also starts at 0, the same as TodayGvgCntSelf.
    /// </summary>
    public int TodayGvgTwitterRewardCheck;

    public uGuildbattleHistoryDetail UserGuildbattleHistoryDetail;
    public uGuildbattleHistoryList UserGuildbattleHistoryList;
    public uGuildbattleRankingList UserGuildbattleRankingList;
    public uGuildbattleUserStatusList UserGuildbattleUserStatusList;
    public uGuildbattleRuleInfo UserGuildbattleRuleInfo;
    public uGuildbattleWeeklyHistory UserGuildbattleWeeklyHistory;
    /// <summary>
    /// Typed uGuildBattleSimpleHistory, with a capital B in Battle, unlike the neighboring
    /// uGuildbattle types.
    /// </summary>
    public uGuildBattleSimpleHistory UserGuildbattleLeagueHistory;

    public uCommunityBbsList UserCommunityBbsList;
    public uCommunityBbsInfo UserCommunityBbsInfo;
    public uCommunityBbsWrite UserCommunityBbsWrite;
    public uCommunityBbsDelete UserCommunityBbsDelete;
    public uCommunityBbsNewCommentList UserCommunityBbsNewCommentList;

    /// <summary>
    /// First of the battle tower fields. The daily history at the end of the group uses an
    /// APIResponse type.
    /// </summary>
    public uBattleTowerUserList BattleTowerUserList;
    public uBattleTowerUserTodayRankMax BattleTowerUserTodayRankMax;
    public uBattleTowerRankingPoint BattleTowerRankingPoint;
    public uBattleTowerRankUserList BattleTowerRankUserList;
    public uBattleTowerRankUserWinDay BattleTowerRankUserWinDay;
    public uBattleTowerBattle BattleTowerBattle;
    public uBattleTowerUserStatus BattleTowerUserStatus;
    public uBattleTowerUserAnalysis BattleTowerUserAnalysis;
    public uBattleTowerBattleHistory BattleTowerBattleHistory;
    public uBattleTowerEntakuList BattleTowerEntakuList;
    public uBattleTowerRankingList BattleTowerRankingList;
    public uBattleTowerUserRanking BattleTowerUserRanking;
    public uBattleTowerPointReward BattleTowerPointReward;
    public uBattleTowerTimelineList BattleTowerTimelineList;
    public APIResponseBattleTowerDailyHistory BattleTowerDailyHistory;

    /// <summary>
    /// First of the world quest fields.
    /// </summary>
    public uWorldQuestList UserWorldQuestList;
    public uWorldQuestMovieList UserWorldQuestMovieList;
    public uQuestExecutionDataBase UserWorldQuestExecutionData;
    public uQuestWorldInfo QuestWorldInfo;
    /// <summary>
    /// QuestAreaList and QuestAreaListPrev are two uQuestAreaList references.
    /// </summary>
    public uQuestAreaList QuestAreaList;
    public uQuestAreaList QuestAreaListPrev;
    /// <summary>
    /// Same type as DailyQuestStart below, so normal and daily quests share one mission start
    /// structure.
    /// </summary>
    public uQuestMissionStart QuestMissionStart;
    /// <summary>
    /// uQuestMissionResult is shared by this field, DailyQuestResult and FullMoonMissionResult.
    /// </summary>
    public uQuestMissionResult QuestMissionResult;
    public uQuestBossBattleStart QuestBossBattleStart;
    public uQuestBossBattleResult QuestBossBattleResult;
    public uQuestCountStop QuestCountStop;
    public uQuestRushModeStart QuestRushModeStart;

    public uDailyQuestInfo DailyQuestInfo;
    public uQuestMissionStart DailyQuestStart;
    public uQuestMissionResult DailyQuestResult;

    /// <summary>
    /// Daily mini game start and end results. The quest mini game pair that follows uses different
    /// types.
    /// </summary>
    public uDailyQuestMiniGameStart DailyQuestMiniGameStart;
    public uDailyQuestMiniGameEnd DailyQuestMiniGameEnd;

    public uQuestMiniGameStart QuestMiniGameStart;
    public uQuestMiniGameEnd QuestMiniGameEnd;

    public uQuestRaidbossMovieInfo QuestRaidbossMovieInfo;

    public uTimeLineList UserTimeLineList;
    public uTimeLineDetail UserTimeLineDetail;

    /// <summary>
    /// First of the raid boss fields.
    /// </summary>
    public uUserRaidbossList UserRaidbossList;
    public uRaidbossInfo UserRaidbossInfo;
    public uRaidbossDetailList RaidbossDetail;
    public uRaidbossAttackLogList UserRaidbossAttackLogList;
    public uUserRaidbossHistory UserRaidbossHistory;
    public uUserRaidbossProgress UserRaidbossProgress;
    public uUserRaidBossOccurrence UserRaidbossOccurrence;
    public uRaidbossAttack UserRaidbossAttack;
    public uRaidbossHelpRequest RaidbossHelpRequest;
    /// <summary>
    /// A uJobListData reference stored among the raid boss fields, separate from the private
    /// userJob fields of the same type.
    /// </summary>
    public uJobListData UserRaidbossAttackBeforeUserJobData;
    public uRareRaidbossLeagueAssign RareRaidbossLeagueAssign;
    public uRaidbossRanking RaidbossRanking;
    public uRaidbossDictionary RaidbossDictionary;
    public uRaidbossDictionaryInfo RaidbossDictionaryInfo;
    /// <summary>
    /// RareRaidFirstDamageRanking, RareRaidPointRanking and RareRaidGuildDamageRanking all use
    /// uRareRaidFirstDamageRanking, so three rankings share one structure.
    /// </summary>
    public uRareRaidFirstDamageRanking RareRaidFirstDamageRanking;
    public uRareRaidFirstDamageRanking RareRaidPointRanking;
    public uRareRaidFirstDamageRanking RareRaidGuildDamageRanking;
    public uRareRaidLeagueInfo RareRaidLeagueInfo;
    public uRareRaidbossEventInfo RareRaidbossEventInfo;

    // 希少レイドのエンディングダイアログを出したらtrue
    // 希少レイドのエンディングダイアログを出してない場合もfalse
    public bool isRaraRaidEdDialogPlay = false;

    /// <summary>
    /// Mission lists and counts for normal missions.
    /// </summary>
    public uMissionNormalList UserMissionNormalList;
    public uMissionNormalDetailList UserMissionNormalDetailList;
    public uMissionRewardList UserMissionRewardList;
    public uMissionClearCount UserMissionClearCount;

    /// <summary>
    /// First of the tutorial fields.
    /// </summary>
    public uTutorialGacha UserTutorialGacha;
    public uTutorialUseInfo UserTutorialUseInfo;	
	public uTutorialRaidBossAppear TutorialRaidBossAppear;
	public uTutorialRaidBossSubjugation TutorialRaidBossSubjugation;
	public uTutorialFriend TutorialFriend;
	/// <summary>
	/// Typed uGuildInfoCBT and placed among the tutorial fields.
	/// </summary>
	public uGuildInfoCBT GuildInfoCBT;
    public uTutorialComplete TutorialComplete;
    public uTutorialSakuraEncountered UserTutorialSakuraEncountered;
    public uTutorialAssetGameInfo TutorialAssetGameInfo;
    public uTutorialAssetGameClear TutorialAssetGameClear;	

	/// <summary>
	/// Information list fields.
	/// </summary>
	public uInfoList UserInfoList;
    public uInfoEventList UserInfoEventList;
	public uInfoEventMovieList UserInfoEventMovieList;
	public uNewInfo UserNewInfo;
	public uNotYetInfo UserNotYetInfo;
	public uUserNotificationList UserNotificationList;

    public uFriendActionHistory UserFriendActionHistory;

    /// <summary>
    /// First of the story quest progress fields, the runtime side of the story quest master tables
    /// above.
    /// </summary>
    public uStoryQuestTop StoryQuestTop;
    public uStoryQuestMissionInfo StoryQuestMissionInfo;
    public uStoryQuestMissionStart StoryQuestMissionStart;
    public uStoryQuestMissionResult StoryQuestMissionResult;
    public uStoryQuestBossStart StoryQuestBossStart;
    public uStoryQuestBossResult StoryQuestBossResult;
    public uStoryTalkGetInfo StoryTalkGetInfo;

    /// <summary>
    /// Mine quest list. The "Before" pair a few lines below uses separate types.
    /// </summary>
    public uMineQuestList MineQuestList;
    public uMineRewardStatus MineRewardStatus;
    public uMineQuestExecutionData MineQuestExecutionData;
    public uMineDailyFoundNumMax MineDailyNumMax;
    public uMineLimitTime MineLimitTime;
    public uMineLoopQuestId MineLoopQuestId;

    /// <summary>
    /// Separate from MineQuestList and MineQuestExecutionData, with their own types.
    /// </summary>
    public uMineBeforeQuestList MineBeforeQuestList;
    public uMineBeforeQuestExecutionData MineBeforeQuestExecutionData;

    /// <summary>
    /// First of the full moon fields.
    /// </summary>
    public uFullMoonQuestList FullMoonQuestList;
    public uFullMoonRewardStatus FullMoonRewardStatus;
    public uFullMoonQuestExecutionData FullMoonQuestExecutionData;
    public uFullMoonLoopFirstQuestData FullMoonLoopFirstQuestData;
    public uFullMoonLastQuestData FullMoonLastQuestData;
    public uFullMoonNormalQuestRewardCount FullMoonNormalQuestRewardCount;
    public uFullMoonFirstExtraRewardData FullMoonFirstExtraRewardData;
    public uFullMoonTop FullMoonTop;
    public uFullMoonMissionStart FullMoonMissionStart;
    /// <summary>
    /// Reuses uQuestMissionResult instead of a full moon specific type.
    /// </summary>
    public uQuestMissionResult FullMoonMissionResult;
    public uFullMoonMissionJump FullMoonMissionJump;

    /// <summary>
    /// Joker house card pattern constants, held as one object.
    /// </summary>
    public uJokerCardPatternConst JokerHouseCardPatternConst;

    /// <summary>
    /// First of the door quest fields.
    /// </summary>
    public uDoorQuest DoorQuest;
    public uDoorQuestReward DoorQuestReward;
    public uDoorQuestExecEmulate DoorQuestExecEmulate;
    public uDoorQuestEmptyAP DoorQuestEmptyAP;
    public uDoorQuestLevelUP DoorQuestLevelUP;
    public uDoorQuestClear DoorQuestClear;
    public uDoorQuestPt DoorQuestPt;
    public uDoorQuestPointRange DoorQuestPointRange;
    public uDoorQuestLoopQuestId DoorQuestLoopQuestId;
    public uDoorQuestDataStepJson DoorQuestDataStepJson;

	/// <summary>
	/// First of the errand quest fields. The loop, first and last quest id fields each have their
	/// own type.
	/// </summary>
	public uErrandRodoriQuest ErrandRodoriQuest;
    public uErrandRodoriQuestEmulate ErrandRodoriQuestEmulate;
    public uErrandRodoriQuestMovie ErrandRodoriQuestMovie;
    public uErrandRodoriQuestEmptyAP ErrandRodoriQuestEmptyAP;
    public uErrandRodoriQuestLevelUP ErrandRodoriQuestLevelUP;
    public uErrandRodoriQuestCard ErrandRodoriQuestCard;
    public uErrandRodoriQuestClear ErrandRodoriQuestClear;
    public uErrandRodoriQuestRareRaid ErrandRodoriQuestRareRaid;
    public uErrandRodoriQuestFindDoor ErrandRodoriQuestFindDoor;
    public uErrandRodoriLoopQuestId ErrandRodoriLoopQuestId;
    public uErrandRodoriToDoorQuestId ErrandRodoriToDoorQuestId;
    public uErrandRodoriDisplayExtendReward ErrandRodoriDisplayExtendReward;
    public uErrandRodoriQuestDataStepJson ErrandRodoriQuestDataStepJson;
    public uErrandRodoriLoopFirstQuestId ErrandRodoriLoopFirstQuestId;
    public uErrandRodoriLastQuestId ErrandRodoriLastQuestId;

    /// <summary>
    /// Metal rush quest list and execution data.
    /// </summary>
    public uMetalRushQuestList MetalRushQuestList;
    public uMetalRushExecutionData MetalRushExecutionData;
    public uMetalRushRankingList MetalRushRankingList;
    public uMetalRushRankingDataList MetalRushRankingDataList;
    public uMetalRushSubjugationReward MetalRushSubjugationReward;
    /// <summary>
    /// An API response type stored with the metal rush fields.
    /// </summary>
    public APIResponseRemoteMaster_WorldEggM WorldEggM;

    /// <summary>
    /// Avalon war execution data. Its two API responses sit near the end of this region.
    /// </summary>
    public uAvalonWarExecutionData AvalonWarExecutionData;
    /// <summary>
    /// A float that starts at 0.
    /// </summary>
    public float lastAlloyTime = 0;
    /// <summary>
    /// Starts true, unlike most bools in this class, which default to false.
    /// </summary>
    public bool isAlloyEnable = true;

    /// <summary>
    /// Subspecies top, raid progress and mission start data.
    /// </summary>
    public uSubspeciesTop SubspeciesTop;
    public uSubspeciesRaidProgress SubspeciesRaidProgress;
    public uSubspeciesMissionStart SubspeciesMissionStart;

    public uRankingBattleTowerPoint RankingBattleTowerPoint;
    public uRankingBattleTowerRanking RankingBattleTowerRanking;
    public uRankingBattleTowerRankingSelf RankingBattleTowerRankingSelf;
    /// <summary>
    /// Joker quest fields placed among the ranking fields.
    /// </summary>
    public uJokerQuestList JokerQuestList;
    public uJokerRewardStatus JokerRewardStatus;
    public uJokerQuestMarquee JokerQuestMarquee;
    public uJokerQuestExecutionData JokerQuestExecutionData;
    public uRankingRookieTotalPower RankingRookieTotalPower;
    public uRankingBattleTowerPointNoGuild RankingBattleTowerPointNoGuild;
    /// <summary>
    /// Typed uCampaignPushSned. The field name uses the same spelling.
    /// </summary>
    public uCampaignPushSned CampaignPushSned;
    public uCampaignPushSnedReward CampaignPushSnedReward;
    public APIResponseCampaignJExp CampaignJExp;
    public APIResponsePrefsList PrefsList;

    /// <summary>
    /// Constants for the database, held as one object.
    /// </summary>
    public uDataBaseUnityConst DataBaseUnityConst;
    public uDataBaseUnityAssignList DataBaseUnityAssignList;
    public uCompassUrl CompassUrl;
    /// <summary>
    /// The user time object, kept among the system constants.
    /// </summary>
    public uTime UserTime;
    public uWsUrl WsUrl;
    public uLoginBonusBlueCrystalList loginBonusBlueCrystalList;

    /// <summary>
    /// My atom info, collect, level up and config are four separate API responses.
    /// </summary>
    public APIResponseMyAtomGetInfo MyAtomGetInfo;
    public APIResponseMyAtomCollect MyAtomCollect;
    public APIResponseMyAtomLevelUp MyAtomLevelUp;
    public APIResponseMyAtomConfig MyAtomConfig;

    /// <summary>
    /// A reward list object for metal rush areas.
    /// </summary>
    public uQuestRewardListData metalRushAreaReward;

    /// <summary>
    /// Typed APISimpleExchangeTicketLimit, without the Response word.
    /// </summary>
    public APISimpleExchangeTicketLimit SimpleExchangeTicketLimitList;
    public APIResponseAvalonWarSavePurification AvalonWarSavePurification;
    public APIResponseAvalonWarTop AvalonWarTop;

    #endregion
    #endregion system data

    #region variable for UI display

    /// <summary>
    /// Attack card sort state is static, so it belongs to the type rather than to one instance.
    /// Every masterDataManager sees the same values, and they stay when scene objects are
    /// destroyed.
    /// </summary>
    static public bool attackCardSortEquipFlg = false;
    /// <summary>
    /// Starts at 0 for attack cards. The defense and orb sets use the same default.
    /// </summary>
    static public int attackCardSortBitDisplay = 0;
    static public int attackCardSortTargetSort = 0;
    /// <summary>
    /// Starts true. The defense and orb sets also start true.
    /// </summary>
    static public bool attackCardSortOrderBy = true;
    /// <summary>
    /// Built as a bit set where bit n stands for rarity index n. The default turns on three bits,
    /// for RARITY_R, RARITY_C and RARITY_UC; a rarity r is set when (attackRarity &amp; (1 &lt;&lt;
    /// r)) is not 0.
    /// </summary>
    static public int attackRarity = (1 << GameDefine.RARITY_R) | (1 << GameDefine.RARITY_C) | (1 << GameDefine.RARITY_UC);
    /// <summary>
    /// Stores the Attribute enum's ALL member as an int, so the filter can be saved and compared as
    /// a plain number.
    /// </summary>
    static public int attackAttribute = (int)GameDefine.Attribute.ALL;
    static public int attackJobType = 0;
    /// <summary>
    /// Starts at 1, unlike the other attack sort ints, which start at 0.
    /// </summary>
    static public int attackAlignSeq = 1;

    /// <summary>
    /// The defense set mirrors the attack set field for field, with the same default values.
    /// </summary>
    static public bool defenseCardSortEquipFlg = false;
    static public int defenseCardSortBitDisplay = 0;
    static public int defenseCardSortTargetSort = 0;
    static public bool defenseCardSortOrderBy = true;
    /// <summary>
    /// Uses the same three-bit rarity default as attackRarity, built from the same shifts.
    /// </summary>
    static public int defenseRarity = (1 << GameDefine.RARITY_R) | (1 << GameDefine.RARITY_C) | (1 << GameDefine.RARITY_UC);
    static public int defenseAttribute = (int)GameDefine.Attribute.ALL;
    static public int defenseJobType = 0;
    static public int defenseAlignSeq = 1;

    /// <summary>
    /// The orb set has no rarity mask. Orb rarity is tracked by the instance field
    /// CurrentOrbCardRareKind instead.
    /// </summary>
    static public bool orbCardSortEquipFlg = false;
    static public int orbCardSortBitDisplay = 0;
    static public int orbCardSortTargetSort = 0;
    static public bool orbCardSortOrderBy = true;
    /// <summary>
    /// Same ALL default as the attack and defense attribute filters.
    /// </summary>
    static public int orbAttribute = (int)GameDefine.Attribute.ALL;
    static public int orbJobType = 0;
    static public int orbAlignSeq = 1;

    /// <summary>
    /// ProcessType is a type nested in masterDataManager, hence the qualified name. It starts at
    /// Attack.
    /// </summary>
    public masterDataManager.ProcessType CurrentCardInventoryType = ProcessType.Attack;
    public masterDataManager.ProcessType CurrentSummonDetailType = ProcessType.Attack;
    /// <summary>
    /// Starts at the ATTACK member of CardData.eCardKind. The limit break kind uses the same
    /// default.
    /// </summary>
    public CardData.eCardKind CurrentCardInventoryKind = CardData.eCardKind.ATTACK;
    public CardData.eCardKind CurrentLimitBreakCardKind = CardData.eCardKind.ATTACK;
    /// <summary>
    /// Holds a single rarity index, RARITY_CO, not a bit set like attackRarity.
    /// </summary>
    public int CurrentOrbCardRareKind = GameDefine.RARITY_CO;
    /// <summary>
    /// No initializer, so it starts at the enum's zero value, unlike the fields above that start at
    /// Attack.
    /// </summary>
    public masterDataManager.ProcessType CurrentBattleProcessType;
    /// <summary>
    /// Starts at Attack, like CurrentCardInventoryType.
    /// </summary>
    public masterDataManager.ProcessType CurrentGVGProcessType = ProcessType.Attack;
    /// <summary>
    /// Both this and the next field have no initializer and start at the enum's zero value.
    /// </summary>
    public masterDataManager.ProcessType CurrentOpeningProcessType;
    public masterDataManager.ProcessType CurrentMiniGameAppleProcessType;

    /// <summary>
    /// A static readonly UI text in Japanese. Being static readonly, it can be set only once, at
    /// type initialization.
    /// </summary>
    public static readonly string TEXT_REWARD_DIRECT_GET = "今すぐ受け取る";
    /// <summary>
    /// Both download minimum size fields start at 0.
    /// </summary>
    public int ShowAssetDownLoadMinSize = 0;
    public int GameAssetDownLoadMinSize = 0;
    /// <summary>
    /// Starts at -1, not 0, as does BpUnitRecoverySeconds. Code that reads either one has to allow
    /// for -1 before a real number of seconds is stored.
    /// </summary>
    public int ApUnitRecoverySeconds = -1;
    public int BpUnitRecoverySeconds = -1;
    public uGuildbattleMatchingLimit GuildbattleMatchingLimit;
    /// <summary>
    /// Starts at 1, while the hide fields that follow start at 0.
    /// </summary>
    public int GuildRankingChangeUI = 1;
    public int GuildRankingHideDefference = 0;
    public int GrandPrixRankingHideDefference = 0;
    public int RaidIsHideDropReward = 0;
    public uRankingGuildWeeklyTerm RankingGuildWeeklyTerm;
    /// <summary>
    /// Starts at -1, which no valid list index can be, while the ints around it start at 0 or 1.
    /// </summary>
    public int MissionIdExtraNormalGuy = -1;
    public int SettingSkipConfig = 0;
    public int WeeklyLoginBonusFlag = 0;
    /// <summary>
    /// Starts at 1.
    /// </summary>
    public int RankHidePower = 1;
    /// <summary>
    /// Both flags start false.
    /// </summary>
    public bool IS_CBT = false;
    public bool IS_AU = false;

    #region change scene data animation class

    /// <summary>
    /// Static and starting null, like every animation data field in this region. A value stored
    /// here stays when the scene changes, because statics are not tied to any scene object.
    /// </summary>
    static public AnimationRaidBattle AnimationRaidBattleData = null;
    static public AnimationGVGBattle AnimationGVGBattleData = null;
	/// <summary>
	/// Typed AnimationGVGTop, though the field name says ParamData rather than following the
	/// AnimationXData pattern.
	/// </summary>
	static public AnimationGVGTop TopGVGBattleParamData = null;
    static public AnimationPVPBattle AnimationPVPBattleData = null;
    static public AnimationOpening AnimationOpeningData = null;
    static public AnimationStory AnimationStoryData = null;
    /// <summary>
    /// Uses an AnimatorBlackMarketRecipe type, with Animator rather than Animation.
    /// </summary>
    static public AnimatorBlackMarketRecipe AnimatorBlackMarketRecipeData = null;
    static public AnimationMonsterSubjugationGacha AnimationMonsterSubjugationGachaData = null;
    static public AnimationExchangeAUBE AnimationExchangeAUBEData = null;
    static public AnimationGacha AnimationGachaData = null;
    static public AnimationBlacksmith AnimationBlacksmithData = null;
    static public AnimationJobChange AnimationJobChangeData = null;
    static public AnimationManaFountain AnimationManaFountainData = null;

    #endregion change scene data animation class

    /// <summary>
    /// The current ability collection. The colosseum one in the next field is a separate reference
    /// of the same type.
    /// </summary>
    public CollectionUserAbility currentUserAbility;
    public CollectionUserAbility currentColosseumUserAbility;

    //history page variable
    public bool IsMypageChanged;
    /// <summary>
    /// Bool that starts false.
    /// </summary>
    public bool IsChangedFaceHeader;

    /// <summary>
    /// The AP and BP full flags both start false.
    /// </summary>
    public bool IsFullApLife;
    public bool IsFullBpLife;

    /// <summary>
    /// Both test raid ids start at -1, not at the 0 an int would get by default.
    /// </summary>
    public int testRaidIdOp = -1;
    public int testRaidIdEd = -1;

    #region Force Closeデバッグ用
    /// <summary>
    /// Starts at 0.
    /// </summary>
    public int lastTimelineSkipId = 0;
    #endregion

    /// <summary>
    /// Starts false.
    /// </summary>
    public bool IsCameraBlackFadeout = false;

    #region CardSortWindow
    /// <summary>
    /// Starts at 0.
    /// </summary>
    public int SortJoblistAvatarType = 0;
    #endregion CardSortWindow

    #endregion variable for UI display

    /// <summary>
    /// ゲーム起動時にタイトルシーンへ移行したかどうか
    /// </summary>
    public bool IsBootTitle = false;

    /// <summary>
    /// A System.Diagnostics.Stopwatch reference with no initializer. It is null until a Stopwatch
    /// is created and stored, so calling Start or Elapsed on it before then throws
    /// NullReferenceException.
    /// </summary>
    public System.Diagnostics.Stopwatch stopwatch;
    /// <summary>
    /// A long that starts at 0, matching the long type of Stopwatch.ElapsedMilliseconds.
    /// </summary>
    public long prevTotalTime = 0;
    
    /// <summary>
    /// The webview header and URL strings both start null.
    /// </summary>
    public string webviewHeader;
    public string webviewUrl;
    /// <summary>
    /// Starts false.
    /// </summary>
    public bool isGotoMyPage;
    /// <summary>
    /// Explicitly false, the same as the default.
    /// </summary>
    public bool isSocialReflesh = false;
}
