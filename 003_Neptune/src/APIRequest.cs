/*
 * Builds one batched HTTP POST to the activity endpoint, tracks how far it has got and hands back
 * the reply. Callers put values into the pending APIRequestParam. SetActivityId then stores that
 * body in m_Request under an activity key and sets READY; more activities can be added the same
 * way before sending. CheckThenStartRequest turns m_Request into one JSON string, posts it as a
 * form with OAuth headers through Unity's WWW and sets CONNECT. FinishRequest or SetTimeOut then
 * settles SUCCESS or ERROR, the response getters read the WWW, and Reset or Dispose release it.
 */
using System.Collections.Generic;
using UnityEngine;
using Rising;
using Neptune.OAuth;

/// <summary>
/// Holds at most one WWW at a time. Starting a new request, timing out or resetting disposes the
/// previous one, so response data must be read before any of those calls.
/// </summary>
public class APIRequest
{
	/// <summary>
	/// The lifecycle runs NONE after Reset, READY after SetActivityId, CONNECT once the WWW is
	/// created, then SUCCESS or ERROR from FinishRequest or SetTimeOut. LOCAL is entered only
	/// through SetLocal, and SetSuccessForLocal jumps to SUCCESS without a network call.
	/// </summary>
	public enum STATUS
	{
		NONE,
		READY,
		CONNECT,
		SUCCESS,
		ERROR,
		CANCELED,
		LOCAL,
	}

	/// <summary>
	/// Each member carries an RsEnumAlias string, while its integer value comes only from
	/// declaration order, starting at 0. Inserting or removing a member shifts the integer of every
	/// member declared after it, but leaves all aliases unchanged.
	/// </summary>
	public enum REQUEST_ID
	{
		/// <summary>
		/// This is the only explicit value. Every later member is this one plus its position, so
		/// MASTER_GET_CARD is 1 and LOGIN is 2.
		/// </summary>
		[RsEnumAlias("990001")] MASTER_GET_LOGIN_BONUS = 0,             // login
		[RsEnumAlias("990101")] MASTER_GET_CARD,                        // master_get_card
		[RsEnumAlias("000001")] LOGIN,                                  // login
		[RsEnumAlias("000004")] GET_MASTER_DATA_INFO,                   // versioncheck
		[RsEnumAlias("000005")] GET_ASSET_BUNDLE_INFO,                  // versioncheck
		[RsEnumAlias("000102")] DATA_TRANSFER_REQUEST,                  // login_set_data_transfer
		[RsEnumAlias("000103")] DATA_TRANSFER_AUTH,                     // data_transfer
		[RsEnumAlias("000104")] DEVICE_INFO,                            // deviceinfo
		[RsEnumAlias("000201")] SET_DEVICE_TOKEN,                       // set_device_token
		[RsEnumAlias("000301")] SYSTEM_GET_COMPASS_URL,                 // system_get_compass_url
		[RsEnumAlias("000500")] SYSTEM_GET_TIME,                        // system_get_time
		[RsEnumAlias("000600")] SYSTEM_BANNER_LIST,                     // system_banner_list
		[RsEnumAlias("000601")] SYSTEM_CAMPAIGN_LIST,                   // system_campaign_list
		[RsEnumAlias("000602")] SYSTEM_CAMPAIGN_LIST_GUILD,             // system_campaign_list_guild
		[RsEnumAlias("000701")] WS_CONNECTION_URL,                      // ws_connection_url

		[RsEnumAlias("010001")] CARD_LIST,                              // card_list
		[RsEnumAlias("010101")] CARD_FUSION,                            // card_fusion
		[RsEnumAlias("010201")] CARD_SKILL_FUSION,                      // card_skill_fusion
		[RsEnumAlias("010301")] CARD_EVOLUTION,                         // card_evolution
		[RsEnumAlias("010302")] CARD_ITEM_EVOLUTION,                    // card_item_evolution
		[RsEnumAlias("010401")] CARD_DECK_LIST,                         // card_deck_list
		[RsEnumAlias("010501")] CARD_DECK_EDIT,                         // card_deck_edit
		[RsEnumAlias("010502")] CARD_DECK_EDIT_BATTLE,                  // card_deck_edit_battle
		[RsEnumAlias("010601")] CARD_DIVIDE,                            // card_divide
		[RsEnumAlias("010701")] CARD_LOCK,                              // card_lock
		[RsEnumAlias("010801")] CARD_MUSEUM_LIST,                       // card_museum_list
		[RsEnumAlias("010802")] CARD_COMPLETE_REWARD,                   // card_complete_reward
		[RsEnumAlias("010803")] CARD_COMPLETE_REWARD_RECIEVE,           // card_complete_reward_recieve
		[RsEnumAlias("010804")] CARD_PUBLISH,                           // card_publish
		[RsEnumAlias("010901")] SPECIAL_CARD_INFO,                      // special_card_info

