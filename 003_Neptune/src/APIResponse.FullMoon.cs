/*
 * Holds the response payloads for the full-moon event: mission start and result, quest execution
 * rewards, quest lists, resume and loop data, gacha progress, the event top page and mission
 * jumps. Each type that overrides PostProc assigns itself to a matching property on
 * masterDataManager.Instance, replacing the last response of that kind, so later code reads only
 * the newest one. Nested types such as uFullMoonData, uFullMoonUserProgress and
 * uFullMoonUserMissionStatus only carry data and are reached through uFullMoonTop.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/*==========================================================================*/
//--- uFullMoonMissionResult - ミッション消化 --------------------
public class uFullMoonMissionResult : APIResponseBase
{
	/// <summary>
	/// This type has no PostProc override, so a mission result is not written to masterDataManager
	/// by this class, unlike the mission start response below.
	/// </summary>
	public uQuestMissionResultData missionResult;   // ミッション結果
}

//--- uFullMoonMissionStart - ミッション開始 --------------------
public class uFullMoonMissionStart : APIResponseBase
{
	public uQuestMissionResultData missionResult;   // ミッション開始時取得アイテム, EXP, MONEY等
	public List<int> fullmoonMovieIdList;           // 前後のムービー情報
	public int dropFeverTime;                       // ドロップ戦闘時間
	public int feverGauge;                          // 戦闘時間ゲージ割合

	//-------------------------------------------------
	public override void PostProc(string activityId)
	{
		//静的オブジェクトに保存する
		masterDataManager.Instance.FullMoonMissionStart = this;
	}
}

/*==========================================================================*/
//--- uFullMoonQuestExecutionData - クエスト実行結果取得 -----
public class uFullMoonQuestExecutionData : uQuestExecutionDataBase
{
	/// <summary>
	/// Each entry groups three separate reward lists (quest, area and cumulative), which are
	/// defined in uFullMoonQuestReward.
	/// </summary>
	public List<uFullMoonQuestReward> rewardList; // 王冠報酬獲得情報

	//-------------------------------------------------
	public override void PostProc(string activityId)
	{
		//静的オブジェクトに保存する
		masterDataManager.Instance.FullMoonQuestExecutionData = this;
	}
}

//--- uFullMoonQuestReward - 王冠報酬獲得情報 --------------------
public class uFullMoonQuestReward : APIResponseBase
{
	public List<uQuestRewardListData> questRewardList; // クエスト報酬一覧
	public List<uQuestRewardListData> areaRewardList; // 区間報酬一覧
	public List<uQuestRewardListData> worldRewardList; // 累積報酬一覧
}

/*==========================================================================*/
//--- uFullMoonQuestList - フルムーンクエストリスト取得 --------------------
public class uFullMoonQuestList : uWorldQuestList
{
	//-------------------------------------------------
	public override void PostProc(string activityId)
	{
		//静的オブジェクトに保存する
		masterDataManager.Instance.FullMoonQuestList = this;
	}
}

//--- uFullMoonLastQuestData - ストーリー途中からの再開用 -----
public class uFullMoonLastQuestData : response_BASE
{
	/// <summary>
	/// Two ids let a resumed story continue the normal and the extra quest line separately. This
	/// type derives from response_BASE rather than APIResponseBase and defines no PostProc.
	/// </summary>
	public int normalQuestId; //次のノーマルクエストid
	public int extraQuestId; //次のエクストラクエストid
}

// ループ再開用にループ先頭のクエストデータを格納
public class uFullMoonLoopFirstQuestData : response_BASE {
	public int firstQuestId; // エクストラクエストを除く最初に出現するクエストID
}

// 報酬取得済み数
public class uFullMoonNormalQuestRewardCount : response_BASE {
	/// <summary>
	/// These are counts already received. The caps given in the comments are not checked anywhere
	/// in this class.
	/// </summary>
	public int rCount; // R報酬は最大2回
	public int rrCount; // RR報酬は最大3回
	public int sCount; // SR報酬は最大3回
	public int ssCount; // SSR報酬は最大3回
}

// 順序無視の特別報酬
public class uFullMoonFirstExtraRewardData : response_BASE {
	public int firstRewardId;
}

//--- uFullMoonRewardStatus - フルムーンガチャ進捗状況 -----
[System.Serializable]
public class uFullMoonRewardStatus : APIResponseBase
{
    //進捗情報一覧
	public List<uFullMoonRewardItemData>
		rewardStatus;                      // 進捗情報一覧

    //-------------------------------------------------
    public override void PostProc(string activityId)
	{
        //静的オブジェクトに保存する
        masterDataManager.Instance.FullMoonRewardStatus = this;
	}
}

//--- uFullMoonRewardStatusItemData - フルムーンガチャ進捗状況 1レコード -----
public class uFullMoonRewardItemData : APIResponseBase
{
	public int											assetValue;			// アイテム種別ID（ガチャ等を絞り込む用）ここになければ全種
	public int											num;				// 進捗数（これだけ引いたらこの景品を交換できる）
	public int											numMax;				// 交換可能な数（1登録につき何枚交換できるか、この枚数回交換するともう交換できないイベント）
}

