/*
 * Handles the tutorial battle manager's API completion callbacks, declares its quest, clear, state
 * and init-step enums, and holds the nested ProcInit helper that prepares a battle. Every success
 * handler clears isApiConnecting once its response has been applied. The error handlers have empty
 * bodies. ProcInit works on the manager passed to its constructor: PreProc resets flags and
 * chooses BGM and hit effects, and the coroutines build the shutter or curtain, the field, the UI
 * screen, the avatar and the enemy pool. Setup then shows the UI and brings up the next turn
 * object, and most steps branch on manager.questType.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HBuild;

/// <summary>
/// Tutorial用QuestBattleManager
/// </summary>
public partial class TutorialBattleManager : RsSingleton<TutorialBattleManager>
{
	#region ERRORCODE
	
	private void OnError_QUEST_MISSION_RESULT(APIError e)
	{
	}
	
	#endregion // ERRORCODE

	#region RAIDBOSSINFO
	
	// レイドボス情報
	void OnSuccess_RAIDBOSS_INFO()
	{
		QuestDebugLog("OnSuccess_RAIDBOSS_INFO");
	
		// The boss id comes from the user's raid boss info and selects the master record. The
		// level shown with the name is read from the user data, not from the master record.
		RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.raidbossId);

		masterDataManager.AnimationRaidBattleData.RaidBossId = raidbossData.RaidbossId;
		// For example, a boss named "X" at raidbossLevel 5 gives the text "X Lv5が現れた".
		masterDataManager.AnimationRaidBattleData.BossNameAndLevel = raidbossData.RaidbossName + " Lv" + masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.raidbossLevel + "が現れた";
		masterDataManager.AnimationRaidBattleData.SetBossAppearBgColor(raidbossData.RaidbossAttribute);
		masterDataManager.AnimationRaidBattleData.IsPatiPatiRaid = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.sparkFlg;

		// Cleared only after all four animation fields are filled.
		isApiConnecting = false;
	}
	
	
	private void OnError_QUEST_RAIDBOSS_INFO(APIError e)
	{
	}
	
	
	#endregion // RAIDBOSSINFO

	#region UserStatus

	// ステータス更新(API接続完了後に呼び出される)
	private void OnSuccess_USER_STATU_ONLY(uUserStatus res)
	{
		isApiConnecting = false;
	}

	private void OnError_USER_STATU_ONLY(APIError e)
	{
	}

	#endregion // UserStatus

	#region BOSS バトル

	void OnSuccess_BOSSBATTLE_START()
	{
		isApiConnecting = false;
	}

	private void OnError_BOSSBATTLE_START(APIError e)
	{
	}


	void OnSuccess_BOSSBATTLE_RESULT()
	{
		// Only WORLD quests with a non-null result are classified. The flags are checked in
		// priority order: world clear, then area clear, then stage clear. For example,
		// worldClearFlg = 0 and areaClearFlg = 1 sets IsAreaClear and AREA_BOSSBATTLE.
		if(masterDataManager.Instance.QuestBossBattleResult != null && questType == QUEST_TYPE.WORLD)
		{
			if(masterDataManager.Instance.QuestBossBattleResult.worldClearFlg != 0)
			// ワールドクリア
			{
				IsWorldClear = true;
				// A world clear uses the same next status as an area clear. Only a stage clear
				// uses STAGE_BOSSBATTLE.
				m_nextStatus = uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE;
				QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> IsWorldClear");
			}
			else if(masterDataManager.Instance.QuestBossBattleResult.areaClearFlg != 0)
			// エリアクリア
			{
				IsAreaClear = true;
				m_nextStatus = uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE;
				QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> IsAreaClear");
			}
			else
			// ステージクリア
			{
				IsStageClear = true;
				m_nextStatus = uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE;
				QuestDebugLog(">@>@>@>@> co_EndNormalQuestClearAnim -> IsStageClear");
			}
		}
		
		// Cleared for every quest type, including when none of the branches above ran.
		isApiConnecting = false;
	}
	
	
	private void OnError_BOSSBATTLE_RESULT(APIError e)
	{
	}


	#endregion // BOSS バトル

	#region JOB

	void OnSuccess_JOB_LIST()
	{
		isApiConnecting = false;
	}

	private void OnError_JOB_LIST(APIError e)
	{
	}

	void OnSuccess_JOB_AVATAR_LIST()
	{
		isApiConnecting = false;
	}

	private void OnError_JOB_AVATAR_LIST(APIError e)
	{
	}
	
	#endregion // JOB

	/// <summary>
	/// Starts at NONE = 0, and the other members count upward from 1.
	/// </summary>
	private enum CLEAR_TYPE
	{
		NONE = 0,
		NORMAL,
		MATERIAL,
		JOB,
		AREA,
		STAGE,
		STORY,
		FULLMOON,
	}

	/// <summary>
	/// END follows the last listed type, and _DEBUG is set apart at 9999. Create3DObject reads
	/// debug field numbers for _DEBUG, while BGMInit plays the default track for it.
	/// </summary>
	public enum QUEST_TYPE
	{
		NONE,
		WORLD,
		TUTORIAL,
		STORY,
		FULLMOON,
		JOKERHOUSE,
		METAL_RUSH,
		MONKEY,
		ERRAND,
		DOOR,
		MINE,
		MINE_BEFORE,
		END,
		_DEBUG = 9999,
	}
	
	/// <summary>
	/// Each step owns one bit, so completed steps can be OR-ed together. For example, API | Init2D
	/// = 3, and ALL_DONE combines all six bits into 63.
	/// </summary>
	public enum InitStep
	{
		None			= 0,
		API				= 1 << 0,
		Init2D			= 1 << 1,
		Init2D_AfterAPI = 1 << 2,
		Init3D			= 1 << 3,
		InitPlayer		= 1 << 4,
		InitEnemy		= 1 << 5,
		ALL_DONE		= API | Init2D | Init2D_AfterAPI | Init3D | InitPlayer | InitEnemy,
	}

	/// <summary>
	/// PreProc moves the manager into INIT.
	/// </summary>
	public enum QUEST_STATE
	{
		NONE = 0,
		INIT,
		MOVE,
		APPEAR,
		ENEMY_BATTLE,
		ATTACK_END,
		CLEAR,
	}
	#region Proc/Init

	// Init
	class ProcInit
	{

		private TutorialBattleManager manager;
		/// <summary>
		/// Set true when a shutter, curtain or mine animation starts and cleared by
		/// OnShutterAnimEnd. CloseShutter and OpenShutter poll it each frame.
		/// </summary>
		private bool isAnimationShutter;

		public ProcInit(TutorialBattleManager manager)
		{
			this.manager = manager;
		}
		/// <summary>
		/// Resets the manager's flags first, keeps any existing before-status object, calls
		/// ResetParam, and starts the BGM. It then picks the local hit-effect data.
		/// </summary>
		public void PreProc()
		{
			manager.IsEndInitialize = false;
			manager.isFinalize = false;
			manager.isInit = true;
			manager.questState = QUEST_STATE.INIT;

		
			manager.isExistLevelUp = false;

			// The before-status object is created only when none exists, so an existing one
			// carries over to the next initialization.
			if(manager.m_beforeStatus == null)
				manager.m_beforeStatus = new uUserStatusData();	// ステータスの取得
		
			manager.ResetParam();

			BGMInit();

			// ローカルエフェクトデータの作成
			QuestLocalEffectData data = new QuestLocalEffectData();
			// These sword effect names are the fallback. They apply when the master effect list is
			// null or has no entry for the job.
			data.EffectName1st = "Effect_Damage_Sword01";
			data.EffectName2nd = "Effect_Damage_Sword02";
			data.EffectName3rd = "Effect_Damage_Sword03";
			data.BossEffectName = "UIEffect_BB_SwordDamage";
		
			List<QuestLocalEffectData> EffectList = masterDataManager.Instance.MasterQuestLocalEffectList;			
			if(EffectList != null)
			{
				// Job id 1 is used when no avatar data is found for the avatar id.
				int jobId = 1;					// ジョブID
			
				int jobAvatarId = GetJobAvatarId();
				JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(jobAvatarId);
				// When the avatar's data is found, its JobId replaces the fallback of 1.
				if(jobAvatarData)
				{
					jobId = jobAvatarData.JobId;
				}
				//jobAvatarIdからローカルエフェクトを取得する
				QuestLocalEffectData EffectData = EffectList.Find(delegate (QuestLocalEffectData x) { return x.JobId == jobId;});

				// Find returns the first entry whose JobId matches, or null. On null, the default
				// sword data above is kept.
				if(EffectData != null)
					data = EffectData;	
			}
			manager.questLocalEffectData = data;
		}

		/// <summary>
		/// Returns the user's own job avatar id. For a STORY quest whose first attending entry is
		/// CHARA_SINGLE, it returns that entry's jobAvatarId instead. Only the first entry is
		/// checked.
		/// </summary>
		public int GetJobAvatarId()
		{
		
			int jobAvatarId = masterDataManager.Instance.UserJob.jobAvatarId;
			//ストーリー冒険進行なら
			if(manager.questType == QUEST_TYPE.STORY &&
				manager.questMissionStartData.attendUserInfo != null &&
				manager.questMissionStartData.attendUserInfo.Count > 0)
			{
				//uQuestAttendUserInfoのpositionが0なら
				if(manager.questMissionStartData.attendUserInfo[0].positionStatus == uQuestAttendUserInfo.ePositionStatus.CHARA_SINGLE)
				{
					// キャラアバターのデータが単独で進むなら、アバター情報を求めるためにユーザーアバターの情報を書き換える
					manager.QuestDebugLog(">@>@>@>@> キャラアバターが単独で進行");
					jobAvatarId = manager.questMissionStartData.attendUserInfo[0].jobAvatarId;
				}	
				manager.QuestDebugLog(">@>@>@>@> jobAvatarId : " + jobAvatarId);
			}
			return jobAvatarId;
		}

		/// <summary>
		/// Every listed type cross-fades with the same arguments. STORY leaves the current BGM
		/// playing. WORLD, MINE_BEFORE and every unlisted type, TUTORIAL included, use _BGM002.
		/// </summary>
		public void BGMInit()
		{
			switch(manager.questType)
			{
			case    QUEST_TYPE.WORLD:
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM002, 1f, true, 1f);
				break;
				//ストーリー冒険進行
			case    QUEST_TYPE.STORY:
				break;
			case    QUEST_TYPE.FULLMOON:
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM026, 1f, true, 1f);
				break;
			case    QUEST_TYPE.MONKEY:
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM042, 1f, true, 1f);
				break;
			case    QUEST_TYPE.METAL_RUSH:
				//指定曲差し替え
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM048, 1f, true, 1f);
				break;
			case    QUEST_TYPE.JOKERHOUSE:
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM055, 1f, true, 1f);
				break;
			case    QUEST_TYPE.ERRAND:
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM051, 1f, true, 1f);
				break;
			case    QUEST_TYPE.DOOR:
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM061, 1f, true, 1f);
				break;
			case    QUEST_TYPE.MINE:
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM020, 1f, true, 1f);
				break;
			case    QUEST_TYPE.MINE_BEFORE:
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM002, 1f, true, 1f);
				break;
			default:
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM002, 1f, true, 1f);
				break;
			}
		}

		/// <summary>
		/// Clears only the questWork go-flag that matches STORY or WORLD. Other quest types leave
		/// questWork unchanged.
		/// </summary>
		public void PostProc()
		{
			switch (manager.questType)
			{
			case QUEST_TYPE.STORY:
				masterDataManager.questWork.IsGoStory = false;
				break;
			case QUEST_TYPE.WORLD:
				masterDataManager.questWork.IsGoQuest = false;
				break;
			}
		}

		void OnShutterAnimEnd()
		{
			isAnimationShutter = false;
		}

		/// <summary>
		/// Uses the joker curtain for JOKERHOUSE, the mine animation for MINE, and the shutter for
		/// every other type. Each object is created the first time and reused afterwards. The
		/// coroutine waits for the end callback and then sets m_isCloseShutter.
		/// </summary>
		public IEnumerator CloseShutter()
		{
			isAnimationShutter = true;
			if(manager.questType == QUEST_TYPE.JOKERHOUSE)
			{
				if(manager.m_Curtain == null)
				{
					GameObject jokerCurtainObj = RsGUIManager.CreateUI("Animation/UIAnimationJokerHouseCurtain", RsGUIManager.uiCamera.gameObject);
					manager.m_Curtain = jokerCurtainObj.GetComponent<UIAnimationJokerHouseCurtain>();
					// Waits each frame until the created curtain has its component. The curtain is
					// only built when none exists yet.
					while(manager.m_Curtain == null)
					{
						yield return null;
					}
				}
				//ジョーカーハウス
				manager.m_Curtain.SetCurtainStatus(true);
				// One frame passes between enabling the curtain status and starting the close.
				yield return null;
				manager.m_Curtain.CloseCurtain(OnShutterAnimEnd);
			}
			else if(manager.questType == QUEST_TYPE.MINE)
			{
				// マインクエスト
				if(manager.m_Mine == null)
				{
					GameObject mineObj = RsGUIManager.CreateUI("Animation/UIAnimationAlloyMineQuestIn", RsGUIManager.uiCamera.gameObject);
					manager.m_Mine = mineObj.GetComponent<UIAnimationAlloyMineQuestIn>();
					while (manager.m_Mine == null)
					{
						yield return null;
					}
				}
				// PlayAnimationIN is a coroutine, so it runs on the manager. Its end is seen here
				// only through OnShutterAnimEnd.
				StartCoroutineSafe(manager.m_Mine.PlayAnimationIN(OnShutterAnimEnd));
			}
			else
			{
				if(null == manager.m_Shutter)
				{
					GameObject shutterObj = RsGUIManager.CreateUI("Animation/UIAnimationQuestShutter", RsGUIManager.uiCamera.gameObject);
					manager.m_Shutter = shutterObj.GetComponent<UIAnimationQuestShutter>();				
				}
				manager.m_Shutter.CloseShutter(OnShutterAnimEnd);
			}		

			// All three branches wait here until the end callback clears the flag.
			while(isAnimationShutter)				{		yield return null;				}		

			manager.m_isCloseShutter = true;

			// The curtain status set to true before closing is turned back off once the close has
			// finished.
			if(manager.questType == QUEST_TYPE.JOKERHOUSE)
			{
				manager.m_Curtain.SetCurtainStatus(false);
			}
		}

		public void SetCamera()
		{
			manager.CameraObject.SetPreset(RsOrbitCamera.Preset.Quest);
			manager.BgCameraObject.SetPreset(RsOrbitCamera.Preset.Quest);
			manager.ObjectCameraRoot.transform.localPosition = Vector3.zero;
		}
		/// <summary>
		/// Uses the object that CloseShutter created for the same quest type and creates none
		/// itself, so CloseShutter must have run first.
		/// </summary>
		public IEnumerator OpenShutter()
		{
			isAnimationShutter = true;
			if(manager.questType == QUEST_TYPE.JOKERHOUSE)
			{
				manager.m_Curtain.OpenCurtain(OnShutterAnimEnd);
			}
			else if(manager.questType == QUEST_TYPE.MINE)
			{
				StartCoroutineSafe(manager.m_Mine.PlayAnimationOUT(OnShutterAnimEnd));
			}
			else
			{
				manager.m_Shutter.OpenShutter(OnShutterAnimEnd);
			}
			while(isAnimationShutter) { yield return null;	}			
		}

		/// <summary>
		/// Both field numbers default to 1. The defaults are kept for unlisted types and for a
		/// STORY mission with no mission data. The prefab is loaded asynchronously, instantiated
		/// under BackGroundParent with scale 1, and has its ScrollableObject disabled. The callback
		/// runs only inside the load callback.
		/// </summary>
		public IEnumerator Create3DObject(Action callback)
		{
			int _fieldArea = 1;
			int _fieldBase = 1;

			// 初期化
			switch (manager.questType)
			{
			case QUEST_TYPE.WORLD:
				_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
				_fieldBase = masterDataManager.questWork.SelectQuest3DBG;
				break;
			case QUEST_TYPE.STORY:
				if(masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId) != null)
				{
					 // The story mission data is looked up again for each field rather than stored
					 // once.
					 _fieldArea = masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId).FieldArea;
					 _fieldBase = masterDataManager.Instance.GetStoryQuestMissionData(masterDataManager.questWork.SelectMissionId).FieldBase;
				}
				break;
			case QUEST_TYPE.FULLMOON:
				_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
				_fieldBase = masterDataManager.questWork.SelectQuest3DBG;
				break;
			case QUEST_TYPE.ERRAND:
				//ジョブイベントサンプル
				_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
				_fieldBase = masterDataManager.questWork.SelectQuest3DBG;
				break;
			case QUEST_TYPE.DOOR:
				_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
				_fieldBase = masterDataManager.questWork.SelectQuest3DBG;
				break;
			case QUEST_TYPE.JOKERHOUSE:
				_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
				_fieldBase = masterDataManager.questWork.SelectQuest3DBG;
				break;
			case QUEST_TYPE.MINE:
				_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
				_fieldBase = masterDataManager.questWork.SelectQuest3DBG;
				break;
			case QUEST_TYPE.MINE_BEFORE:
				_fieldArea = masterDataManager.questWork.SelectQuestBaseBG;
				_fieldBase = masterDataManager.questWork.SelectQuest3DBG;
				break;
			case QUEST_TYPE._DEBUG:
				_fieldArea = masterDataManager.questWork._DebugSelectFieldArea;
				_fieldBase = masterDataManager.questWork._DebugSelectFieldBase;
				break;
			default:
				break;
			}			
			// The coroutine yields on the asset load, so it ends only after the field prefab
			// loader's coroutine finishes.
			yield return RsSingleton<RsAssetManager>.Instance.LoadQuestFieldPrefabAsync(_fieldArea, _fieldBase, 
				(fieldPrefab)=>
				{
					GameObject fieldObj = Instantiate(fieldPrefab) as GameObject;
					manager.m_fieldObj = fieldObj.GetComponent<FieldObject>();
					// Passing false keeps the prefab's local transform values under the new
					// parent.
					manager.m_fieldObj.transform.SetParent(manager.BackGroundParent, false);
					manager.m_fieldObj.transform.localScale = new Vector3(1f, 1f, 1f);	
					// ScrollableObject無効化
					ScrollableObject scrollableObj = fieldObj.GetComponent<ScrollableObject>();
					scrollableObj.enabled = false;

					RsUtil.Call(callback);
				}
			);
		}

		/// <summary>
		/// Requests the screen and waits until the load callback has delivered it and its
		/// isOnShowned flag is true. It then runs InitUI with the callback on the manager.
		/// manager.uiQuest is assigned only at the end, so CreateUIScreenAfterAPI,
		/// CreateCardSelectCache and Setup depend on this finishing first.
		/// </summary>
		public IEnumerator CreateUIScreen(Action callback)
		{
			UIScreenTutorialQuestBattle screenQB = null;
		
			Action<UIScreenTutorialQuestBattle> loadedCallback = (screen) =>
				{
					screenQB = screen;
				};
			RsGUIManager.ReqScreen<UIScreenTutorialQuestBattle>("Quest/UIScreenTutorialQuestBattle", true, false, true, loadedCallback);
			while(screenQB == false || screenQB.isOnShowned == false)
			{
				yield return null;
			}
			yield return RsUtil.StartCoroutineSafe(manager, screenQB.InitUI(callback));

			screenQB.HideUI(false);	//一度表示に入ったのもコールするようになったので、飛ばしている.

			manager.uiQuest = screenQB;
		}

		/// <summary>
		/// Relies on manager.uiQuest, which CreateUIScreen assigns.
		/// </summary>
		public void CreateUIScreenAfterAPI(Action callback)
		{
			// API接続後をコールする、引き継ぐにはAPIからもどってくるほうがいいかなと思いました
			manager.uiQuest.InitUI_APIAfter(callback);
		}

		/// <summary>
		/// Repeats the avatar choice made by GetJobAvatarId, then activates MyCharacter before
		/// starting its Init coroutine and waits for it.
		/// </summary>
		public IEnumerator CreateAvatar(Action callback)
		{
			int jobAvatarId = masterDataManager.Instance.UserJob.jobAvatarId;

			//ストーリー冒険進行なら
			if(manager.questType == QUEST_TYPE.STORY &&
				manager.questMissionStartData.attendUserInfo != null && 
				manager.questMissionStartData.attendUserInfo.Count > 0)
			{
				//uQuestAttendUserInfoのpositionが0なら
				if(manager.questMissionStartData.attendUserInfo[0].positionStatus == uQuestAttendUserInfo.ePositionStatus.CHARA_SINGLE)
				{
					// キャラアバターのデータが単独で進むなら、アバター情報を求めるためにユーザーアバターの情報を書き換える
					manager.QuestDebugLog(">@>@>@>@> キャラアバターが単独で進行");
					jobAvatarId = manager.questMissionStartData.attendUserInfo[0].jobAvatarId;
				}	
				manager.QuestDebugLog(">@>@>@>@> jobAvatarId : " + jobAvatarId);
			}

			manager.MyCharacter.gameObject.SetActive(true);
			yield return StartCoroutineSafe(manager.MyCharacter.Init(jobAvatarId, manager.CameraObject.Cam, callback));
		}

		/// <summary>
		/// ProcInit has no base class, so its coroutines are started on the manager through RsUtil.
		/// </summary>
		Coroutine StartCoroutineSafe(IEnumerator enumerator)
		{
			return RsUtil.StartCoroutineSafe(manager, enumerator);
		}
		/// <summary>
		/// Creates the card select once under the UI screen's parent and leaves it inactive. Later
		/// calls reuse the cached component.
		/// </summary>
		public void CreateCardSelectCache()
		{
			if(manager._cardSelect == null)
			{
				GameObject go = RsGUIManager.CreateUI("Quest/UIPartsTutorialQuestCardSelect", manager.uiQuest.transform.parent);
				manager._cardSelect = go.GetComponent<UIPartsTutorialQuestCardSelect>();
				manager._cardSelect.gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// Only JOKERHOUSE pools a prefab here. Every other type does nothing.
		/// </summary>
		public void CreatePool()
		{
		
			switch(manager.questType)
			{
			case QUEST_TYPE.JOKERHOUSE:
			//普通攻撃選択
				RsGUIManager.PoolPrefabUI<UIPartsJokerHouseCardSelect>("JokerHouse/UIPartsJokerHouseCardSelect_BU0203");
				break;
			}
		}

		/// <summary>
		/// Builds a new pool with one enemy per distinct id. Each step adds exactly one to
		/// loadedCnt: at once for a repeat id or a non-positive id, or through callbackInit when a
		/// new enemy finishes Init. For example, step ids 5, 5, 0 create one enemy and wait for a
		/// count of 3 before the callback.
		/// </summary>
		public IEnumerator CreateEnemyCache(Action callback = null)
		{
			Dictionary<int, QuestEnemy> EnemyPoolList = manager.EnemyPoolList;
			QuestEnemy EnemyCurrent = null;
		
			// The manager's previous pool read above is replaced by an empty dictionary, and the
			// new pool is stored on the manager at the end.
			EnemyPoolList = new Dictionary<int, QuestEnemy>();
		
			if(manager.IsNewAPI())
			{
				// NEW API

				if(manager.m_questExecutionData != null && manager.m_questExecutionData.stepList != null)
				{
					if(manager.m_questExecutionData.stepCount > 0)
					{
						int loadedCnt = 0;
						int maxCnt = manager.m_questExecutionData.stepCount;
					
						for(int i = 0; i < manager.m_questExecutionData.stepCount; i++)
						{
							uQuestActionStepListData step = manager.m_questExecutionData.stepList[i];
						
							int enemyId = 0;

							// Every step with extra > 0 maps to the one id 9997, so those steps
							// share a single pooled enemy. Other steps get their id from
							// SearchEnemyId on baseExp.
							if(step.extra > 0)
							{
								enemyId = 9997;
							}
							else
							{
								enemyId = manager.SearchEnemyId(step.baseExp);
							}

							// An id of zero or below creates nothing and counts the step as
							// loaded.
							if(enemyId > 0)
							{
								if(EnemyPoolList.ContainsKey(enemyId))
								{
									loadedCnt++;
									continue;
								}

								EnemyCurrent = Instantiate(manager.EnemyPopBase) as QuestEnemy;
								EnemyCurrent.gameObject.SetActive(true);
								EnemyCurrent.transform.SetParent(manager.EnemyParent, false);
								EnemyCurrent.name = "Enemy_" + enemyId;
							
								EnemyCurrent.EnemyId  = enemyId;
								EnemyCurrent.IsFirst = true;
								manager.QuestDebugLog(">@>@>@>@> EnemyCreate EnemyCurrent.EnemyId " + EnemyCurrent.EnemyId);

								Action callbackInit = () =>
								{
									loadedCnt++;
								};
								EnemyCurrent.callbackInit = callbackInit;
								// The Init coroutine is not awaited here. Its completion reaches
								// the wait loop below through callbackInit.
								StartCoroutineSafe(EnemyCurrent.Init());

								// "key" is already added　という現象が発生していたので対応
								// データ不正をさけるために重複時は追加せず警告を出す
								if(!EnemyPoolList.ContainsKey(enemyId))
								{
									EnemyPoolList.Add(enemyId, EnemyCurrent);
								}
								else
								{
									LogHelper.LogWarning("@@@ duplicate enemyId = " + enemyId);
								}

								// Each cached enemy is put into its die state right after being
								// created and pooled.
								EnemyCurrent.SetDie();
							}
							else
								loadedCnt++;
						}
						// Yields each frame until every step has been counted, then runs the
						// callback once.
						while(loadedCnt < maxCnt) { yield return null; }

						//callback
						RsUtil.Call(callback);
					}
					else
					{
						//callback
						RsUtil.Call(callback);
					}
				}
			
			}
			else
			{
				
				// OLD API
			
				if(manager.questMissionStartData != null && manager.questMissionStartData.turn != null)
				{
					if(manager.questMissionStartData.turn.Count > 0)
					{
						int loadedCnt = 0;
						int maxCnt = manager.questMissionStartData.turn.Count;
					
						for(int i = 0; i < manager.questMissionStartData.turn.Count; i++)
						{
							// The old API takes the enemy id straight from each turn entry. An id
							// of zero or below counts as loaded, as in the new API.
							if(manager.questMissionStartData.turn[i].enemy > 0)
							{
								if(EnemyPoolList.ContainsKey(manager.questMissionStartData.turn[i].enemy))
								{
									loadedCnt++;
									continue;
								}

								EnemyCurrent = Instantiate(manager.EnemyPopBase) as QuestEnemy;
								EnemyCurrent.gameObject.SetActive(true);
								EnemyCurrent.transform.SetParent(manager.EnemyParent, false);
								EnemyCurrent.name = "Enemy_" + manager.questMissionStartData.turn[i].enemy;
							
								EnemyCurrent.EnemyId  = manager.questMissionStartData.turn[i].enemy;
								EnemyCurrent.IsFirst = true;
								manager.QuestDebugLog(">@>@>@>@> EnemyCreate EnemyCurrent.EnemyId " + EnemyCurrent.EnemyId);

								Action callbackInit = () => 
								{
									loadedCnt++;
								};
								EnemyCurrent.callbackInit = callbackInit;
								StartCoroutineSafe(EnemyCurrent.Init());
								// The ContainsKey check above already skips repeated ids, so this
								// add meets no duplicate key.
								EnemyPoolList.Add(manager.questMissionStartData.turn[i].enemy, EnemyCurrent);

								EnemyCurrent.SetDie();

							}
							else
								loadedCnt++;
						}
						while(loadedCnt < maxCnt) { yield return null; }
						//callback
						RsUtil.Call(callback);
					}
					else
					{
						//callback
						RsUtil.Call(callback);
					}
				}

				else
				{
					// This call runs once when there is no turn data.
					RsUtil.Call(callback);
				}
			}

			// The manager sees the pool only after loading has finished. A new-API run with no
			// step data stores an empty pool.
			manager.EnemyPoolList = EnemyPoolList;
			EnemyCurrent = null;
		}

		public void CreateRaidCache()
		{
		}

		/// <summary>
		/// The rank-up dialog is pooled for every quest type. The mine dialogs are pooled only for
		/// MINE_BEFORE or MINE.
		/// </summary>
		public void PoolDialog()
		{
			//ランクアップダイアログをプールしておきます
			RsGUIManager.PoolPrefabDialog<UIDialogQuestRankUp>("QuestUI/UIDialogQuestRankUp");

			if(manager.questType == QUEST_TYPE.MINE_BEFORE)
			{
				RsGUIManager.PoolPrefabDialog<UIDialogMineFound>("Mine/UIDialogMineFound");
			}
			if(manager.questType == QUEST_TYPE.MINE)
			{
				RsGUIManager.PoolPrefabDialog<UIDialogMineTimeOver>("Mine/UIDialogMineTimeOver");
			}
		}

		/// <summary>
		/// Needs manager.uiQuest. It waits for PopNextTurnObject, then, when a current enemy
		/// exists, lets one frame pass before SetStopPoint and another before SetIdle.
		/// </summary>
		public IEnumerator Setup()
		{
		
			//BGをズームアウトさせておく
			manager.uiQuest.BgZoomOut(0.5f, iTween.EaseType.spring);
			manager.uiQuest.ShowUI();

			yield return StartCoroutineSafe(manager.PopNextTurnObject());

			if(null != manager.EnemyCurrent)
			{
				yield return null;
				manager.EnemyCurrent.SetStopPoint();
				yield return null;
				manager.EnemyCurrent.SetIdle();
			}
		}
	}
	
	public enum eDOOR_POINT_RESULT
	{
		FILURE = 0,			// クリアせずに終わる
		DOORCLEAR_OR_RETIRE,// クリア・リタイア
	}

	#endregion //Proc/Init
}