		/// <summary>
		/// The integer follows declaration order, not the alias. MYPAGE therefore comes right after
		/// SPECIAL_CARD_INFO, even though its alias text sits near LOGIN's.
		/// </summary>
		[RsEnumAlias("000002")] MYPAGE,                                 // mypage
		[RsEnumAlias("020001")] USER_STATUS,                            // user_status
		[RsEnumAlias("020002")] USER_PROFILE,                           // user_profile
		[RsEnumAlias("020003")] USER_NICKNAME_EDIT,                     // user_nickname_edit
		[RsEnumAlias("020004")] USER_COMMENT_EDIT,                      // user_comment_edit
		[RsEnumAlias("020101")] USER_BBS,                               // user_bbs
		[RsEnumAlias("020102")] USER_BBS_WRITE,                         // user_bbs_write
		[RsEnumAlias("020103")] USER_BBS_DELETE,                        // user_bbs_delete
		[RsEnumAlias("020104")] USER_SEARCH_RECOMEND,                   // user_search_recommend
		[RsEnumAlias("020105")] USER_SEARCH_RECOMEND_EDIT,              // user_search_recommend_edit
		[RsEnumAlias("020201")] USER_BOOKMARK_EDIT,                     // user_bookmark_edit
		[RsEnumAlias("020202")] USER_BOOKMARK_LIST,                     // user_bookmark_list
		[RsEnumAlias("020211")] USER_BOOKMARKGUILD_EDIT,                // user_bookmarkguild_edit
		[RsEnumAlias("020212")] USER_BOOKMARKGUILD_LIST,                // user_bookmarkguild_list
		[RsEnumAlias("020404")] USER_HISTORY_USER,                      // user_history_user
		[RsEnumAlias("020405")] USER_HISTORY_GUILD,                     // user_history_guild
		[RsEnumAlias("020401")] USER_ARE_SEND,                          // user_are_send
		[RsEnumAlias("020402")] USER_ARE_LIST,                          // user_are_list
		[RsEnumAlias("020501")] USER_OPTION_LIST,                       // user_option_list
		[RsEnumAlias("020601")] USER_DELETE_BADGE,                      // user_delete_badge
		[RsEnumAlias("020701")] USER_FRIEND_ACTION_HISTORY,             // user_friend_action_history
		[RsEnumAlias("020801")] USER_BLACKLIST_LIST,                    // user_blacklist_list
		[RsEnumAlias("020802")] USER_BLACKLIST_EDIT,                    // user_blacklist_edit
		[RsEnumAlias("020901")] USER_RESET_NOTIFICATION,                // user_reset_notification
		[RsEnumAlias("021001")] USER_MESSAGE_LIST,                      // user_message_list
		[RsEnumAlias("021101")] USER_SET_MP,                            // user_set_mp
		[RsEnumAlias("021201")] USER_LOGIN_BONUS_LIST,                  // user_login_bonus_list
		[RsEnumAlias("021202")] USER_LOGIN_BONUS_DETAIL,                // user_login_bonus_detail
		[RsEnumAlias("021301")] USER_TIMELINE_NEWFLG_DELETE,            // user_get_timeline
		[RsEnumAlias("021302")] USER_TIMELINE,                          // user_timeline
		[RsEnumAlias("021303")] USER_TIMELINE_LIST,                     // user_timeline_list
		[RsEnumAlias("021304")] USER_NEWS_COUNT_INFO,                   // user_news_count
		[RsEnumAlias("021305")] USER_LOGIN_COUNT_INFO,                  // user_login_count_info
		[RsEnumAlias("021306")] USER_TIMELINE_NEWFLG_DELETE_TIME,       // user_timeline_newflg_delete_time
		[RsEnumAlias("021402")] USER_CHAT_PHRASE_LIST,                  // user_chat_phrase_list
		[RsEnumAlias("021403")] USER_CHAT_PHRASE_EDIT,                  // user_chat_phrase_edit
		[RsEnumAlias("021701")] USER_BIT_STATUS,                        // user_bit_status
		[RsEnumAlias("021702")] USER_BIT_STATUS_EDIT,                   // user_bit_status_edit
		[RsEnumAlias("021801")] USER_PLAY_DATA,                         // user_play_data
		[RsEnumAlias("021901")] USER_FIRST_ACTION,                      // user_first_action
		[RsEnumAlias("000401")] USER_DETECT_LISTEN,                     // user_detect_check
		[RsEnumAlias("000402")] USER_DETECT_STOP,                       // user_detect_stop

		[RsEnumAlias("030001")] FRIEND_LIST,                            // friend_list
		[RsEnumAlias("030002")] FRIEND_APPLICATION_LIST,                // friend_application_list
		[RsEnumAlias("030003")] FRIEND_UNAPPROVED_LIST,                 // friend_unapproved_list
		[RsEnumAlias("030004")] FRIEND_INFO,                            // friend_info
		[RsEnumAlias("030101")] FRIEND_APPLICATION,                     // friend_application
		[RsEnumAlias("030102")] FRIEND_APPLICATION_DECISION,            // friend_application_decision
		[RsEnumAlias("030103")] FRIEND_APPLICATION_CANCEL,              // friend_application_cancel
		[RsEnumAlias("030104")] FRIEND_BREAK,                           // friend_cancel
		[RsEnumAlias("030201")] FRIEND_SEARCH_USER_CODE,                // friend_search_usr_code
		[RsEnumAlias("030203")] FRIEND_SEARCH_RECOMMEND,                // friend_search_recommend
		[RsEnumAlias("030204")] FRIEND_SEARCH_USER_NAME,                // friend_search_user_name

		[RsEnumAlias("040001")] ITEM_LIST,                              // item_list
		[RsEnumAlias("040101")] ITEM_DIVIDE,                            // item_divide
		[RsEnumAlias("040201")] ITEM_RECOVERY,                          // item_recovery
		[RsEnumAlias("040211")] CRYSTAL_RECOVERY,                       // crystal_recovery
		[RsEnumAlias("040301")] ORB_EXCHANGE_INFO,                      // orb_exchange_info
		[RsEnumAlias("040302")] ORB_EXCHANGE,                           // orb_exchange
		/// <summary>
		/// Aliases mix numeric and letter-prefixed strings. Nothing here compares or orders them,
		/// so either form takes the same implicit integer as its neighbours.
		/// </summary>
		[RsEnumAlias("OP0002")] CRYSTAL_DETAIL,                         //OP0002_crystal_detail

		[RsEnumAlias("GA0101")] GACHA_PLAY,                             // gacha_play
		[RsEnumAlias("GA0302")] GACHA_STEP_UP,                          // gacha_step_up
		[RsEnumAlias("GA0303")] GACHA_RAID,                             // gacha_raid
		[RsEnumAlias("050101")] GACHA_LIMIT_GROUP,                      // gacha_limit_group
		[RsEnumAlias("050201")] GACHA_FREE_PLAY,                        // gacha_free_play
		[RsEnumAlias("050005")] GACHA_DISCHARGE_CATALOG,                // gacha_discharge_catalog
		[RsEnumAlias("SH0001")] SHOP_LIST,                              // shop_list
		[RsEnumAlias("SH0201")] SHOP_EXCHANGE,                          // shop_exchange
		[RsEnumAlias("SH0202")] SHOP_EXCHANGE_HISTORY,                  // shop_exchange_history
		[RsEnumAlias("SH0101")] SHOP_CHECKLOGIC,                        // shop_checklogic
		[RsEnumAlias("SH0102")] SHOP_IOSPURCHASE,                       // shop_iospurchase
		[RsEnumAlias("SH0103")] SHOP_ANDROIDPURCHASE,                   // shop_androidpurchase
		[RsEnumAlias("SH0110")] SHOP_CHECK_AGELOGIC,                    // shop_check_agelogic
		[RsEnumAlias("SH0111")] SHOP_REGISTER_AGE,                      // shop_register_age
		[RsEnumAlias("SH0112")] SHOP_LIMITPRICE_BY_BIRTHDAY,            // shop_limitprice_by_birthday
		[RsEnumAlias("SH0113")] SHOP_LIMITPRICE,                        // shop_limitprice
		[RsEnumAlias("SH0301")] SHOP_PURCHASE_DEBUG,                    // shop_purchase_debug
		[RsEnumAlias("SH0501")] SHOP_NEXT_CHANGE_ITEM,                  // shop_next_change_item
		[RsEnumAlias("PR0001")] PRIZE_LIST,                             // prize_list
		[RsEnumAlias("PR0002")] PRIZE_RECEIVE,                          // prize_receive
		[RsEnumAlias("090001")] JOB_LIST,                               // job_list
		[RsEnumAlias("090101")] JOB_CHANGE,                             // job_change
		[RsEnumAlias("090201")] JOB_ITEM_USE,                           // job_item_use
		[RsEnumAlias("090301")] JOB_AVATAR_LIST,                        // job_avatar_list
		[RsEnumAlias("090302")] JOB_AVATAR_COMP_REWARD,                 // job_avatar_comp_reward
		[RsEnumAlias("090303")] JOB_AVATAR_COMP_REWARD_RECEIVE,         // job_avatar_comp_reward_recieve
		[RsEnumAlias("090304")] JOB_AVATAR_POSSIBLE_LIST,               // job_avatar_possible_list
		[RsEnumAlias("TMP005")] TEST_JOB_LIST_OPEN,                     // test_job_list_open
		[RsEnumAlias("TMP006")] TEST_JOB_LIST_MASTER,                   // test_job_list_master

