/*
 * Models the start of a quest mission. uQuestMissionStart wraps one uQuestMissionResultData, and
 * PostProc assigns it to masterDataManager.Instance.QuestMissionStart. The result data holds the
 * stamina figures, the attendees and a list of uQuestMissionTurnData, one entry per turn. Each
 * turn carries exp, money and gauge as of that turn, its hitEvent and a uQuestMissionEventAction,
 * whose nested types describe raid encounters, stamina recovery, drops, auto-evolution, met users
 * and the mirage and full-moon extras. uQuestRewardData is the shared asset triple reused by many
 * of these lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class uQuestMissionStart : APIResponseBase {
	/* サーバーからのレスポンス要素 */
	public uQuestMissionResultData  missionResult;					// クエスト実行結果情報

	/// <summary>
	/// APIを呼んだ後の後処理
	/// </summary>
	/// <param name="activityId">どのAPIから呼ばれたかを判定するID</param>
	public override void PostProc(string activityId){
		// このクエリのデータを所定の場所に追加
		masterDataManager.Instance.QuestMissionStart = this;
	}	
}

[Serializable]
public class uQuestMissionResultData : APIResponseBase {
	public int stageBossBattle;						// ステージボスバトル進行可能フラグ(1:進行可能)

	/* サーバーからのレスポンス要素 */
	public int questGameId;							// 選択したクエストゲームID
	public int	actionId;
	public int missionId;
	public int role;
	public int beforeStamina;						// 実行前のスタミナ
	public int needStamina;							// 実行に必要なスタミナ
	public int missionResultBannerId;               // クエスト結果バナーID

	public uQuestSpecialZoneStockStatus specialZoneStockStatus;
	public List<uQuestAttendUserInfo>	attendUserInfo;				// 同行者情報（nullあり：固定配列）
	public List<uQuestMissionTurnData>	turn;

	public int stageJumpChoice;		//選択肢の結果
}

/// <summary>
/// Holds the special-zone stock count and gauge; turn data reports its own stockGauge and
/// addStockGauge alongside this object.
/// </summary>
public class uQuestSpecialZoneStockStatus : APIResponseBase{
	public int	userSpecialZoneStockStatusId;
	public int	stockNum;
	public int	stockGauge;
}

public class uQuestAttendUserInfo: APIResponseBase {
	public int	jobAvatarId;
	public int	jobId;
	public string	nickname;
	public ePositionStatus positionStatus;
	
	/// <summary>
	/// NONE is 0, and PLAYER_MAIN, CHARA_SINGLE and CHARA_MAIN take 1 to 3 in declaration order, so
	/// inserting a member shifts the later values.
	/// </summary>
	public enum ePositionStatus{
		NONE,					// 表示しない
		PLAYER_MAIN,			// メイン（プレイヤー）
		CHARA_SINGLE,			// 単体（JB狙い・同行者）
        CHARA_MAIN              // メイン（主人公だけ呼出せる）
	};
}

[Serializable]
public class uQuestMissionTurnData : APIResponseBase {
	public int turn;
	public int enemy;
	public int enemyHp;
	
