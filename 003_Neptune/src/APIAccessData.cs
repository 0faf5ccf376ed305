/*
 * Holds the data that goes into an API call: a flat bag of public parameter fields, and a request
 * envelope that pairs one main request with a list of post requests. APIAccessRequestData builds
 * its post list from the caller's units and then appends whatever APIAccessServer has registered
 * for the main request's activity ID, so the shape of a call depends on that registry at
 * construction time. Each request is wrapped in an APIAccessRequestUnit struct, and
 * APIAccessReserve keeps one assembled APIAccessRequestData behind a get/set property.
 */
using System;
using System.Collections.Generic;
using UnityEngine;




/// <summary>
/// Only public fields, with no methods or constructor, so every field starts at its type default
/// (0, false or null) until a caller sets it; lists and the dictionary must be created by whoever
/// fills them. Many names keep an m_n prefix even when the type is string, bool or a list, so read
/// the declared type, not the prefix.
/// </summary>
public class APIAccessParameter
{
	public String m_oStrNewPlayerName;

	public int m_nItemIdForConsume;
	public int m_nItemNumForConsume;
	public int m_nPresentRecieveType;			// 受け取りタイプ ( 0: プレゼント受取, 1:お知らせ受取 )
	public int[] m_naPresentRecieveIds;			// 受け取りプレゼントIDの配列
	public int m_nAlbumPresentRewardId;

	public String m_oStrTransferCode;
	public String m_oStrTransferUserCode;
	public String m_oStrPreRegisterCode;
	public String m_oDeviceToken;
	public String m_nDeviceName;
	/// <summary>
	/// The graphic memory figure is an Int32 while the system memory figure beside it is a string,
	/// and the use-item ID and count fields below are strings too, so those values must be turned
	/// into text before being stored.
	/// </summary>
	public Int32 m_nGraphicMemory;
	public String m_nSystemMemory;
	public Int32 m_nDisplayPlaceBit;

	public Int32 m_nBaseCard;
	public Int32 m_nSelectLevel;
	public String m_nUseItemIds;
	public String m_nUseItemNum;

	public Int32 m_nSelectSkillLevel;
	public Int32 m_nSelectEvolutionStep;

	public List<object>	m_nCardDeckSetList;

	public int	m_nAttackDeckNum;
	public int	m_nDefenseDeckNum;
	public int	m_nBattleTowerAttackDeckNum;
	public int 	m_nBattleTowerDefenseDeckNum;

	public List<object>	m_nUseCardIds;
	public Int32 m_nCardLockFlg;

	public Int32 m_nTargetUserId;
	public Int32 m_nBbsTargetUserId;
	public Int32 m_nTargetTeamId;
	public Int32 m_nBbsLastBbsId;
	public Int32 m_nBbsMessageType;
	public String m_nBbsComment;
	public Int32 m_nBbsUserBbsId;
	public Int32 m_nAreTargetUserId;
	public Int32 m_nBookmarkDelete;

	public string m_nNickname;
	public string m_nUserComment;
	public int m_nUserVisit;
	public int m_nMessageType;
	public int m_nListLimit;
	public int m_nSearchLevel;
	public int m_nSearchBattlePower;
	public int m_nSearchRank;
	public int m_nSearchRaid;

	public uOptionData m_OptionSetting;				// オプション設定

	public int m_nBadgeType;

	public int m_nIsBlackList;