		[RsEnumAlias("IN0001")] INFO_LIST,                              // info_list
		[RsEnumAlias("IN0002")] INFO_EVENT_LIST,                        // info_event_list
		[RsEnumAlias("IN0003")] INFO_EVENT_MOVIE_LIST,                  // info_event_movie_list
		[RsEnumAlias("IN0004")] INFO_EVENT_MOVIE_SAVE,                  // info_event_movie_save

		[RsEnumAlias("AB0001")] ABILITY_LIST,                           // ability_list
		[RsEnumAlias("AB0101")] ABILITY_DECK_LIST,                      // ability_deck_list
		[RsEnumAlias("AB0102")] ABILITY_DECK_EDIT,                      // ability_deck_edit

		[RsEnumAlias("TM0001")] TEAM_INFO,                              // team_info
		[RsEnumAlias("TM0002")] TEAM_CREATE,                            // team_create
		[RsEnumAlias("TM0003")] TEAM_EDIT,                              // team_edit
		[RsEnumAlias("TM0004")] TEAM_DESTROY,                           // team_destroy
		[RsEnumAlias("TM0005")] TEAM_JOIN_REQUEST,                      // team_join_request
		[RsEnumAlias("TM0006")] TEAM_JOIN_REQUEST_MEMBER,               // team_join_request_member
		[RsEnumAlias("TM0007")] TEAM_JOIN_DECISION,                     // team_join_decision
		[RsEnumAlias("TM0008")] TEAM_RESIGN,                            // team_resign
		[RsEnumAlias("TM0009")] TEAM_MEMBER_LIST,                       // team_member_list
		[RsEnumAlias("TM0010")] TEAM_SOLICITATION_REGISTER,             //TM0010_team_solicitation_register
		[RsEnumAlias("TM0011")] TEAM_SOLICITATION_LIST,                 //TM0011_team_solicitation_list
		[RsEnumAlias("TM0012")] TEAM_USER_RECRUIT,                      // TM0012_team_user_recruit
		[RsEnumAlias("TM0013")] TEAM_USER_RECRUIT_REGISTER,             // TM0013_team_user_recruit_register
		[RsEnumAlias("TM0014")] TEAM_USER_RECRUIT_DELETE,               // TM0014_team_user_recruit_delete
		[RsEnumAlias("TM0015")] TEAM_USER_RECRUIT_LIST,                 // TM0015_team_user_recruit_list
		[RsEnumAlias("TM0016")] TEAM_SOLICITATION_MEMBER,               //TM0016_team_solicitation_member
		[RsEnumAlias("TM0017")] TEAM_RECRUIT_REGISTER,                  // TM0017_team_recruit_register
		[RsEnumAlias("TM0018")] TEAM_RECRUIT_DELETE,                    // TM0018_team_recruit_delete
		[RsEnumAlias("TM0019")] TEAM_RECRUIT_LIST,                      // TM0019_team_recruit_list
		[RsEnumAlias("TM0020")] TEAM_ROLE_LIST,                         // TM0020_team_role_list
		[RsEnumAlias("TM0021")] TEAM_ROLE_INFO,                         // TM0021_team_role_info
		[RsEnumAlias("TM0022")] TEAM_ROLE_SET,                          // TM0022_team_role_set
		[RsEnumAlias("TM0023")] TEAM_ROLE_REJECT,                       // TM0023_team_role_reject
		[RsEnumAlias("TM0024")] TEAM_SET_ENTRY_TIME,                    // TM0024_team_set_entry_time
		[RsEnumAlias("TM0025")] TEAM_SOLICITATION_CANCEL,               // team_solicitation_cancel
		[RsEnumAlias("TM0026")] TEAM_RECRUIT,                           // team_bbs_recruit
		[RsEnumAlias("TM0027")] TEAM_STORE,                              // team_store
		[RsEnumAlias("TM0028")] TEAM_STORE_BUY,                         // team_store_buy
		[RsEnumAlias("TMP001")] TEAM_BATTLE_DECIDE,                     // team_battle_decide
		[RsEnumAlias("TMP002")] TEAM_BATTLE_END,                        // team_battle_end
		[RsEnumAlias("TMP003")] TEAM_BATTLE_USER_LIST,                  // team_battle_user_list

		[RsEnumAlias("TM0101")] TEAM_BBS_LIST,                          // team_bbs_list
		[RsEnumAlias("TM0102")] TEAM_BBS_EDIT,                          // team_bbs_edit
		[RsEnumAlias("TM0103")] TEAM_BBS_DELETE,                        // team_bbs_delete
		[RsEnumAlias("TM0104")] TEAM_BBS_UNREAD_COUNT,                  // team_bbs_unread_count
		[RsEnumAlias("TM0105")] TEAM_TROPHY_DISPLAY,                    // TM0105_team_trophy_display
		[RsEnumAlias("TM0106")] TEAM_POSITION_EDIT,                     // team_user_position
		[RsEnumAlias("TM0107")] TEAM_USER_ACTION_HISTORY,               // team_user_action_history
		[RsEnumAlias("TM0108")] TEAM_USER_SEARCH_SETTING,               // team_user_search_setting
		[RsEnumAlias("TM0109")] TEAM_EFFECT,                            // team_effect
		[RsEnumAlias("TM0110")] TEAM_JOINREQUEST_DELETE,                // team_solicitation_cancel
		[RsEnumAlias("TM0111")] TEAM_JOINREQUEST_INFO,                  // team_joinrequest_info
		[RsEnumAlias("TM0113")] TEAM_MITTION_CAT,                       // team_mission_cat
		[RsEnumAlias("TM0114")] TEAM_MITTION_INFO,                      // team_mission_info
		[RsEnumAlias("TM0115")] TEAM_PUSH_NOTIFY,                       // team_push_notify