	public eEventType hitEvent; // HIT!,CLEAR
	/// <summary>
	/// Numbering mixes explicit and implicit values. TEMP is 1, RAID_APPEAR 2 and RARERAID_APPEAR
	/// 3; then ALLOY_APPEAR is 5, APPLE_APPEAR 6, DROP_ITEM 9 and FULLMOONRAID_APPEAR 10.
	/// SUBSPECIESRAID_APPEAR is 14, and NO_AP through QUEST_HILO count on from 15 to 23. The values
	/// 4, 7, 8 and 11 to 13 name no member, and adding a member changes only the values after it,
	/// up to the next explicit one.
	/// </summary>
	public enum eEventType {
		NONE = 0,
		TEMP,                              ///< は0は送られてこない
		RAID_APPEAR,             ///< レイドボス出現
		RARERAID_APPEAR,         ///< レアレイドボス出現
		ALLOY_APPEAR = 5,        ///< ★未調査
		APPLE_APPEAR,            ///< アップル出現
		DROP_ITEM = 9,           ///< ここの値は無い。
		FULLMOONRAID_APPEAR,     ///< フルムーンレイド可変結果
		SUBSPECIESRAID_APPEAR = 14,
		NO_AP,
		LEVELUP,
		CLEAR,
		EXTRA_APPER,
		MINE_APPEAR,                       ///< 爆弾出現/ 使用するパックの名前がEvent_BombAppearCommonなので注意
		DIMENSION_APPEAR,                  ///< 次元の通路出現
		METAL_RASH_APPEAR,                 ///< メタル来襲
		JOKER_APPEAR,                      ///< ジョーカー出現
		QUEST_HILO,                        ///< ハイ＆ローデータあり
	}
	
	public int	exp;					// その時点で取得した経験値
	public int	money;					// その時点で取得した資金
	public int	gauge;					// その時点で取得したゲージ

	public int turnBeforeStamina;				//（番号）		戦闘前スタミナ
	public int stamina;

	public uQuestMissionEventAction eventAction;	// クエスト遷移アクション（ターンで起こるイベント）
	/// <summary>
	/// Reuses uQuestMissionClearData, so a single turn can report the next status, the unlocked
	/// missions and the clear rewards next to its event action.
	/// </summary>
	public uQuestMissionClearData clearData;		// クリア情報（ターンで起こるイベント）

    // ステージ大ガチャ用
    public int    stockUp;
    public int    stockGauge;
    public int    addStockGauge;
}

/// <summary>
/// Gathers every kind of event a turn can trigger. dropItem is a single uQuestRewardData, while
/// autoDivide, dummyItem and choiceReward are lists, and dummyItem is declared as a property rather
/// than a field.
/// </summary>
[Serializable]
public class uQuestMissionEventAction : APIResponseBase {

	public int nextTurnNoStamina;									// スタミナ切れ判定

	public uQuestMissionEncounterRaid encounterRaid;				// 現在の状態をクリアして強制的にレイド開始する
	public int levelUp;												// レベルアップ判定
	public uQuestMissionStaminaRecovery staminaRecovery;			// スタミナ回復情報
	public int questGameId;
	public uQuestRewardData dropItem;								// ドロップアイテム
	public uQuestAutoEvolution autoEvolution;                       // オートデゥアル情報
	public List<uQuestRewardData> autoDivide;                       // オート分解情報（まかせ猫だけ複数あるので注意）
	public List<uQuestRewardData> dummyItem { get; set; }			// クエスト持ってるとゲットできるジョブ限定アイテム消費
	public int prizeReceive;										// プレゼントBOX獲得
	public uQuestMeetUser meetUser;									// ラブると獲得できるユーザデータ

    public int mirageCompItemNo;									// ミラージュミッション完了アイテム
    public bool compFlg;											// ミラージュミッション完了ならtrue。

    public uQuestMissionEventActionMirageCompItem mirageCompItem;   // ミラージュレイドボスミッション完了アイテム獲得時

    // ミラージュミッション完了報酬	@ステフ
    public uQuestMissionEventActionMirageCompReward compReward;   // ミラージュレイドボスミッション完了アイテム獲得 報酬あり
    public int dropFever;											// ドロップアイテム報酬　フィーバータイム
    // ドロップアイテム	@アルケミ
    public uQuestMissionEventActionFullMoonDropItem fullmoonDropItem;
    public uQuestMissionEventActionFullMoonFeverInfo feverInfo;//愛ドロップアイテム報酬　フィーバータイム
    public List<uJokerHouseUserChoiceReward> choiceReward;//熟語演算
}