//--- uFullMoonMovie - 過去ムービー閲覧 -----
[System.Serializable]
public class uFullMoonMovie : APIResponseBase
{
}

//--- uFullMoonTop - EVTトップページ表示情報 -----
[System.Serializable]
public class uFullMoonTop : APIResponseBase
{
    // AlloyMine数
    public int alloymine;
    // イベント情報
    public uFullMoonData eventData;                                   // イベントマスタ情報
    // 進捗情報
    public uFullMoonUserProgress userProgress;                        // 進捗情報
    // 次ミッション情報
    public uFullMoonUserMissionStatus missionStatus;                  // ミッションのステータス

    // 限定ドロップアイテム情報
    public List<uFullMoonLimitDropItem> limitDropItem;                // 限定ステータス

    //-------------------------------------------------

    // 静的オブジェクトに保存する処理
    public override void PostProc(string activityId)
    {
        // Replacing the whole object keeps alloymine, eventData, userProgress, missionStatus and
        // limitDropItem from the same top-page response together.
        masterDataManager.Instance.FullMoonTop = this;
    }
}

/// <summary>
/// The four time fields stay strings and are not parsed here. countDownSec gives the seconds left
/// before the start as a ready number.
/// </summary>
[System.Serializable]
public class uFullMoonData : APIResponseBase
{
    // イベントID
    public int fullmoonId;
    // イベント名
    public string eventName;
    // 開催野日時
    public string openTime;
    // スタート日時
    public string startTime;
    // 終了日時
    public string endTime;
    // 閉幕日時
    public string closeTime;
    // ステータス
    public STATUS status;
    // イベント開始までの秒
    public int countDownSec;

    //-------------------------------------------------
    // 定数定義

    public enum STATUS
    {
        /// <summary>
        /// The members follow the event lifecycle from CLOSE through NOTICE and OPEN to FINISH. An
        /// int outside 0–3 still fits the enum but matches no named member.
        /// </summary>
        CLOSE = 0, // クローズ
        NOTICE = 1, // 開催予告
        OPEN = 2, // オープン
        FINISH = 3, // イベント終了
    }
}


/// <summary>
/// fullmoonId, userId and fullmoonMissionId repeat fields of uFullMoonUserMissionStatus. Both
/// objects arrive on uFullMoonTop.
/// </summary>
public class uFullMoonUserProgress : APIResponseBase
{
    public int userFullmoonMissionProgressId;
    // イベントID
    public int fullmoonId;
    // user_id
    public int userId;
    // 次ミッションID
    public int fullmoonMissionId;
    // 段階報酬受け渡し済みの到達ステージID配列 stage_id
    public List<int> stageReachingReward;
}

/// <summary>
/// CLEAR_STATUS names only 2 and 3, so code comparing clearStatus against its members can recognise
/// only those two states.
/// </summary>
[System.Serializable]
public class uFullMoonUserMissionStatus : APIResponseBase
{
    // イベントID
    public int fullmoonId;
    // user_id
    public int userId;
    // 次ミッションID
    public int fullmoonMissionId;
    // イベント消費ステップ数
    public int stayStep;
    // ステージループ残り回数　0以上で同エリアループ中
    public int loopCount;
    // イベントの進捗状況　2：ステージクリア報酬解放　3：ステージクリア報酬回収済
    public CLEAR_STATUS clearStatus;
	//exitステージID
	public int												fullmoonStageId;
	//exitエリアID
	public int												fullmoonAreaId;

    //-------------------------------------------------
    // 定数定義

    public enum CLEAR_STATUS
    {
		// ステージクリア・新ルート開放
		UNLOCK_NEW = 2,

		// ステージクリア・ルート開放・報酬受取可能
		UNLOCK = 3,
    }
}

/// <summary>
/// limitFlg and dropCount against maxDropCount both describe reaching the cap, but this class does
/// not compare them itself.
/// </summary>
[System.Serializable]
public class uFullMoonLimitDropItem : APIResponseBase
{
    public int questEventLimitId;
    // limitType1:累計制限
    public int limitType;
    // 累計最大ドロップ数
    public int maxDropCount;
    public int dropCount;
    // limit_flg:1 に達した
    public int limitFlg;

    public List<int> questEventRateIds;

    /// <summary>
    /// The category is typed as masterDataManager.eAssetCategory here. The gacha types keep
    /// assetCategoryId as a plain int and cast the enum when they compare.
    /// </summary>
    public masterDataManager.eAssetCategory assetCategoryId;
    public int assetValue;
    public int assetNum;
}


//--- uFullMoonMissionJump - 任意タイミングでミッションを遷移させる -----
[System.Serializable]
public class uFullMoonMissionJump : APIResponseBase
{
	//遷移後のミッションID
	public int nextMissionId;
	//段階報酬受け渡し済みの到達ステージID配列
	public List<int> stageReachingReward;

	//--------------------------------------------------------------------------
	public override void PostProc(string activityId)
	{
		//静的オブジェクトに保存する
        masterDataManager.Instance.FullMoonMissionJump = this;
	}
}