		[RsEnumAlias("TMP301")] TEAM_GVR_DECIDE,                        //team_gvr_decide
		[RsEnumAlias("TM0029")] TEAM_TOTAL_NUM,                         // team_total_num
		[RsEnumAlias("TM0030")] TEAM_IS_RECRUIT_GUILD,                  // TM0030_is_recruit_guild
		[RsEnumAlias("TM0031")] TEAM_IS_RECRUIT_MEMBER,                 // TM0031_is_recruit_member
		[RsEnumAlias("TM0032")] TEAM_RECRUIT_MEMBER_APPLY,				// TM0032_team_recruit_member_apply
		[RsEnumAlias("BT0001")] BATTLE_TOWER_USER_LIST,                 // battle_tower_user_list
		[RsEnumAlias("BT0006")] BATTLE_TOWER_RANK_USER_LIST,            // battle_tower_rank_user_list
		[RsEnumAlias("BT0101")] BATTLE_TOWER_BATTLE,                    // battle_tower_battle
		[RsEnumAlias("BT0102")] BATTLE_TOWER_RANK_BATTLE,               // battle_tower_rank_battle
		[RsEnumAlias("BT0201")] BATTLE_TOWER_USER_STATUS,               // battle_tower_user_status
		[RsEnumAlias("BT0301")] BATTLE_TOWER_USER_ANALYSIS,             // battle_tower_user_analysis
		[RsEnumAlias("BT0401")] BATTLE_TOWER_BATTLE_HISTORY,            // battle_tower_battle_history
		[RsEnumAlias("BT0501")] BATTLE_TOWER_CPU_BATTLE,                // battle_tower_cpu_battle
		[RsEnumAlias("BT0601")] BATTLE_TOWER_ENTAKU_LIST,               // battle_tower_entaku_list
		[RsEnumAlias("BT0701")] BATTLE_TOWER_RANKING_LIST,              // battle_tower_ranking_list

		[RsEnumAlias("GG0001")] GUILDBATTLE_ENTORY_INFO,                // guildbattle_entory_info
		[RsEnumAlias("GG0002")] GUILDBATTLE_HISTORY_LIST,               // guildbattle_history_list
		[RsEnumAlias("GG0004")] GUILDBATTLE_RANKING_LIST,               //GG0004_guildbattle_ranking_list
		[RsEnumAlias("GG0005")] GUILDBATTLE_HISTORY_DETAIL,             //GG0005_guildbattle_history_detail
		[RsEnumAlias("GG0006")] GUILDBATTLE_USER_STATUS_LIST,           //GG0006_guildbattle_user_status_list
		[RsEnumAlias("GG0007")] GUILDBATTLE_POSITION_CHANGE,            //GG0007_guildbattle_position_change
		[RsEnumAlias("SU0005")] SUBJUGATION_HISTORY_DETAIL,             //SU0005_subjugation_history_detail
		[RsEnumAlias("GG0010")] GUILDBATTLE_RULE_INFO,                  // guildbattle_rule_info
		[RsEnumAlias("GG0011")] GUILDBATTLE_SIMPLE_BATTLEHISTORY,       //GG0011_guildbattle_simple_battlehistory

		[RsEnumAlias("CO0001")] COMMUNITY_WRITE,                        //CO0001_community_write
		[RsEnumAlias("CO0002")] COMMUNITY_LIST,                         //CO0002_community_list
		[RsEnumAlias("CO0003")] COMMUNITY_DETAIL,                       //CO0003_community_detail
		[RsEnumAlias("CO0004")] COMMUNITY_DELETE,                       //CO0004_community_delete
		[RsEnumAlias("CO0005")] COMMUNITY_NEW_COMMENT,                  //CO0005_community_new_comment
		
		// QU
		[RsEnumAlias("QU0001")] QUEST_WORLD_INFO,
		[RsEnumAlias("QU0002")] QUEST_MISSION_INFO,
		[RsEnumAlias("QU0003")] QUEST_MISSION_START,
		[RsEnumAlias("QU0004")] QUEST_MISSION_RESULT,
		[RsEnumAlias("QU0005")] QUEST_BOSSBATTLE_START,
		[RsEnumAlias("QU0006")] QUEST_BOSSBATTLE_RESULT,
		[RsEnumAlias("QU0007")] QUEST_RUSHMODE_START,
		[RsEnumAlias("QU0008")] QUEST_RUSHMODE_RESULT,
		[RsEnumAlias("QU0015")] QUEST_STAGEBOSSBATTLE_START,
		[RsEnumAlias("QU0016")] QUEST_STAGEBOSSBATTLE_RESULT,
		[RsEnumAlias("QU0021")] QUEST_COUNT_STOP_BANNER,
		[RsEnumAlias("QU0101")] DAILY_QUEST_INFO,      //QU0101_daily_quest_info
		[RsEnumAlias("QU0103")] DAILY_QUEST_MISSION_START,      //QU0103_daily_quest_mission_start
		[RsEnumAlias("QU0104")] DAILY_QUEST_MISSION_RESULT,     //QU0104_daily_quest_mission_result
		[RsEnumAlias("QU0105")] DAILY_QUEST_MINIGAME_START,     //QU0105_daily_quest_minigame_start
		[RsEnumAlias("QU0106")] DAILY_QUEST_MINIGAME_END,     //QU0106_daily_quest_minigame_end
		[RsEnumAlias("QU0009")] QUEST_AREA_CLEAR_CHOICE_REWARD_RECEIVE,
		[RsEnumAlias("QU0010")] QUEST_MINIGAME_START,
		[RsEnumAlias("QU0011")] QUEST_MINIGAME_END,
		[RsEnumAlias("QU0201")] QUEST_SET_ONLINEINFO,
		
		// Raid OPED
		[RsEnumAlias("QU0301")] QUEST_RAID_OPED_PLAY_FLAG,
		[RsEnumAlias("QU0302")] QUEST_RAID_OPED_PLAY_SAVE,
		[RsEnumAlias("QU0303")] QUEST_OP_READ_FLAG,

		// Raid Boss
		[RsEnumAlias("RB0001")] RAIDBOSS_LIST,          // raidboss_list
		[RsEnumAlias("RB0002")] RAIDBOSS_INFO,          // raidboss_info
		[RsEnumAlias("RB0003")] RAIDBOSS_ATTACK_LOGIN_LIST, // raidboss_attack_login_list
		[RsEnumAlias("RB0011")] RAIDBOSS_HISTORY,       // raidboss_history
		[RsEnumAlias("RB0012")] RAIDBOSS_PROGRESS,      // raidboss_progress
		[RsEnumAlias("RB0013")] RAIDBOSS_OCCURRENCE,      // raidboss_occurrence
		[RsEnumAlias("RB0101")] RAIDBOSS_ATTACK,        // raidboss_attack
		[RsEnumAlias("RB0102")] RAIDBOSS_HELP_REQUEST,  // raidboss_help_request
		[RsEnumAlias("RB0201")] PLATINA_RAIDBOSS_ATTACK, // platina_raidboss_attack

