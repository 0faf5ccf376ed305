/*
 * Builds and sends the server requests that record battle progress for each quest type: clear,
 * boss win, full-moon warp, door points and door clear, plus a shared bundle of raid-boss, status
 * and marquee requests. Each Access method switches on questType, fills a request from
 * m_questExecutionData, m_CurrentTurn and masterDataManager.questWork, usually appends a
 * user-status request, and hands the list to APIAgent. Some branches return the Coroutine from
 * AccessHidden so the caller can wait on it. Others start the call, return null, and report
 * completion through the OnSuccess_/OnError_ callbacks. SearchAddCostFromRewardList reads
 * deck-cost rewards from the clear and boss-win reward lists into the AddCost properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public partial class TutorialBattleManager : RsSingleton<TutorialBattleManager>
{
	public const float MINE_REDZONE_TIME = 30f;

	/// <summary>
	/// Multiplier applied to the base enemy speeds to get the auto-mode speeds defined below.
	/// </summary>
	private static readonly float SPEED_AUTO_KEISU = 1.2f;

	private static readonly float ENEMY_SPEED_NEAR_JOB = 2f;

	/// <summary>
	/// Evaluated after ENEMY_SPEED_NEAR_JOB and SPEED_AUTO_KEISU because static readonly
	/// initializers run in declaration order: 2 × 1.2 = 2.4.
	/// </summary>
	private static readonly float ENEMY_SPEED_NEAR_JOB_AUTO = ENEMY_SPEED_NEAR_JOB * SPEED_AUTO_KEISU;

	private static readonly float ENEMY_SPEED_FAR_JOB = 1.33f;

	/// <summary>
	/// 1.33 × 1.2 = 1.596, the far-job speed in auto mode.
	/// </summary>
	private static readonly float ENEMY_SPEED_FAR_JOB_AUTO = ENEMY_SPEED_FAR_JOB * SPEED_AUTO_KEISU;

	private static readonly int MAX_ENEMY_POP_LOOP_COUNT = 2;

	/// <summary>
	/// Filled only by SearchAddCostFromRewardList from an Attack-style deck-cost reward. It keeps
	/// its previous value when no such reward is found, and starts at 0.
	/// </summary>
	private int addCostAttackNum;

	/// <summary>
	/// Defense-style counterpart of addCostAttackNum, set the same way.
	/// </summary>
	private int addCostDefenseNum;

	private int m_debugLogCnt;

	private StringBuilder sbLogIlligalTurn;

	private bool isAddLogForIlligalTurn;

	[SerializeField]
	public GameObject QuestObject;

	[SerializeField]
	private QuestPlayer MyCharacter;

	private FieldObject m_fieldObj;

	[SerializeField]
	private Transform BackGroundParent;

	[SerializeField]
	private RsOrbitCamera CameraObject;

	[SerializeField]
	private RsOrbitCamera BgCameraObject;

	[SerializeField]
	private GameObject ObjectCameraPosition;

	[SerializeField]
	private GameObject ObjectCameraRoot;

	[SerializeField]
	private GameObject QuestObjectParent;

	private QuestTurnObject TurnObjectCurrent;

	[SerializeField]
	private QuestTurnObject QuestTurnObjectBase;

	[SerializeField]
	private Transform QuestTurnObjectParent;

	private QuestTurnObject QuestTurnObjectGeneral;

	[SerializeField]
	private QuestCard CardObject;

	[SerializeField]
	private QuestExtra ExtraObject;

	[SerializeField]
	public QuestBoss BossObject;

	[SerializeField]
	private Transform BossParent;

	[SerializeField]
	private Transform EffectParent;

	private UIAnimationQuestShutter m_Shutter;

	private UIAnimationJokerHouseCurtain m_Curtain;

	private UIAnimationAlloyMineQuestIn m_Mine;

	private UIAnimationRaidAppearBase m_RaidAppear;

	private UIScreenTutorialQuestBattle uiQuest;

	private EffectStoryBossAppear m_effectStoryBossAppear;

	private GameObject m_bossAtackUI;

	private Coroutine m_startOpCoroutine;

	private UIAnimationRaidAppear m_raidAppearAnimation;

	public bool isApiConnecting;

	protected uUserStatusData m_beforeStatus;

	private uQuestMissionResultData questMissionStartData;

	private uQuestMissionResult questMissionResultData;

	private int m_StartTurn;

	private bool isFinalize;

	private bool isInit;

	private bool isAutoAttackMode;

	private bool isAttackSceduled;

	private bool isMiddleResultAfter;

	private bool isQuestFinishFlag;

	private bool m_isCloseShutter;

	private int touchFrmCnt;

	private uQuestMissionClearData.eNextStatus m_nextStatus;

	public bool IsEndInitialize;

	public bool IsGoHome;

	public bool IsGoGuildBattle;

	public bool IsGoJobGet;

	public bool IsGoMaterialGet;

	public bool IsWorldClear;

	public bool IsAreaClear;

	public bool IsStageClear;

	public bool IsMissionClear;

	public bool IsBossClear;

	public bool IsBossIgnore;

	public bool IsBossFirstAttack;

	private bool m_isNotInactive;

	private List<int> epilogueIdList;

	private int addGoldMedal;

	private bool _isQuestBossAppear;

	public TutorialBattleManager.QUEST_TYPE questType;

	private uQuestExecutionDataBase m_questExecutionData;

	public bool IsOnlyBossBattle;

	private GameObject m_manaDropPrefab;

	private bool m_isAPRecovery;

	private bool isAlreadyBossAppear;

	private EffectBBMagicDamage m_ptclMagicB;

	private bool m_isFirstBBBtnPush;

	private UIPartsTutorialQuestCardSelect _cardSelect;

	private bool isFinishAPICard;

	private bool isFinishWinPause;

	private TutorialBattleManager.CLEAR_TYPE clearTypeForBattleManager;

	[SerializeField]
	private Transform EnemyParent;

	[SerializeField]
	private QuestEnemy EnemyPopBase;

	private Dictionary<int, int> EnemyIdExpMinList;

	private Dictionary<int, int> EnemyIdExpMaxList;

	private List<int> enemyIdEnableAppear;

	private QuestEnemy EnemyCurrent;

	[Header("UIエフェクト出現位置調整")]
	[SerializeField]
	private Vector3 adjustUI_FarJob;

	[SerializeField]
	private Vector3 adjustUI_NearJob;

	[SerializeField]
	private QuestErrandRodori ErrandObjectDoor;

	[SerializeField]
	private ParticleActivation ErrandObjectEffect;

	[HideInInspector]
	public float currendProgress;

	private bool m_DummyScreenFlag;

	private Action m_DummyScreenCB;

	[HideInInspector]
	public bool fullmoon_clear;

	private UIPartsFullMoonStairSelect _fullMoonStairSelect;

	public int _attackDeckMaxCost;

	public int _defenseDeckMaxCost;

	public QuestLocalEffectData questLocalEffectData;

	private TutorialBattleManager.InitStep _initStep;

	[HideInInspector]
	private int jokerClearedAreaCount;

	private UIPartsJokerHouseCardSelect _jokerCardSelect;

	private bool isExistLevelUp;

	private uUserStatusData _old_data;

	[SerializeField]
	private QuestMine MineObject;

	private bool isMineTimeOverFlag;

	private bool isFinishAPIRaid;

	private TutorialBattleManager.QUEST_STATE _questState;

	/// <summary>
	/// Serialized, so a value set in the Inspector replaces this default at load time; the same
	/// holds for the two fields below.
	/// </summary>
	[SerializeField]
	public float KEISU_FINISH_ATTACK_FIRST_SPEED = 5f;

	[SerializeField]
	public float KEISU_FINISH_ATTACK_LAST_SPEED = 0.1f;

	[SerializeField]
	public float KEISU_FINISH_ATTACK_TIME = 0.6667f;

	[SerializeField]
	private bool IsEnableLog = true;

	private string m_debugLog = string.Empty;

	private int __m_CurrentTurn = -1;

	private string m_nameEffect = string.Empty;

	private Dictionary<int, QuestEnemy> EnemyPoolList = new Dictionary<int, QuestEnemy>();

	private Dictionary<int, int> dicEnemyPopLoopCount = new Dictionary<int, int>();

	[HideInInspector]
	public List<int> getMineRewardsList = new List<int>();

	[HideInInspector]
	public List<int> userBeforeAlloyCounts = new List<int>();

	public int AddCostAttackNum
	{
		get
		{
			return this.addCostAttackNum;
		}
	}

	public int AddCostDefenseNum
	{
		get
		{
			return this.addCostDefenseNum;
		}
	}

	/// <summary>
	/// Total deck-cost increase across both battle styles, e.g. attack 2 and defense 1 give 3.
	/// </summary>
	public int AddCostNum
	{
		get
		{
			return this.addCostAttackNum + this.addCostDefenseNum;
		}
	}

	/// <summary>
	/// Keeps only entries whose category is AddBattlestyleDeckCost. For each one, assetValue picks
	/// the battle style and assetNum is stored. Later entries overwrite earlier ones rather than
	/// adding, so two Attack entries of 1 and 2 leave addCostAttackNum at 2. Entries for any other
	/// style are ignored, and a null or empty list changes nothing.
	/// </summary>
	private void SearchAddCostFromRewardList(List<uQuestRewardListData> rewardListAll)
	{
		if (rewardListAll != null && rewardListAll.Count > 0)
		{
			List<uQuestRewardListData> list = rewardListAll.FindAll((uQuestRewardListData x) => x.assetCategoryId == (int)OpenApiManager.StatusAssetCategoryId.AddBattlestyleDeckCost);
			if (list != null && list.Count > 0)
			{
				foreach (uQuestRewardListData current in list)
				{
					if (current.assetValue != (int)DeckDataManager.BattlestyleId.Attack)
					{
						if (current.assetValue == (int)DeckDataManager.BattlestyleId.Defense)
						{
							this.addCostDefenseNum = current.assetNum;
						}
					}
					else
					{
						this.addCostAttackNum = current.assetNum;
					}
				}
			}
		}
	}

	/// <summary>
	/// Sends the quest-clear record for the current quest type. World, full-moon, errand and
	/// joker-house return the AccessHidden coroutine. Tutorial and story start the call and return
	/// null, finishing through OnSuccess_QUEST_MISSION_RESULT. Door, metal-rush and mine types send
	/// nothing, and _DEBUG reports success immediately without a request.
	/// </summary>
	private Coroutine AccessClear()
	{
		List<APIRequestBase> list = new List<APIRequestBase>();
		switch (this.questType)
		{
		case TutorialBattleManager.QUEST_TYPE.WORLD:
		{
			APIRequestWorldQuestSaveClear aPIRequestWorldQuestSaveClear = new APIRequestWorldQuestSaveClear();
			BattleManagerApi.SetRequestSaveBase(aPIRequestWorldQuestSaveClear, this.m_questExecutionData, BattleManagerApi.ACTION_TYPE.QUEST_CLEAR, this.m_CurrentTurn);
			// The reward list is assigned only when non-empty; otherwise the request keeps its own
			// default, which the next call may receive as null and then skips.
			if (this.m_questExecutionData.rewardList.questRewardList.Count > 0)
			{
				aPIRequestWorldQuestSaveClear.rewardList = this.m_questExecutionData.rewardList.questRewardList;
			}
			list.Add(aPIRequestWorldQuestSaveClear);
			// Runs on the request's list after assignment, so the deck-cost fields reflect exactly
			// the rewards being reported.
			this.SearchAddCostFromRewardList(aPIRequestWorldQuestSaveClear.rewardList);
			list.Add(new APIRequestUserStatus());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(list, delegate
			{
			}, new APIAccessBase.ErrorCallback(this.OnError_QuestExecuteSave));
		}
		case TutorialBattleManager.QUEST_TYPE.TUTORIAL:
		{
			APIRequestTutorialMissionResult aPIRequestTutorialMissionResult = new APIRequestTutorialMissionResult();
			// The tutorial result reports the continue count and the turn entry at the current
			// index as the last turn reached.
			aPIRequestTutorialMissionResult.count = masterDataManager.questWork.PlayContinueCount;
			aPIRequestTutorialMissionResult.actionId = this.questMissionStartData.actionId;
			aPIRequestTutorialMissionResult.turnStart = this.m_StartTurn;
			aPIRequestTutorialMissionResult.turnEnd = this.questMissionStartData.turn[this.m_CurrentTurn].turn;
			list.Add(aPIRequestTutorialMissionResult);
			list.Add(new APIRequestUserStatus());
			// The coroutine is discarded here, so this case falls through to the final return null
			// and callers learn of completion only through the callback.
			APIAgent.Instance.AccessHidden<uQuestMissionResult>(list, delegate(uQuestMissionResult res)
			{
				this.OnSuccess_QUEST_MISSION_RESULT();
			}, new APIAccessBase.ErrorCallback(this.OnError_QUEST_MISSION_RESULT));
			break;
		}
		case TutorialBattleManager.QUEST_TYPE.STORY:
		{
			APIRequestStoryMissionResult aPIRequestStoryMissionResult = new APIRequestStoryMissionResult();
			aPIRequestStoryMissionResult.actionId = this.questMissionStartData.actionId;
			aPIRequestStoryMissionResult.turnStart = this.m_StartTurn;
			// turnEnd is the server turn number of the last finished turn. When the state is
			// ATTACK_END or CLEAR the current entry counts as finished; otherwise the previous
			// entry is used. For example, m_CurrentTurn 3 mid-attack reports turn[2].turn.
			if (this.m_CurrentTurn > 0)
			{
				if (this.questState == TutorialBattleManager.QUEST_STATE.ATTACK_END || this.questState == TutorialBattleManager.QUEST_STATE.CLEAR)
				{
					aPIRequestStoryMissionResult.turnEnd = this.questMissionStartData.turn[this.m_CurrentTurn].turn;
				}
				else
				{
					aPIRequestStoryMissionResult.turnEnd = this.questMissionStartData.turn[this.m_CurrentTurn - 1].turn;
				}
			}
			else if (this.m_CurrentTurn == 0)
			{
				if (this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.CLEAR || this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.LEVELUP)
				{
					if (this.questState == TutorialBattleManager.QUEST_STATE.ATTACK_END || this.questState == TutorialBattleManager.QUEST_STATE.CLEAR)
					{
						aPIRequestStoryMissionResult.turnEnd = this.questMissionStartData.turn[this.m_CurrentTurn].turn;
					}
					else
					{
						aPIRequestStoryMissionResult.turnEnd = this.m_CurrentTurn;
					}
				}
				else
				{
					aPIRequestStoryMissionResult.turnEnd = this.m_CurrentTurn;
				}
			}
			list.Add(aPIRequestStoryMissionResult);
			list.Add(new APIRequestUserStatus());
			// Story clears also refresh raid-boss occurrence in the same batch.
			list.Add(new APIRequestRaidbossOccurrence());
			APIAgent.Instance.AccessHidden<uStoryQuestMissionResult>(list, delegate(uStoryQuestMissionResult res)
			{
				this.OnSuccess_QUEST_MISSION_RESULT();
			}, new APIAccessBase.ErrorCallback(this.OnError_QUEST_MISSION_RESULT));
			break;
		}
		case TutorialBattleManager.QUEST_TYPE.FULLMOON:
		{
			APIRequestFullMoonQuestSaveSaveClear aPIRequestFullMoonQuestSaveSaveClear = new APIRequestFullMoonQuestSaveSaveClear();
			BattleManagerApi.SetRequestSaveBase(aPIRequestFullMoonQuestSaveSaveClear, this.m_questExecutionData, BattleManagerApi.ACTION_TYPE.QUEST_CLEAR, this.m_CurrentTurn);
			if (this.m_questExecutionData.rewardList.questRewardList.Count > 0)
			{
				aPIRequestFullMoonQuestSaveSaveClear.rewardList = this.m_questExecutionData.rewardList.questRewardList;
			}
			list.Add(aPIRequestFullMoonQuestSaveSaveClear);
			// Full-moon clears add GetRequestExec(false) instead of a separate user-status
			// request.
			list.AddRange(this.GetRequestExec(false));
			return APIAgent.Instance.AccessHidden<APIResponseBase>(list, delegate
			{
			}, new APIAccessBase.ErrorCallback(this.OnError_QuestExecuteSave));
		}
		case TutorialBattleManager.QUEST_TYPE.ERRAND:
		{
			APIRequestErrandRodoriQuestClear aPIRequestErrandRodoriQuestClear = new APIRequestErrandRodoriQuestClear();
			BattleManagerApi.SetRequestSaveBase(aPIRequestErrandRodoriQuestClear, this.m_questExecutionData, BattleManagerApi.ACTION_TYPE.QUEST_CLEAR, this.m_CurrentTurn);
			// Errand clears merge quest and world rewards into a fresh list, which is assigned
			// even when both sources are empty.
			List<uQuestRewardListData> rewards = new List<uQuestRewardListData>();
			if (this.m_questExecutionData.rewardList.questRewardList.Count > 0)
			{
				rewards.AddRange(this.m_questExecutionData.rewardList.questRewardList.ToArray());
			}
			if (this.m_questExecutionData.rewardList.worldRewardList.Count > 0)
			{
				rewards.AddRange(this.m_questExecutionData.rewardList.worldRewardList.ToArray());
			}
			aPIRequestErrandRodoriQuestClear.rewardList = rewards;
			list.Add(aPIRequestErrandRodoriQuestClear);
			list.Add(new APIRequestUserStatus());
			list.AddRange(this.GetRequestExec(false));
			return APIAgent.Instance.AccessHidden<APIResponseBase>(list, delegate
			{
			}, new APIAccessBase.ErrorCallback(this.OnError_QuestExecuteSave));
		}
		case TutorialBattleManager.QUEST_TYPE.DOOR:
			LogHelper.LogWarning("@@@@@@@@@@ CLERAR");
			break;
		case TutorialBattleManager.QUEST_TYPE.JOKERHOUSE:
		{
			LogHelper.LogWarning("@@@ >> Joker House ClearAPI... check get joker card.");
			APIRequestJokerQuestSaveClear aPIRequestJokerQuestSaveClear = new APIRequestJokerQuestSaveClear();
			BattleManagerApi.SetRequestSaveBase(aPIRequestJokerQuestSaveClear, this.m_questExecutionData, BattleManagerApi.ACTION_TYPE.QUEST_CLEAR, this.m_CurrentTurn);
			// A null rewardList leaves the request's reward list untouched, but the request is
			// still sent.
			if (this.m_questExecutionData.rewardList != null)
			{
				List<uQuestRewardListData> rewards = new List<uQuestRewardListData>();
				if (this.m_questExecutionData.rewardList.questRewardList.Count > 0)
				{
					rewards.AddRange(this.m_questExecutionData.rewardList.questRewardList.ToArray());
				}
				if (this.m_questExecutionData.rewardList.areaRewardList.Count > 0)
				{
					rewards.AddRange(this.m_questExecutionData.rewardList.areaRewardList.ToArray());
				}
				// World rewards are added only when exactly three areas have been cleared. With
				// any other count, including more than three, they are left out.
				if (this.jokerClearedAreaCount == 3 && this.m_questExecutionData.rewardList.worldRewardList.Count > 0)
				{
					rewards.AddRange(this.m_questExecutionData.rewardList.worldRewardList.ToArray());
				}
				aPIRequestJokerQuestSaveClear.rewardList = rewards;
			}
			list.Add(aPIRequestJokerQuestSaveClear);
			list.Add(new APIRequestUserStatus());
			list.AddRange(this.GetRequestExec(false));
			return APIAgent.Instance.AccessHidden<APIResponseBase>(list, delegate
			{
			}, new APIAccessBase.ErrorCallback(this.OnError_QuestExecuteSave));
		}
		case TutorialBattleManager.QUEST_TYPE.METAL_RUSH:
			break;
		case TutorialBattleManager.QUEST_TYPE.MINE:
			LogHelper.LogWarning("Mine Invalid ActionType.");
			break;
		case TutorialBattleManager.QUEST_TYPE.MINE_BEFORE:
			LogHelper.LogWarning("MineBefore Invalid ActionType.");
			break;
		case TutorialBattleManager.QUEST_TYPE._DEBUG:
			this.OnSuccess_QUEST_MISSION_RESULT();
			break;
		default:
			return null;
		}
		return null;
	}

	/// <summary>
	/// Sets IsBossClear before any request, so the flag is true even if the call later fails. World
	/// returns the hidden coroutine. Story uses the visible Access call and returns null, finishing
	/// through OnSuccess_BOSSBATTLE_RESULT. Every other type calls that success handler at once.
	/// </summary>
	private Coroutine AccessBossWin()
	{
		this.IsBossClear = true;
		switch (this.questType)
		{
		case TutorialBattleManager.QUEST_TYPE.WORLD:
		{
			List<APIRequestBase> list = new List<APIRequestBase>();
			APIRequestWorldQuestSaveBossBattleWin aPIRequestWorldQuestSaveBossBattleWin = new APIRequestWorldQuestSaveBossBattleWin();
			BattleManagerApi.SetRequestSaveBase(aPIRequestWorldQuestSaveBossBattleWin, this.m_questExecutionData, BattleManagerApi.ACTION_TYPE.BOSS_WIN, this.m_CurrentTurn);
			// Reported damage defaults to the full attack count. On a battle win it becomes the
			// count minus the boss's remaining HP, e.g. needAttackCount 10 with HP 4 reports 6.
			int reportedDamage = this.m_questExecutionData.action[0].needAttackCount;
			if (masterDataManager.questWork.IsBossBattleWin)
			{
				reportedDamage = this.m_questExecutionData.action[0].needAttackCount - this.BossObject.HP;
			}
			aPIRequestWorldQuestSaveBossBattleWin.actionData1 = this.m_questExecutionData.action[0].bossId;
			aPIRequestWorldQuestSaveBossBattleWin.actionData2 = reportedDamage;
			aPIRequestWorldQuestSaveBossBattleWin.rewardList = new List<uQuestRewardListData>();
			// Area rewards are included only on the last stage and are added before the quest
			// rewards.
			if (UISupporter.IsLastStage(masterDataManager.questWork.SelectQuestId))
			{
				aPIRequestWorldQuestSaveBossBattleWin.rewardList.AddRange(this.m_questExecutionData.rewardList.areaRewardList);
			}
			aPIRequestWorldQuestSaveBossBattleWin.rewardList.AddRange(this.m_questExecutionData.rewardList.questRewardList);
			this.SearchAddCostFromRewardList(aPIRequestWorldQuestSaveBossBattleWin.rewardList);
			list.Add(aPIRequestWorldQuestSaveBossBattleWin);
			return APIAgent.Instance.AccessHidden<APIResponseBase>(list, delegate(APIResponseBase res)
			{
			}, new APIAccessBase.ErrorCallback(this.OnError_QuestExecuteSave));
		}
		case TutorialBattleManager.QUEST_TYPE.STORY:
		{
			List<APIRequestBase> requests = new List<APIRequestBase>();
			APIRequestStoryBossBattleResult aPIRequestStoryBossBattleResult = new APIRequestStoryBossBattleResult();
			aPIRequestStoryBossBattleResult.stageId = masterDataManager.questWork.SelectStageId;
			// Story boss results report the defeat attack count from the stored boss-start data,
			// together with a story-top refresh.
			aPIRequestStoryBossBattleResult.attackCount = masterDataManager.Instance.StoryQuestBossStart.defeatAttackCount;
			requests.Add(aPIRequestStoryBossBattleResult);
			requests.Add(new APIRequestStoryTop());
			APIAgent.Instance.Access<uStoryQuestBossResult>(requests, delegate(uStoryQuestBossResult res)
			{
				this.OnSuccess_BOSSBATTLE_RESULT();
			}, new APIAccessBase.ErrorCallback(this.OnError_BOSSBATTLE_RESULT), false, false, false, false, -1, -1, 0f, false);
			break;
		}
		default:
			this.OnSuccess_BOSSBATTLE_RESULT();
			break;
		}
		return null;
	}

	/// <summary>
	/// Records a full-moon warp from SelectQuestId to WarpAfterQuestId. On success it continues
	/// through OnSuccess_QuestExecute. Any other quest type only logs a warning and returns null.
	/// </summary>
	private Coroutine AccessQuestWarp()
	{
		if (this.questType == TutorialBattleManager.QUEST_TYPE.FULLMOON)
		{
			List<APIRequestBase> list = new List<APIRequestBase>();
			APIRequestFullMoonQuestSaveQuestWarp aPIRequestFullMoonQuestSaveQuestWarp = new APIRequestFullMoonQuestSaveQuestWarp();
			BattleManagerApi.SetRequestSaveBase(aPIRequestFullMoonQuestSaveQuestWarp, this.m_questExecutionData, BattleManagerApi.ACTION_TYPE.QUEST_WARP, this.m_CurrentTurn);
			aPIRequestFullMoonQuestSaveQuestWarp.actionData1 = masterDataManager.questWork.SelectQuestId;
			aPIRequestFullMoonQuestSaveQuestWarp.actionData2 = masterDataManager.questWork.WarpAfterQuestId;
			int selectQuestId = masterDataManager.questWork.SelectQuestId;
			int warpAfterQuestId = masterDataManager.questWork.WarpAfterQuestId;
			List<int> skippedQuestIds = new List<int>();
			// Collects the skipped quest ids from the destination down to one past the start. For
			// select 5 and warp 8 this gives [8, 7, 6] and a count of 3. If the destination is not
			// above the start, the list is empty and the count is zero or negative.
			for (int i = warpAfterQuestId; i > selectQuestId; i--)
			{
				skippedQuestIds.Add(i);
			}
			uFullMoonQuestExecutionData fullMoonQuestExecutionData = masterDataManager.Instance.FullMoonQuestExecutionData;
			// Warp rewards are computed only when full-moon execution data with a reward list
			// exists. Otherwise the request is sent without them.
			List<uFullMoonQuestReward> rewards = (fullMoonQuestExecutionData != null) ? fullMoonQuestExecutionData.rewardList : null;
			if (rewards != null)
			{
				aPIRequestFullMoonQuestSaveQuestWarp.rewardList = UIFullMoon.GetWarpRward(skippedQuestIds, rewards, warpAfterQuestId - selectQuestId);
			}
			list.Add(aPIRequestFullMoonQuestSaveQuestWarp);
			return APIAgent.Instance.AccessHidden<APIResponseBase>(list, delegate(APIResponseBase res)
			{
				this.OnSuccess_QuestExecute();
			}, new APIAccessBase.ErrorCallback(this.OnError_QuestExecuteSave));
		}
		LogHelper.LogWarning("@@@ illigal QuestWarp");
		return null;
	}

	/// <summary>
	/// Reports door points for door quests only; other types get null. The pending points come from
	/// DoorPointTmpBuffer, and the result enum is sent as its integer value.
	/// </summary>
	private Coroutine AccessDoorPt(TutorialBattleManager.eDOOR_POINT_RESULT doorPointResult)
	{
		if (this.questType == TutorialBattleManager.QUEST_TYPE.DOOR)
		{
			List<APIRequestBase> list = new List<APIRequestBase>();
			APIRequestDoorQuestPt aPIRequestDoorQuestPt = new APIRequestDoorQuestPt();
			aPIRequestDoorQuestPt.actionData1 = masterDataManager.questWork.DoorPointTmpBuffer;
			aPIRequestDoorQuestPt.actionData2 = (int)doorPointResult;
			aPIRequestDoorQuestPt.stepList = this.m_questExecutionData.stepList;
			aPIRequestDoorQuestPt.questId = this.m_questExecutionData.questId;
			aPIRequestDoorQuestPt.actionType = (int)uQuestExecutionDataBase.eQuestActionType.DOOR_PT;
			// stepCount is one more than the zero-based current turn, e.g. index 4 reports 5
			// steps.
			aPIRequestDoorQuestPt.stepCount = this.m_CurrentTurn + 1;
			list.Add(aPIRequestDoorQuestPt);
			list.Add(new APIRequestUserStatus());
			// Only after the server accepts the points is the locally held door point reset to 0
			// and saved. On failure the local value is kept.
			return APIAgent.Instance.AccessHidden<APIResponseBase>(list, delegate(APIResponseBase res)
			{
				RsSingleton<SaveDataManager>.Instance.localSaveData.DoorTmpPoint = 0;
				RsSingleton<SaveDataManager>.Instance.Save();
			}, new APIAccessBase.ErrorCallback(this.OnError_QuestExecute));
		}
		return null;
	}

	/// <summary>
	/// Sends the door clear with the same step data as AccessDoorPt, using the QUEST_CLEAR action
	/// type. Unlike AccessDoorPt, it leaves the local door point untouched on success.
	/// </summary>
	private Coroutine AccessDoorClear()
	{
		if (this.questType == TutorialBattleManager.QUEST_TYPE.DOOR)
		{
			List<APIRequestBase> list = new List<APIRequestBase>();
			APIRequestDoorQuestClear aPIRequestDoorQuestClear = new APIRequestDoorQuestClear();
			aPIRequestDoorQuestClear.actionData1 = masterDataManager.questWork.DoorPointTmpBuffer;
			aPIRequestDoorQuestClear.stepList = this.m_questExecutionData.stepList;
			aPIRequestDoorQuestClear.questId = this.m_questExecutionData.questId;
			aPIRequestDoorQuestClear.actionType = (int)BattleManagerApi.ACTION_TYPE.QUEST_CLEAR;
			aPIRequestDoorQuestClear.stepCount = this.m_CurrentTurn + 1;
			list.Add(aPIRequestDoorQuestClear);
			list.Add(new APIRequestUserStatus());
			return APIAgent.Instance.AccessHidden<APIResponseBase>(list, delegate(APIResponseBase res)
			{
			}, new APIAccessBase.ErrorCallback(this.OnError_QuestExecute));
		}
		return null;
	}

	/// <summary>
	/// Appends the shared start-time batch to the caller's list and returns that same list:
	/// raid-boss occurrence, rare league, rare event, boss list, progress for the selected area's
	/// boss, user status, then any marquee request.
	/// </summary>
	private List<APIRequestBase> AddRangeStartCommonFormat(List<APIRequestBase> requestList)
	{
		requestList.Add(new APIRequestRaidbossOccurrence());
		requestList.Add(new APIRequestRaidbossRareLeagueAssign());
		requestList.Add(new APIRequestRaidbossRareEventInfo());
		requestList.Add(new APIRequestRaidbossList());
		APIRequestRaidbossProgress aPIRequestRaidbossProgress = new APIRequestRaidbossProgress();
		aPIRequestRaidbossProgress.raidbossIds = new List<object>();
		// The boss id for the progress request is the selected area's displayData2.
		aPIRequestRaidbossProgress.raidbossIds.Add(masterDataManager.questWork.SelectAreaData.displayData2);
		requestList.Add(aPIRequestRaidbossProgress);
		requestList.Add(new APIRequestUserStatus());
		return this.AddRequestMarquee(requestList);
	}

	/// <summary>
	/// Adds a marquee request only for full-moon, joker-house, mine-before, errand and metal-rush,
	/// each with its own category. Other quest types get the list back unchanged, and the unused
	/// request object is dropped.
	/// </summary>
	private List<APIRequestBase> AddRequestMarquee(List<APIRequestBase> requestList)
	{
		APIRequestUserMarquee aPIRequestUserMarquee = new APIRequestUserMarquee();
		switch (this.questType)
		{
		case TutorialBattleManager.QUEST_TYPE.FULLMOON:
			aPIRequestUserMarquee.SetCategory(APIRequestUserMarquee.CATEGORY.FULLMOON);
			requestList.Add(aPIRequestUserMarquee);
			break;
		case TutorialBattleManager.QUEST_TYPE.JOKERHOUSE:
			aPIRequestUserMarquee.SetCategory(APIRequestUserMarquee.CATEGORY.JOKER_QUEST);
			requestList.Add(aPIRequestUserMarquee);
			break;
		case TutorialBattleManager.QUEST_TYPE.MINE_BEFORE:
			aPIRequestUserMarquee.SetCategory(APIRequestUserMarquee.CATEGORY.MINE_BEFORE_QUEST);
			requestList.Add(aPIRequestUserMarquee);
			break;
		case TutorialBattleManager.QUEST_TYPE.ERRAND:
			aPIRequestUserMarquee.SetCategory(APIRequestUserMarquee.CATEGORY.RODOLI_EVENT);
			requestList.Add(aPIRequestUserMarquee);
			break;
		case TutorialBattleManager.QUEST_TYPE.METAL_RUSH:
			aPIRequestUserMarquee.SetCategory(APIRequestUserMarquee.CATEGORY.METAL_RUSH);
			requestList.Add(aPIRequestUserMarquee);
			break;
		}
		return requestList;
	}
}
