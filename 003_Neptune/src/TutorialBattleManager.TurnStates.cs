/*
 * Runs the tutorial quest's turn flow: starting or restarting a quest, playing or skipping the
 * opening, and moving through the per-turn states (move, appear, enemy battle, attack end, clear,
 * and event turns such as level-up, card select and raid appear). Each SetState method stores
 * questState and then hands off to animation or turn methods, and coroutines are started with
 * RsUtil.StartCoroutineSafe on this component. Most steps branch on IsNewAPI(): the new path reads
 * action types from m_questExecutionData and TurnObjectCurrent, and the old path reads event types
 * and clear data from questMissionStartData. A tap saves its frame in touchFrmCnt and either
 * starts the enemy battle at once or queues an attack in isAttackSceduled, which SetStateAppear
 * checks when the next turn appears. Every caller of SetStateEnemyBattle shown here also takes one
 * stamina, unless the quest is a story quest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class TutorialBattleManager : RsSingleton<TutorialBattleManager> {

	/// <summary>
	/// Always sets IsEndInitialize. When isOpSkip is true that is all it does, so nothing here
	/// moves to the next turn. Otherwise it snaps the camera to the Quest preset, zeroes the camera
	/// root's local position, shows the quest UI and calls NextTurn.
	/// </summary>
	private void EndOp(bool isOpSkip) {
		IsEndInitialize = true;

		if (isOpSkip == true) {
		} else {
			CameraObject.SetPreset(RsOrbitCamera.Preset.Quest);
			ObjectCameraRoot.transform.localPosition = Vector3.zero;
			uiQuest.ShowUI (false, true, true);

			AddLogForIlligalTurn(string.Empty);

			NextTurn();
		}
	}

	/// <summary>
	/// Skips the opening. It waits one frame, then stops and hides the quest info. It tweens both
	/// cameras and the camera root to their Quest-preset end values over skipTime and waits for the
	/// tweens to finish. Last it calls EndOp(false), which sets those same end values again
	/// instantly and then starts the first turn.
	/// </summary>
	IEnumerator co_OpeningSkip() {
		yield return null;
		
		this.uiQuest.questInfo.StopAnimation();
		this.uiQuest.questInfo.gameObject.SetActive(false);

		// One duration is used by every tween below and by the wait after them, so changing it
		// here keeps them all in step.
		float skipTime = 0.75f;

		// カメラモーション
		this.CameraObject.SetView(this.CameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Quest), skipTime, 0f, iTween.EaseType.easeInOutCubic);
		// Each view, distance and angle change is applied to both the main camera and the
		// background camera, with the same preset, duration and easing, so that the two move
		// together.
		this.BgCameraObject.SetView(this.BgCameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Quest), skipTime, 0f, iTween.EaseType.easeInOutCubic);
		this.CameraObject.SetDist(this.CameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Quest), skipTime, 0f, iTween.EaseType.easeInOutCubic);
		this.BgCameraObject.SetDist(this.BgCameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Quest), skipTime, 0f, iTween.EaseType.easeInOutCubic);
		this.CameraObject.SetAngle(this.CameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Quest), skipTime, 0f, iTween.EaseType.easeInOutCubic);
		this.BgCameraObject.SetAngle(this.BgCameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Quest), skipTime, 0f, iTween.EaseType.easeInOutCubic);

		// The root move carries a fixed iTween name so that StopByName can first stop any earlier
		// tween with that name on the root; otherwise two moves could run against each other.
		string id = "TweenCamera";
		iTween.StopByName(this.ObjectCameraRoot, id);
		iTween.MoveTo(this.ObjectCameraRoot, iTween.Hash("name", id, "position", Vector3.zero, "islocal", true, "time", skipTime, "easeType", iTween.EaseType.easeInOutCubic));

		this.uiQuest.ShowUI(true, true, true);

		// Waits slightly past skipTime (0.75 + 0.0001 s) so the tweens have ended, then one more
		// frame, before EndOp sets the final values.
		yield return new WaitForSeconds(skipTime+0.0001f);

		yield return null;
		
		this.EndOp(false);
	}

	/// <summary>
	/// Starts co_StartShortOp without waiting for it.
	/// </summary>
	private void StartShortOp() {
		RsUtil.StartCoroutineSafe(this, co_StartShortOp());
	}
	/// <summary>
	/// Plays the short quest-title opening. A battle counts as boss-only when the new API has an
	/// empty stepList, or when the old API's stageBossBattle equals 1. Boss-only battles set
	/// IsEndInitialize before the title animation. All other battles set it after the fixed wait
	/// and also turn the buttons on.
	/// </summary>
	private IEnumerator co_StartShortOp() {
		bool isBossBattle = false;
		if (IsNewAPI()) {
			if (m_questExecutionData.stepList.Count == 0) {
				isBossBattle = true;
			}
		} else {
			if (questMissionStartData.stageBossBattle == 1) {
				isBossBattle = true;
			}
		}
		if (isBossBattle) {
			IsEndInitialize = true;
		}

		this.uiQuest.questInfo.gameObject.SetActive(true);
		this.uiQuest.InitQuestTitleInfo();
		this.uiQuest.questInfo.StartAnimation();
		yield return new WaitForSeconds(2.0001f);

		if (!isBossBattle) {
			IsEndInitialize = true;
			this.uiQuest.SetButtonActive(true, true, true);
		}

		// During the tutorial, the first-play talk in co_WaitTutorial is awaited after the title.
		if (RsSingleton<TutorialManager>.Instance.IsTutorial == true) {
			yield return RsUtil.StartCoroutineSafe(this, co_WaitTutorial());
		}
	}

	/// <summary>
	/// Sets the frame rate to 60 and creates the raid-appear UI under the UI camera. It is created
	/// only the first time, because m_RaidAppear is reused while it still exists. It then plays
	/// ScreenBreak, passing RaidAppearInAnimComp and StartUIAnimation as its two callbacks.
	/// </summary>
	private void StartRaidAppear() {
		LogHelper.Log(">@>@>@>@> StartRaidAppear");
		Application.targetFrameRate = 60;

		if(m_RaidAppear == null) {
			m_RaidAppear = RsGUIManager.CreateUI("Animation/UIAnimationRaidAppear_normal", RsGUIManager.uiCamera.gameObject).GetComponent<UIAnimationRaidAppearBase>();
		}

		m_RaidAppear.gameObject.SetActive(true);
		RsSingleton<ScreenBreak>.Instance.Play(true, RaidAppearInAnimComp, StartUIAnimation, null, null);
	}
	/// <summary>
	/// Left empty; it only fills a callback slot of ScreenBreak.Play.
	/// </summary>
	private void RaidAppearInAnimComp() {
	}
	/// <summary>
	/// Hides the quest objects, the quest UI and the background panel, then plays the raid-appear
	/// animation with DestroyRaidAppearAnimation as its end callback. After that it moves the
	/// tutorial on, finalizes the quest and starts the raid.
	/// </summary>
	private void StartUIAnimation() {
		this.QuestObjectParent.SetActive(false);
		this.uiQuest.HideUI (false, true, true);
		this.uiQuest.panelBg.gameObject.SetActive (false);
		m_RaidAppear.gameObject.SetActive(true);
		m_RaidAppear.PlayAnimation(DestroyRaidAppearAnimation);
		// Cleared here, before co_DestoryRaidAppearAnimation polls it. A value left true from
		// earlier would let the animation object be destroyed before the new completion.
		masterDataManager.questWork.IsCompRaidAppear = false;
		RsSingleton<TutorialManager>.Instance.QuestTutorialAfterNext();
		FinalizeQuest (true);

		TutorialRaidBattleManager.InitRaid(true, true);
	}

	private void DestroyRaidAppearAnimation() {
		RsUtil.StartCoroutineSafe(this, co_DestoryRaidAppearAnimation());
	}

	/// <summary>
	/// Polls TutorialRaidBattleManager.StartRaidAppear once per frame until it returns true, then
	/// calls RaidPeear1st. Next it waits each frame for IsCompRaidAppear, and only then destroys
	/// the animation object after 0.1 s.
	/// </summary>
	private IEnumerator co_DestoryRaidAppearAnimation() {
		while(TutorialRaidBattleManager.StartRaidAppear() == false) {
			yield return null;
		}
		RsSingleton<TutorialRaidBattleManager>.Instance.RaidPeear1st();

		while(!masterDataManager.questWork.IsCompRaidAppear) {
			yield return null;
		}

		Destroy(m_RaidAppear.gameObject, 0.1f);
	}
		
	/// <summary>
	/// Resets the turn counters and addGoldMedal, turns the quest objects on, stores the quest type
	/// and clears m_isCloseShutter. It then starts the Init coroutine with the skip flag, without
	/// waiting for it.
	/// </summary>
	public void StartQuest(QUEST_TYPE type, bool isOpSkip = false)
	{
		LogHelper.Log("@@ turn Reset!!!!");
		// PlayerAttackEnd returns early while this value is negative, so an attack end that
		// arrives before the first turn is ignored.
		this.m_CurrentTurn = -1;	// OPが始まったタイミングで強制的に次のターンから行われるように
		this.m_StartTurn = 1;
		addGoldMedal = 0;
		this.QuestObject.SetActive(true);
		this.QuestObjectParent.SetActive(true);

		questType = type;

		m_isCloseShutter = false;

		RsUtil.StartCoroutineSafe(this, Init(isOpSkip));
	}

	/// <summary>
	/// A restart always skips the opening. A quest type of NONE is logged and replaced with WORLD,
	/// so StartQuest never receives NONE from here.
	/// </summary>
	public void ReStartQuest()
	{
		if(this.questType == QUEST_TYPE.NONE)
		{
			LogHelper.LogWarning("Invalid QuestType");
			questType = QUEST_TYPE.WORLD;
		}

		this.StartQuest(questType, true);
	}

	/// <summary>
	/// The setter logs the old and new value before storing, and every state change in this file
	/// goes through it.
	/// </summary>
	public QUEST_STATE questState {
		set {
			LogHelper.Log ("@@@ QuestState Changed [" + _questState + " >> " + value);
			_questState = value;
		}
		get {
			return this._questState;
		}
	}

	/// <summary>
	/// True when m_CurrentTurn + 2 equals stepCount and the action type is CARD_CHOICE. For
	/// example, with stepCount 5 this holds only when m_CurrentTurn is 3.
	/// </summary>
	private bool IsFaceToCard() {
		return m_CurrentTurn + 2 == m_questExecutionData.stepCount && m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE;
	}

	/// <summary>
	/// Plays the first-play talk only while the QUEST_FIRST_PLAY flag is unset. It waits each frame
	/// until the talk callback clears waitting, then sets the flag so the talk never plays again.
	/// The callback's int argument is ignored.
	/// </summary>
	private IEnumerator co_WaitTutorial() {
		bool waitting = true;
		if (!RsSingleton<TutorialManager>.Instance.GetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.QUEST_FIRST_PLAY)) {
			TutorialManager.PlaySceneTalk(uiQuest.transform, "TALK_QUEST_FIRST_PLAY", delegate( int x) {
				waitting = false;
			});
			
			while (waitting) {yield return null;}
			RsSingleton<TutorialManager>.Instance.SetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.QUEST_FIRST_PLAY, true);
		}
	}

	/// <summary>
	/// Stores MOVE and calls SetRun(false), except in a boss-only battle (new API:
	/// IsOnlyBossBattle; old API: stageBossBattle equals 1). After one frame it starts
	/// PopNextTurnObject without waiting for it.
	/// </summary>
	private IEnumerator SetStateMove() {
		this.questState = QUEST_STATE.MOVE;

		if (IsNewAPI()) {
			if (!IsOnlyBossBattle) {
				MyCharacter.SetRun(false);
			}
		} else {
			if (questMissionStartData.stageBossBattle != 1) {
				MyCharacter.SetRun(false);
			}
		}
		yield return null;
		RsUtil.StartCoroutineSafe(this, PopNextTurnObject());
	}

	/// <summary>
	/// Turns the buttons on in the (true, true, false) pattern, stores ENEMY_BATTLE, sends the
	/// enemy running to the player and starts the player's attack with isQuestFinishFlag. Stamina
	/// is not changed here; each caller does that.
	/// </summary>
	private void SetStateEnemyBattle() {
		DebugLog("SetStateEnemyBattle");

		QuestDebugLog(">@>@>@>@> ===== SetStateEnemyBattle");
        uiQuest.SetButtonActive(true, true, false);
		this.questState = QUEST_STATE.ENEMY_BATTLE;
		EnemyCurrent.SetRunToPlayer();
		RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
		MyCharacter.SetStartAttack(isQuestFinishFlag);
	}

	/// <summary>
	/// A raid appearance reuses the CLEAR state. The character idles for one frame before the raid
	/// sequence starts.
	/// </summary>
	private IEnumerator SetStateRaidAppear() {
		this.questState = QUEST_STATE.CLEAR;
		MyCharacter.SetIdle();
		yield return null;
		
		StartRaidAppear();
	}

	/// <summary>
	/// Only the old API stores CLEAR here. Yielding the returned coroutine makes this method wait
	/// until LevelUpAnimation has finished.
	/// </summary>
	private IEnumerator SetStateLevelup() {
		if (!IsNewAPI()) {
			this.questState = QUEST_STATE.CLEAR;
		}
		yield return null;

		AddLogForIlligalTurn(string.Empty);

		yield return RsUtil.StartCoroutineSafe(this, LevelUpAnimation());
	}

	/// <summary>
	/// MoveToBack is started but not awaited, so it runs while the card pop is placed at a fixed
	/// position and shown. One frame later the card pop is moved with the middle-result type, and
	/// CardAppear is its end callback.
	/// </summary>
	private IEnumerator SetStateCardSelect() {
		if (!IsNewAPI()) {
			this.questState = QUEST_STATE.CLEAR;
		}
		yield return null;
		RsUtil.StartCoroutineSafe(this, MoveToBack());
		uiQuest.cardPop.transform.localPosition = new Vector3(480.0f, 188.0f, 0.0f);
		uiQuest.cardPop.SetActive(true);
		yield return null;

		AddLogForIlligalTurn("SetStateCardSelect");
		uiQuest.MoveCardPop(GetMiddleResult(), CardAppear);
	}

	/// <summary>
	/// The new-API check here is made on the BattleManager singleton, not on this class. New API:
	/// more than one action gives CARD_GOLD; otherwise the first action decides, so an empty list
	/// would throw on the index. Old API: the event action's dropItem decides.
	/// </summary>
	private UIScreenTutorialQuestBattle.TOGGLE_MIDDLE_RESULT GetMiddleResult() {
		if (RsSingleton<BattleManager>.Instance.IsNewAPI()) {
			List<uQuestActionData> actionDataList = CardObject.QuestAction;
			if (actionDataList.Count>1) {
				return UIScreenTutorialQuestBattle.TOGGLE_MIDDLE_RESULT.CARD_GOLD;
			}
			
			uQuestActionData actionData = actionDataList[0];
			return GetMiddleResultType(actionData.assetCategoryId, actionData.assetValue);
		} else {
			uQuestMissionEventAction eventAction = CardObject.EventAction;
			uQuestRewardData rewardData = eventAction.dropItem;
			return GetMiddleResultType(rewardData.assetCategoryId, rewardData.assetValue);
		}
	}


	/// <summary>
	/// Only the STAMINA category is mapped further: an assetValue of 1 gives AP_FAR, and any other
	/// value, for example 3, gives BP_FAR. Every other category gives CARD_SILVER.
	/// </summary>
	private UIScreenTutorialQuestBattle.TOGGLE_MIDDLE_RESULT GetMiddleResultType(int assetCategoryId, int assetValue) {
		switch ((masterDataManager.eAssetCategory)assetCategoryId) {
		case masterDataManager.eAssetCategory.STAMINA:
            bool isFar = true;
            if ( assetValue == 1 )
                isFar = false;
            if ( isFar )
            return UIScreenTutorialQuestBattle.TOGGLE_MIDDLE_RESULT.BP_FAR;
            return UIScreenTutorialQuestBattle.TOGGLE_MIDDLE_RESULT.AP_FAR;
		default:
			return UIScreenTutorialQuestBattle.TOGGLE_MIDDLE_RESULT.CARD_SILVER;
		}
	}


	/// <summary>
	/// Old API stores CLEAR. The character idles, and the method waits for co_WaitEndTurnAPI(false)
	/// to finish before APEmpty runs.
	/// </summary>
	private IEnumerator SetStateNoAP() {
		if (!IsNewAPI()) {
			this.questState = QUEST_STATE.CLEAR;
		}
		MyCharacter.SetIdle();
		yield return null;

		yield return RsUtil.StartCoroutineSafe(this, co_WaitEndTurnAPI(false));

		AddLogForIlligalTurn(string.Empty);
		APEmpty();
	}

	/// <summary>
	/// Same order as the other event states: CLEAR for the old API only, one frame, then the
	/// appearance.
	/// </summary>
	private IEnumerator SetStateExtraAppear() {
		if (!IsNewAPI()) {
			this.questState = QUEST_STATE.CLEAR;
		}
		yield return null;

		ExtraAppear();
	}

	private IEnumerator SetStateJokerAppear() {
		if (!IsNewAPI()) {
			this.questState = QUEST_STATE.CLEAR;
		}
		yield return null;

		JokerAppear();
	}

    // END ボスとのバトルが終わった = クリアまたはボスを倒したまたはプレイヤー死んだ
    // ボスクリアAPIを呼びゲームを終了させる(リザルト)
	private IEnumerator SetStateClear()
	{
		QuestDebugLog("SetStateClear - m_CurrentTurn : " + m_CurrentTurn);
		this.questState = QUEST_STATE.CLEAR;

		// New API. A story quest takes the epilogue movie list from this turn's clearData if it
		// has one. A door quest hands off to SetStateDoorPt and stops here. QUEST_CLEAR and
		// BOSS_BATTLE each await AccessClear before going on; any other action type only gets the
		// CLEAR state.
		if (IsNewAPI()) {
			if (this.questType == QUEST_TYPE.STORY) {
				
				if (questMissionStartData.turn[m_CurrentTurn].clearData.storyQuestMovieIdList != null) {
					epilogueIdList = questMissionStartData.turn[m_CurrentTurn].clearData.storyQuestMovieIdList;
				}
			} else if (this.questType == QUEST_TYPE.DOOR) {
				RsUtil.StartCoroutineSafe(this, this.SetStateDoorPt());
				yield break;
			}

			if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE) {
				MyCharacter.SetIdle();
			}

			if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR) {
				MyCharacter.SetRun(true);
				// DoMove is started, not awaited, so the clear run plays while AccessClear runs.
				MyCharacter.DoMove(new Vector3(9.0f, 0, 0), 0.5f, 0.0f, true, MyCharacter.EndClearRun, iTween.EaseType.spring);
			
				yield return AccessClear ();
				ClearQuest();
			}
			else if (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE) {
				yield return AccessClear ();
				yield return RsUtil.StartCoroutineSafe(this, MoveToBack());
				// MoveToBack is awaited here, so the area boss appears only after the move back
				// has finished.
				StartAreaBossAppear ();
			}

		} else {
			// Old API. nextStatus from this turn's clearData picks the branch, and
			// co_WaitEndTurnAPI is awaited before either one. OPEN_MISSION runs the character
			// forward and clears the quest. Either boss status idles first, then moves back and
			// starts the area boss. Any other status ends after the wait.
			m_nextStatus = questMissionStartData.turn[m_CurrentTurn].clearData.nextStatus;
			if (questMissionStartData.turn[m_CurrentTurn].clearData.storyQuestMovieIdList != null) {
				epilogueIdList = questMissionStartData.turn[m_CurrentTurn].clearData.storyQuestMovieIdList;
			}

			if (m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE
				|| m_nextStatus == uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE) {
				MyCharacter.SetIdle();
			}

			yield return RsUtil.StartCoroutineSafe(this, co_WaitEndTurnAPI(false));

			if (m_nextStatus == uQuestMissionClearData.eNextStatus.OPEN_MISSION) {
				MyCharacter.DoMove(new Vector3(9.0f, 0, 0), 0.5f, 0.0f, true, MyCharacter.EndClearRun, iTween.EaseType.spring);

				ClearQuest();
			} else if (m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE
				|| m_nextStatus == uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE) {
				yield return RsUtil.StartCoroutineSafe(this, MoveToBack());
				StartAreaBossAppear();
			}
		}
	}

	/// <summary>
	/// Ignored until the first turn has begun. Otherwise it stores ATTACK_END and ends the turn.
	/// </summary>
	public void PlayerAttackEnd() {
		QuestDebugLog(">@>@>@>@> PlayerAttackEnd - m_CurrentTurn : " + this.m_CurrentTurn);
		QuestDebugLog(">@>@>@>@> PlayerAttackEnd - questState : " + this.questState);

		if (this.m_CurrentTurn < 0) return;

		this.questState	= QUEST_STATE.ATTACK_END;
		AddLogForIlligalTurn("PlayerAttackEnd");
		EndTurn();
	}

	/// <summary>
	/// Stores APPEAR, sets up the buttons and the character for this turn's kind, then decides
	/// whether the enemy battle starts now. Event turns start when auto mode is on, a tap is
	/// queued, or the last tap was in this frame or the one before. Plain turns start only on auto
	/// mode or a queued tap. If nothing starts, the enemy idles until OnTapAction starts the
	/// battle.
	/// </summary>
	private void SetStateAppear() {
		QuestDebugLog(">@>@>@>@> SetStateAppear");
		
		this.questState = QUEST_STATE.APPEAR;

		if (IsNewAPI()) {
			QuestDebugLog(">@>@>@>@> SetStateAppear - TurnObjectCurrent.actionType : " + TurnObjectCurrent.actionType);
			// EXIT is the plain fight turn. Auto mode gives (false, true, false), a queued tap
			// (true, true, false), and otherwise all three buttons are on.
			if (TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.EXIT) {
				if (this.isAutoAttackMode) {
					uiQuest.SetButtonActive(false, true, false);
				}
				else if (this.isAttackSceduled) {
					uiQuest.SetButtonActive(true, true, false);
				}
				else {
					uiQuest.SetButtonActive(true, true, true);
				}
				
				if (!IsAutoAttack) {
					MyCharacter.SetIdle(); // 移動か戦闘開始まで待機状態
				}
			} else {
				// The listed event action types turn all three buttons on; any other non-EXIT type
				// turns all three off.
				if (TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR 
				    && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR 
				    && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR 
				    && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE 
				    && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.LEVEL_UP 
				    && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.AP_EMPTY 
				    && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE 
				    && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.MINE_APPEAR
				    && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.QUEST_WARP
				    && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.MINE_APPEAR
				    && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.ERRAND_SUBSPACE
				    && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.DOOR_PT
				    && TurnObjectCurrent.actionType != uQuestExecutionDataBase.eQuestActionType.JOKER_APPEAR) {
					uiQuest.SetButtonActive(false, false, false);
				} else {
					uiQuest.SetButtonActive(true, true, true);
				}
				MyCharacter.SetIdle(); // 移動か戦闘開始まで待機状態
			}
			
			switch (TurnObjectCurrent.actionType) {
			case uQuestExecutionDataBase.eQuestActionType.AP_EMPTY:
			case uQuestExecutionDataBase.eQuestActionType.LEVEL_UP:
			case uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR:
			case uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE:
			case uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR:
			case uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR:
			case uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE:
				// Tap grace window: if the last tap was on frame 100 and this runs on frame 100 or
				// 101, the battle starts; on frame 102 it waits. This branch leaves
				// isAttackSceduled unchanged.
				if (this.isAutoAttackMode
				    || this.isAttackSceduled
				    || this.touchFrmCnt == Time.frameCount
				    || this.touchFrmCnt == Time.frameCount - 1)
				{
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
					this.SetStateEnemyBattle();
					if (this.questType != QUEST_TYPE.STORY) {
						// Stamina is lowered by one and the AP display is set to the new value.
						masterDataManager.Instance.UserStatus.playerInfo.stamina -= 1;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				}
				else
				{
					EnemyCurrent.SetIdle();	// タイミング合わせ待ち
				}
				break;
			default:
				if (this.isAutoAttackMode
				    || this.isAttackSceduled)
				{
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
					this.SetStateEnemyBattle();
					// Clears the queued tap so that it is used by this one battle only.
					this.isAttackSceduled = false;
					if (this.questType != QUEST_TYPE.STORY) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina -= 1;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				}
				else
				{
					EnemyCurrent.SetIdle();	// タイミング合わせ待ち
				}
				break;
			}
		} else {
			// NONE and TEMP are the normal fight turns; they set the buttons from the
			// auto and queued tap state.
			if (this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.NONE 
			    || this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.TEMP) {
				if (this.isAutoAttackMode) {
					uiQuest.SetButtonActive(false, true, false);
				}
				else if (this.isAttackSceduled) {
					uiQuest.SetButtonActive(true, true, false);
				}
				else {
					uiQuest.SetButtonActive(true, true, true);
				}
				
				if (!IsAutoAttack) {
					MyCharacter.SetIdle(); // 移動か戦闘開始まで待機状態
				}
			} else {
				// The listed old-API event types turn all three buttons on; any other event type
				// turns all three off.
				if (TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.RAID_APPEAR 
				    && TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.RARERAID_APPEAR 
				    && TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.ALLOY_APPEAR
				    && TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.CLEAR
				    && TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.LEVELUP
				    && TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.NO_AP
				    && TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.DROP_ITEM
				    && TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.EXTRA_APPER
				    && TurnObjectCurrent.eventType != uQuestMissionTurnData.eEventType.JOKER_APPEAR) {
					uiQuest.SetButtonActive(false, false, false);
				} else {
					uiQuest.SetButtonActive(true, true, true);
				}
				MyCharacter.SetIdle(); // 移動か戦闘開始まで待機状態
			}
			
			// Old API. Every raid, drop, no-AP, level-up, clear, extra and joker event uses the
			// same grace-window rule. MINE_APPEAR, DIMENSION_APPEAR and METAL_RASH_APPEAR do
			// nothing here, so neither the battle nor the enemy's idle is set for them.
			switch (this.TurnObjectCurrent.eventType) {
			case uQuestMissionTurnData.eEventType.RAID_APPEAR:
			case uQuestMissionTurnData.eEventType.RARERAID_APPEAR:
			case uQuestMissionTurnData.eEventType.FULLMOONRAID_APPEAR:
				if (this.isAutoAttackMode
				    || this.isAttackSceduled
				    || this.touchFrmCnt == Time.frameCount
				    || this.touchFrmCnt == Time.frameCount - 1)
				{
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
					this.SetStateEnemyBattle();
					if (this.questType != QUEST_TYPE.STORY) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina -= 1;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				}
				else
				{
					EnemyCurrent.SetIdle();	// タイミング合わせ待ち
				}
				break;
			case uQuestMissionTurnData.eEventType.DROP_ITEM:
				if (this.isAutoAttackMode
				    || this.isAttackSceduled
				    || this.touchFrmCnt == Time.frameCount
				    || this.touchFrmCnt == Time.frameCount - 1)
				{
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
					this.SetStateEnemyBattle();
					if (this.questType != QUEST_TYPE.STORY) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina -= 1;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				}
				else
				{
					EnemyCurrent.SetIdle();	// タイミング合わせ待ち
				}
				break;
			case uQuestMissionTurnData.eEventType.NO_AP:
				if (this.isAutoAttackMode
				    || this.isAttackSceduled
				    || this.touchFrmCnt == Time.frameCount
				    || this.touchFrmCnt == Time.frameCount - 1)
				{
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
					this.SetStateEnemyBattle();
					if (this.questType != QUEST_TYPE.STORY) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina -= 1;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				}
				else
				{
					EnemyCurrent.SetIdle();	// タイミング合わせ待ち
				}
				break;
			case uQuestMissionTurnData.eEventType.LEVELUP:
				if (this.isAutoAttackMode
				    || this.isAttackSceduled
				    || this.touchFrmCnt == Time.frameCount
				    || this.touchFrmCnt == Time.frameCount - 1)
				{
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
					this.SetStateEnemyBattle();
					if (this.questType != QUEST_TYPE.STORY) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina -= 1;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				}
				else
				{
					EnemyCurrent.SetIdle();	// タイミング合わせ待ち
				}
				break;
			case uQuestMissionTurnData.eEventType.CLEAR:
				if (this.isAutoAttackMode
				    || this.isAttackSceduled
				    || this.touchFrmCnt == Time.frameCount
				    || this.touchFrmCnt == Time.frameCount - 1)
				{
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
					this.SetStateEnemyBattle();
					if (this.questType != QUEST_TYPE.STORY) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina -= 1;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				}
				else
				{
					EnemyCurrent.SetIdle();	// タイミング合わせ待ち
				}
				break;
			case uQuestMissionTurnData.eEventType.EXTRA_APPER:
				if (this.isAutoAttackMode
				    || this.isAttackSceduled
				    || this.touchFrmCnt == Time.frameCount
				    || this.touchFrmCnt == Time.frameCount - 1)
				{
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
					this.SetStateEnemyBattle();
					if (this.questType != QUEST_TYPE.STORY) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina -= 1;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				}
				else
				{
					EnemyCurrent.SetIdle();	// タイミング合わせ待ち
				}
				break;
			case uQuestMissionTurnData.eEventType.MINE_APPEAR:
				break;
			case uQuestMissionTurnData.eEventType.DIMENSION_APPEAR:
				break;
			case uQuestMissionTurnData.eEventType.METAL_RASH_APPEAR:
				break;
			case uQuestMissionTurnData.eEventType.JOKER_APPEAR:
				if (this.isAutoAttackMode
				    || this.isAttackSceduled
				    || this.touchFrmCnt == Time.frameCount
				    || this.touchFrmCnt == Time.frameCount - 1)
				{
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
					this.SetStateEnemyBattle();
					if (this.questType != QUEST_TYPE.STORY) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina -= 1;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				}
				else
				{
					EnemyCurrent.SetIdle();	// タイミング合わせ待ち
				}
				break;
			// Plain turns such as NONE and TEMP start only on auto mode or a queued tap, and use
			// it up.
			default:
				if (this.isAutoAttackMode
				    || this.isAttackSceduled)
				{
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
					this.SetStateEnemyBattle();
					this.isAttackSceduled = false;
					if (this.questType != QUEST_TYPE.STORY) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina -= 1;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				}
				else
				{
					EnemyCurrent.SetIdle();	// タイミング合わせ待ち
				}
				break;
			}
		}
	}

    /// <summary>
    /// Reads the current turn object's action type, or falls back to m_questExecutionData when
    /// there is no turn object.
    /// </summary>
    uQuestExecutionDataBase.eQuestActionType ActionType
    {
        get
        {
            if (TurnObjectCurrent != null)
            {
                return TurnObjectCurrent.actionType;
            }
            return m_questExecutionData.actionType;
        }
    }

	/// <summary>
	/// The frame is saved first, in every state, so that SetStateAppear's grace window can find a
	/// tap even when this call does nothing else. A tap during APPEAR starts the battle at once,
	/// and one during MOVE or ENEMY_BATTLE is queued. In any other state only the frame is saved.
	/// </summary>
	public void OnTapAction() {
		QuestDebugLog("OnTapAction - questState : " + this.questState);
        touchFrmCnt = Time.frameCount;
		QuestDebugLog("OnTapAction - touchFrmCnt : " + touchFrmCnt);
		
		if (IsNewAPI()) {
			QuestDebugLog("OnTapAction - TurnObjectCurrent.actionType : " + (TurnObjectCurrent == null ? "<null>" : TurnObjectCurrent.actionType.ToString()));
			if(this.questState == QUEST_STATE.APPEAR)
			{
				QuestDebugLog("OnTapAction - APPEAR");
				RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
				this.SetStateEnemyBattle();
				if (this.questType != QUEST_TYPE.STORY) {
					masterDataManager.Instance.UserStatus.playerInfo.stamina -= 1;
					uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
				}
			}
			else if(this.questState == QUEST_STATE.MOVE || this.questState == QUEST_STATE.ENEMY_BATTLE)
			{
				QuestDebugLog("OnTapAction - MOVE : ENEMY_BATTLE");
				this.isAttackSceduled = true;
			}
		} else {
			// Old API. During APPEAR only the listed event types start the battle, so a TEMP turn,
			// for example, falls through, and because the state is still APPEAR nothing else
			// happens.
			if(this.questState == QUEST_STATE.APPEAR)
			{
				if (this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.NONE 
				    || this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RAID_APPEAR 
				    || this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RARERAID_APPEAR 
				    || this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.FULLMOONRAID_APPEAR
				    || this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.CLEAR
				    || this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.LEVELUP
				    || this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.NO_AP
					|| this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.DROP_ITEM
				    || this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.EXTRA_APPER
				    || this.TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.JOKER_APPEAR)
				{
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
					this.SetStateEnemyBattle();
					if (this.questType != QUEST_TYPE.STORY) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina -= 1;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
					// Needed because SetStateEnemyBattle has just changed the state to
					// ENEMY_BATTLE; without the return, the check below would also queue a second
					// attack.
					return;
				}
			}

			if (this.questState == QUEST_STATE.MOVE || this.questState == QUEST_STATE.ENEMY_BATTLE)
			{
				this.isAttackSceduled = true;
			}
		}
	}
	
	/// <summary>
	/// Ignored once the boss is dead. During the boss's first attack the press is only recorded in
	/// m_isFirstBBBtnPush. Otherwise the player's boss attack starts with IsBossFinish.
	/// </summary>
	public void OnTapBossBattleAction() {
		if (IsBossDeath == true) {
			return;
		}

		if (IsBossFirstAttack == true) {
			m_isFirstBBBtnPush = true;
			return;
		}
		MyCharacter.SetBossAttack(IsBossFinish);
	}

}