/// <summary>
/// Holds an asset triple plus a lot for a mirage completion item.
/// </summary>
public class uQuestMissionEventActionMirageCompItem : APIResponseBase {
    public int mirageStageId;       // 次のミラージュステージ　状態を再取得して表示を修正する時に使用
    public int assetCategoryId;
    public int assetValue;
    public int assetNum;
    public int lot;
}

// ミラージュミッション完了報酬	@ステフ
public class uQuestMissionEventActionMirageCompReward : APIResponseBase {              // @ステフ  報酬あり
    public int mirageAreaId;		// // 次週アナウンスに使用する 
    public int assetCategoryId;
    public int assetValue;
    public int assetNum;
}

// ドロップアイテムアルケミ用
public class uQuestMissionEventActionFullMoonDropItem : APIResponseBase {
	/// <summary>
	/// Holds an asset triple for a full-moon drop, with separate lot and feverLot values.
	/// </summary>
	public int assetCategoryId;
	public int assetValue;
	public int assetNum;
	public int lot;
    public int feverLot;
}
// ドロップ (フィーバータイム)
public class uQuestMissionEventActionFullMoonFeverInfo : APIResponseBase {
    public int addGauge;
    public bool feverFlg;
}

public class uQuestMissionEncounterRaid : APIResponseBase {
	public int raidbossId;											//（番号）		レイドボスＩＤ
	public int raidbossLevel;										//（番号）		レイドボスＬＶ
}

public class uQuestMissionStaminaRecovery : APIResponseBase {
	public int percent;												//（番号）		スタミナ回復パーセンテージ
	public int value;												//（番号）		スタミナ回復量
	public string size;												//描画サイズ（L,M,S）
}

/// <summary>
/// Holds an asset triple plus lotType, declared as properties unlike the plain fields of most
/// sibling classes. Boss battle results and starts, mission clear data and event actions all list
/// it.
/// </summary>
[Serializable]
public class uQuestRewardData : APIResponseBase {		
	public int assetCategoryId	{get;set;}
	public int assetValue 		{get;set;}
	public int assetNum 		{get;set;}
	public int lotType 			{get;set;}
}

public class uQuestAutoEvolution : APIResponseBase {
	public int evolutionCardId;						// オートデュアルしたカードId
	public int baseCardLevel;						// オートデュアルしたカードのレベル
}

/// <summary>
/// Holds a profile snapshot of a user met during a turn. The yes/no values isBookMark, isBlackList,
/// teamCanInvite, isGreet and publishLibrary are ints, while isMasterOrExecutive and isUserRecruit
/// are bools, and commandAbilityNum and supportAbilityNum are strings.
/// </summary>
public class uQuestMeetUser : APIResponseBase {
	public int fullStamina;
	//　贈答品　と　デート　ではデータを統一する
	public uUserProfileData userData;
	public bool isMasterOrExecutive;
	public int teamMember;
	public uUserProfileTeamData teamData;
	public uUserProfile.FriendStatus friendStatus;
	public int isBookMark;					// お気に入り登録フラグ
	public int isBlackList;					// ブラックリスト登録フラグ
	public int userJobCount;
	public int userAbilityCount;
	public int battleTowerUserRank;
	public int stayStage;
	public int winRareRaidCount;
	public int winPlatinumRaidCount;
	public uJobListData jobData;
	public string commandAbilityNum;
	public string supportAbilityNum;
	public int teamCanInvite;				// ギルドへの招待フラグ
	public int isGreet;
	public int publishLibrary;				// 体験版フラグ
	public List<uPlayData> playData;

	public bool isUserRecruit;
    public leaderEquipmentData leaderEquipment;
}

/// <summary>
/// Holds one user job's ids, level, exp, and equip and status flags as ints; uQuestMeetUser types
/// its jobData as uJobListData, not as this class.
/// </summary>
public class uQuestMeetUserJobData : APIResponseBase {
	public int userJobId;
    public int jobId;
    public int level;
	public int exp;
	public int equipFlg;
	public int jobAvatarId;
	public int statusFlg;
}