	public enum NOTIFICATION_FOR_TIMELINE_ID
	{
		/// <summary>
		/// CAN_JOB_CHANGE is pinned to 1 and each later member counts up by one with no gaps,
		/// ending at TEAM_JOIN_REQUEST = 15; inserting a member anywhere but the end renumbers
		/// everything after it.
		/// </summary>
		CAN_JOB_CHANGE = 1,
		CAN_USE_RECIPE,
		CAN_EXCHANGE_RAIDBOSS_EXCHANGE_ITEM,
		TEAM_ROLE_CHANGE,
		GUILDBATTLE_RESULT,
		GET_GUILD_TROPHY,
		GUILDBATTLE_TIME_CHANGE,
		TEAM_BREAK,
		TEAM_JOIN_REQUEST_APPROVAL,
		TEAM_SCOUT,
		FRIEND_APPLICATION,
		FRIEND_APPROVAL,
		BATTLE_TOWER_RANK_DOWN,
		FRIEND_INVITE_SUCCESS,
		TEAM_JOIN_REQUEST,
	}
	//! お知らせID
	public enum NOTIFICATION_ID
	{
		/// <summary>
		/// PRIZE is 1 and FRIEND_APPLICATION 2, then PROFILE_COMMENT is pinned to 4, leaving 3
		/// unnamed; members after it count on from 4, so FIRST_GACHA is 5 and GACHA_LIMIT_GROUP is
		/// 21.
		/// </summary>
		PRIZE	= 1,
		FRIEND_APPLICATION,
		PROFILE_COMMENT = 4,
		FIRST_GACHA,
		FIRST_SHAKE,
		FIRST_DECK,
		FIRST_FUSION,
		FIRST_DAYLY,
		FIRST_EVOLUTION,
		FIRST_COLLECTION,
		NEW_FRIEND,
		ADD_COST,
		YELL,
		TEAM_SOLICITATION_REGISTER,
		GUILD_BATTLE_RESULT,
		TEAM_MEMBER_INFO,
		TEAM_BBS,
		FRIEND_ACTION,
		TEAM_MEMO,
		GACHA_LIMIT_GROUP,
	}

	/// <summary>
	/// Left unset it is 0, which names no member because the enum starts at 1; the same holds for
	/// m_nTimelineNotificationType.
	/// </summary>
	public NOTIFICATION_ID m_nNotificationId;

	public int	m_nCostAttack;
	public int	m_nCostDefence;
	public int	m_nGroupId;
	public List<object>	m_nDetectBits;

	public NOTIFICATION_FOR_TIMELINE_ID m_nTimelineNotificationType;
	public int m_nTimelineOffset;
	public List<uUserChatPhraseData> m_ChatPhraseList;
	public int	m_nBitCategoryId;
	public int	m_nBitStatusId;
	/// <summary>
	/// Declared uint, unlike the int fields around it, so values up to 4294967295 fit and none is
	/// negative.
	/// </summary>
	public uint m_nBitStatus;

	public int	m_nGuildBattleId;

	public int m_nSubjugationId;

	public int	m_nGuildbattleScheduleId;
	public int	m_nGuildBattlePositionChangeUserId1;
	public int	m_nGuildBattlePositionChangeUserId2;
	public int	m_nGuildBattleStatus; // 0:通常 1:自動入れ替え

	public int	m_nGuildTeamId;

	public List<object>	m_nFriendTargetUserIdList;
	public int	m_nFriendTargetUserId;
	public int	m_nFriendDecide;		// 1:フレンド申請承認 2:拒否
	public int	m_nFriendUserCode;
	public string	m_nFriendUserName;

	// GetFriendUseList
	public int	m_nFriendSearchUserNum;	// 検索するユーザ数

	public List<object>	m_nUseItemList;
	public int	m_nItemId;
	public int	m_nItemNum;
	public int	m_nRecoveryType;		// 1：アイテム使用, 2：GPコンバート

	public int	m_nGachaThemeId;
	public int	m_nGachaPriceType;		//ガチャのボタンで分岐
	public int	m_nGachaAssetValue;     // ガチャに使用するアセット(何回ガチャ引くかの算出に使う)
	public int	m_nGachaPlayCount;
	public int	m_nGachaCategoryId;

	public int	m_nShopType;
	public List<object>	m_nShopIdList;
	public int	m_nShopExchangeId;
	public int	m_nShopExchangeCount;

	public string m_nProductId;
	public string m_nReceipt;
	public string m_nSignature;

	//お知らせ受取
	public int m_nPrizeReceiveType;
	public List<object> m_nPrizeReceiveIds;
	public List<object> m_nPrizeReceiveCategories;
	public int m_nPrizeType;

