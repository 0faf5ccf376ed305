/*
 * Builds the registry that maps each master table key to a load group and to a callback that
 * stores that table's parsed rows in a field of this manager. LoadSettings only creates
 * MasterSetting entries. The lambdas are not run here; each one runs only when something invokes
 * it with a loaded object, then casts that object to its container type and copies out the rows.
 * The raid boss callback also parses JSON from each row, and the two GUI list callbacks also
 * rebuild RsGUIBlocker dictionaries. The finished list is published to MasterSettings only at the
 * end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public partial class masterDataManager : MonoBehaviour {

    /// <summary>
    /// Takes no input and returns nothing; its only effect is the one-time assignment of
    /// MasterSettings. Each entry pairs a table key string with a LoadMasterType value and an
    /// Action-style callback whose lambda captures this instance, so a callback always writes into
    /// the fields of the manager that built it.
    /// </summary>
    private void LoadSettings()
    {
        // MasterSettings doubles as the run-once guard, so calling this again keeps the first
        // registry.
        if (MasterSettings != null)
            return;

        // Entries are collected in a local list, and MasterSettings is assigned only after every
        // Add has completed. If a MasterSetting constructor throws partway through, MasterSettings
        // stays null, so the guard above lets a later call start over with a fresh list. The list
        // keeps entries in the order they are added here.
        var temp = new List<MasterSetting>();
        // Every simple entry follows this shape: the lambda casts its argument with `as` and reads
        // `.list`. For example, invoking the card_m callback with a CardMasterData sets
        // MasterCardList to that object's list. Invoking it with any other type makes the cast
        // yield null, and reading `.list` then throws NullReferenceException inside the callback,
        // leaving the field unchanged.
        temp.Add(new MasterSetting("card_series_m", LoadMasterType.NEED_MYPAGE, x => MasterCardSeriesList = (x as CardSeriesMasterData).list));
        temp.Add(new MasterSetting("card_m", LoadMasterType.NEED_MYPAGE, x => MasterCardList = (x as CardMasterData).list));
        temp.Add(new MasterSetting("card_skill_effect_m", LoadMasterType.NEED_MYPAGE, x => MasterSkillEffectList = (x as CardSkillEffectMasterData).list));
        temp.Add(new MasterSetting("job_m", LoadMasterType.NEED_MYPAGE, x => MasterJobList = (x as JobMasterData).list));
        temp.Add(new MasterSetting("ability_m", LoadMasterType.NEED_MYPAGE, x => MasterAbilityList = (x as AbilityMasterData).list));
        temp.Add(new MasterSetting("job_avatar_m", LoadMasterType.NEED_MYPAGE, x => MasterJobAvatarList = (x as JobAvatarMasterData).list));
        temp.Add(new MasterSetting("avatar_skeleton_m", LoadMasterType.NEED_MYPAGE, x => MasterAvatarSkeletonList = (x as AvatarSkeletonMasterData).list));
        temp.Add(new MasterSetting("job_type_bonus_m", LoadMasterType.NEED_MYPAGE, x => MasterJobTypeBonusList = (x as JobTypeBonusMasterData).list));
        temp.Add(new MasterSetting("job_type_bonus_rank_m", LoadMasterType.NEED_MYPAGE, x => MasterJobTypeBonusRankList = (x as JobTypeBonusRankMasterData).list));
        // Unlike the plain entries, this callback post-processes rows after storing them. The list
        // is assigned first, so MasterRaidbossList already points at the new rows while they are
        // being converted. An exception partway through the loop leaves some rows with a new
        // raidBossJson and the rest untouched.
        temp.Add(new MasterSetting("raidboss_m", LoadMasterType.NEED_MYPAGE, x => {
            MasterRaidbossList = (x as RaidbossMasterData).list;
            // An empty list skips the loop entirely. A null list, meaning the container's `list`
            // was null, makes foreach throw NullReferenceException after the field has already
            // been set to null.
            foreach (RaidbossData row in MasterRaidbossList)
            {
                // MiniJSON's Deserialize returns an untyped object. The `as` cast keeps it only
                // when the top-level JSON value is an object. If UnityJson holds an array, a
                // number or a string, jsonIf becomes null rather than throwing here.
                var jsonIf = MiniJSON.Json.Deserialize(row.UnityJson) as Dictionary<string, System.Object>;
                // The parsed result is written onto the row instance itself, which is the same
                // instance held in MasterRaidbossList. Code that reads the list afterwards
                // therefore sees raidBossJson filled in. Each invocation of this callback repeats
                // the parse for every row.
                row.raidBossJson = response_BASE.CreateInstanceMethod<RaidBossJson>(jsonIf);
            }
        }));
        temp.Add(new MasterSetting("staging_se_m", LoadMasterType.NEED_MYPAGE, x => MasterStagingSEList = (x as StagingSEMasterData).list));
        temp.Add(new MasterSetting("battle_se_m", LoadMasterType.NEED_MYPAGE, x => MasterBattleSEList = (x as BattleSEMasterData).list));
        // The field is assigned before the blocker is told to build its screen dictionary, so
        // MasterGuiScreenList already holds the new rows when CreateBlockScreenDic runs. Swapping
        // these two statements would run the build while the field still held the previous value,
        // or null on first load.
        temp.Add(new MasterSetting("gui_list_screen_m", LoadMasterType.NEED_MYPAGE, x => {
            MasterGuiScreenList = (x as GuiScreenMasterData).list;
            RsSingleton<RsGUIBlocker>.Instance.CreateBlockScreenDic();
        }));
        // This mirrors the screen entry above for dialogs. MasterGuiDialogList is set first, then
        // CreateBlockDialogDic is called on the same RsGUIBlocker singleton instance. Each time
        // this callback runs, it rebuilds the dialog dictionary from the current list.
        temp.Add(new MasterSetting("gui_list_dialog_m", LoadMasterType.NEED_MYPAGE, x => {
            MasterGuiDialogList = (x as GuiDialogMasterData).list;
            RsSingleton<RsGUIBlocker>.Instance.CreateBlockDialogDic();
        }));
        // Group membership is decided only by the LoadMasterType argument of each entry, not by
        // where the entry sits in this list. Moving a table to another group means changing that
        // argument. Reordering the Add calls only changes the list order.
        temp.Add(new MasterSetting("card_divide_m", LoadMasterType.CARD, x => MasterCardDivideList = (x as CardDivideMasterData).list));
        temp.Add(new MasterSetting("card_skill_m", LoadMasterType.CARD, x => MasterCardSkillList = (x as CardSkillMasterData).list));
        temp.Add(new MasterSetting("card_skill_need_asset_m", LoadMasterType.CARD, x => MasterCardSkillNeedAssetList = (x as CardSkillNeedAssetMasterData).list));
        temp.Add(new MasterSetting("card_evolution_m", LoadMasterType.CARD, x => MasterCardEvolutionList = (x as CardEvolutionMasterData).list));
        temp.Add(new MasterSetting("card_evolution_need_asset_m", LoadMasterType.CARD, x => MasterCardEvolutionNeedAssetList = (x as CardEvolutionNeedAssetMasterData).list));
        temp.Add(new MasterSetting("card_experience_m", LoadMasterType.CARD, x => MasterCardExperienceList = (x as CardExperienceMasterData).list));
        // These five tables use the JOB_ABI_AVATOR group, while job_m, ability_m and job_avatar_m
        // above use NEED_MYPAGE. Related tables can therefore sit in different groups, and each
        // entry has to be checked on its own.
        temp.Add(new MasterSetting("ability_effect_m", LoadMasterType.JOB_ABI_AVATOR, x => MasterAbilityEffectList = (x as AbilityEffectMasterData).list));
        temp.Add(new MasterSetting("ability_effect_type_m", LoadMasterType.JOB_ABI_AVATOR, x => MasterAbilityEffectTypeList = (x as AbilityEffectTypeMasterData).list));
        temp.Add(new MasterSetting("ability_effect_type_message_m", LoadMasterType.JOB_ABI_AVATOR, x => MasterAbilityEffectTypeMessageList = (x as AbilityEffectTypeMessageMasterData).list));
        temp.Add(new MasterSetting("job_relation_m", LoadMasterType.JOB_ABI_AVATOR, x => MasterJobRelationList = (x as JobRelationMasterData).list));
        temp.Add(new MasterSetting("job_experience_m", LoadMasterType.JOB_ABI_AVATOR, x => MasterJobExperienceList = (x as JobExperienceMasterData).list));
        // GUILD covers the team tables and guildbattle_time_m. The guildbattle_league_m and
        // guildbattle_reward_m entries further down are registered under ANIMATION instead.
        temp.Add(new MasterSetting("team_role_m", LoadMasterType.GUILD, x => MasterTeamRoleList = (x as TeamRoleMasterData).list));
        temp.Add(new MasterSetting("team_effect_m", LoadMasterType.GUILD, x => MasterTeamEffectList = (x as TeamEffectMasterData).list));
        temp.Add(new MasterSetting("team_additional_member_m", LoadMasterType.GUILD, x => MasterTeamAdditionalMemberList = (x as TeamAdditionalMemberMasterData).list));
        temp.Add(new MasterSetting("guildbattle_time_m", LoadMasterType.GUILD, x => MasterGuildbattleTimeList = (x as GuildbattleTimeMasterData).list));        
        // This group is named AREANA in LoadMasterType and is used as written. The field names do
        // not follow the key names here: battle_tower_rank_reward_m fills MasterPvpRewardList, and
        // battle_tower_rank_m fills MasterBattleRankList.
        temp.Add(new MasterSetting("battle_tower_rank_m", LoadMasterType.AREANA, x => MasterBattleRankList = (x as BattleTowerRankMasterData).list));
        temp.Add(new MasterSetting("battle_tower_rank_reward_m", LoadMasterType.AREANA, x => MasterPvpRewardList = (x as BattleTowerRankRewardMasterData).list));
        temp.Add(new MasterSetting("pvp_monthly_point_mapping_m", LoadMasterType.AREANA, x => MasterPvpMonthlyPointMappingList = (x as PvpMonthlyPointMappingMasterData).list));
        temp.Add(new MasterSetting("trophy_m", LoadMasterType.AREANA, x => MasterTrophyList = (x as TrophyMasterData).list));
        temp.Add(new MasterSetting("ranking_rank_point_mapping_m", LoadMasterType.AREANA, x => MasterRankingRankPointMappingList = (x as RankingRankPointMappingMasterData).list));
        temp.Add(new MasterSetting("item_m", LoadMasterType.ITEM, x => MasterItemList = (x as ItemMasterData).list));
        temp.Add(new MasterSetting("raidboss_reward_m", LoadMasterType.RAID, x => MasterRaidbossRewardList = (x as RaidbossRewardMasterData).list));              
        temp.Add(new MasterSetting("rare_raidboss_m", LoadMasterType.RAID, x => MasterRareRaidbossList = (x as RareRaidbossMasterData).list));
        temp.Add(new MasterSetting("rare_raidboss_event_m", LoadMasterType.RAID, x => MasterRaidbossEventList = (x as RareRaidbossEventMasterData).list));
        temp.Add(new MasterSetting("rare_raidboss_league_m", LoadMasterType.RAID, x => MasterRaidbossLeagueList = (x as RareRaidbossLeagueMasterData).list));
        temp.Add(new MasterSetting("rare_raidboss_first_attack_rank_reward_m", LoadMasterType.RAID, x => MasterRareRaidbossFirstAttackRankRewardList = (x as RareRaidbossFirstAttackRankRewardMasterData).list));
        temp.Add(new MasterSetting("rare_raidboss_raid_point_rank_reward_m", LoadMasterType.RAID, x => MasterRareRaidbossRaidPointRankRewardList = (x as RareRaidbossRaidPointRankRewardMasterData).list));
        temp.Add(new MasterSetting("quest_raidboss_m", LoadMasterType.RAID, x => MasterQuestRaidBossList = (x as QuestRaidbossMasterData).list));
        // The ANIMATION group also holds tables unrelated to animation, such as ext_ngword_m,
        // user_experience_m and the mission tables. A table's group value is therefore not a guide
        // to its content.
        temp.Add(new MasterSetting("effect_m", LoadMasterType.ANIMATION, x => MasterEffectList = (x as EffectMasterData).list));
        temp.Add(new MasterSetting("story_scene_m", LoadMasterType.ANIMATION, x => MasterStorySceneList = (x as StorySceneMasterData).list));
        temp.Add(new MasterSetting("opening_scene_m", LoadMasterType.ANIMATION, x => MasterOpeningSceneList = (x as OpeningSceneMasterData).list));
        temp.Add(new MasterSetting("gacha_scene_m", LoadMasterType.ANIMATION, x => MasterGachaSceneDataList = (x as GachaSceneMasterData).list));
        temp.Add(new MasterSetting("gacha_local_ball_m", LoadMasterType.ANIMATION, x => MasterGachaLocalBallDataList = (x as GachaLocalBallMasterData).list));
        temp.Add(new MasterSetting("gacha_local_discharge_m", LoadMasterType.ANIMATION, x => MasterGachaLocalDischargeList = (x as GachaLocalDischargeMasterData).list));
        temp.Add(new MasterSetting("gacha_local_op_m", LoadMasterType.ANIMATION, x => MasterGachaLocalOpList = (x as GachaLocalOpMasterData).list));
        temp.Add(new MasterSetting("social_dialog_message_m", LoadMasterType.ANIMATION, x => MasterSocialDialogMessageList = (x as SocialDialogMessageMasterData).list));
        temp.Add(new MasterSetting("validate_dialog_message_m", LoadMasterType.ANIMATION, x => MasterValidateDialogMessageList = (x as ValidateDialogMessageMasterData).list));
        temp.Add(new MasterSetting("ability_scene_m", LoadMasterType.ANIMATION, x => MasterAbilitySceneList = (x as AbilitySceneMasterData).list));
        temp.Add(new MasterSetting("subjugation_raidboss_ability_scene_m", LoadMasterType.ANIMATION, x => MasterSubjugationRaidbossAbilitySceneList = (x as SubjugationRaidbossAbilitySceneMasterData).list));
        // The key ext_ngword_m fills MasterNgWordList through NgWordMasterData. A search by key
        // prefix alone would miss this pairing, because the key starts with ext_ while the field
        // and type names do not.
        temp.Add(new MasterSetting("ext_ngword_m", LoadMasterType.ANIMATION, x => MasterNgWordList = (x as NgWordMasterData).list));
        temp.Add(new MasterSetting("user_experience_m", LoadMasterType.ANIMATION, x => MasterUserExperienceList = (x as UserExperienceMasterData).list));
        temp.Add(new MasterSetting("guildbattle_league_m", LoadMasterType.ANIMATION, x => MasterGuildbattleLeagueList = (x as GuildbattleLeagueMasterData).list));
        temp.Add(new MasterSetting("guildbattle_reward_m", LoadMasterType.ANIMATION, x => MasterGuildbattleRewardList = (x as GuildbattleRewardMasterData).list));
        temp.Add(new MasterSetting("quest_area_clear_reward_m", LoadMasterType.ANIMATION, x => MasterQuestAreaClearRewardList = (x as QuestAreaClearRewardMasterData).list));
        temp.Add(new MasterSetting("quest_area_clear_choice_reward_m", LoadMasterType.ANIMATION, x => MasterQuestAreaClearChoiceRewardList = (x as QuestAreaClearChoiceRewardMasterData).list));
        temp.Add(new MasterSetting("quest_stage_complete_reward_m", LoadMasterType.ANIMATION, x => MasterQuestStageCompleteRewardList = (x as QuestStageCompleteRewardMasterData).list));
        temp.Add(new MasterSetting("normal_mission_reward_m", LoadMasterType.ANIMATION, x => MasterMissionRewardList = (x as NormalMissionRewardMasterData).list));
        temp.Add(new MasterSetting("normal_mission_category_m", LoadMasterType.ANIMATION, x => MasterMissionCategoryList = (x as NormalMissionCategoryMasterData).list));
        temp.Add(new MasterSetting("normal_mission_m", LoadMasterType.ANIMATION, x => MasterMissionNormalList = (x as NormalMissionMasterData).list));
        // The QUEST group contains the world, area, stage and mission tables along with enemy_m
        // and the boss and motion tables. Story quest tables are registered separately under STORY
        // below.
        temp.Add(new MasterSetting("quest_world_m", LoadMasterType.QUEST, x => MasterQuestWorldList = (x as QuestWorldMasterData).list));
        temp.Add(new MasterSetting("quest_area_m", LoadMasterType.QUEST, x => MasterQuestAreaList = (x as QuestAreaMasterData).list));
        temp.Add(new MasterSetting("quest_stage_m", LoadMasterType.QUEST, x => MasterQuestStageList = (x as QuestStageMasterData).list));
        temp.Add(new MasterSetting("quest_mission_m", LoadMasterType.QUEST, x => MasterQuestMissionList = (x as QuestMissionMasterData).list));
        temp.Add(new MasterSetting("quest_mission_clear_reward_m", LoadMasterType.QUEST, x => MasterQuestMissionClearRewardList = (x as QuestMissionClearRewardMasterData).list));
        temp.Add(new MasterSetting("enemy_m", LoadMasterType.QUEST, x => MasterEnemyList = (x as EnemyMasterData).list));
        temp.Add(new MasterSetting("quest_stage_boss_m", LoadMasterType.QUEST, x => MasterQuestStageBossList = (x as QuestStageBossMasterData).list));
        temp.Add(new MasterSetting("quest_job_avatar_motion_m", LoadMasterType.QUEST, x => MasterQuestJobAvatarMotionList = (x as QuestJobAvatarMotionMasterData).list));
        temp.Add(new MasterSetting("story_quest_mission_m", LoadMasterType.STORY, x => MasterStoryQuestMissionList = (x as StoryQuestMissionMasterData).list));
        temp.Add(new MasterSetting("story_quest_area_m", LoadMasterType.STORY, x => MasterStoryQuestAreaList = (x as StoryQuestAreaMasterData).list));
        temp.Add(new MasterSetting("story_quest_attend_character_m", LoadMasterType.STORY, x => MasterStoryQuestAttendCharacterList = (x as StoryQuestAttendCharacterMasterData).list));
        temp.Add(new MasterSetting("story_quest_movie_m", LoadMasterType.STORY, x => MasterStoryQuestMovieList = (x as StoryQuestMovieMasterData).list));
        temp.Add(new MasterSetting("story_quest_npc_m", LoadMasterType.STORY, x => MasterStoryQuestNpcList = (x as StoryQuestNpcMasterData).list));
        temp.Add(new MasterSetting("story_quest_stage_m", LoadMasterType.STORY, x => MasterStoryQuestStageList = (x as StoryQuestStageMasterData).list));
        temp.Add(new MasterSetting("story_talk_m", LoadMasterType.STORY, x => MasterStoryTalkDataList = (x as StoryTalkMasterData).list));
        temp.Add(new MasterSetting("story_quest_stage_boss_m", LoadMasterType.STORY, x => MasterStoryQuestStageBossList = (x as StoryQuestStageBossMasterData).list));
        temp.Add(new MasterSetting("story_local_bgm_m", LoadMasterType.STORY, x => MasterStoryLocalBgmList = (x as StoryLocalBgmMasterData).list));
        temp.Add(new MasterSetting("story_local_npc_list_m", LoadMasterType.STORY, x => MasterStoryLocalNpcListList = (x as StoryLocalNpcListMasterData).list));
        temp.Add(new MasterSetting("story_local_movie_category_m", LoadMasterType.STORY, x => MasterStoryLocalMovieCategoryList = (x as StoryLocalMovieCategoryMasterData).list));
        temp.Add(new MasterSetting("story_local_movie_m", LoadMasterType.STORY, x => MasterStoryLocalMovieList = (x as StoryLocalMovieMasterData).list));
        temp.Add(new MasterSetting("story_quest_stage_clear_reward_m", LoadMasterType.STORY, x => MasterStoryQuestStageClearRewardList = (x as StoryQuestStageClearRewardMasterData).list));
        // Both login bonus containers expose their rows through a member named loginBonusM rather
        // than `list`. Copying the usual `.list` pattern onto these two entries would not match
        // those types. The local campaign entry on the next lines uses `.list` again.
        temp.Add(new MasterSetting("login_bonus_m", LoadMasterType.LOGINBONUS, x => MasterLoginBonusList = (x as LoginBonusMasterData).loginBonusM));
        temp.Add(new MasterSetting("login_bonus_reward_m", LoadMasterType.LOGINBONUS, x => MasterLoginBonusRewardList = (x as LoginBonusRewardMasterData).loginBonusM));
        temp.Add(new MasterSetting("login_bonus_local_campaign_m", LoadMasterType.LOGINBONUS, x => MasterLoginBonusLocalCampaignList = (x as LoginBonusLocalCampaignMasterData).list));
        temp.Add(new MasterSetting("fullmoon_area_boss_m", LoadMasterType.FULL_MOON, x => MasterFullmoonAreaBossList = (x as FullmoonAreaBossMasterData).list));
        temp.Add(new MasterSetting("fullmoon_raidboss_m", LoadMasterType.FULL_MOON, x => MasterFullmoonRaidbossList = (x as FullmoonRaidbossMasterData).list));
        // These two callbacks cast to MetalRushEggList and MetalRushEggPointList, which do not
        // follow the MasterData suffix used elsewhere. Their fields are MasterMetalRushEggDataList
        // and MasterMetalRushEggPointDataList.
        temp.Add(new MasterSetting("egg_m", LoadMasterType.METAL_RUSH, x => MasterMetalRushEggDataList = (x as MetalRushEggList).list));
        temp.Add(new MasterSetting("egg_point_m", LoadMasterType.METAL_RUSH, x => MasterMetalRushEggPointDataList = (x as MetalRushEggPointList).list));
        temp.Add(new MasterSetting("gacha_theme_m", LoadMasterType.GACHA, x => MasterGachaThemeList = (x as GachaThemeMasterData).list));
        temp.Add(new MasterSetting("gacha_theme_price_type_m", LoadMasterType.GACHA, x => MasterGachaThemePriceTypeList = (x as GachaThemePriceTypeMasterData).list));
        // Three GACHA fields lack the Master prefix: AvatarGachaJobMappingList,
        // AvalonGachaJobMappingList and GachaLocalOpMappingList. A search for Master-prefixed
        // fields will not find them.
        temp.Add(new MasterSetting("avatar_gacha_job_mapping_m", LoadMasterType.GACHA, x => AvatarGachaJobMappingList = (x as AvatarGachaJobMappingMasterData).list));
        temp.Add(new MasterSetting("avalon_gacha_job_mapping_m", LoadMasterType.GACHA, x => AvalonGachaJobMappingList = (x as AvalonGachaJobMappingMasterData).list));
        temp.Add(new MasterSetting("gacha_top_m", LoadMasterType.GACHA, x => MasterGachaTopList = (x as GachaTopMasterData).list));
        temp.Add(new MasterSetting("avalon_gacha_m", LoadMasterType.GACHA, x => MasterAvalonGachaList = (x as AvalonGachaMasterData).list));
        temp.Add(new MasterSetting("gacha_local_avalon_info_m", LoadMasterType.GACHA, x => MasterGachaLocalAvalonInfoList = (x as GachaLocalAvalonInfoMasterData).list));
        temp.Add(new MasterSetting("gacha_local_limit_m", LoadMasterType.GACHA, x => MasterGachaLocalLimitList = (x as GachaLocalLimitMasterData).list));
        temp.Add(new MasterSetting("gacha_local_op_mapping_m", LoadMasterType.GACHA, x => GachaLocalOpMappingList = (x as GachaLocalOpMappingMasterData).list));
        temp.Add(new MasterSetting("gacha_local_step_m", LoadMasterType.GACHA, x => MasterGachaLocalStepList = (x as GachaLocalStepMasterData).list));
        // LOCAL holds only two entries, ability_text_m and gvg_local_event_resources_m.
        temp.Add(new MasterSetting("ability_text_m", LoadMasterType.LOCAL, x => MasterAbilityTextList = (x as AbilityTextMasterData).list)); 
        temp.Add(new MasterSetting("gvg_local_event_resources_m", LoadMasterType.LOCAL, x => MasterGvgLocalEventResourcesList = (x as GvgLocalEventResourcesMasterData).list));
        // Several COMMON keys share one container type but write different fields. The same cast
        // applies to both, and only the key and the target field tell the entries apart. For
        // example, a SimpleMessageMasterData passed to the simple_message_m callback goes to
        // MasterSimpleMessageList, while one passed to the simple_message_avalon_war_m callback
        // goes to MasterSimpleMessageAvalonWarList.
        temp.Add(new MasterSetting("simple_message_m", LoadMasterType.COMMON, x => MasterSimpleMessageList = (x as SimpleMessageMasterData).list));
        temp.Add(new MasterSetting("simple_message_avalon_war_m", LoadMasterType.COMMON, x => MasterSimpleMessageAvalonWarList = (x as SimpleMessageMasterData).list));
        temp.Add(new MasterSetting("simple_bgm_m", LoadMasterType.COMMON, x => MasterSimpleBgmList = (x as SimpleBgmMasterData).list));
        temp.Add(new MasterSetting("simple_se_m", LoadMasterType.COMMON, x => MasterSimpleSeList = (x as SimpleSeMasterData).list));
        // The pattern repeats with SimpleNumberMasterData for MasterSimpleNumberList and
        // MasterSimpleNumberAvalonWarList. It also appears with SimpleJsonMasterData for the two
        // simple_json keys and with ExtendRewardMasterData for the two extend_reward keys.
        temp.Add(new MasterSetting("simple_number_m", LoadMasterType.COMMON, x => MasterSimpleNumberList = (x as SimpleNumberMasterData).list));
        temp.Add(new MasterSetting("simple_number_avalon_war_m", LoadMasterType.COMMON, x => MasterSimpleNumberAvalonWarList = (x as SimpleNumberMasterData).list));
        temp.Add(new MasterSetting("simple_json_m", LoadMasterType.COMMON, x => MasterSimpleJsonList = (x as SimpleJsonMasterData).list));
        temp.Add(new MasterSetting("simple_json_response_m", LoadMasterType.COMMON, x => MasterSimpleJsonResponseList = (x as SimpleJsonMasterData).list));
        temp.Add(new MasterSetting("webview_url_m", LoadMasterType.COMMON, x => MasterWebviewUrlList = (x as WebviewUrlMasterData).list));
        temp.Add(new MasterSetting("loading_image_m", LoadMasterType.COMMON, x => MasterLoadingImageList = (x as LoadingImageMasterData).list));
        temp.Add(new MasterSetting("chat_stamp_m", LoadMasterType.COMMON, x => MasterChatStampList = (x as ChatStampMasterData).list));
        temp.Add(new MasterSetting("chat_fixed_phrase_m", LoadMasterType.COMMON, x => MasterChatFixedPhraseList = (x as ChatFixedPhraseMasterData).list));
        temp.Add(new MasterSetting("extend_reward_m", LoadMasterType.COMMON, x => MasterExtendRewardList = (x as ExtendRewardMasterData).list));
        temp.Add(new MasterSetting("extend_reward_gacha_m", LoadMasterType.COMMON, x => MasterExtendRewardGachaList = (x as ExtendRewardMasterData).list));
        temp.Add(new MasterSetting("extend_start_end_time_m", LoadMasterType.COMMON, x => MasterExtendStartEndTimeList = (x as ExtendStartEndTimeMasterData).list));
        temp.Add(new MasterSetting("general_assetbundle_m", LoadMasterType.COMMON, x => MasterGeneralAssetBundleList = (x as GeneralAssetBundleMasterData).list));
        temp.Add(new MasterSetting("home_local_top_bg_m", LoadMasterType.COMMON, x => MasterHomeLocalTopBgList = (x as HomeLocalTopBgMasterData).list));
        // The maintenance_version_m rows are stored in MasterMaintenanceVersionList like any other
        // table. The registry gives them no special ordering or group, only COMMON.
        temp.Add(new MasterSetting("maintenance_version_m", LoadMasterType.COMMON, x => MasterMaintenanceVersionList = (x as MaintenanceVersionMasterData).list));
        temp.Add(new MasterSetting("guildbattle_local_subjugation_event_movie_m", LoadMasterType.COMMON, x => MasterGuildBattleLocalSubjugationEventMovieList = (x as GuildBattleLocalSubjugationEventMovieMasterData).list));
        temp.Add(new MasterSetting("event_local_movie_m", LoadMasterType.COMMON, x => MasterEventLocalMovieList = (x as EventLocalMovieMasterData).list));
        temp.Add(new MasterSetting("home_local_notice_m", LoadMasterType.COMMON, x => MasterHomeLocalNoticeList = (x as HomeLocalNoticeMasterData).list));
        temp.Add(new MasterSetting("shop_purchase_price_m", LoadMasterType.COMMON, x => MasterShopPurchaseList = (x as ShopPurchaseMasterData).list));              
        temp.Add(new MasterSetting("asset_download_m", LoadMasterType.COMMON, x => MasterAssetDownloadList = (x as AssetDownloadMasterData).list));
        temp.Add(new MasterSetting("error_dialog_message_m", LoadMasterType.COMMON, x => MasterErrorDialogMessageList = (x as ErrorDialogMessageMasterData).list));
        // enemy_group_m is registered under COMMON, although enemy_m is under QUEST. The two
        // tables can therefore belong to different load groups.
        temp.Add(new MasterSetting("enemy_group_m", LoadMasterType.COMMON, x => MasterEnemyGroupList = (x as EnemyGroupMasterData).list));
        temp.Add(new MasterSetting("monitor_m", LoadMasterType.COMMON, x => MasterMonitorList = (x as MonitorMasterData).list));
        temp.Add(new MasterSetting("quest_local_effect_m", LoadMasterType.COMMON, x => MasterQuestLocalEffectList = (x as QuestLocalEffectMasterData).list));
        temp.Add(new MasterSetting("quest_local_effect_extend_m", LoadMasterType.COMMON, x => MasterQuestLocalEffectExtendList = (x as QuestLocalEffectExtendMasterData).list));

        // Publishing happens only here, after every Add has completed. From this point on, the
        // null check at the top returns early on every later call, so entries added to this method
        // later take effect only for a manager that has not yet run LoadSettings.
        MasterSettings = temp;
        return;
    }
}