		// Rare Raid Boss
		[RsEnumAlias("RB0300")] RARE_RAIDBOSS_EVENT_INFO,
		[RsEnumAlias("RB0301")] RARE_RAIDBOSS_LEAGUE_ASSIGN,
		[RsEnumAlias("RB0302")] RAIDBOSS_RANKING,
		[RsEnumAlias("RB0303")] RAIDBOSS_DICTIONARY,
		[RsEnumAlias("RB0304")] RAIDBOSS_DICTIONARY_INFO,
		[RsEnumAlias("RB0305")] RARE_RAIDBOSS_FIRST_DAMAGE_RANKING,
		[RsEnumAlias("RB0306")] RARE_RAIDBOSS_POINT_RANKING,
		[RsEnumAlias("RB0308")] RARE_RAIDBOSS_GUILD_RANKING,
		[RsEnumAlias("RB0307")] RARE_RAIDBOSS_LEAGUE_INFO,
		[RsEnumAlias("RB0309")] RARE_RAIDBOSS_FIRST_DAMAGE_REWARD,
		/// <summary>
		/// A debug member is declared like the others and takes the next implicit integer, so its
		/// presence fixes the values of everything after it.
		/// </summary>
		[RsEnumAlias("TMP101")] RAIDBOSS_DEBUG,               // とりあえず作ったデバッグAPI

		// Add play time
		[RsEnumAlias("020009")] ADD_PLAY_TIME,           // add play time

		// Mission
		[RsEnumAlias("MI0001")] MISSION_ROOKIE_LIST,     // mission_rookie_list
		[RsEnumAlias("MI0002")] MISSION_ROOKIE_REWARD_RECEIVE,   // mission_rookie_reward_recieve
		[RsEnumAlias("MI0101")] MISSION_NORMAL_LIST,     // mission_normal_list
		[RsEnumAlias("MI0102")] MISSION_NORMAL_REWARD_RECEIVE,   // mission_normal_reward_recieve
		[RsEnumAlias("MI0103")] MISSION_NORMAL_DETAIL,   // mission_normal_detail
		[RsEnumAlias("MI0201")] MISSION_SPECIAL_LIST,    // mission_special_list
		[RsEnumAlias("MI0202")] MISSION_SPECIAL_REWARD_RECEIVE,  // mission_special_reward_recieve
		[RsEnumAlias("MI0301")] MISSION_NORMAL_CLEAR_COUNT, // mission_normal_clear_count

		// Tutorial
		[RsEnumAlias("TU0000")] TUTORIAL_RESET,			// チュートリアルリセット
		[RsEnumAlias("TU0001")] TUTORIAL_SAVE,          // チュートリアル進行状況の保存(カウントあり)
		[RsEnumAlias("TU0002")] TUTORIAL_END,           // チュートリアルの終了
		[RsEnumAlias("TU0003")] TUTORIAL_STEP_SAVE, 	// カウントなしのチュートリアルセーブ
		[RsEnumAlias("TU0010")] TUTORIAL_GACHA,			// チュートリアルガチャ専用の引き直し

		[RsEnumAlias("TU0101")] TALK_EVENT_END,			// 会話チュートリアル終了
		[RsEnumAlias("TU0102")] TALK_EVENT_STATUS,		// 会話チュートリアル終了ステータス取得

		[RsEnumAlias("TU0201")] TUTORIAL_RAIDBOSS,		// サブチュートリアルの生成

		[RsEnumAlias("TU0301")] TUTORIAL_SUB_END,		// サブチュートリアル終了

		[RsEnumAlias("TU0401")] TUTORIAL_NICKNAME_EDIT,		// チュートリアルで行うニックネーム、ユーザーコメントの変更
		[RsEnumAlias("TU0402")] TUTORIAL_JOB_CHANGE,		// チュートリアルで行うジョブチェンジ
		[RsEnumAlias("TU0302")] TUTORIAL_USEINFO,			// チュートリアル情報セッティング

		[RsEnumAlias("TU0501")] TUTORIAL_MISSION_START,			// チュートリアルフラグのセット
		[RsEnumAlias("TU0502")] TUTORIAL_MISSION_RESULT,		// チュートリアルフラグのセット

		[RsEnumAlias("TU0601")] TUTORIAL_RAID_APPEAR,			// レイドボスチュートリアル：レイド出現
		[RsEnumAlias("TU0602")] TUTORIAL_RAID_SUBJUGATION,		// レイドボスチュートリアル：レイド討伐
		[RsEnumAlias("TU0603")] TUTORIAL_RAID_ATTACK,			// レイドボスチュートリアル：レイドアタック

		[RsEnumAlias("TU0702")] TUTORIAL_GUILD_INFO_CBT,		// ギルドチュートリアル：ギルド加入情報取得(CBTのみ)

		[RsEnumAlias("TU0801")] TUTORIAL_AB_TEST,				// 汎用AB TEST用API

		[RsEnumAlias("TU1001")] TUTORIAL_FRIEND,				// オートフレンド登録完了通知

		// Story
		[RsEnumAlias("SQ0001")] STORY_QUEST_TOP,
		[RsEnumAlias("SQ0002")] STORY_QUEST_MISSION_INFO,
		[RsEnumAlias("SQ0003")] STORY_QUEST_MISSION_START,
		[RsEnumAlias("SQ0004")] STORY_QUEST_MISSION_RESULT,
		[RsEnumAlias("SQ0005")] STORY_QUEST_AREA_OP_END,
		[RsEnumAlias("SQ0006")] STORY_BOSSBATTLE_START,
		[RsEnumAlias("SQ0007")] STORY_BOSSBATTLE_RESULT,

		[RsEnumAlias("SQ0101")] STORY_QUEST_SET_TALK_READ,
		[RsEnumAlias("SQ0102")] STORY_QUEST_GET_TALK_READ,

		// Story Talk
		[RsEnumAlias("ST0001")] STORY_TALK_READ,		// 会話読んだよ
		[RsEnumAlias("ST0002")] STORY_TALK_GET_INFO,	// 会話情報取得

		// FullMoon
		[RsEnumAlias("FM0001")] FULLMOON_TOP,
		[RsEnumAlias("FM0003")] FULLMOON_MISSION_START,
		[RsEnumAlias("FM0004")] FULLMOON_MISSION_RESULT,
		[RsEnumAlias("FM0100")] FULLMOON_FIRST_LOGIN_BONUS,