	//ジョブ交換
	public int m_nChangeJobId;
	public int m_nChangeJobAvatarId;

	//ジョブ使用
	public int m_nUseJobId;
	public string m_nUseItemIdsJob;
	public string m_nUseItemNumJob;
	public List<object>	m_nUseJobItemList;
	public int	m_nJobAvatarRewardId;

	public int m_nChangeEquipFlg;
	public List<object> m_nJobAvatarIds;

	// スキル編成を送る時はここを設定する.
	public List<object>	m_nAbilityDeckList;
	public int	m_nAbilityMainActionDeckNum;
	public int	m_nAbilityMainSupportDeckNum;
	public int	m_nAbilityBattleTowerActionDeckNum;
	public int	m_nAbilityBattleTowerSupportDeckNum;

	//! [パーティ関連]
	// パーティ情報
	public string m_nTeamName;
	public string m_nTeamComment;
	public string m_nTeamMemo;
	public int m_nTeamId;
	public int m_nTeamUserId;
	public int m_nTeamVisit;       // 1:パーティに参加申請する
	public int m_nTeamDecide;      // 1:参加承認 2:参加拒否
	public int m_nTeamTargetUserId; // 対象のユーザID
	public string m_nTeamAppealComment;	// パーティ申請コメント
	public int m_nTeamBattleStartTime1;		// 戦闘開始時間
	public int m_nTeamBattleStartTime2;
	public int m_nTeamPage;		// パーティ一覧表示のページ数
	// 条件検索用構造体
	public int m_nTeamMoodType;
	public int m_nTeamBattleType;
	public int m_nTeamRaidType;
	public int m_nTeamPlayTimeType;

	public Dictionary<string, object>	m_nTeamSearch;

	// ギルド情報
	public List<object>			m_nGuildTypeBits;
	public int		m_nGuildTypeBit;

	// ギルド情報
	public int		m_nTeamAutoAcceptFlg;
	public int		m_nTeamAcceptRookieFlg;
	public string	m_nTeamRecruitComment;
	public int		m_nTeamRoleId;	// 役割
	public int		m_nTeamEntryTime1;
	public int		m_nTeamEntryTime2;
	public int		m_nTeamStoreType;
	public int		m_nTeamStoreRoleId;

	// ギルド BBS
	public int m_nTeamBbsMessageType;
	public String m_nTeamBbsComment;
	public int m_nTeamBbsId;

	// タイトル表示
	public int	m_nTeamTrophyId;
	public int	m_nTeamDisplayFlg;
	public int	m_nTeamPosition;

	// パーティ解散
	public int m_nTeamOpenFlg;

	public int	m_nTeamMissionCategoryId;

	public string m_nPushComment;
	public List<object>	m_nPushTargetUsrIds;

	// バトルタワー
	public int	m_nBattleTowerEventId;
	public int	m_nBattleTowerTargetUserId;
	public string m_nBattleTowerTargetDateTime;
	public int	m_nBattleTowerTargetRank;

	// 上下を含めたフレンドのランキング表示用・現在表示しているリストのはじめの順位
	public int	m_nBattleTowerRankingListBegin;

	// フレンド申請中のフレンドの表示用
	public int m_nBattleTowerLogin;
	public int m_nBattleTowerDisplayRank;
	public string m_nBattleTowerTargetDay;

	// バトルタワー表示
	public int m_nRankingBattleTowerLimit;
	public int m_nRankingBattleTowerOffset;

	//! [第1章チュートリアル・ストーリー]
	public int m_nTutorialStatusId;		// 第1章チュートリアルステータス指定
	public int m_nTalkEventId;			// 第1章チュートリアルの会話イベント指定
	public int m_nTutorialStepId;		// 第2章以降のチュートリアルステップ

