/*
 * Holds quest-flow selections and flags: the chosen world, area, stage, mission and quest, plus
 * battle, daily-quest and debug values. Three name lookups pass the current ids to
 * masterDataManager.Instance and return an empty string when no record matches. Three timer
 * methods log unscaled real-time intervals. They read and write FirstTime and LastTime through
 * masterDataManager.questWork rather than this, so they measure on whatever instance that member
 * refers to.
 */
using System;
using UnityEngine;
using RaidInvaid;

public class QuestWork : RsSingleton<QuestWork> 
{
	public int		SelectWorldId;
	public int		SelectWorldType;
	public int		UnlockNewWorldId;
	private int _SelectAreaId;
	public int		SelectStageId;
	public int		SelectMissionId;
	public int		SelectQuestId;
	/// <summary>
	/// Unlike the other selection ids, which start at 0, MineQuestId starts at -1.
	/// </summary>
	public int		MineQuestId	= -1;
	public string	SelectAreaName;
	public string	SelectStageName;
	public string	SelectQuestName;
	public uAreaListData SelectAreaData;
	public int		WatchMovieId;

	public int		SelectQuestBaseBG;				// Questのベース背景(吊るされた短剣)
	public int		SelectQuest3DBG;				// Questの3D背景
	public int		SelectQuest2DBG;				// Questの2D背景

	public int		SelectMissionProgress;
	public int		LastMissionActionId;			// 回復ページでサンクチュアリに送るエリアID
	public Action	OneTimeQuestOpEndCallback;
	public bool		IsAreaClearFirst;
	public bool		IsStageClear;
	public bool		IsWorldOp;						// trueの場合、Worldアイコンを1回だけ回してあげる
	public int		MissionClearMovieType;			// ミッションクリア時再生ムービー

	public int		MissionClearRaidbossId;			// ミッションクリア時のレイドボスID

	/// <summary>
	/// Allocates five texture slots up front, each null until assigned. An index outside 0–4 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public UnityEngine.Texture2D[]  iconPoolTextureList = new UnityEngine.Texture2D[5]; // テクスチャ配列をイベントアイコン(合計)分保持
	//----------------------------------------------------------------------------
	//	Debug
	//----------------------------------------------------------------------------
	public int		_DebugSelectFieldArea	= 1;
	public int		_DebugSelectFieldBase	= 1;
	public int		_DebugSelectBackGround	= 1;

	//----------------------------------------------------------------------------
	//	フィールドに進んだかの判断を行うフラグ
	//----------------------------------------------------------------------------
	public bool		IsJobSelect;						//　職業安定所（CCA）	
	public int		SelectOpenJobId;					//　職業安定所（CCA）のOpenJobId
	public int      SelectDailyQuestType;				//	デイリークエストのタイプ
	public int      SelectDailyQuestLevel;				//	デイリークエストのレベルタイプ
	public int		SelectDailyQuestMissionId;			//	デイリークエストの日替わりのミッションID
	public int		DailyQuestStatus;					//  デイリークエストに遷移した時に取得するサーバから取得するステータス
	public int		SelectStoryMissionId;				//	ストーリーエリアのミッションID
	public int		SelectMirageMissionId;				//	ファイナルストーリーエリアのミッションID
	public int		SelectSubspeciesMissionId;			//	亜種ができるエリアのミッションID
	public int		SelectStoryMissionProgress;			//	ストーリーミッションの攻略度
	public UIScreenJokerHouseTop.JokerAreaIndex SelectedJokerAreaIndex; //　ジョーカーハウスのエリアID
	public int JokerHouseCloseCardNum; //　ジョーカーハウスに入る時点でカードに力数
	public int		BeforeRank;							//	バトル遷移前のランク
	public int		BeforeReminderPoint;				//	バトル遷移前のデマインドポイント
	public BattleManager.QUEST_TYPE PreQuestType;		//	バトル遷移前のクエスト情報
	public uQuestExecutionDataBase.eQuestActionType QuestActionType; //　現在何かしらの条件のミッションを進行中かの区別

	public int		SelectExtendRewardId;				//  ミッション報酬ボタンため
	public bool		IsBossBattleWin;					//　今回の探索は勝利回数によってソロプレイかマルチプレイ	
	public bool		IsGetCard;							//　今回の探索はカードが手に入るかどうか(一度勝利しているか)
	public bool		IsGoQuest;							//　バトルの最終結果の報告を『探索』か『ストーリー』に行うか
	public bool		IsGoStory;							//　バトルの最終結果の報告を『探索』か『ストーリー』に行うか
	public bool		IsCompRaidAppear;					//　全隊員揃った依頼が発生したか フィールドT報告用
	public int		FullMoonBeforeFloorNum;				//　満月で探索する前の冒険の書

