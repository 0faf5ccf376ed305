/*
 * Static state and helpers for the mining event. It reads the pre-mining quest list and the mining
 * quest list from master data, works out which pre-mining quest the player is on, reports the
 * event dates, and starts either kind of quest. Init must run before GotoMineBeforeQuest or
 * GetProgress, because both read the area and quest that Init stores. The Goto methods check AP
 * first and, when it is short, open the recovery dialog. Otherwise the private helpers fill the
 * shared quest work and start the battle.
 */
using System;
using System.Linq;
using System.Collections.Generic;

public class UIMine
{
    //前座のワールドデータ
    public static uAreaListData currentAreaData { get; private set; }

    //前座の全クエストからプレイしているクエストデータ
    public static uQuestListData currentQuestData { get; private set; }

    //前座の現エリアクエスト
    public static List<uQuestListData> currentQuestList { get; private set; }

    //現在遊んでいるエリアId
    public static int currentAreaId { get; private set; }

    //現在遊んでいるクエストId
    public static int currentQuestId { get; private set; }

    /// <summary>
    /// The mining find count recorded just before a mining quest starts; Init resets it to -1.
    /// </summary>
    public static int BeforeFoundCount { get; set; }

	/// <summary>
	/// Returns the first area of the first world in the pre-mining list, or null when that list,
	/// its world list or its first world is missing.
	/// </summary>
	public static uAreaListData GetCurrentArea()
	{
		var mineBeforeData = masterDataManager.Instance.MineBeforeQuestList;
		if (mineBeforeData == null
			|| mineBeforeData.worldList == null
			|| mineBeforeData.worldList.Count <= 0
			|| mineBeforeData.worldList[0] == null)
		{
			return null;
		}

		//イベントは一つのみ
		var currentWorldData = mineBeforeData.worldList[0];

		//マイニングイベントのエリアは一つのみ
		return currentWorldData.areaList[0];
	}

    /// <summary>
    /// 前座クエストデータからいるクエストデータを更新
    /// </summary>
    public static void Init()
    {
		var mineBeforeData = masterDataManager.Instance.MineBeforeQuestList;
		// Everything is reset first, so a closed event leaves the ids at -1 and the data null
		// instead of keeping values from an earlier call.
		currentAreaId = -1;
		currentQuestId = -1;
		currentAreaData = null;
		currentQuestData = null;
		currentQuestList = null;
		BeforeFoundCount = -1;

		if (mineBeforeData == null
			|| mineBeforeData.worldList == null
			|| mineBeforeData.worldList.Count <= 0
			|| mineBeforeData.worldList[0] == null)
		{
			LogHelper.Log("Mine Event Closed.");
			return;
		}

		//イベントは一つのみ
		currentAreaData = GetCurrentArea();

		currentQuestList = currentAreaData.questList;

		//クリアしていない敵が現れたら
		if (currentQuestList != null)
        {
			for (int i = 0; i < currentQuestList.Count; i++)
            {
				// Walks forward, keeping the last quest seen before the first locked one. With
				// lock flags false, false, true, false, the current quest is the second one. If
				// the first quest is locked, no quest is chosen and both ids stay -1.
				if (currentQuestList[i].lockingFlg)
					break;

				currentQuestData = currentQuestList[i];
			}
        }

		if (currentQuestData != null)
		{
			currentAreaId = currentQuestData.worldAreaId;
			currentQuestId = currentQuestData.worldQuestId;
		}

		LogHelper.LogWarning("Mine Daily Max Num : " + DailyFoundNumMax);
	}

	public static DateTime GetStartDate()
	{
		string datastr = GetStartDateStr();
		if (RsUtil.IsNullOrEmpty(datastr))
		{
			// An empty date string gives default(DateTime), the minimum date, instead of being
			// parsed. A non-empty string that DateTime.Parse cannot read throws a FormatException.
			return new DateTime();
		}
		var mineStart = DateTime.Parse(datastr);
		return mineStart;
	}