	//! [第2章チュートリアル]
	public int m_nSubTutorialId;		// 第2章チュートリアルステータス指定
	public int m_nSubTutorialTarget;	// 第2章チュートリアル対象
	public int m_nTutorialCount;		// チュートリアルスキップを頭の二桁で表す
	public int m_nTutorialUserRaidbossId; // チュートリアルで倒したボス.
	public int m_nTutorialGachaMode;	// 第2章ガチャモード

	public int m_nTutorialGachaSaveCardId;
	public int m_nTutorialGachaSaveLoopCnt;

	//! [ランク進化] キャンバス&フォント無表示制御用
	public bool m_nIsTutorialQuestRankUp;

	// バージョン
	public int m_version;

	// 掲示板
	public int m_nCommunityBbsWriteThreadId;
	public int m_nCommunityBbsWriteMessageType;
	public string m_nCommunityBbsWriteComment;
	public int m_nCommunityBbsListNum;
	public int m_nCommunityBbsDetailThreadId;
	public int m_nCommunityBbsDetailPage;
	public int m_nCommunityBbsDeleteThreadId;
	public int m_nCommunityBbsDeleteResId;

	// クエスト掃討
	public List<object>	m_nQuestWorldTypeList;

	// クエスト
	public int	m_nQuestWorldId;
	public int	m_nQuestAreaId;
	public int	m_nQuestStageId;
	public int	m_nQuestMissionId;
	//どの敵を倒したらボスが登場したか？
	public int	m_nQuestLastMissionActionId;
	public int m_nQuestFusionBaseUserCardId;

	// クエストバトルログ
	public int	m_nQuestActionId;
	public int	m_nQuestTurnStart;
	public int	m_nQuestTurnEnd;

	//ボスバトルステータス
	public int m_nQuestBossBattleStatus;
	//ボスバトル時の攻撃回数
	public int m_nQuestBossBattleAttackCount;
	//ボスバトル時の最大コンボ回数
	public int m_nQuestBossBattleComboCount;

	//ボスラッシュモード時のログ用
	public int m_nQuestRushModeActionId;

	//ミニゲームログ用
	public int m_nDailyQuestMiniGameType;
	public int m_nDailyQuestMiniGameHistoryId;
	public int m_nDailyQuestMiniGameHitType;
	public List<object> m_nDailyQuestMiniGameGetReward;

	// 冒険の書ミニゲームログ用
	public int m_nQuestChoiceGroup;
	public int m_nQuestMiniGameId;
	public int m_nQuestMiniGameHistoryId;
	public int m_nQuestMiniGameHitType;
	public List<object> m_nQuestMiniGameGetRewardIds;

	// クエストレイドボス
	public int m_nQuestRaidMovieType;
	public int m_nQuestRaidbossId;

	//! ムービー
	public int	opReadType;
	public int	opTargetId;

	public int	m_nTimeLineId;
	public List<object>	m_nTimeLineIds;

	//! レイドボス
	public int	m_nRaidbossUserRaidbossId;
	public int	m_nRaidbossPage;
	public int	m_nRaidbossAttackType;
	public int	m_nRaidbossFirstAttackBonus;

	public int	m_nPlatinaRaidbossId;
	public int	m_nPlatinaRaidbossAttackType;

	public int	m_nRaidbossRankingRankType;
	public int	m_nRaidbossRankingLeagueId;
	public int	m_nRaidbossRankingBegin;
	public int	m_nRaidbossRankingEnd;

	public List<object>	m_nRaidbossIdList;
	public int	m_nRareRaidbossEventId;	//!< 期間限定レイドボスの対象期間ID

	// クエストミッション情報
	public int m_nMissionId;
	public int m_nCategoryId;
	public int m_nMissionType;

	public int m_nStoryTalkId;
	public int m_nInfoEventMovieId;

	public int m_nFeverElapsedTime;

	public string m_nDataBaseUnityKey;