	public int		WarpAfterQuestId;					//　ワープ先の情報
	public bool		IsJokerRoomClear;					//　宝箱の情報（紫の真ん中の宝箱か
	public BattleManager.QUEST_TYPE MineFoundQuestType;	//　鉱脈の発見情報を表示するのに画面によって発生するクエストタイプの判定取得	
	public int      OpenJobAvatarId;					//　職業の安定所でスキルを覚えるイベントの時になれる職場を格納しておく
	public bool IsAllDeath;								//　全員のHPが0かどうか(ログ確認のため)
	public bool IsBackToQuest;							//　ボスバトル時、『探索を続ける』か『街に戻る』かどうか

	public uMissionNormalList MissionNormalList;		//  ミッションノーマル
	public int PlayContinueCount;						//  Continue回数
	public bool isFromMypage;							//  マイページ遷移時フラグ

	//ドアポイントの仮対応
	public int DoorPointTmpBuffer;
	public int DoorPointTmpUIPoint;
	//----------------------------------------------------------------------------
	//	バッテリーチェック
	//----------------------------------------------------------------------------
	public QuestWork.BatteryChackType BatteryCheck;
	public	enum	BatteryChackType
	{
		[RsEnumAlias("[なし]")] NONE,				//	なし
		[RsEnumAlias("[レイド戦で必殺技をスキップ]")] COMMAND_SKIP,	//　レイド戦でのスキップ
	}
	public float FirstTime;								//　時間計測用ログ
	public float LastTime;
	/// <summary>
	/// Sets both FirstTime and LastTime to the current real time, so TimerReset must run before
	/// TimerOutput or TimerEnd can give meaningful numbers. Its log line shows only the label, not
	/// a time.
	/// </summary>
	public void TimerReset(string _str = ""){masterDataManager.questWork.FirstTime = Time.realtimeSinceStartup;masterDataManager.questWork.LastTime = Time.realtimeSinceStartup; LogHelper.Log("masterDataManager.questWork.LastTime : " + _str);}
	/// <summary>
	/// Turns LastTime into the lap time since the previous mark, logs it, then stores the current
	/// time again. For example, a reset at 10.0 s and an output at 12.5 s logs 2.5, and a further
	/// output at 13.0 s logs 0.5.
	/// </summary>
	public void TimerOutput(string _str = ""){masterDataManager.questWork.LastTime = Time.realtimeSinceStartup - masterDataManager.questWork.LastTime;  LogHelper.Log("masterDataManager.questWork.LastTime [ "+_str+" ] : " + masterDataManager.questWork.LastTime);masterDataManager.questWork.LastTime = Time.realtimeSinceStartup;}
	/// <summary>
	/// Logs the total time since TimerReset, for example 14.0 − 10.0 = 4.0, and leaves that
	/// duration in LastTime. A TimerOutput called afterwards without a new TimerReset therefore
	/// subtracts a duration from a timestamp.
	/// </summary>
	public void TimerEnd(string _str = ""){masterDataManager.questWork.LastTime = Time.realtimeSinceStartup - masterDataManager.questWork.FirstTime;LogHelper.Log("FirstTime - LastTime ["+_str+"] END : " + masterDataManager.questWork.LastTime);}
	public int _DebugMotionType;
	public int _DebugStageNum;


	// ワールド名
	public string GetWorldName<T>(T questList) where T : uWorldQuestList
	{
		// Keyed on SelectWorldId, which must be set before the call. An unmatched id yields
		// string.Empty rather than null.
		uWorldListData worldData = masterDataManager.Instance.GetWorldData( questList, this.SelectWorldId );
		if(worldData == null)
		{
			return string.Empty;
		}
		return worldData.name;
	}
	// エリア名
	public string GetAreaName<T>(T questList) where T : uWorldQuestList
	{
		// Keyed on both SelectWorldId and SelectAreaId (read through the property), so both must
		// be set first.
		uAreaListData areaData = masterDataManager.Instance.GetAreaData( questList, this.SelectWorldId, this.SelectAreaId );
		if(areaData == null)
		{
			return string.Empty;
		}
		return areaData.name;
	}
	// クエスト名
	public string GetQuestName<T>(T questList) where T : uWorldQuestList
	{
		// Needs the world, area and quest ids set together. A mismatch in any of them gives
		// string.Empty.
		uQuestListData questData = masterDataManager.Instance.GetQuestData( questList, this.SelectWorldId, this.SelectAreaId, this.SelectQuestId );
		if(questData == null)
		{
			return string.Empty;
		}
		return questData.name;
	}

	// プロパティ
	public int SelectAreaId
	{
		get { return this._SelectAreaId;}
		set { this._SelectAreaId = value;}
	}
}