	public static DateTime GetEndDate()
	{
		string datastr = GetEndDateStr();
		if (RsUtil.IsNullOrEmpty(datastr))
		{
			return new DateTime();
		}
		var mineEnd = DateTime.Parse(datastr);
		return mineEnd;
	}

	/// <summary>
	/// Prefers the start time of the first pre-mining world and falls back to the MINE_BEFORE event
	/// time data, returning an empty string when neither has a value.
	/// </summary>
	public static string GetStartDateStr()
	{
		if (masterDataManager.Instance.MineBeforeQuestList != null
			&& masterDataManager.Instance.MineBeforeQuestList.worldList != null
			&& masterDataManager.Instance.MineBeforeQuestList.worldList.Count > 0
			&& !RsUtil.IsNullOrEmpty(masterDataManager.Instance.MineBeforeQuestList.worldList[0].execStartTime))
		{
			return masterDataManager.Instance.MineBeforeQuestList.worldList[0].execStartTime;
		}
		var dateData = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.MINE_BEFORE);
		if (dateData == null)
		{
			return string.Empty;
		}
		return RsUtil.IsNullOrEmpty(dateData.ExecStartTime) ? string.Empty : dateData.ExecStartTime;
	}

	public static string GetEndDateStr()
	{
		if (masterDataManager.Instance.MineBeforeQuestList != null
			&& masterDataManager.Instance.MineBeforeQuestList.worldList != null
			&& masterDataManager.Instance.MineBeforeQuestList.worldList.Count > 0
			&& !RsUtil.IsNullOrEmpty(masterDataManager.Instance.MineBeforeQuestList.worldList[0].execEndTime))
		{
			return masterDataManager.Instance.MineBeforeQuestList.worldList[0].execEndTime;
		}
		var dateData = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.MINE_BEFORE);
		if (dateData == null)
		{
			return string.Empty;
		}
		return RsUtil.IsNullOrEmpty(dateData.ExecEndTime) ? string.Empty : dateData.ExecEndTime;
	}

	/// <summary>
	/// Works like GetStartDate but reads the mining quest list, whose strings fall back to the MINE
	/// event time data.
	/// </summary>
	public static DateTime GetMineStartDate()
	{
		string datastr = GetMineStartDateStr();
		if (RsUtil.IsNullOrEmpty(datastr))
		{
			return new DateTime();
		}
		var mineStart = DateTime.Parse(datastr);
		return mineStart;
	}

	public static DateTime GetMineEndDate()
	{
		string datastr = GetMineEndDateStr();
		if (RsUtil.IsNullOrEmpty(datastr))
		{
			return new DateTime();
		}
		var mineEnd = DateTime.Parse(datastr);
		return mineEnd;
	}

	public static string GetMineStartDateStr()
	{
		if (masterDataManager.Instance.MineQuestList != null
			&& masterDataManager.Instance.MineQuestList.worldList != null
			&& masterDataManager.Instance.MineQuestList.worldList.Count > 0
			&& !RsUtil.IsNullOrEmpty(masterDataManager.Instance.MineQuestList.worldList[0].execStartTime))
		{
			return masterDataManager.Instance.MineQuestList.worldList[0].execStartTime;
		}
		var dateData = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.MINE);
		if (dateData == null)
		{
			return string.Empty;
		}
		return RsUtil.IsNullOrEmpty(dateData.ExecStartTime) ? string.Empty : dateData.ExecStartTime;
	}

	public static string GetMineEndDateStr()
	{
		if (masterDataManager.Instance.MineQuestList != null
			&& masterDataManager.Instance.MineQuestList.worldList != null
			&& masterDataManager.Instance.MineQuestList.worldList.Count > 0
			&& !RsUtil.IsNullOrEmpty(masterDataManager.Instance.MineQuestList.worldList[0].execEndTime))
		{
			return masterDataManager.Instance.MineQuestList.worldList[0].execEndTime;
		}
		var dateData = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.MINE);
		if (dateData == null)
		{
			return string.Empty;
		}
		return RsUtil.IsNullOrEmpty(dateData.ExecEndTime) ? string.Empty : dateData.ExecEndTime;
	}

	/// <summary>
	/// Alloy見つけた数
	/// </summary>
	/// <returns></returns>
	public static int AlloyFindCount()
    {
		// Returns 0 when the mining list is absent; otherwise returns the world loop count, which
		// is the value compared with the daily maximum.
		if (masterDataManager.Instance.MineQuestList == null)
			return 0;

		var mineQuestData = masterDataManager.Instance.MineQuestList;
		return mineQuestData.worldStatus.loopNum;
	}

	/// <summary>
	/// True only just after the find that reaches the daily maximum. With a maximum of 5, a
	/// pre-quest count of 4 and a current count of 5 give true, while 5 and 5 give false.
	/// </summary>
	public static bool GetDailyReward()
	{
		//(マイニングクエスト前の見つけた数 == 今日MAXのマイニング発見数 - 1)
		return BeforeFoundCount == DailyFoundNumMax - 1 && AlloyFindCount() == DailyFoundNumMax;
	}

	public static int DailyFoundNumMax
	{
		get
		{
			var maxdata = masterDataManager.Instance.MineDailyNumMax;
			if (maxdata == null)
			{
				LogHelper.LogWarning("MineDailyNumMax Not Found.");
				// A missing maximum counts as 0, which makes EnableQuestFromEvent false for any
				// non-negative loop count.
				return 0;
			}
			return masterDataManager.Instance.MineDailyNumMax.dailyFoundNumMax;
		}
	}

	public static bool EnableQuestFromEvent()
	{
		var mineQuestData = masterDataManager.Instance.MineQuestList;
		var areaLoopNum = mineQuestData.worldStatus.loopNum;
		// Mining quests stay available while today's loop count is below the daily maximum: 2 of 5
		// is allowed, and 5 of 5 is not.
		bool enable = areaLoopNum < DailyFoundNumMax;
		LogHelper.LogWarning("### EnableQuestFromEvent " + enable);
		return enable;
	}

	/// <summary>
	/// 前座で進んでいるQuestの進行度
	/// </summary>
	/// <returns></returns>
	public static int GetProgress()
	{
		return currentQuestData == null ? 0 : currentQuestData.progress;
	}

	/// <summary>
	/// （常設的）本日のプレゼントボックス
	/// </summary>
	/// <returns></returns>
	public static ExtendRewardData GetTodayReward()
	{
		//使用条件付き
		return UISupporter.GetMineDailyReward(1);
	}

	public static void GotoMineBeforeQuest()
	{
		// Needs Init to have chosen a current quest, because it reads that quest's AP cost.
		int needAp = currentQuestData.needAp;

		if (masterDataManager.Instance.UserStatus.playerInfo.Ap < needAp)
		{
			var recovery = RsGUIManager.ReqDialog<UIDialogStatusRecovery>(
				"QuestUI/UIDialogStatusRecovery",
				true);
			recovery.BootQuestTop(
					UIDialogStatusRecovery.RECOVERY_STATUS_TYPE.AP,
					masterDataManager.Instance.UserStatus.playerInfo,
					true,
					null,
					() =>
					{
						// The recovery callback re-enters this method, so AP is checked again
						// after recovery instead of the quest starting directly.
						GotoMineBeforeQuest();
					},
					null
				);
			recovery.isShowEventTop = true;
		}
		else
		{
			__GoMineBeforeQuest();
		}
	}

	public static void GotoMineQuest()
	{
		var questData = masterDataManager.Instance.MineQuestList;

		// The mission id comes from the shared quest work; the area and world ids come from the
		// first world and first area of the mining list.
		int missionId = masterDataManager.questWork.MineQuestId;
		var stageId = questData.worldList[0].areaList[0].worldAreaId;
		var worldId = questData.worldList[0].worldId;

		var quest = masterDataManager.Instance.GetQuestData<uMineQuestList>(questData, worldId, stageId, missionId);

		int needAp = quest.needAp;

		if (masterDataManager.Instance.UserStatus.playerInfo.Ap < needAp)
		{
			var recovery = RsGUIManager.ReqDialog<UIDialogStatusRecovery>(
				"QuestUI/UIDialogStatusRecovery",
				true);
			recovery.BootQuestTop(
					UIDialogStatusRecovery.RECOVERY_STATUS_TYPE.AP,
					masterDataManager.Instance.UserStatus.playerInfo,
					true,
					null,
					() =>
					{
						GotoMineQuest();
					},
					null
				);
		}
		else
		{
			__GoMineQuest();
		}
	}

	private static void __GoMineQuest()
	{
		var questData = masterDataManager.Instance.MineQuestList;

		int missionId = masterDataManager.questWork.MineQuestId;
		int stageId = 0;
		var areaId = questData.worldList[0].areaList[0].worldAreaId;
		var worldId = questData.worldList[0].worldId;

		var quest = masterDataManager.Instance.GetQuestData<uMineQuestList>(questData, worldId, areaId, missionId);
		var area = questData.worldList[0].areaList[0];

		// The quest work is initialised first and then filled with the selected area, world, quest
		// name and background values.
		UIQuest.InitQuestWork(areaId, stageId, missionId, 0);
		masterDataManager.questWork.SelectAreaData = area;
		masterDataManager.questWork.SelectWorldId = worldId;
		masterDataManager.questWork.SelectStoryMissionProgress = 0;
		masterDataManager.questWork.SelectQuestId = missionId;
		masterDataManager.questWork.SelectQuestName = quest.name;
		masterDataManager.questWork.SelectQuestBaseBG = quest.displayData6;
		masterDataManager.questWork.SelectQuest3DBG = quest.displayData7;
		masterDataManager.questWork.SelectQuest2DBG = quest.displayData8;

		RsSingleton<BattleManager>.Instance.StartQuest(BattleManager.QUEST_TYPE.MINE);

		// Captured when the quest starts, so that GetDailyReward can compare it with the count
		// after the quest.
		BeforeFoundCount = AlloyFindCount();

		if (RsSingleton<BattleManager>.Instance.getMineRewardsList != null
			&& RsSingleton<BattleManager>.Instance.getMineRewardsList.Count > 0)
		{
			// Rewards left over from an earlier mining run are cleared before this run adds its
			// own.
			RsSingleton<BattleManager>.Instance.getMineRewardsList.Clear();
		}

		LogHelper.Log(string.Format("Mine QuestStart :\n areaId : {0}  stageId : {1}   missionId : {2} ", areaId, stageId, missionId));
	}

	private static void __GoMineBeforeQuest()
	{
		var missionId = currentQuestId;
		var stageId = 0;
		var areaId = currentAreaId;
		var worldId = currentAreaData.worldId;
		// Unlike the mining quest, the pre-mining quest passes its saved progress into
		// InitQuestWork.
		var progress = GetProgress();

		UIQuest.InitQuestWork(areaId, stageId, missionId, progress);
		masterDataManager.questWork.SelectAreaData = currentAreaData;
		masterDataManager.questWork.SelectWorldId = worldId;
		masterDataManager.questWork.SelectStoryMissionProgress = 0;
		masterDataManager.questWork.SelectQuestId = currentQuestData.worldQuestId;
		masterDataManager.questWork.SelectQuestName = currentQuestData.name;
		masterDataManager.questWork.SelectQuestBaseBG = currentQuestData.displayData6;
		masterDataManager.questWork.SelectQuest3DBG = currentQuestData.displayData7;
		masterDataManager.questWork.SelectQuest2DBG = currentQuestData.displayData8;

		RsSingleton<BattleManager>.Instance.StartQuest(BattleManager.QUEST_TYPE.MINE_BEFORE);

		LogHelper.Log(string.Format("Mine QuestStart :\n areaId : {0}  stageId : {1}   missionId : {2} ", areaId, stageId, missionId));
	}
}