		// SubSpecies
		[RsEnumAlias("HU0001")] SUBSPECIES_TOP,
		[RsEnumAlias("HU0002")] SUBSPECIES_RAID_PROGRESS,
		[RsEnumAlias("HU0003")] SUBSPECIES_MISSION_START,
		[RsEnumAlias("HU0004")] SUBSPECIES_MISSION_RESULT,

		// Ranking
		[RsEnumAlias("RA0101")] RANKING_BATTLE_TOWER_RANKING,
		[RsEnumAlias("RA0102")] RANKING_BATTLE_TOWER_RANKING_SELF,
		[RsEnumAlias("RA0105")] RANKING_BATTLE_TOWER_POINT,
		[RsEnumAlias("MA0901")] DATABASE_UNITYCONST,                    // master_get_unityconst

		/// <summary>
		/// The TEST_ members close the enum. Removing one shifts the integers of the members
		/// declared after it but of none before it.
		/// </summary>
		[RsEnumAlias("TMP007")] TEST_ASSET_GET,
		[RsEnumAlias("TMP008")] TEST_LOGIN_BONUS_STEP,
		[RsEnumAlias("TMP201")] TEST_AREABOSS_APPEAR,
		[RsEnumAlias("TMP221")] TEST_STORY_QUEST_ERASE_HISTORY,
		[RsEnumAlias("TMP231")] TEST_MIRAGE_QUEST_ERASE_HISTORY,
		[RsEnumAlias("TMP241")] TEST_FULLMOON_ERASE_HISTORY,		// (やり直し) 満月の夜クエストの履歴を消す
		[RsEnumAlias("TMP242")] TEST_FULLMOON_MOVE_FLOOR,		// (やり直し) 満月の夜クエストの階層を移動
		[RsEnumAlias("TMP251")] TEST_STORY_SAKURA_CLEAR_ONE_CHAPTER,		// (やり直し) サクラクエストの章クリア
		[RsEnumAlias("TMP261")] TEST_QUEST_CLEAR,		// (やり直し) クエストの章クリア
		[RsEnumAlias("TMP401")] TEST_ROOKIE_MISSION_OPEN,		// チュートリアル用ミッションテスト
		[RsEnumAlias("TMP402")] TEST_ROOKIE_MISSION_CLOSE,		// チュートリアル用ミッションテスト

		[RsEnumAlias("TMP500")] TEST_TIME_TRAVEL,
		[RsEnumAlias("TMP501")] TEST_SUB_TUTORIAL_CLEAR,		// サブチュートリアルチェックなしクリア用
		[RsEnumAlias("TMP502")] TEST_EVENT_OP_HISTORY_CLEAR,		// イベントOPスキップエラー詳細用

		[RsEnumAlias("TMP800")] TEST_MEMORY_INFO_SEND, // クラウドログ テスト用 メモリ情報
		[RsEnumAlias("TMP801")] TEST_LOG_SEND,			// クラウドログ テスト用 ログ送信

		[RsEnumAlias("TMP601")] TEST_TUTORIAL_SKIP,		// （バグ調査用）チュートリアル開始前にスキップ

		// 接続試験API
		[RsEnumAlias("TMP901")] TEST_CONNECTION_ERROR_TEST_01, // 接続試験用 トーナメント定期処理起動確認（一度も起動してないかの判別のみ）
		[RsEnumAlias("TMP902")] TEST_CONNECTION_ERROR_TEST_02, // 接続試験用 ミッション情報（情報は本来取るので返すように拡張しない）
		[RsEnumAlias("TMP903")] TEST_CONNECTION_ERROR_TEST_03, // 接続試験用 アクティブミッションタイプ（情報は本来取るので返すように拡張しない）
		[RsEnumAlias("TMP904")] TEST_CONNECTION_ERROR_TEST_04, // 接続試験用 ソート済みルックアップ取得をわざとログに含めないもの（返り値を拡張する）
		[RsEnumAlias("TMP905")] TEST_CONNECTION_ERROR_TEST_05, // 接続試験用 自分取得をログに含めるもの（返り値を拡張する）
		[RsEnumAlias("TMP906")] TEST_CONNECTION_ERROR_TEST_06, // 接続試験用 完全ロールしていないと起こらない障害用
		[RsEnumAlias("TMP907")] TEST_CONNECTION_ERROR_TEST_07, // 接続試験用 DBに書き込みを行ったAPI
		[RsEnumAlias("TMP908")] TEST_CONNECTION_ERROR_TEST_08, // 接続試験用 書き込みがあるなしの分岐があるAPIで書き込みがないパターンのAPI
		[RsEnumAlias("TMP909")] TEST_CONNECTION_ERROR_TEST_09, // 接続試験用 sectionロールあたりでアプリケーションエラーが起こるケース用
		[RsEnumAlias("TMP910")] TEST_CONNECTION_ERROR_TEST_10, // 接続試験用 memcached触っているもの
	}

	/// <summary>
	/// Counts every entry in m_Request, both activities filed by SetActivityId and keys added by
	/// SetExtensionParam. Returns 0 rather than throwing if the dictionary is absent.
	/// </summary>
	public int RequestCount
	{
		get{ return (m_Request != null) ? m_Request.Count : 0; }
	}

	/// <summary>
	/// Returns the live object, not a copy, so values added through it go into the body of the next
	/// SetActivityId call.
	/// </summary>
	public APIRequestParam RequestParam
	{
		get{ return m_RequestParam; }

	}

	/// <summary>
	/// Both collections must exist before Reset runs, because Reset clears them and would throw on
	/// null. m_oWWW is nulled first so Dispose inside Reset finds nothing to release.
	/// </summary>
	public APIRequest()
	{
		m_Request = new Dictionary<string, string>();
		m_RequestParam = new APIRequestParam();
		m_oDictResponse = new Dictionary<string, JSONObject>();
		m_oWWW = null;
		Reset();
		m_bSuccessPrevRequestResult = true;
	}


	/// <summary>
	/// Returns the object to the NONE state. It drops any WWW in flight, the timeout flag, all
	/// filed activities and any pending parameters, so a request cut off midway cannot leak entries
	/// into the next batch.
	/// </summary>
	public void Reset()
	{
		m_eStatus = STATUS.NONE;
		Dispose();
		m_bTimeOut = false;
		m_Request.Clear();
		RequestParam.Clear();
	}

	/// <summary>
	/// Releases the current WWW if there is one. Nulling the field afterwards means a second call
	/// does nothing, and the response getters then return null.
	/// </summary>
	public void Dispose()
	{
		if(m_oWWW != null)
		{
			m_oWWW.Dispose();
		}
		m_oWWW = null;
	}

