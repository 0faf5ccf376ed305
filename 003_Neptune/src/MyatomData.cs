/*
 * Defines request and response payloads for the client's server API, covering the atom growth
 * feature, prize lists and receipts, quest progress saves, world quest marquee texts and movies,
 * and raid boss battles, rankings and history. Each request class overrides activityId to give the
 * code sent with the call and responseType to give the class the reply is read into, or null when
 * none is named. Several response classes override PostProc to register themselves on
 * masterDataManager.Instance, and the marquee responses also build a text list there. The quest
 * save requests pick their code from the shared masterDataManager.questWork state. The raid
 * history ranking request and its response share a static NowResponseType.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// APIレスポンスデータにmyAtomの最大レベルのみあるので
/// クライアント用の定数を作る
/// </summary>
public class APIResponseMyAtomConfig : APIResponseBase
{
    /// <summary>
    /// StartLevelUpperがListするし
    /// indexはlevelからのStartLevelUpperのindexをアクセスするので
    /// 必ずmyAtomLevelIdMax + 2が必要
    /// ※StartLevelUpper[0] = 0
    /// ※StartLevelUpper[1] = myAtomLevelIdMin(1) * 一つ当たりの経験値 - 
    /// </summary>
    public List<int> MyAtomLevelUpper;              // myAtomLevelIdMax + 2 のみ、必ず入ってるはず
    /// <summary>
    /// Per the note above, with a maximum level id of 10 this list and MyAtomThumbName each hold 11
    /// entries, one fewer than MyAtomLevelUpper's 12.
    /// </summary>
    public List<int> MyAtomAvatarId;                // myAtomLevelIdMax + 1
    public List<string> MyAtomThumbName;            // myAtomLevelIdMax + 1
}

/// <summary>
/// Atomステータス取得処理
/// </summary>
public class APIRequestMyAtomGetInfo : APIRequestBase {
	public override string activityId {
		get {
			return "AT0003";
		}
	}

	public override Type responseType {
		get {
			return (typeof(APIResponseMyAtomGetInfo));
		}
	}
}

/// <summary>
/// Reply to the atom status request. PostProc stores it on
/// masterDataManager.Instance.MyAtomGetInfo, replacing any earlier reply. The two collect times
/// arrive as strings and are parsed to DateTime each time their properties are read.
/// </summary>
public class APIResponseMyAtomGetInfo : APIResponseBase
{
	/// <summary>
	/// Current level data; next holds the values that apply after the next level up.
	/// </summary>
	public APIMyAtomInfoBase now;
	public APIMyAtomInfoBase next;
    public int growMoney;                       // 能力Point
    public string lastCollectTime;              // 最終回収日時

    /// <summary>
    /// Only an out target for DateTime.TryParse in LastCollectTime; it is overwritten on every read
    /// and holds no value between reads.
    /// </summary>
    private DateTime _LastCollectTime;

    public string maxCollectTime;               // 最大回収時間

    private DateTime _MaxCollectTime;

    public int havingMoney;                     // 所持青魔力
    public int needBlue;                        // 交換に必要な青魔力
    public int levelUpStatus;                   // NextMyAtomを進化させるに必要なアイテムを為
												// 0：満たしてない
												// 1：満たしてる

    public override void PostProc(string activityId)
	{
        // Registers the latest status reply so other code can read it without making the request
        // again.
        masterDataManager.Instance.MyAtomGetInfo = this;
	}


    /// <summary>
    /// Parses lastCollectTime on every read, with DateTime.TryParse and the current culture's
    /// format rules. A null, empty or unparsable string logs a warning and returns
    /// default(DateTime), which equals DateTime.MinValue.
    /// </summary>
    public DateTime LastCollectTime
    {
        get
        {
            if (DateTime.TryParse(lastCollectTime, out _LastCollectTime))
            {
                return _LastCollectTime;
            }
            else
            {
                Debug.LogWarning("illigal!!! can't convert lastCollectTime = " + lastCollectTime + ", for System.DateTime");
                // Callers can't tell this fallback value from a parsed time except by comparing it
                // with DateTime.MinValue.
                return new DateTime();
            }

        }
    }

    /// <summary>
    /// Works like LastCollectTime but on maxCollectTime. A failed parse also logs a warning and
    /// returns DateTime.MinValue.
    /// </summary>
    public DateTime MaxCollectTime
    {
        get
        {
            if (DateTime.TryParse(maxCollectTime, out _MaxCollectTime))
            {
                return _MaxCollectTime;
            }
            else
            {
                Debug.LogWarning("illigal!!! can't convert maxCollectTime = " + maxCollectTime + ", for System.DateTime");
                return new DateTime();
            }

        }
    }
}

/// <summary>
/// Derives from APIResponseBase but has no PostProc, so it only fills the now and next fields of
/// APIResponseMyAtomGetInfo.
/// </summary>
public class APIMyAtomInfoBase:APIResponseBase
{
    public int level;                       // myAtomレベル
    public int maxGrowMoney;                // 育成ポイントMax
    /// <summary>
    /// Minutes per growth point. With 2.5 here, filling a maxGrowMoney of 40 takes 40 × 2.5 = 100
    /// minutes.
    /// </summary>
    public float oneMoneyTime;              // １育成Pを回収するのにかかる時間（min）
    public int maxTotalStatusCap;           // なんの値なのかわからない
    public int levelUpNeedMoney;            // レベルに必要な阿智ポイント
    public string levelUpAnimationCode;     // レベルアップするときのアニメーションコード（使われないかも）
}
/// <summary>
/// Atomレベルアップを行う
/// </summary>
public class APIRequestMyAtomLevelUp : APIRequestBase {
	public override string activityId {
		get {
			return "AT0002";
		}
	}

	public override Type responseType {
		get {
			return (typeof(APIResponseMyAtomLevelUp));
		}
	}
}

/// <summary>
/// レベルアップ処理のレスポンス
/// </summary>
public class APIResponseMyAtomLevelUp : APIResponseBase {

    public int level;       //  アップした後のレベル

	public override void PostProc(string activityId)
	{
        // Stores only the latest level-up reply; each later call overwrites it.
        masterDataManager.Instance.MyAtomLevelUp = this;
	}
}

/// <summary>
/// Has no fields of its own, so it sends only what APIRequestBase adds, and the reply is read as
/// uCrystalDetail.
/// </summary>
public class APIRequestOptionCrystalDetail : APIRequestBase {

	public override string activityId {
		get {
			return "OP0002";
		}
	}

	public override System.Type responseType {
		get {
			return (typeof(uCrystalDetail));
		}
	}
}

public class APIRequestPrizeGetNum : APIRequestBase
{
    public override string activityId
	{
		get
		{
			return ("PR0003");
		}
	}

    public override Type responseType
    {
        get
        {
            return (typeof(APIResponsePrizeGetNum));
        }
    }
}

public class APIResponsePrizeGetNum : APIResponseBase
{
    public int prizeNum;

    public override void PostProc(string activityId)
    {
        // Keeps the latest prize count on the manager, overwriting the last one.
        masterDataManager.Instance.PrizeGetNum = this;
    }
}

public class APIRequestPrizeList : APIRequestBase
{
	/// <summary>
	/// Values start at 1, so default(TYPE) is 0 and matches no named member unless type is set.
	/// </summary>
	public enum TYPE
	{
		ALL = 1,		// 全て
		CARD = 2,		// 写真
		OTHER = 3,		// その他
	}

	public TYPE type;	// プレゼントタイプ
	/// <summary>
	/// offset and limit page through the prize list; offset 20 with limit 10 asks for the 21st
	/// through 30th entries.
	/// </summary>
	public int offset;	// 読み込みオフセット
	public int limit;	// 読み込み数

	public override string activityId
	{
		get
		{
			return ("PR0001");
		}
	}

	public override Type responseType
	{
		get
		{
			return (typeof(uPrizeList));
		}
	}
}

public class APIRequestPrizeReceive : APIRequestBase
{
	/// <summary>
	/// As in TYPE above, numbering starts at 1, so an unset value of this enum would be 0.
	/// </summary>
	public enum RECEIVE_TYPE
	{
		ALL = 1,			// 全て
		ID = 2,			// 指定
		ASSET_CATEGORY = 3,	// アイテム種別
		OTHER = 4,			// その他
		CARD = 5,			// 写真
	}

	/// <summary>
	/// Nullable, so the receive type can be left null when it is not set.
	/// </summary>
	public RECEIVE_TYPE? receiveType;
	/// <summary>
	/// Typed as object so each ID can hold whatever value the caller places there.
	/// </summary>
	public List<object> receiveIds;
	public string receiveCategories;

	public override string activityId
	{
		get
		{
			return ("PR0002");
		}
	}

	public override Type responseType
	{
		get
		{
			return (typeof(uPrizeReceive));
		}
	}
}

/// <summary>
/// Saves door quest progress. The code sent is chosen when activityId is read, from
/// masterDataManager.questWork.QuestActionType, and not from the actionType field of this request.
/// </summary>
public class APIDoorQuestSave : APIRequestBase
{

	public List<uQuestActionStepListData> stepList;                 // List<uQuestActionStepListData>
	public int questId;                                             // クエストID
	/// <summary>
	/// This field is sent with the request, but activityId never reads it, so it must be kept in
	/// step with questWork.QuestActionType by hand.
	/// </summary>
	public int actionType;                                          // アクションタイプ
																	// クエスト中断　Exit　      1
																	// レベルアップ　LevelUp　   2
	public int stepCount;                                           // ステップ回数
	public int actionData1;                                         // アクションデータ1
	public int actionData2;                                         // アクションデータ2
	public int actionData3;                                         // アクションデータ3
	public string hash;

    public override string activityId
    {
        get
        {
			string activityId = "DQ0021";
			// Any action type without a case here, such as CARD_CHOICE or RAID_APPEAR, keeps the
			// "DQ0021" default, the same code used for EXIT and AP_EMPTY.
			switch (masterDataManager.questWork.QuestActionType)
			{
				case uQuestExecutionDataBase.eQuestActionType.AP_EMPTY:
				// Running out of AP falls through to the same mid-quest save code as a plain exit.
				case uQuestExecutionDataBase.eQuestActionType.EXIT:					// リトライ、保存して終了
					activityId = "DQ0021";		// 中途保存
					break;
				case uQuestExecutionDataBase.eQuestActionType.LEVEL_UP:				// レベルアップ
					activityId = "DQ0022";		// レベルアップ
					break;
				case uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR:			// クエストクリア
					activityId = "DQ0024";		// クエストクリア
					break;
				case uQuestExecutionDataBase.eQuestActionType.DOOR_PT:				// ドアPT
					activityId = "DQ0062";		// ドアPT獲得
					break;
			}
			return activityId;
        }
    }

    public override Type responseType
    {
        get
        {
            return null;
        }
    }

}

/// <summary>
/// Errand quest version of the quest save. It has the same fields as the door save, but a wider
/// switch over questWork.QuestActionType.
/// </summary>
public class APIErrandQuestSave : APIRequestBase
{
	public List<uQuestActionStepListData> stepList;                 // List<uQuestActionStepListData>
	public int questId;                                             // クエストID
	public int actionType;                                          // アクションタイプ
																	// クエスト中断　Exit　      1
																	// レベルアップ　LevelUp　   2
																	// カード選択　CardChoice    3
																	// クエストClear　　        4
																	// レイド発生　」   　　     5
																	// レアレイド発生　　　　    6
																	// サブスペース発見          
																	// 採掘ポイント発見        8
	public int stepCount;                                           // ステップ回数
	public int actionData1;                                         // アクションデータ1
	public int actionData2;                                         // アクションデータ2
	public int actionData3;                                         // アクションデータ3
	public string hash;

    public override string activityId
    {
        get
        {
			string activityId = "RQ0021";
			// Read when activityId is read, so QuestActionType must be set before the request goes
			// out. Unlisted types such as BOSS_BATTLE fall back to "RQ0021".
			switch(masterDataManager.questWork.QuestActionType)
			{
				case uQuestExecutionDataBase.eQuestActionType.AP_EMPTY:
				case uQuestExecutionDataBase.eQuestActionType.EXIT:					// リトライ、保存して終了
					activityId = "RQ0021";		// 中途保存
					break;
				case uQuestExecutionDataBase.eQuestActionType.LEVEL_UP:				// レベルアップ
					activityId = "RQ0022";		// レベルアップ
					break;
				case uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE:			// カードチョイス
					activityId = "RQ0023";		// カードチョイス
					break;
				case uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR:			// クエストクリア
					activityId = "RQ0024";		// クエストクリア
					break;
				case uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR:			// レイド発生
					activityId = "RQ0041";		// レイド発生
					break;
				case uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR:		// レアレイド発生
					activityId = "RQ0042";		// レアレイド発生
					break;
				case uQuestExecutionDataBase.eQuestActionType.ERRAND_SUBSPACE:		// サブスペース発生
					activityId = "RQ0061";		// サブスペース発生
					break;
				case uQuestExecutionDataBase.eQuestActionType.MINE_APPEAR:			// マインポイント発見
					activityId = "RQ0071";		// マインポイント発見
					break;
			}
			return activityId;
        }
    }

    public override Type responseType
    {
        get
        {
            return null;
        }
    }

}

/// <summary>
/// One step of quest progress, sent in the stepList of each quest save request. Every field
/// defaults to 0.
/// </summary>
public class uQuestActionStepListData : APIResponseBase
{
	public int exp = 0;// 経験値
	public int money = 0;// 銅
	public int progress = 0;// 進捗値
	public int extra = 0;// 特別な情報管理用(初回チェック等	
	public int baseExp = 0;// pt,exp計算用落とすな
	public int enemy = 0;// player無し1有り0 廃止予定
}

public class APIRequestQuestBossBattleResult : APIRequestBase {

	/// <summary>
	/// The boss battle result request sends the area ID and the number of attacks made.
	/// </summary>
	public int areaId = 0; // エリアID 
	public int attackCount = 0; // 攻撃回数

	public override string activityId {
		get {
			return "QU0006";
		}
	}

	public override System.Type responseType {
		get {
			return typeof( uQuestBossBattleResult );
		}
	}
}

/// <summary>
/// Has no parameters beyond those in APIRequestBase; the reply is read as uQuestCountStop.
/// </summary>
public class APIRequestQuestCountStop : APIRequestBase {

	public override string activityId {
		get {
			return "QU0021";
		}
	}

	public override System.Type responseType {
		get {
			return typeof( uQuestCountStop );
		}
	}
}

public class APIRequestQuestMissionInfo : APIRequestBase {

	/// <summary>
	/// The triple slash turns the rest of this line into a plain comment; it does not become XML
	/// documentation for the field.
	/// </summary>
	public int worldId = 0;	/// ワールドID 

	public override string activityId {
		get {
			return "QU0002";
		}
	}

	public override System.Type responseType {
		get {
			return typeof( uQuestAreaList );
		}
	}
}

/// <summary>
/// クエスト結果
/// </summary>
public class APIRequestQuestMissionResult : APIRequestBase
{
	/// <summary>
	/// Together with turnStart and turnEnd, this identifies the mission action and the turn range
	/// being reported.
	/// </summary>
	public int actionId =0;// ミッションDBから取得
	public int turnStart = 0;
	public int turnEnd = 0;
	
	public override string activityId {
		get {
			return "QU0004";
		}
	}

	public override System.Type responseType {
		get {
			return typeof (uQuestMissionResult);
		}
	}
}

/// <summary>
/// クエスト開始
/// </summary>
public class APIRequestQuestMissionStart : APIRequestBase
{

	// APIパラメータ ここから
	public int missionId = 0;	/// クエスト/ミッションID
	/// <summary>
	/// Like the fields around it, it is sent as 0 unless set before the request goes out.
	/// </summary>
	public int fusionBaseUserCardId = 0;	/// あわせり対象
	public int areaId = 0;	/// エリアID
	// APIパラメータ ここまで

	public override string activityId {
		get {
			return "QU0003";
		}
	}

	public override System.Type responseType {
		get {
			return typeof (uQuestMissionStart);
		}
	}
}

public class APIRequestQuestOpReadFlag : APIRequestBase
{
	/// <summary>
	/// No response type is named for this request, so it has no class for its reply to be read
	/// into.
	/// </summary>
	public int type = 0;		/// 種別
	public int targetId = 0;	/// 対象ID

	public override string activityId {
		get {
			return "QU0303";
		}
	}

	public override System.Type responseType {
		get {
			return null;
		}
	}
}

/// <summary>
/// オンライン処理　現在はBOSS用
/// </summary>
public class APIRequestQuestSetOnlineInfo : APIRequestBase
{

    // APIパラメータ ここから
    public int areaId =0;
	// APIパラメータ ここまで

    public override string activityId
    {
        get
        {
            return "QU0201";
        }
    }

    public override Type responseType
    {
        get
        {
            return null;
        }
    }
}

public class APIRequestQuestStageBossBattleResult : APIRequestBase {

	/// <summary>
	/// The stage version of the boss result reuses uQuestBossBattleResult, the same reply type as
	/// the area request QU0006.
	/// </summary>
	public int stageId; // ステージ番号
	public int attackCount; // 攻撃回数

	public override string activityId {
		get {
			return "QU0016";
		}
	}

	public override System.Type responseType {
		get {
			return typeof (uQuestBossBattleResult);
		}
	}
}

public class APIRequestQuestStageBossBattleStart : APIRequestBase {
	
	/// <summary>
	/// stageId is the only parameter added to the base request fields.
	/// </summary>
	public int stageId;		/// ステージ番号

	public override string activityId {
		get {
			return "QU0015";
		}
	}
	
	public override System.Type responseType {
		get {
			return typeof( uQuestBossBattleStart );
		}
	}
}

/// <summary>
/// クエスト物語情報を取得するリクエスト
/// </summary>
public class APIRequestQuestWorldInfo : APIRequestBase
{
	//添付情報待ちからの直接取得
	public List<object> type = new List<object>();

	public override string activityId
	{
		get
		{
			return ("QU0001");
		}
	}

	public override System.Type responseType
	{
		get
		{
			return (typeof(uQuestWorldInfo));
		}
	}
}

public class APIRequestWorldMoviePlaySave : APIRequestBase
{
	/// <summary>
	/// Only the movie ID is sent, and no response type is named, so this request only reports
	/// playback.
	/// </summary>
	public int worldMovieId = 0;

    public override string activityId
    {
        get
        {
            return "WQ0002";
        }
    }

    public override Type responseType
    {
        get
        {
			return null;
        }
    }
}

public class APIRequestWorldQuestAreaMarquee : APIRequestBase
{

	/// <summary>
	/// worldId and worldAreaId choose which area's marquee entries the server returns.
	/// </summary>
	public int worldId = 0;
	public int worldAreaId = 0;

	public override string activityId
	{
		get
		{
			return ("WQ0006");
		}
	}

	public override Type responseType
	{
		get
		{
			return (typeof(APIResponseWorldQuestAreaMarquee));
		}
	}
}

/// <summary>
/// Area marquee reply. PostProc turns marqueeList into MarqueeTextList ordered by displayPriority,
/// sets isSet and registers the reply on the manager.
/// </summary>
public class APIResponseWorldQuestAreaMarquee : APIResponseBase
{

    public List<APIResponseUserMarqueeList> marqueeList;

    /// <summary>
    /// Stays null until PostProc runs, so MarqueeTextList is null before that.
    /// </summary>
    private List<string> list = null;

    public List<string> MarqueeTextList { get { return list; } }

	/// <summary>
	/// Set to true only at the end of PostProc, after the text list is built, so code that polls
	/// this flag sees a finished list.
	/// </summary>
	public bool isSet;

	/// <summary>
	/// Example with priorities [2, 0, 2]: max is 2. Pass 0 adds the one priority-0 text, pass 1
	/// finds nothing, and pass 2 puts both priority-2 texts through RsUtil.Shuffle and adds them.
	/// Lower priority values therefore come first in the list.
	/// </summary>
	public override void PostProc(string activityId)
	{
		// テストログ
		foreach (var item in marqueeList)
		{
			// marqueeList can contain null entries; they are skipped here and in both later
			// passes.
			if (item != null)
				item.DumpLog();
		}

		// A new list each run, so calling PostProc again does not add the texts twice.
		list = new List<string>();

		// 優先度の最大値算出。
		int max = 0;
		// max starts at 0, so if every entry has priority 0 or lower, only priority 0 is collected
		// in the passes below.
		foreach (var item in marqueeList)
		{
			if (item != null)
			{
				if (max < item.displayPriority)
					max = item.displayPriority;
			}
		}

		// 優先度別に振り分ける
		for (int i = 0; i <= max; i++)
		{
			// FindAll scans the whole list on every pass, so the work grows with (max + 1) × entry
			// count.
			var result = marqueeList.FindAll(x => x != null && (x.displayPriority == i));
			if (result.Count == 0)
				continue;

			// 同じ優先度だった場合はシャッフルして追加する。
			if (result.Count > 1)
			{
				// Only the str texts are copied into the array, so the shuffle changes order only
				// inside this priority group.
				string[] shuffles = new string[result.Count];
				for (int j = 0; j < result.Count; j++)
					shuffles[j] = result[j].str;
				// The shuffled array is added in its new order, so two equal-priority texts may
				// switch places between runs.
				RsUtil.Shuffle(shuffles);
				foreach (var item in shuffles)
					list.Add(item);
			}
			else
			{
				// A single entry at this priority needs no shuffle and is added directly.
				list.Add(result[0].str);

			}
		}

		LogHelper.Log("dev_log @@@@@ APIResponseWorldQuestAreaMarquee : SetComp");
		// Set after the list is complete and before the reply is registered.
		isSet = true;
		// Puts the processed reply on the manager, replacing any earlier one.
		masterDataManager.Instance.WorldQuestAreaMarquee = this;
	}
}

public class APIRequestWorldQuestExecute : APIRequestBase
{
	public int questId=0;
    public override string activityId
    {
        get
        {
            return "WQ0011";
        }
    }

    public override Type responseType
    {
        get
        {
            // The reply type is a quest execution data class; the save requests read their action
            // type from a value of its eQuestActionType enum.
            return typeof(uQuestExecutionDataBase);
        }
    }
}

public class APIRequestWorldQuestList : APIRequestBase
{
    public override string activityId
	{
		get
		{
			return ("WQ0001");
		}
	}

    public override Type responseType
    {
        get
        {
            return (typeof(uWorldQuestList));
        }
    }
}

public class APIRequestWorldQuestMarquee : APIRequestBase
{

	public int worldId = 0;
	public int worldAreaId = 0;

	public override string activityId
	{
		get
		{
			return ("WQ0004");
		}
	}

	public override Type responseType
	{
		get
		{
			return (typeof(APIResponseWorldQuestMarquee));
		}
	}
}

/// <summary>
/// World-wide marquee reply. Its PostProc runs the same priority sort and shuffle as
/// APIResponseWorldQuestAreaMarquee, but sets no isSet flag.
/// </summary>
public class APIResponseWorldQuestMarquee : APIResponseBase
{

    public List<APIResponseUserMarqueeList> marqueeList;

    private List<string> list = null;

    public List<string> MarqueeTextList { get { return list; } }

	/// <summary>
	/// Priorities are handled in ascending order from 0 to the largest value found, and texts with
	/// equal priority are shuffled among themselves.
	/// </summary>
	public override void PostProc(string activityId)
	{
		// テストログ
		foreach (var item in marqueeList)
		{
			if (item != null)
				item.DumpLog();
		}

		// Rebuilt from scratch on each run; MarqueeTextList is null until the first run.
		list = new List<string>();

		// 優先度の最大値算出。
		int max = 0;
		foreach (var item in marqueeList)
		{
			if (item != null)
			{
				if (max < item.displayPriority)
					max = item.displayPriority;
			}
		}

		// 優先度別に振り分ける
		for (int i = 0; i <= max; i++)
		{
			// Same per-priority scan as in the area marquee: null entries are skipped, and each
			// pass gathers the entries that match i exactly.
			var result = marqueeList.FindAll(x => x != null && (x.displayPriority == i));
			if (result.Count == 0)
				continue;

			// 同じ優先度だった場合はシャッフルして追加する。
			if (result.Count > 1)
			{
				string[] shuffles = new string[result.Count];
				for (int j = 0; j < result.Count; j++)
					shuffles[j] = result[j].str;
				RsUtil.Shuffle(shuffles);
				foreach (var item in shuffles)
					list.Add(item);
			}
			else
			{
				list.Add(result[0].str);

			}
		}

		// Registered on the manager's WorldQuestMarquee, separate from the area marquee slot.
		masterDataManager.Instance.WorldQuestMarquee = this;
	}

}

public class APIRequestWorldQuestMovie : APIRequestBase
{
	/// <summary>
	/// Sends the same activity code as APIRequestWorldMoviePlaySave with the same single field, and
	/// also names no response type.
	/// </summary>
	public int worldMovieId = 0;

    public override string activityId
    {
        get
        {
            return "WQ0002";
        }
    }

    public override Type responseType
    {
        get
        {
			return null;
        }
    }
}

/// <summary>
/// 世界観ムービー取得
/// </summary>
public class APIRequestWorldQuestMovieList : APIRequestBase
{
	/// <summary>
	/// The movie list request sends this ID; the reply is read as uWorldQuestMovieList.
	/// </summary>
	public int worldMovieId = 0;

    public override string activityId
    {
        get
        {
            return "WQ0005";
        }
    }

    public override Type responseType
    {
        get
        {
            return typeof(uWorldQuestMovieList);
        }
    }
}

/// <summary>
/// World quest save. As with the other save classes, the code sent depends on
/// masterDataManager.questWork.QuestActionType when activityId is read, and the default is
/// "WQ0021".
/// </summary>
public class APIRequestWorldQuestSave : APIRequestBase
{

	public List<uQuestActionStepListData> stepList;                 // List<uQuestActionStepListData>
	public int questId;                                             // クエストID
	public int actionType;                                          // アクションタイプ
																	// クエスト中断　Exit　      1
																	// レベルアップ　LevelUp　   2
																	// カード選択　CardChoice    3
																	// クエストClear　　        4
																	// レイド発生　」   　　     5
																	// レアレイド発生　　　　    6
																	// ボス戦ブラブラ勝利　　　　7
																	// ボス戦ブラブラ敗北　　　　8
	public int stepCount;                                           // ステップ回数
	public int actionData1;                                         // アクションデータ1
	public int actionData2;                                         // アクションデータ2
	public int actionData3;                                         // アクションデータ3
	public string hash;

    public override string activityId
    {
        get
        {
			string activityId = "WQ0021";
			// Unlisted action types, such as ERRAND_SUBSPACE or MINE_APPEAR, fall back to the
			// "WQ0021" mid-quest save code.
			switch(masterDataManager.questWork.QuestActionType)
			{
				case uQuestExecutionDataBase.eQuestActionType.AP_EMPTY:
				case uQuestExecutionDataBase.eQuestActionType.EXIT:					// リトライ、保存して終了
					activityId = "WQ0021";		// 中途保存
					break;
				case uQuestExecutionDataBase.eQuestActionType.LEVEL_UP:				// レベルアップ
					activityId = "WQ0022";		// レベルアップ
					break;
				case uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE:			// カードチョイス
					activityId = "WQ0023";		// カードチョイス
					break;
				case uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR:			// クエストクリア
					activityId = "WQ0024";		// クエストクリア
					break;
				// One action type maps to two codes: questWork.IsBossBattleWin picks the win code
				// when it is true and the lose code otherwise, so it must be set before the
				// request is sent.
				case uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE:			// ボス戦ブラブラ
														// ボス戦ブラブラ勝利
														// ボス戦ブラブラ敗北
					if(masterDataManager.questWork.IsBossBattleWin == true)
						activityId = "WQ0031";// ブラブラ勝ち
					else
						activityId = "WQ0032";// ブラブラまけ
					break;
				case uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR:			// レイド発生
					activityId = "WQ0041";		// レイド発生
					break;
				case uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR:		// レアレイド発生
					activityId = "WQ0042";		// レアレイド発生
					break;
			}
			return activityId;
        }
    }

    public override Type responseType
    {
        get
        {
            return null;
        }
    }

}

/// <summary>
/// Shared base for the world quest save requests that each carry a fixed code. It holds the common
/// fields and no response type, so subclasses only add their code and any extra actionData or
/// rewardList fields.
/// </summary>
public abstract class APIRequestQuestSaveBase : APIRequestBase
{
	public string hash;
	public int questId;
	public int actionType;
	public int stepCount;
	public List<uQuestActionStepListData> stepList;
	
	public override Type responseType
	{
		get
		{
			return null;
		}
	}
}

public class APIRequestWorldQuestSaveBreak : APIRequestQuestSaveBase
{
	public override string activityId
	{
		get
		{
			return "WQ0021";// 中途保存
		}
	}
}

public class APIRequestWorldQuestSaveLevelUp : APIRequestQuestSaveBase
{

	public override string activityId
	{
		get
		{
			return "WQ0022";
		}
	}
}

public class APIRequestWorldQuestSaveCardChoice : APIRequestQuestSaveBase
{

	public int actionData1;

	public override string activityId
	{
		get
		{
			return "WQ0023";
		}
	}
}

public class APIRequestWorldQuestSaveClear : APIRequestQuestSaveBase
{

	/// <summary>
	/// Only the clear and boss win saves carry a reward list.
	/// </summary>
	public List<uQuestRewardListData> rewardList;

	public override string activityId
	{
		get
		{
			return "WQ0024";
		}
	}
}

public class APIRequestWorldQuestSaveBossBattleWin : APIRequestQuestSaveBase
{
	public int actionData1;
	public int actionData2;
    public List<uQuestRewardListData> rewardList;

    public override string activityId
    {
        get
        {
            return "WQ0031";
        }
    }
}

public class APIRequestWorldQuestSaveBossBattleLose : APIRequestQuestSaveBase
{
	public int actionData1;
	public int actionData2;

    public override string activityId
    {
        get
        {
            return "WQ0032";
        }
    }
}

public class APIRequestWorldQuestSaveRaidAppear : APIRequestQuestSaveBase
{
	public int actionData1;
	public int actionData2;

	public override string activityId
	{
		get
		{
			return "WQ0041";
		}
	}

	/// <summary>
	/// Stores the raid ID in actionData1, which is the field the request sends.
	/// </summary>
	public void SetRaidId(int raidId)
	{
		actionData1 = raidId;
	}

	/// <summary>
	/// Stores the raid level in actionData2.
	/// </summary>
	public void SetRaidLevel(int raidLevel)
	{
		actionData2 = raidLevel;
	}
}

public class APIRequestWorldQuestSaveRareRaidAppear : APIRequestQuestSaveBase
{
	public int actionData1;
	public int actionData2;

	/// <summary>
	/// レアレイド発生
	/// </summary>
	/// <value>The activity identifier.</value>
    public override string activityId
    {
        get
        {
            return "WQ0042";
        }
    }

	/// <summary>
	/// Same mapping as the plain raid save: the ID goes to actionData1 and the level to
	/// actionData2.
	/// </summary>
	public void SetRaidId(int raidId)
	{
		actionData1 = raidId;
	}

	public void SetRaidLevel(int raidLevel)
	{
		actionData2 = raidLevel;
	}
}

public class APIRequestRaidbossAreaDictionary : APIRequestBase {
	public override string activityId {
		get {
			return "RB0313";
		}
	}
	
	public override System.Type responseType {
		get {
			return typeof (uRaidbossAreaDictionary);
		}
	}
}

/// <summary>
/// レイド戦　2016/1/18版
/// </summary>
public class APIRequestRaidbossAttack : APIRequestBase
{
	/// <summary>
	/// Identifies which of the user's raid bosses is attacked.
	/// </summary>
	public int userRaidbossId;		// ユーザレイドボスＩＤ
	public int attackType;			// 1:デバフ攻撃
									// 2:バフ攻撃
	public int firstAttackBonus;	// 1:初アタック発生

	/// <summary>
	/// Returns the static ActivityId, so the instance code and the static code can't drift apart.
	/// </summary>
	public override string activityId
	{
		get
		{
			return ActivityId;
		}
	}
	/// <summary>
	/// Static, so other code can compare against this request's code without making an instance.
	/// </summary>
	public static string ActivityId
	{
		get
		{
			return "RB0101";
		}
	}

	public override Type responseType
	{
		get
		{
			return (typeof(uRaidbossAttack));
		}
	}
    /// <summary>
    /// 送信データの準備
    /// </summary>
    public override void PreProc()
    {
        // Runs before sending and stores a clone of the current UserJob, so the job data from
        // before the attack is kept apart from the reply. The as cast gives null if Clone returns
        // something that isn't a uJobListData.
        masterDataManager.Instance.UserRaidbossAttackBeforeUserJobData = masterDataManager.Instance.UserJob.Clone() as uJobListData;
    }
}

/// <summary>
/// // レイド戦　2016/1/18版
/// </summary>
public class APIRequestRaidbossAttackLoginList : APIRequestBase
{
	public int userRaidbossId;		// ユーザレイドボスＩＤ
	/// <summary>
	/// Defaults to the first page when the caller doesn't set one.
	/// </summary>
	public int page = 1;		// 開始ページNo（優先でページで取得 デフォルトは1）

	public override string activityId
	{
		get
		{
			return "RB0003";
		}
	}

	public override Type responseType
	{
		get
		{
			return (typeof(uRaidbossAttackLogList));
		}
	}
}

/// <summary>
/// デバッグ用　レイド生成
/// </summary>
public class APIRequestRaidbossDebug : APIRequestBase {

	public int raidbossId = 0;		// レイドボスID
	/// <summary>
	/// 0 asks for a normal raid and 1 for a spark raid, as noted; no response type is named.
	/// </summary>
	public int sparkFlg = 0;		// 0:通常　1:スパーク

	public override string activityId
	{
		get
		{
			return "TMP101";
		}
	}

	public override Type responseType
	{
		get
		{
			return null;
		}
	}
}

public class APIRequestRaidbossDictionary : APIRequestBase {
	public override string activityId {
		get {
			return "RB0303";
		}
	}
	
	public override System.Type responseType {
		get {
			return typeof (uRaidbossDictionary);
		}
	}
}

public class APIRequestRaidbossDictionaryInfo : APIRequestBase {
	/// <summary>
	/// The ID of the boss whose entry is fetched.
	/// </summary>
	public int raidbossId;
	public override string activityId {
		get {
			return "RB0304";
		}
	}
	
	public override System.Type responseType {
		get {
			return typeof (uRaidbossDictionaryInfo);
		}
	}
}

/// <summary>
/// レイド戦　2016/1/18版
/// </summary>
public class APIRequestRaidbossFreeCount : APIRequestBase {
	public override string activityId {
		get {
			return "RB0103";
		}
	}
	
	public override System.Type responseType {
		get {
			return typeof (APIResponseRaidbossFreeCount);
		}
	}
}

public class APIResponseRaidbossFreeCount : APIResponseBase
{
    public int freeBpAreaRaidCnt;   // エリアレイド交換可能数
    public int freeBpRareRaidCnt;   // レアレイド交換可能数
    public override void PostProc(string activityId)
	{
        // Keeps the latest free counts on the manager for later reads.
        masterDataManager.Instance.RaidbossFreeCount = this;
	}

    /// <summary>
    /// Total free exchanges over both raid kinds; 2 area plus 3 rare gives 5.
    /// </summary>
    public int FreeBpCnt
    {
        get
        {
            return freeBpAreaRaidCnt + freeBpRareRaidCnt;
        }
    }
}

/// <summary>
/// レイドヘルプリクエスト　2016/1/18版
/// </summary>
public class APIRequestRaidbossHelpRequest : APIRequestBase {
	public int userRaidbossId;		// ユーザレイドボスＩＤ

	public override string activityId
	{
		get
		{
			return "RB0102";
		}
	}

	public override Type responseType
	{
		get
		{
			return (typeof(uRaidbossHelpRequest));
		}
	}
}

/// <summary>
/// レイド戦　2016/1/18版
/// </summary>
public class APIRequestRaidbossHistory : APIRequestBase {
	public override string activityId {
		get {
			return "RB0011";
		}
	}
	
	public override System.Type responseType {
		get {
			return typeof (uUserRaidbossHistory);
		}
	}
}

/// <summary>
/// レイド戦　2016/1/18版
/// </summary>
public class APIRequestRaidbossInfo : APIRequestBase {
	public int userRaidbossId;		// ユーザレイドボスＩＤ

	public override string activityId
	{
		get
		{
			return "RB0002";
		}
	}

	public override Type responseType
	{
		get
		{
			return (typeof(uRaidbossInfo));
		}
	}
}

/// <summary>
/// レイド戦　2016/1/18版
/// </summary>
public class APIRequestRaidbossList : APIRequestBase {

	public override string activityId
	{
		get
		{
			return "RB0001";
		}
	}

	public override Type responseType
	{
		get
		{
			return (typeof(uUserRaidbossList));
		}
	}
}

public class APIRequestRaidbossOccurrence : APIRequestBase {

	public override string activityId
	{
		get
		{
			return "RB0013";
		}
	}

	public override Type responseType
	{
		get
		{
			return (typeof(uUserRaidBossOccurrence));
		}
	}
}

public class APIRequestRaidbossOpenHistoryDetail : APIRequestBase
{
	public override string activityId
	{
		get
		{
			return "RB0310";
		}
	}

	public override Type responseType
	{
		get
		{
			return typeof(APIResponseRaidbossOpenHistoryDetail);
		}
	}
}

/// <summary>
/// レスポンス
/// </summary>
public class APIResponseRaidbossOpenHistoryDetail : APIResponseBase
{
	/// <summary>
	/// One entry per past rare or event boss, each in the format of
	/// APIResponseRaidbossOpenHistoryData.
	/// </summary>
	public List<APIResponseRaidbossOpenHistoryData> eventList;// レア, イベント一覧
}

public class APIResponseRaidbossOpenHistoryData : APIResponseBase
{
	public int rareRaidbossEventId;
	public string rareRaidbossEventName;
	public int encountLot;
	public int allKnightFlg;
	public string openTime;
	public string startTime;
	public string endTime;
	public string closeTime;
	public int raidbossId;
}

public class APIRequestRaidbossOpenHistoryRanking : APIRequestBase
{
	/// <summary>
	/// Tells the response which of its rankings to copy into the shared header. NONE is 0, the
	/// implicit first value.
	/// </summary>
	public enum RESPONSE_TYPE
	{
		NONE,
		RANKING_PERSONAL,
		RANKING_GUILD,
		RANKNIG_PT,
	}
	public int eventId;

	/// <summary>
	/// Static and shared by every request and response of this kind. The caller sets it before
	/// sending, and the response's PostProc reads it and then resets it to NONE.
	/// </summary>
	public static RESPONSE_TYPE NowResponseType = RESPONSE_TYPE.NONE;

	public override string activityId
	{
		get
		{
			return "RB0311";
		}
	}

	public override Type responseType
	{
		get
		{
			return typeof(APIResponseRaidbossOpenHistoryRanking);
		}
	}


}

/// <summary>
/// Holds three rankings, but PostProc passes on only the one chosen by
/// APIRequestRaidbossOpenHistoryRanking.NowResponseType.
/// </summary>
public class APIResponseRaidbossOpenHistoryRanking : APIResponseBase
{
	public APIResponseRaidbossOpenHistoryRankingEventData eventData;
	public APIResponseRaidbossOpenHistoryRankingProgressData progressData;
	public APIResponseRaidbossOpenHistoryRankingData pointRanking;
	public APIResponseRaidbossOpenHistoryRankingData damageRanking;
	public APIResponseRaidbossOpenHistoryRankingData teamRanking;
	public int leagueId;

	// 上の response もデータ数を減らすため、request 送信前情報でレスポンスを分ける
	public override void PostProc (string activityId)
	{
		// The base post-processing runs first, before the ranking header is chosen.
		base.PostProc (activityId);

		// Example: with RANKING_GUILD set, teamRanking's rank and score become the new
		// LastResponse header, and pointRanking and damageRanking are not copied.
		switch (APIRequestRaidbossOpenHistoryRanking.NowResponseType)
		{
		// NONE はダメー
		case APIRequestRaidbossOpenHistoryRanking.RESPONSE_TYPE.NONE:
			// NONE leaves LastResponse as it was, so the header from an earlier reply stays in
			// place.
			break;

		case APIRequestRaidbossOpenHistoryRanking.RESPONSE_TYPE.RANKING_PERSONAL:
			APIResponseCommonRankingPvpPtHeader.LastResponse = new APIResponseCommonRankingPvpPtHeader()
			{ rankingNum = damageRanking.rank, score = damageRanking.score };
			break;

		case APIRequestRaidbossOpenHistoryRanking.RESPONSE_TYPE.RANKING_GUILD:
			APIResponseCommonRankingPvpPtHeader.LastResponse = new APIResponseCommonRankingPvpPtHeader()
			{ rankingNum = teamRanking.rank, score = teamRanking.score };
			break;

		case APIRequestRaidbossOpenHistoryRanking.RESPONSE_TYPE.RANKNIG_PT:
			APIResponseCommonRankingPvpPtHeader.LastResponse = new APIResponseCommonRankingPvpPtHeader()
			{ rankingNum = pointRanking.rank, score = pointRanking.score };
			break;
		}

		// Reset after every reply, so the next request must set its type again; otherwise it falls
		// into the NONE case.
		APIRequestRaidbossOpenHistoryRanking.NowResponseType = APIRequestRaidbossOpenHistoryRanking.RESPONSE_TYPE.NONE;
	}
}

public class APIResponseRaidbossOpenHistoryRankingEventData : APIResponseBase
{
	public int rareRaidbossEventId;
	public string rareRaidbossEventName;
	public int encountLot;
	public int allKnightFlg;
	public string openTime;
	public string startTime;
	public string endTime;
	public string closeTime;
	public int status;
}

public class APIResponseRaidbossOpenHistoryRankingProgressData : APIResponseBase
{
	public int userRareRaidbossProgressId;
	public int rareRaidbossEventId;
	public int userId;
	public int raidbossId;
	public int winCount;
	public int helpWinCount;
	public int totalWinCount;
}

public class APIResponseRaidbossOpenHistoryRankingData : APIResponseBase
{
	/// <summary>
	/// Used by the PostProc above as rankingNum and score in the shared header.
	/// </summary>
	public int rank;
	public int score;
}

/// <summary>
/// レイド戦　2016/1/18版
/// </summary>
public class APIRequestRaidbossPlatinaAttack : APIRequestBase
{
	public int platinaRaidbossId;	// プラチナボスID
	/// <summary>
	/// The three values listed in the comments are the only attack types shown; the reply is read
	/// as a reward list.
	/// </summary>
	public int attackType;			// 1:ナーフ
									// 2:ブースト
									// 3:飛ばす


	public override string activityId
	{
		get
		{
			return "RB0201";
		}
	}

	public override Type responseType
	{
		get
		{
			return (typeof(uRewardList));
		}
	}
}

/// <summary>
/// レイド戦　2016/1/18版
/// </summary>
public class APIRequestRaidbossProgress : APIRequestBase {
    /// <summary>
    /// raidbossIds
    /// </summary>
	public List<object> raidbossIds;	// シングル、レア経過状況を取得

	/// <summary>
	/// raidbossIds is typed as object, so the list can hold any kind of ID value.
	/// </summary>
	public override string activityId
	{
		get
		{
			return "RB0012";
		}
	}

	public override Type responseType
	{
		get
		{
			return (typeof(uUserRaidbossProgress));
		}
	}
}

/// <summary>
/// ランキング
/// </summary>
public class APIRequestRaidbossRanking : APIRequestBase {
	public int rankType;		// 1:週間ランキング
								// 2:総合ランキング
	public int leagueId;
	/// <summary>
	/// Together with end, picks the range of ranks returned; begin 1 with end 50 covers the first
	/// fifty ranks if end is a count, as its comment says.
	/// </summary>
	public int begin;	// 開始順位
	public int end;		// リミット数

	public override string activityId
	{
		get
		{
			return "RB0302";
		}
	}

	public override Type responseType
	{
		get
		{
			return (typeof(uRaidbossRanking));
		}
	}
}

/// <summary>
/// レア, イベント一覧取得(期間限定系ボス)
/// 現在の時刻と照らし合わせて返却するので response を待つ必要はない
/// </summary>
public class APIRequestRaidbossRareEventCurrent : APIRequestBase
{
	/// <summary>
	/// Sends no parameters; the reply is read as APIResponseRaidbossRareEventCurrent.
	/// </summary>
	public override string activityId
	{
		get
		{
			return "RB0312";
		}
	}

	public override Type responseType
	{
		get
		{
			return typeof(APIResponseRaidbossRareEventCurrent);
		}
	}
}