	// デバッグ・敵チーム変更
	public int	m_nForceEnemyTeamId;
	// デバッグ・レイド変更
	public int m_nDebugRaidbossId;
	// デバッグ・レイドのスパーク数変更
	public int m_nDebugRaidSparkFlg;
	// デバッグ・アセット抽選
	public int m_nTestAssetCategory;
	public int m_nTestAssetValue;
	public int m_nTestAssetNum;
	public string m_nTestTargetTime;
	public bool m_nResetFlg;
	public int availableMemory;
	public int warnedLowMemory;
	public string appVersion ;
	public string logType ; //ログの種類
	public string debugLog;
	public int floor;
	public int missionId;
	public bool noReset;
}


public class APIAccessRequestData
{
	//! メイン送信用リクエスト
	public APIAccessRequestUnit	main;
	//! ポスト送信用リクエスト
	public List<APIAccessRequestUnit> postList;

	/// <summary>
	/// Leaves main as a default struct with a null request and postList as null; ActivityId and
	/// Request throw NullReferenceException until main is assigned.
	/// </summary>
	public APIAccessRequestData(){}
	// リクエスト受付を組み立てる関数
	public APIAccessRequestData(APIRequestBase _requestParam, List<APIAccessRequestUnit> _postList)
	{
		var requestUnit = new APIAccessRequestUnit(_requestParam);
		main = requestUnit;

		// filterImplicitPostList
		postList = filterImplicitPostList(_requestParam.activityId, _postList);
	}

	public String ActivityId
	{
		// Reads through main, so the value is the main request's activity ID, never a post
		// request's.
		get{ return main.request.activityId; }
	}

	public APIRequestBase Request
	{
		get{ return main.request; }
	}

	public string DumpLogStr()
	{
		var retVal = "# APIAccessRequestData\n";
		retVal += "## main\n";
		retVal += main.DumpLogStr(0) + "\n";
		if (postList != null)
		{
			retVal += "## postList = " + postList.Count + "\n";
			for (int cnt = 0; cnt < postList.Count; cnt++)
			{
				retVal += postList[cnt].DumpLogStr(cnt) + "\n";
			}
		}
		return retVal;
	}

	// 暗黙に送るリクエストを追加する関数
	private List<APIAccessRequestUnit> filterImplicitPostList(string activityId, List<APIAccessRequestUnit> postList)
	{
		// When the caller passed a list, mergedPostList is that same object, so registered
		// requests are appended to the caller's list in place, not to a copy.
		var mergedPostList = postList;
		if (mergedPostList == null)
		{
			mergedPostList = new List<APIAccessRequestUnit>();
		}

		var acts = APIAccessServer.GetPostActivityArray(activityId);
		// With nothing registered for this ID the argument is returned as is, which can be null,
		// and the empty list made above is dropped. Example: null in with nothing registered gives
		// null; null in with two registered gives a new list of two units.
		if (acts == null)
		{
			return postList;
		}

		// Registered requests go after any caller-supplied units, in array order, and the same
		// request objects from the registry are wrapped on every call for this activity ID.
		foreach (var act in acts)
		{
			mergedPostList.Add(new APIAccessRequestUnit(act));
		}

		return mergedPostList;
	}
}


/// <summary>
/// As a struct, a unit is copied on assignment and a default instance has a null request;
/// DumpLogStr and the server code check for that null before use.
/// </summary>
public struct APIAccessRequestUnit
{
	public APIRequestBase request;

	public APIAccessRequestUnit(APIRequestBase _request = null)
	{
		request	= _request;
	}

	public string DumpLogStr(int id)
	{
		if (request == null)
		{
			return string.Empty;
		}

		// Concatenation uses the request's ToString, so the text is whatever that type prints; id
		// 2 yields "[2] param = " followed by it.
		var retVal = "[" + id + "] param = " + request;
		return retVal;
	}
}


public class APIAccessReserve
{
	private APIAccessRequestData m_requestData;

	public APIAccessReserve (APIAccessRequestData requestData)
	{
		// Stores through the property, which keeps the value as given; null is accepted and can be
		// replaced later through the setter.
		RequestData = requestData;
	}

	public APIAccessRequestData RequestData
	{
		get{ return m_requestData; }
		set{ m_requestData = value; }
	}
}