	/// <summary>
	/// Moves the pending parameters into the batch under activityId and sets READY. Example: after
	/// AddRequestParam("id", 3), SetActivityId("card_list") stores the body built from that
	/// parameter under "card_list".
	/// </summary>
	public void SetActivityId(string activityId)
	{
		// The first value filed under a key wins. A repeated key only logs the whole batch plus a
		// warning, and the new body is not stored.
		if(!m_Request.ContainsKey(activityId))
		{
			string requestBody = m_RequestParam.GetString();
			m_Request.Add(activityId,requestBody);
		}
		else
		{
			foreach(KeyValuePair<string, string> kvp in m_Request)
			{
				LogHelper.LogWarning("key = " + kvp.Key + ", value = " + kvp.Value);
			}
			LogHelper.LogWarning("activityId = " + activityId + " is already Set!!!!");
		}
		// Pending parameters are cleared on both branches. After a duplicate key, the values meant
		// for it are therefore discarded, not carried over to the next activity.
		RequestParam.Clear ();
		m_eStatus = STATUS.READY;
	}

	/// <summary>
	/// Stores a raw value under key with no pending-parameter step and no status change.
	/// Dictionary.Add throws ArgumentException if the key is already present, for example after
	/// SetActivityId used the same string. GetJsonString later wraps the value in braces unless the
	/// key before any dot is "apiSequenceId".
	/// </summary>
	public void SetExtensionParam(string key, string value)
	{
		m_Request.Add(key, value);
	}

	/// <summary>
	/// Adds to the pending parameter set only. Nothing reaches m_Request until SetActivityId is
	/// called.
	/// </summary>
	public void AddRequestParam(string key, int value)
	{
		RequestParam.AddRequestParam(key, value);
	}

	public void SetRequestId(REQUEST_ID requestId)
	{
	}

	public STATUS GetStatus()
	{
		return m_eStatus;
	}

	/// <summary>
	/// False only for NONE. ERROR, CANCELED and LOCAL all count as valid, so check IsSuccess or
	/// IsError for the outcome.
	/// </summary>
	public bool IsValid()
	{
		return (m_eStatus == STATUS.NONE) ? false : true;
	}

	public bool IsReady()
	{
		return (m_eStatus == STATUS.READY) ? true : false;
	}

	public bool IsConnect()
	{
		return (m_eStatus == STATUS.CONNECT) ? true : false;
	}

	public bool IsSuccess()
	{
		return (m_eStatus == STATUS.SUCCESS) ? true : false;
	}

	public bool IsError()
	{
		return (m_eStatus == STATUS.ERROR) ? true : false;
	}

	/// <summary>
	/// Set only by SetTimeOut and cleared only by Reset, so it stays true through later status
	/// changes until the object is reset.
	/// </summary>
	public bool IsTimeOut()
	{
		return m_bTimeOut;
	}

	public void SetLocal()
	{
		m_eStatus = STATUS.LOCAL;
	}

	/// <summary>
	/// No WWW is created here. The response getters return whatever WWW is still held, which is
	/// null after Reset or Dispose.
	/// </summary>
	public void SetSuccessForLocal()
	{
		m_eStatus = STATUS.SUCCESS;
	}

	/// <summary>
	/// Serialises the whole batch, posts it and returns the new WWW so the caller can wait on it.
	/// The isNoVersionCheck flag adds one extra form field, and sequenceId is sent as its own form
	/// field.
	/// </summary>
	public WWW CheckThenStartRequest(bool isNoVersionCheck, int sequenceId)
	{
		// Every filed activity and extension key goes into the single "activityList" form field as
		// one JSON object.
		string json = GetJsonString(m_Request);

		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["json"] = "1";
		dict["activityList"] = json;
		if (isNoVersionCheck)
		{
			dict["disabledVC"] = 1;
		}
		// The value is fixed here and sent on every request.
		dict["app"] = 7100800;
		dict["assetBundleManifestName"] = VersionDataMgr.AssetBundleVersion;
		dict["apiSequenceId"] = sequenceId;

		// Each value is turned into a string with ToString before it becomes a form field. The
		// ints 1, the app value and sequenceId are therefore sent as decimal text.
		byte[] postData = null;
		var wwwForm = new WWWForm();
		foreach(var d in dict)
		{
			wwwForm.AddField(d.Key, d.Value.ToString());
		}
		postData = wwwForm.data;

		string path = APIAgent.Instance.ActivityPath;
		// The header call receives the same dict that filled the form. If a field is added to the
		// form after this line, the headers will not reflect it.
		Dictionary<string, string> headers = NpOAuth.Instance.RequestHeaderDic("POST", path, dict);

		// Releases any earlier WWW before this one replaces it, so one object never keeps two
		// requests alive.
		Dispose();
		m_oWWW = new WWW(path, postData, headers);
		// CONNECT is set after the WWW is built. If the constructor throws, the status stays at
		// its previous value.
		m_eStatus = STATUS.CONNECT;
		return m_oWWW;
	}

	/// <summary>
	/// Marks the request failed and drops the WWW at once. A later FinishRequest still reports
	/// ERROR because the flag is checked first, and GetResponseText then returns null.
	/// </summary>
	public void SetTimeOut()
	{
		m_bTimeOut = true;
		Dispose();
		m_eStatus = STATUS.ERROR;
	}

	public void FinishRequest()
	{
		// Any one of these gives ERROR: a prior timeout, no WWW (for example after Reset), a
		// non-null error string, or a download not yet done. The conditions are checked left to
		// right, so a null m_oWWW is caught before its members are read.
		if(m_bTimeOut || m_oWWW == null || m_oWWW.error != null || m_oWWW.isDone != true)
		{
			// Details are logged only when a WWW exists, because reading its members on null would
			// throw.
			if(m_oWWW != null)
			{
				LogHelper.LogWarning("m_bTimeOut = " + m_bTimeOut + ", m_oWWW = " + m_oWWW + ", m_oWWW.error = " + m_oWWW.error + ", m_oWWW.isDone = " + m_oWWW.isDone);
			}
			m_eStatus = STATUS.ERROR;
		}
		else
		{
			m_eStatus = STATUS.SUCCESS;
		}
	}

	/// <summary>
	/// Returns null when no WWW is held, for example after SetTimeOut or Dispose. Otherwise it
	/// returns the body as text.
	/// </summary>
	public string GetResponseText()
	{
		if(m_oWWW != null)
		{
			return m_oWWW.text;
		}
		return null;
	}

	/// <summary>
	/// Same rule as GetResponseText, but returns the raw body bytes.
	/// </summary>
	public byte[] GetResponseBytes()
	{
		if(m_oWWW != null)
		{
			return m_oWWW.bytes;
		}
		return null;
	}

