/*
 * Holds the state of a quest battle: scene and prefab references, per-mode flags, timing values,
 * enemy pools and counts of deck-cost reward items. AccessBossWin is where the logic runs. It
 * marks the boss as cleared and then branches on the quest type. For world, metal rush and avalon
 * war quests it builds a save request with the boss id, an attack count and a combined reward
 * list. It scans that list for deck-cost items before sending it hidden through APIAgent and
 * returns that coroutine. Story quests send a visible result request, and other types call the
 * success handler directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// クエストバトル管理
/// </summary>
public partial class BattleManager : RsSingleton<BattleManager>
{
	public const float MINE_REDZONE_TIME = 30f;
	/// <summary>
	/// Both counters start at 0 and are read by the AddCost properties below.
	/// SearchAddCostFromRewardList overwrites them rather than adding to them, so they reflect the
	/// last boss-win reward list that contained a matching item.
	/// </summary>
	private int addCostAttackNum = 0;
	private int addCostDefenseNum = 0;

	private System.Action ErrorCallback;
	
	#region コストプラス関係
	
	/// <summary>攻撃デッキの上限を増やすアイテムの数</summary>
	public int AddCostAttackNum { get { return addCostAttackNum; } }

	/// <summary>守備デッキの上限を増やすアイテムの数</summary>
	public int AddCostDefenseNum { get { return addCostDefenseNum; } }
	
	/// <summary>クエスト報酬による上限増加アイテムの数</summary>
	public int AddCostNum { get { return addCostAttackNum + addCostDefenseNum; } }
	
	/// <summary>
	/// 報酬リストからコストプラスアイテムを抜き出す
	/// </summary>
	private void SearchAddCostFromRewardList(List<uQuestRewardListData> rewardListAll)
	{
		// A null or empty reward list returns without touching the counters, so values from an
		// earlier boss win stay in place.
		if(rewardListAll != null && rewardListAll.Count > 0)
		{
			// The reward category picks the deck-cost items; within those, assetValue names the
			// battle style the extra cost applies to.
			List<uQuestRewardListData> rewardListAdd = 
				 rewardListAll.FindAll( x => x.assetCategoryId == (int)OpenApiManager.StatusAssetCategoryId.AddBattlestyleDeckCost );
			
			if( rewardListAdd != null && rewardListAdd.Count > 0 ){
				foreach(uQuestRewardListData add in rewardListAdd){
					// Only the Attack and Defense style ids are counted, and any other assetValue
					// is skipped. Because each match assigns rather than sums, two Attack entries
					// with assetNum 2 and then 3 leave addCostAttackNum at 3.
					switch(add.assetValue){
						case (int)DeckDataManager.BattlestyleId.Attack :  addCostAttackNum = add.assetNum;   break;
						case (int)DeckDataManager.BattlestyleId.Defense : addCostDefenseNum = add.assetNum;  break;
					}
				}
			}
		}
	}
	#endregion

	private float TIME_PLAY_IDO_START = 0.4f;

	private float TIME_PLAY_IDO_FINISH_WAVE = 0.01f;

	private float TIME_PLAY_IDO_FINISH_COUNTER = 0.5f;

	private float TIME_PLAY_IDO_FINISH_COUNTER_DAMAGED = 0.5f;

	private float TIME_PLAY_IDO_FINISH_COUNTER_GUY_WHITE_OUT_ON = 0.6f;

	private float TIME_PLAY_IDO_FINISH_COUNTER_GUY_WHITE_OUT_OFF = 0.4f;

	private float TIME_PLAY_IDO_FINISH_COUNTER_IDO_WIN = 0.8f;

	private float TIME_PLAY_IDO_FINISH_COUNTER_IDO_WIN_MOTION = 0.8f;

	/// <summary>
	/// Static readonly initializers run in declaration order, so this factor and the base speeds
	/// must stay above the _AUTO fields that multiply them. If they were moved below, the products
	/// would read 0. With the values here, near is 2 × 1.2 = 2.4 and far is 1 × 1.2 = 1.2.
	/// </summary>
	private static readonly float SPEED_AUTO_KEISU = 1.2f;
	private static readonly float ENEMY_SPEED_NEAR_JOB = 2f;
	private static readonly float ENEMY_SPEED_NEAR_JOB_AUTO = ENEMY_SPEED_NEAR_JOB * SPEED_AUTO_KEISU;
	private static readonly float ENEMY_SPEED_FAR_JOB = 1f;
	private static readonly float ENEMY_SPEED_FAR_JOB_AUTO = ENEMY_SPEED_FAR_JOB * SPEED_AUTO_KEISU;

	/// <summary>レイド敵のID</summary>
	private static readonly int RAID_ID_IDO = 69;
	private System.Text.StringBuilder sbLogIlligalTurn;
	private bool isAddLogForIlligalTurn;

	private int m_debugLogCnt = 0;

	[HideInInspector]
	public bool showEventEndDialog = false;

	/// <summary>
	/// Values saved on the scene or prefab for serialized fields take precedence over these
	/// initializers, so the true runtime value may differ from the one written here.
	/// </summary>
	[SerializeField]
	private bool IsEnableLog = true;
	private string m_debugLog = string.Empty;

	private int __m_CurrentTurn = -1;
	private string m_nameEffect = string.Empty;
	[SerializeField]
	public UnityEngine.GameObject QuestObject;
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
	/// <summary>
	/// These three tuning values are public and serialized, so the numbers here are only defaults
	/// that the Inspector can override.
	/// </summary>
	[SerializeField]
	public float KEISU_FINISH_ATTACK_FIRST_SPEED = 5f;
	[SerializeField]
	public float KEISU_FINISH_ATTACK_LAST_SPEED = 0.1f;
	[SerializeField]
	public float KEISU_FINISH_ATTACK_TIME = 0.6667f;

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
	private UIAnimationDoorQuestIn m_Door;
	private UIAnimationRaidAppearBase m_RaidAppear;
	private UIScreenQuestBattle uiQuest;
	private EffectStoryBossAppear m_effectStoryBossAppear = null;
	private GameObject m_bossAtackUI = null;
	private bool m_isNotInactive = false;
	private UnityEngine.Coroutine m_startOpCoroutine;
	/// <summary>
	/// Both dictionaries are created with the object and are keyed by enemy kind, so lookups need
	/// no null check on the dictionary itself.
	/// </summary>
	private Dictionary<int, QuestEnemy> EnemyPoolList = new Dictionary<int, QuestEnemy>();	//!< ENEMY{0} の種類ごとに格納する Prefab のプール
	private Dictionary<int, int> dicEnemyPopLoopCount = new Dictionary<int, int>();			//!< ENEMY{0} の種類ごとにループ出現状態番号を格納する
	public bool isApiConnecting = false;
	private uQuestMissionResultData questMissionStartData;
	private uQuestMissionResult questMissionResultData;

	/// <summary>ミッションクリアで事前のステータス 固定化</summary>
	protected uUserStatusData m_beforeStatus;
	[HideInInspector]
	public List<uDoorQuestRewardStatus> doorGettingReward = new List<uDoorQuestRewardStatus>();

	private int m_StartTurn;
	
	/// <summary>終了したか?（進行にかかわらず、中断等で終わったら必ずTRUEになる。終了側はwin_loseも見ること）</summary>
	private bool isFinalize = false;
	/// <summary>Onceシーンだが、一応InitOnceへの突入は忘れずに</summary>
	private bool isInit = false;
	/// <summary>オートかどうか</summary>
	private bool isAutoAttackMode = false;
	/// <summary>オートアタックを発行する</summary>
	private bool isAttackSceduled = false;

	/// <summary>テキスト途中経過パートが終わったあと</summary>
	private bool isMiddleResultAfter = false;

	/// <summary>クエストが終了した事を示すフラグ</summary>
	private bool isQuestFinishFlag = false;

	private bool m_isCloseShutter = false;
	
	/// <summary>遷移時、何フレーム動きが無くでも良いか</summary>
	private int touchFrmCnt = 0;	

	private uQuestMissionClearData.eNextStatus m_nextStatus;
	
	public bool IsEndInitialize = false;
	
	#region フラグ

	/// <summary>ホームに帰る</summary>
	public bool IsGoHome = false;
	/// <summary>ギルドバトルに帰る</summary>
	public bool IsGoGuildBattle = false;
	public bool IsGoJobGet = false;
	public bool IsGoMaterialGet = false;

	public bool IsWorldClear = false;
	public bool IsAreaClear = false;
	/// <summary>クリアステージ表示用</summary>
	public bool IsStageClear = false;
	
	/// <summary>ミッションをクリア出来たか</summary>
	public bool IsMissionClear = false;
	
	/// <summary>ボスを倒した</summary>
	public bool IsBossClear = false;
	public bool IsBossIgnore = false;
	public bool IsBossFirstAttack = false;

	#endregion

	private List<int> epilogueIdList;
	private int addGoldMedal = 0;
	
	private bool _isQuestBossAppear = false;
	// クエストかどうか
	private QUEST_TYPE _questType;
	private uQuestExecutionDataBase m_questExecutionData;
	public bool IsOnlyBossBattle = false;


	private static readonly int MAX_ENEMY_POP_LOOP_COUNT = 2;	//!< ENEMY{0} が出現状態になるのを何回目まで行うかを指定する

	// ===============================
	// パラメータ処理（設定、取得）
	// ===============================
	#region パラメータ

	private bool isHideMyCharacter = false;
		
	private GameObject m_manaDropPrefab;
	private bool m_isAPRecovery;

	private UnityEngine.Coroutine coroutineEnemyInit;
	private bool isAlreadyBossAppear;
	private EffectBBMagicDamage m_ptclMagicB;
	private bool m_isFirstBBBtnPush;

	[HideInInspector]
	public bool isCardPlaying = false;

	private UIPartsQuestCardSelect _cardSelect;

	private bool isFinishAPICard	= false;
	private bool isFinishWinPause	= false;
	
	[SerializeField]
	private QuestEnemyAvatarWar avalonWarEnemy;

	private UIPartsAvalonWarCardSelect avalonWarCardSelect;

	private CLEAR_TYPE clearTypeForBattleManager;
	
	#endregion

	// ============================================
	// 敵管理（敵その物じゃないので注意）
	// ============================================
	#region 敵管理

	[SerializeField]
	private Transform EnemyParent;
	[SerializeField]
	private QuestEnemy EnemyPopBase;

	Dictionary<int , int> EnemyIdExpMinList;
	Dictionary<int , int> EnemyIdExpMaxList;
	List<int> enemyIdEnableAppear;

	// ================================
	// 現在進行系取得
	// ================================
	QuestEnemy EnemyCurrent;
	#endregion
	
	[HideInInspector]
	public float currendProgress;
	
	[HideInInspector]
	public bool alreadyPlayed;

	// ================================
	// 扉クエスト
	// ================================

	[SerializeField][Header("UIエフェクト出現位置調整")]
	private Vector3 adjustUI_FarJob;
	[SerializeField]
	private Vector3 adjustUI_NearJob;

	[SerializeField]
	private QuestErrandRodori ErrandObjectDoor;
	
	[SerializeField]
	private ParticleActivation ErrandObjectEffect;
	
	[HideInInspector]
	public int totalBafferDoorPoint;
	[HideInInspector]
	public int errandMaxFloar;
	[HideInInspector]
	public int errandCurrentFloar;
	[HideInInspector]
	public bool errand_AtExtraStage;
	private bool doorEnterEnd = false;
	
	[HideInInspector]
	public uDoorQuestReward doorQuestRewardBuffer;
	
	[HideInInspector]
	public bool doorInShortAnimation;
	
	#region フルムーンオブジェクト関係
	
	private bool m_DummyScreenFlag = false;
	private Action m_DummyScreenCB = null;
	
	/// <summary>フルムーンの段位選択パーツ</summary>
	private UIPartsFullMoonStairSelect _fullMoonStairSelect;
	
	[HideInInspector]
	public bool fullmoon_clear = false;
	
	#endregion
	
	public int _attackDeckMaxCost;
	public int _defenseDeckMaxCost;
	
	public QuestLocalEffectData questLocalEffectData = null;
	public QuestLocalEffectExtendData questLocalEffectExtendData = null;



	#region JOKER'S の処理
	private InitStep _initStep;

	[HideInInspector] private int jokerClearedAreaCount;
	[HideInInspector] public int[] choicedCardPattern = null;
	[HideInInspector] private List<int[]> pickCardPatternList = new List<int[]>();
	[HideInInspector] public List<int> alreadyPickedNumberList = new List<int>();

	private UIPartsJokerHouseCardSelect _jokerCardSelect;
	
	#endregion

	#region private field
	/// <summary>ターンの進行でレベルアップが来たかどうか</summary>
	private bool isExistLevelUp = false;
	/// <summary>クエスト周回前のデータ</summary>
	private uUserStatusData _old_data;	
	#endregion

	public bool isNowAccessLevel;

	#region エッグ敵キャラ
	[SerializeField]
	private QuestEnemy egg;
	#endregion

	#region メタルラッシュ関係のフィールド

	private UIPartsMetalRushCardSelect m_metalRushCardSelect;
	private int m_eggId;
	private int m_leftCard;
	private int m_won;
	private bool m_loadFinish;
	public bool IsMetalReward;
	private bool pushed;
	private bool isDone;

	#endregion メタルラッシュ関係のフィールド
	
	
	#region マイン・クエスト

	[SerializeField]
	private QuestMine MineObject;

	private bool isMineTimeOverFlag = false;

	#endregion
	
	private bool isFinishAPIRaid;

	private QUEST_STATE _questState;
	
	#region Api
	//クエスト実行処理

	private UnityEngine.Coroutine AccessBossWin()
	{
		// ボスを倒した｛ミッションがボス殴打、ボス討伐の場合に宝箱とかが出るので、表示を誤らないように、出す前に設定している｝
		IsBossClear = true;
		// The world, metal rush and avalon war branches return the coroutine from AccessHidden so
		// the caller can wait on the hidden save. The story and default branches break out and
		// return null, so callers must allow for a null coroutine.
		switch (this.questType)
		{
		case QUEST_TYPE.WORLD:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase> ();
				
				APIRequestWorldQuestSaveBossBattleWin request = new APIRequestWorldQuestSaveBossBattleWin ();
				
				// The request first gets the shared save fields from the execution data, tagged as
				// a boss win and stamped with the current turn. The boss-specific action fields
				// are then filled in below.
				BattleManagerApi.SetRequestSaveBase (request, m_questExecutionData, BattleManagerApi.ACTION_TYPE.BOSS_WIN, this.m_CurrentTurn);
				
				// Without a boss-battle win the full needAttackCount is sent. With one, the boss's
				// remaining HP is subtracted, so a need of 10 with 3 HP left reports 7. BossObject
				// must therefore exist whenever IsBossBattleWin is set. action[0] assumes the
				// execution data carries at least one action.
				int attackNum = m_questExecutionData.action[0].needAttackCount;
				if (masterDataManager.questWork.IsBossBattleWin)
				{
					attackNum = m_questExecutionData.action[0].needAttackCount - this.BossObject.HP;
				}

				request.actionData1 = m_questExecutionData.action [0].bossId;
				request.actionData2 = attackNum;
				
				// Area rewards are added only when the selected quest is the last stage, and they
				// go before the quest rewards. Since the cost scan assigns in list order, a cost
				// item for the same style in both lists ends with the quest reward's count.
				request.rewardList = new List<uQuestRewardListData> ();

				if (UISupporter.IsLastStage (masterDataManager.questWork.SelectQuestId)) {
					request.rewardList.AddRange (m_questExecutionData.rewardList.areaRewardList);
				}

				request.rewardList.AddRange (m_questExecutionData.rewardList.questRewardList);
				// Scanning the exact list being sent keeps the deck-cost counters in step with
				// what the server is told was earned.
				SearchAddCostFromRewardList(request.rewardList);

				requestList.Add (request);
				
				// ボス撃破
				return APIAgent.Instance.AccessHidden<APIResponseBase> (requestList, (res) =>
				{
				}, OnError_QuestExecuteSave);
			}
		// The story path sends a visible Access call instead of a hidden one and batches a
		// StoryTop request after the result. It sends no reward list and leaves the deck-cost
		// counters unchanged. Its outcome arrives through OnSuccess_BOSSBATTLE_RESULT or
		// OnError_BOSSBATTLE_RESULT rather than through a returned coroutine.
		case QUEST_TYPE.STORY:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase> ();
				APIRequestStoryBossBattleResult request = new APIRequestStoryBossBattleResult ();

				request.stageId = masterDataManager.questWork.SelectStageId;
				// The attack count here comes from the story boss start data's defeatAttackCount,
				// not from the boss object's remaining HP as in the other branches.
				request.attackCount = masterDataManager.Instance.StoryQuestBossStart.defeatAttackCount;
				requestList.Add( request );
				requestList.Add( new APIRequestStoryTop());

				APIAgent.Instance.Access<uStoryQuestBossResult>( requestList,
				                                             ( res ) =>
				                                             {
					OnSuccess_BOSSBATTLE_RESULT ();
				}, OnError_BOSSBATTLE_RESULT );
			}
			break;
		// Metal rush builds its request the same way as the world branch, with the same attack
		// count rule, reward ordering and cost scan; only the request type differs.
		case QUEST_TYPE.METAL_RUSH:
			{
				List<APIRequestBase> requestList = new List<APIRequestBase> ();
				
				APIRequestMetalRushQuestSaveBossWin request = new APIRequestMetalRushQuestSaveBossWin ();
				
				BattleManagerApi.SetRequestSaveBase (request, m_questExecutionData, BattleManagerApi.ACTION_TYPE.BOSS_WIN, this.m_CurrentTurn);
				
				int attackNum = m_questExecutionData.action[0].needAttackCount;
				if (masterDataManager.questWork.IsBossBattleWin)
				{
					attackNum = m_questExecutionData.action[0].needAttackCount - this.BossObject.HP;
				}
				
				request.actionData1 = m_questExecutionData.action [0].bossId;
				request.actionData2 = attackNum;
				
				request.rewardList = new List<uQuestRewardListData> ();
				
				if (UISupporter.IsLastStage (masterDataManager.questWork.SelectQuestId)) {
					request.rewardList.AddRange (m_questExecutionData.rewardList.areaRewardList);
				}

				request.rewardList.AddRange (m_questExecutionData.rewardList.questRewardList);
				SearchAddCostFromRewardList(request.rewardList);

				requestList.Add (request);
				
				// ボス撃破
				return APIAgent.Instance.AccessHidden<APIResponseBase> (requestList, (res) =>
				{
				}, OnError_QuestExecuteSave);
			}
		// Avalon war follows the same save steps and then appends an AvalonWarTop request, so the
		// save and the follow-up top request go out as one hidden batch.
		case QUEST_TYPE.AVALON_WAR:
			{
				List<APIRequestBase>  requestList = new List<APIRequestBase>  ();
				APIRequestAvalonWarSaveBossWin request = new APIRequestAvalonWarSaveBossWin ();
				BattleManagerApi.SetRequestSaveBase (request, m_questExecutionData, BattleManagerApi.ACTION_TYPE.BOSS_WIN, this.m_CurrentTurn);
				
				int attackNum = m_questExecutionData.action[0].needAttackCount;
				if (masterDataManager.questWork.IsBossBattleWin)
				{
					attackNum = m_questExecutionData.action[0].needAttackCount - this.BossObject.HP;
				}

				request.actionData1 = m_questExecutionData.action [0].bossId;
				request.actionData2 = attackNum;
				
				request.rewardList = new List<uQuestRewardListData> ();
				
				if (UISupporter.IsLastStage (masterDataManager.questWork.SelectQuestId)) {
					request.rewardList.AddRange (m_questExecutionData.rewardList.areaRewardList);
				}

				request.rewardList.AddRange (m_questExecutionData.rewardList.questRewardList);
				SearchAddCostFromRewardList(request.rewardList);

				requestList.Add (request);
				requestList.Add (new APIRequestAvalonWarTop ());
				return APIAgent.Instance.AccessHidden<APIResponseBase> (requestList, (res) =>
				{
				}, OnError_QuestExecuteSave);
			}
		// Other boss types make no server call. The success handler runs at once, inside this
		// call, before null is returned.
		default:
			//クエスト以外のボス（イベント等）
			OnSuccess_BOSSBATTLE_RESULT();
			break;
		}
		
		// Only the story and default branches reach this point; the other cases return from inside
		// the switch.
		return null;
	}

	private string rewardIds = string.Empty;
	
	private int currentTurn = -1;
	
	/// <summary>
	/// These two lists are created empty with the object and hidden from the Inspector, so they
	/// hold values set at run time rather than serialized ones.
	/// </summary>
	[HideInInspector]
	public List<int> getMineRewardsList = new List<int>();
	
	[HideInInspector]
	public List<int> userBeforeAlloyCounts = new List<int>();

	#endregion
	
}