	/// <summary>
	/// Builds the activityList JSON from key to raw fragment pairs. Example: {"card_list.1":
	/// "\"id\":3", "apiSequenceId": "5"} becomes {"card_list":{"id":3},"apiSequenceId":5}. An empty
	/// dictionary gives {}.
	/// </summary>
	public static string GetJsonString(Dictionary<string, string> dict)
	{
		string json = string.Empty;
		string front;
		foreach(KeyValuePair<string, string> kvp in dict)
		{
			front = kvp.Key;
			// Only the text before the first dot becomes the JSON name. This lets several
			// dictionary keys such as "a.1" and "a.2" coexist, and both are written under the name
			// "a".
			if(front.IndexOf('.') >= 0)
			{
				front = front.Substring(0, front.IndexOf('.'));
			}
			else
			{
				front = kvp.Key;
			}

			// The sequence id is a bare value, so it is written as is. Every other entry holds an
			// object body and is wrapped in braces.
			if(front == "apiSequenceId")
			{
				json += "\"" + front + "\":" + kvp.Value + ",";
			}
			else
			{
				json += "\"" + front + "\":{" + kvp.Value + "},";
			}
		}

		// Each entry is written with a trailing comma, so the last comma is cut. The length check
		// keeps an empty dictionary from being cut into an invalid substring.
		if(json.Length > 0)
		{
			json = json.Substring(0, json.Length - 1);
		}
		// Values are inserted as they are, so each stored fragment must already be valid JSON
		// member text for the result to parse.
		json = "{" + json + "}";

		return json;
	}

	public void SetActivityId(REQUEST_ID requestId)
	{
	}

	public void AddRequestParam(string key, string strValue)
	{
	}

	public void AddRequestParam(string key, uint val)
	{
	}

	public void AddRequestParam(string key, float val, int prec)
	{
	}

	public void AddRequestParam(string key, int[] aVal)
	{
	}

	public void AddRequestParam(string key, int[][] aaVal)
	{
	}

	public void AddRequestParam(string key, List<object> val)
	{
	}

	public void AddRequestParam(string key, Dictionary<string, object> val)
	{
	}
	//-----------------------------------------------------------------------
	/**
	 * @brief 値取得
	 */
	public static string GetString(int[] aVal)
	{
		// Joins the elements with commas. Example: {1, 2, 3} gives "[1,2,3]" and an empty array
		// gives "[]". A null array throws on Length.
		string res = string.Empty;
		for (int i = 0; i < aVal.Length; ++i) {
			res += aVal[i] + ",";
		}

		// Removes the comma added after the last element. It is skipped when nothing was appended.
		if (res.Length > 0) {
			res = res.Substring (0, res.Length - 1);
		}
		// 角括弧で値を囲みます
		res = "[" + res + "]";
		return res;
	}

	//-----------------------------------------------------------------------
	/**
	 * @brief 値取得
	 */
	public static string GetString(int[][] aaVal)
	{
		// Renders each inner array through the single-array overload and joins the results.
		// Example: {{1,2},{3}} gives "[[1,2],[3]]", and an empty outer array gives "[]".
		string res = string.Empty;
		for (int i = 0; i < aaVal.Length; ++i) {
			res += GetString(aaVal[i]) + ",";
		}

		if (res.Length > 0) {
			res = res.Substring (0, res.Length - 1);
		}
		// 角括弧で値を囲みます
		res = "[" + res + "]";
		return res;
	}

	//-----------------------------------------------------------------------
	/**
	 * @brief 値取得
	 */
	public static string GetString(Dictionary<string, string> dict){
		// Writes "key":value pairs with no surrounding braces, so the caller supplies them.
		// Example: {"a":"1","b":"\"x\""} gives "a":1,"b":"x" with the keys quoted. An empty
		// dictionary gives an empty string.
		string res = string.Empty;
		foreach( var kvp in dict )
		{
			res += "\"" + kvp.Key + "\":" + kvp.Value + ",";
		}

		if (res.Length > 0) {
			res = res.Substring (0, res.Length - 1);
		}

		return res;
	}

	//-----------------------------------------------------------------------
	/**
	 * @brief 値取得
	 */
	public static string GetString(List<object> val){
		// Converts each element through GetConvert and wraps the result in square brackets.
		// Example: [1, "a"] gives [1,"a"], and an empty list gives "[]".
		string res = string.Empty;
		for (int i = 0; i < val.Count; ++i) {
			res += GetConvert(val[i]) + ",";
		}

		if (res.Length > 0) {
			res = res.Substring (0, res.Length - 1);
		}

		res = "[" + res + "]";
		return res;
	}

	/// <summary>
	/// Chooses the form by exact runtime type: int and float use ToString, string is wrapped in
	/// double quotes, and any List&lt;T&gt; is cast element by element into a List&lt;object&gt;
	/// and rendered recursively. Example: List&lt;int&gt;{1,2} gives "[1,2]". A null argument
	/// throws on GetType.
	/// </summary>
	public static string GetConvert (object o)
	{
		if(o.GetType() == typeof(int) || o.GetType() == typeof(float)){
			return o.ToString();
		}else if(o.GetType() == typeof(string) ){
			return "\"" + o.ToString() + "\"";
		}else if(o.GetType().IsGenericType && o.GetType().GetGenericTypeDefinition() == typeof(List<>)){
			// Nested lists recurse back through GetString(List<object>), so a list of lists such
			// as [[1],[2]] renders at any depth.
			return GetString(new List<object>(System.Linq.Enumerable.Cast<object>((System.Collections.IEnumerable)o)));
		}
		// Every other type, including other collections and subclasses of these types, reaches
		// this line and gets null. String concatenation in GetString renders that null as nothing.
		return null;
	}

	/// <summary>
	/// The in-flight or finished request. It is replaced by CheckThenStartRequest and nulled by
	/// Dispose.
	/// </summary>
	private WWW m_oWWW;
	/// <summary>
	/// Current lifecycle state. It is changed only by the setters, Reset, SetActivityId,
	/// CheckThenStartRequest, SetTimeOut and FinishRequest.
	/// </summary>
	private STATUS m_eStatus;
	private bool m_bTimeOut;
	/// <summary>
	/// Maps an activity id or extension key to a raw JSON fragment. GetJsonString serialises it
	/// whole on each send, and it is emptied only by Reset.
	/// </summary>
	private Dictionary<string, string> m_Request;
	/// <summary>
	/// Pending parameters for the next activity. They are cleared by each SetActivityId call and by
	/// Reset.
	/// </summary>
	private APIRequestParam m_RequestParam;
	private bool m_bSuccessPrevRequestResult;
	/// <summary>
	/// Public and created empty in the constructor. Reset does not clear it.
	/// </summary>
	public Dictionary<string, JSONObject> m_oDictResponse;
}
