/*
 * Runs the per-turn quest state machine for BattleManager. Each SetState coroutine records
 * questState (some only on the old API path), waits a frame, then starts the animation or server
 * coroutine for that turn. IsNewAPI picks the data shape: m_questExecutionData with actionType, or
 * questMissionStartData turns with eventType. SetStateAppear and OnTapAction decide when a turn
 * moves into enemy battle, using auto-attack, a scheduled tap, or a tap in the current or previous
 * frame. On that move they lower local stamina for quest types other than STORY, DOOR and MINE.
 * PlayerAttackEnd closes a turn through EndTurn and co_EndTurn.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class BattleManager : RsSingleton<BattleManager>
{
	/// <summary>
	/// Fetches detail for the first action's raid boss and uses it to choose which appear-animation
	/// prefab to build. It then starts the screen-break effect and, after one frame, finalizes and
	/// hides the quest UI without waiting for the effect to finish.
	/// </summary>
	private IEnumerator StartRaidAppear()
	{
		QuestDebugLog(">@>@>@>@> StartRaidAppear");
		
		Application.targetFrameRate = 60;

		APIRequestRaidBossDetail request = new APIRequestRaidBossDetail();
		// Only action[0] is read, so the execution data must hold at least one action.
		request.raidbossIds = new int[] { m_questExecutionData.action[0].raidBossId };
		yield return APIAgent.Instance.AccessHidden<uRaidbossDetailList>(request,
			(uRaidbossDetailList res) =>
			{
				// The boss's appearsCode is appended to the prefab path. When the list is null or
				// empty the prefab falls back by action type: RAID_APPEAR gets the normal prefab
				// and every other type gets the rare one.
				string resource = string.Empty;
				if( null != res.raidbossList && res.raidbossList.Count > 0 )
				{
					resource = "Animation/UIAnimationRaidAppear_" + res.raidbossList[0].appearsCode;
				}
				else if(m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR) {
					resource = "Animation/UIAnimationRaidAppear_normal";
				}
				else {
					resource = "Animation/UIAnimationRaidAppear_rare";
				}
				// The error callback is empty, so on a failed request this assignment does not run
				// and m_RaidAppear is not set by this call.
				m_RaidAppear = RsGUIManager.CreateUI(resource, RsGUIManager.uiCamera.gameObject).GetComponent<UIAnimationRaidAppearBase>();
			},
			(APIError error)=>
			{
			}
		);

		// ScreenBreak receives StartAPIConnectionRaid and StartRaidUIAnimation as callbacks. Play
		// is not yielded, so this coroutine carries on while the effect runs.
		RsSingleton<ScreenBreak>.Instance.Play( true
	                                       , () => { StartAPIConnectionRaid(); }
	                                       , null
	                                       , () => { StartRaidUIAnimation(); }
	                                       , null);

		yield return null;
		// FinalizeQuest(true) runs one frame after the effect starts, and the quest UI is hidden
		// only after it.
		FinalizeQuest(true);

		uiQuest.ReqHide(true, false);
	}

	private void StartAPIConnectionRaid() {
		// Cleared before the coroutine starts, so the raid access reads as pending until
		// ExecuteAPIConnection sets the flag again at its end.
		isFinishAPIRaid = false;
		RsUtil.StartCoroutineSafe(this, ExecuteAPIConnection());
	}

	/// <summary>
	/// Runs the type-specific raid access first, then the shared raid requests built by
	/// BattleManagerApi from the same execution data.
	/// </summary>
	private IEnumerator ExecuteAPIConnection() {
		// Raid 種別毎に execution の内容が異なるため
		// ここで処理を分ける
		if(m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR) {			
			yield return AccessAreaRaid();
		}
		else if(m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR) {
			yield return AccessRareRaid();
		}
		else {
			// An unexpected type only logs a warning. It still falls through to the shared raid
			// requests below.
			LogHelper.LogWarning("Invalid Action Type : " + m_questExecutionData.actionType);
		}

		List<APIRequestBase> raidRequestList = BattleManagerApi.CreateRequestRaid(m_questExecutionData);

		// The uRaidbossInfo response is ignored here, and failures go to OnError_QuestExecuteSave.
		yield return APIAgent.Instance.AccessHidden<uRaidbossInfo>(raidRequestList
                                                         , (uRaidbossInfo res) => { }
                                                         , OnError_QuestExecuteSave
                                               				);
        // Set once the AccessHidden yield has returned.
        isFinishAPIRaid = true;
	}

	//クエスト開始
	public void StartQuest(QUEST_TYPE type, bool isOpSkip = false){
		LogHelper.Log("@@ turn Reset!!!!");
        // -1 marks that no turn has begun, and PlayerAttackEnd ignores calls while the value is
        // negative.
        m_CurrentTurn = -1;
        m_StartTurn = 1;
        addGoldMedal = 0;

        //バトルオブジェクトを設定
        QuestObject.SetActive (true);
		QuestObjectParent.SetActive (true);

		// The previous questType must be saved before it is overwritten on the next line. Swapping
		// these two lines would store the new type as the previous one.
		masterDataManager.questWork.PreQuestType = questType;
		questType = type;

		m_isCloseShutter = false;
		// The quest scene is built by Init, and isOpSkip is passed through to it.
		RsUtil.StartCoroutineSafe(this, Init(isOpSkip));
	}

    ///<summary>
    ///クエストをリトライして、クエストを最初から描きなおす.
    ///</summary>
    public void ReStartQuest(){
		// A quest left as OTHER is restarted as WORLD. The restart passes true, so it takes the
		// same isOpSkip path as a skipped opening.
		if( QUEST_TYPE.OTHER == questType ){
			LogHelper.LogWarning( "Invalid QuestType" );
			questType = QUEST_TYPE.WORLD;
		}
		StartQuest(questType, true);
    }

    // 状態設定
    public QUEST_STATE questState {
		get { return _questState; }
		// Every state change made through this setter is logged with its old and new value before
		// being stored.
		set {
			LogHelper.Log( "@@@ QuestState Changed [" + _questState + " >> " + value );

			_questState = value; } }

	private bool IsFaceToCard(){
		// True only for a CARD_CHOICE execution when m_CurrentTurn is two less than stepCount. For
		// example, a stepCount of 5 gives true at m_CurrentTurn 3.
		if((m_CurrentTurn + 2) == m_questExecutionData.stepCount
		   && m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE){
			return true;
		}
		return false;
	}
	
	// ルート進行状態
	private IEnumerator SetStateMove()
	{
		questState = QUEST_STATE.MOVE;
		
		// The player stops running under different conditions per API: on the new API only when
		// IsOnlyBossBattle, on the old API whenever stageBossBattle is not 1.
		if(IsNewAPI()) {
			if(IsOnlyBossBattle) {
				MyCharacter.SetRun(false);
			}
		}
		else {
			if( this.questMissionStartData.stageBossBattle != 1)
				MyCharacter.SetRun(false); 
		}

		yield return null;
		// PopNextTurnObject starts only after one frame has passed in MOVE state.
		RsUtil.StartCoroutineSafe(this, PopNextTurnObject());		
	}

	//ボスバトル・エネミーバトル状態
	private void SetStateEnemyBattle()
	{
		DebugLog ("SetStateEnemyBattle");
		QuestDebugLog(">@>@>@>@> ===== SetStateEnemyBattle");
		
		// Enters ENEMY_BATTLE: sets the button layout, sends the current enemy toward the player,
		// and starts the player's attack using isQuestFinishFlag.
		uiQuest.SetButtonActive(true, true, false);
		questState = QUEST_STATE.ENEMY_BATTLE;
		
		EnemyCurrent.SetRunToPlayer();
		
		RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn (string.Empty);
		MyCharacter.SetStartAttack(isQuestFinishFlag);
	}

	//レイドアピアー状態
	private IEnumerator SetStateRaidAppear()
	{
		// Records CLEAR rather than a raid-specific state and idles the player. The raid sequence
		// starts on the following frame.
		questState = QUEST_STATE.CLEAR;
		MyCharacter.SetIdle ();
		yield return null;
		
		RsUtil.StartCoroutineSafe(this, StartRaidAppear());
	}

	
	//レベルアップ演出状態
	private IEnumerator SetStateLevelup()
	{
		// On the new API questState is left unchanged. This method waits for LevelUpAnimation to
		// end before it finishes.
		if(!IsNewAPI()) {
			questState = QUEST_STATE.CLEAR;
		}
		yield return null;
		AddLogForIlligalTurn (string.Empty);
		
		yield return RsUtil.StartCoroutineSafe(this, LevelUpAnimation());
	}

	//カード選択状態
	private IEnumerator SetStateCardSelect()
	{
		if(!IsNewAPI()) {
			questState = QUEST_STATE.CLEAR;
		}
		yield return null;

		// MoveToBack is started but not awaited, so the card popup is set up while the player is
		// still moving back.
		RsUtil.StartCoroutineSafe(this, MoveToBack());

		// The popup is placed at a fixed local position before activation, then moved next frame
		// with the chosen result and CardAppear as its callback.
		isCardPlaying = true;
		uiQuest.cardPop.transform.localPosition = new Vector3(480f,188f,0);
		uiQuest.cardPop.SetActive(true);
		
		yield return null;
		
		AddLogForIlligalTurn("SetStateCardSelect");
		uiQuest.MoveCardPop( GetMiddleResult(), CardAppear);
	}

	/// <summary>
	/// Chooses the middle-result art for the card popup from the card's reward data.
	/// </summary>
	private UIScreenQuestBattle.TOGGLE_MIDDLE_RESULT GetMiddleResult() {
		if(RsSingleton<BattleManager>.Instance.IsNewAPI()) {
			List<uQuestActionData> result = CardObject.QuestAction;
			
			// On the new API, more than one action always shows CARD_GOLD, and a single action
			// maps through its asset category. An empty list would fail at result[0].
			if(result.Count > 1) {
				return UIScreenQuestBattle.TOGGLE_MIDDLE_RESULT.CARD_GOLD;
			}
			else {
				uQuestActionData action = result[0];
				return GetMiddleResultType(action.assetCategoryId, action.assetValue);
			}
		}
		else {
			// On the old API the drop item of the card's event action decides the result.
			uQuestMissionEventAction result = CardObject.EventAction;
			uQuestRewardData dropItem = result.dropItem;
			return GetMiddleResultType(dropItem.assetCategoryId, dropItem.assetValue);
		}
	}

	private UIScreenQuestBattle.TOGGLE_MIDDLE_RESULT GetMiddleResultType(int assetCategoryId, int assetValue) {
		// STAMINA with assetValue 1 maps to AP_FAR, and STAMINA with any other value, such as 2,
		// maps to BP_FAR. Every other category maps to CARD_SILVER.
		switch((masterDataManager.eAssetCategory)assetCategoryId)
		{
		case masterDataManager.eAssetCategory.STAMINA:
			if(assetValue != 1) {
				return UIScreenQuestBattle.TOGGLE_MIDDLE_RESULT.BP_FAR;
			} else {
				return UIScreenQuestBattle.TOGGLE_MIDDLE_RESULT.AP_FAR;
			}
		default:
			return UIScreenQuestBattle.TOGGLE_MIDDLE_RESULT.CARD_SILVER;
		}
	}
	
	//AP結束演出状態
	private IEnumerator SetStateNoAP()
	{
		if(!IsNewAPI()) {
			questState = QUEST_STATE.CLEAR;
		}
		MyCharacter.SetIdle ();
		yield return null;
		
		// APEmpty runs only after co_WaitEndTurnAPI(false) has finished.
		yield return RsUtil.StartCoroutineSafe(this, co_WaitEndTurnAPI(false));
		
		AddLogForIlligalTurn (string.Empty);
		APEmpty();
	}

	//出現演出状態
	private IEnumerator SetStateExtraAppear()
	{
		// Same shape as the other event states: on the old API only it marks CLEAR, then it plays
		// the extra-appear effect after one frame.
		if(!IsNewAPI()) {
			questState = QUEST_STATE.CLEAR;
		}
		yield return null;

		ExtraAppear();
	}
	
	//出現演出状態
	private IEnumerator SetStateJokerAppear()
	{
		// Same as above, but for the joker effect.
		if(!IsNewAPI()) {
			questState = QUEST_STATE.CLEAR;
		}
		yield return null;

		JokerAppear();
	}

	//クエストクリア状態
	private IEnumerator SetStateClear()
	{
		QuestDebugLog("SetStateClear - m_CurrentTurn : " + m_CurrentTurn);
		// Handles the end of a quest or turn. On the new API it branches by quest type, then by
		// action type. On the old API it branches by the turn's nextStatus.
		questState = QUEST_STATE.CLEAR;
		
		//API新旧分岐
		if( IsNewAPI() ) {
			//クエスト単位で処理を分岐
			if(questType == QUEST_TYPE.STORY) {
				// Reads the turn at m_CurrentTurn, so that index must be valid in
				// questMissionStartData.turn.
				if( null != questMissionStartData.turn[m_CurrentTurn].clearData.storyQuestMovieIdList ) {
					epilogueIdList = questMissionStartData.turn[m_CurrentTurn].clearData.storyQuestMovieIdList;
				}
			}
			else if(questType == QUEST_TYPE.DOOR) {
				// DOOR and MINE quests hand off to their own coroutines here, and none of the
				// clear handling below runs for them.
				RsUtil.StartCoroutineSafe(this, SetStateDoorPt());
				yield break;
			}
			else if(questType == QUEST_TYPE.MINE) {
				uiQuest.SetButtonActive(false, false,false);
				RsUtil.StartCoroutineSafe(this, SetStateTimeOver());
				yield break;
			}
			
			//ボスバトルアクション後の処理
			if(m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE) {
				MyCharacter.SetIdle();
			}

			//クエストクリア後の処理
			if(m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR){
				// The run to x=9 starts without waiting, and AccessClear runs at the same time.
				// ClearQuest is called only after AccessClear returns.
				MyCharacter.SetRun(true);
				MyCharacter.DoMove(new Vector3(9f, 0, 0), 0.5f, 0f, true, ()=>{ MyCharacter.EndClearRun();});
				yield return AccessClear();
				ClearQuest();
			}
			//エリアボスアクション後の処理
			else if(m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE) {
				// For an area boss, the server clear comes first, then the move back is awaited,
				// and only then does the boss appear.
				yield return AccessClear();
				yield return RsUtil.StartCoroutineSafe(this, MoveToBack());
				StartAreaBossAppear();
			}
		}
		else {
			// On the old API the server states what follows the clear, and that status drives the
			// branches below once the end-turn API has finished.
			m_nextStatus = questMissionStartData.turn[m_CurrentTurn].clearData.nextStatus;
			
			if( null != questMissionStartData.turn[m_CurrentTurn].clearData.storyQuestMovieIdList ) {
				epilogueIdList = questMissionStartData.turn[m_CurrentTurn].clearData.storyQuestMovieIdList;
			}
			if(m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE || m_nextStatus == uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE) {
				MyCharacter.SetIdle();
			}
			yield return RsUtil.StartCoroutineSafe(this, co_WaitEndTurnAPI(false));
			
			
			// 次が任務クリアか、ダンジョンボスバトルの場合
			if (m_nextStatus == uQuestMissionClearData.eNextStatus.OPEN_MISSION) {
				MyCharacter.DoMove(new Vector3(9f, 0, 0), 0.5f, 0f, true, ()=>{ MyCharacter.EndClearRun();});
				ClearQuest ();
			} else if (m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE || m_nextStatus == uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE) {
				StartAreaBossAppear();
			}
		}
	}

	//プレイヤーの攻撃終了時コールバック
	public void PlayerAttackEnd()
	{
		QuestDebugLog(">@>@>@>@> PlayerAttackEnd - m_CurrentTurn : " + m_CurrentTurn);
		QuestDebugLog(">@>@>@>@> PlayerAttackEnd - questState : " + questState);
		// Calls made before the first turn, while m_CurrentTurn is still -1 from StartQuest, are
		// ignored.
		if (m_CurrentTurn < 0) {
			return;
		}
		
		questState = QUEST_STATE.ATTACK_END;
		
		AddLogForIlligalTurn("PlayerAttackEnd");
		
		EndTurn();
	}

	//演出状態
	private void SetStateAppear()
	{
		QuestDebugLog(">@>@>@>@> SetStateAppear");
		questState = QUEST_STATE.APPEAR;
		
		if(IsNewAPI()) {
			QuestDebugLog(">@>@>@>@> SetStateAppear - TurnObjectCurrent.actionType : " + TurnObjectCurrent.actionType);
			if(TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.EXIT) {
				// In auto mode only the second button is active. With a tap already scheduled the
				// third button is off. Otherwise all three are on.
				if (isAutoAttackMode) {
					uiQuest.SetButtonActive(false, true, false);
				} else if (isAttackSceduled) {
					uiQuest.SetButtonActive(true, true, false);
				} else {
					uiQuest.SetButtonActive(true, true, true);
				}
				
				if(!IsAutoAttack){
					MyCharacter.SetIdle();
				}
			}
			else {
				// Listed action types turn every button on. All other non-EXIT types turn every
				// button off.
				if(TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR
				   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR
				   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR
				   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE
				   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.LEVEL_UP
				   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.AP_EMPTY
				   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE
				   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.MINE_APPEAR
                   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_WARP
                   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.MINE_APPEAR				   
                   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.ERRAND_SUBSPACE
                   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.DOOR_PT
                   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.JOKER_APPEAR
                   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_HILO
                   || TurnObjectCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_AVALON_WAR)
				{
					uiQuest.SetButtonActive(true, true, true);
				}
				else {
					uiQuest.SetButtonActive(false, false, false);
				}
				MyCharacter.SetIdle();
			}
			
			// Event-type actions also advance on a tap recorded in this frame or the one before.
			// For example, a tap at frame 100 still counts when this runs at frame 101.
			switch (TurnObjectCurrent.actionType) {
				case uQuestExecutionDataBase.eQuestActionType.AP_EMPTY:
				case uQuestExecutionDataBase.eQuestActionType.LEVEL_UP:
				case uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR:
				case uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE:
				case uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR:
				case uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR:
				case uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE:
					if (isAutoAttackMode || isAttackSceduled || touchFrmCnt == Time.frameCount || touchFrmCnt == (Time.frameCount - 1)) {
						RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn (string.Empty);
						SetStateEnemyBattle ();
						if(questType != QUEST_TYPE.STORY && questType != QUEST_TYPE.DOOR && questType != QUEST_TYPE.MINE) {
							// Stamina is decremented locally and shown right away for quest types
							// other than STORY, DOOR and MINE.
							masterDataManager.Instance.UserStatus.playerInfo.stamina--;
							uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
						}
					} else {
						EnemyCurrent.SetIdle ();
					}
					break;
				default:
					// Other actions advance only on auto mode or a scheduled tap. The scheduled
					// flag is cleared here so one tap covers one turn.
					if (isAutoAttackMode || isAttackSceduled) {
						RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn (string.Empty);
						SetStateEnemyBattle ();
						isAttackSceduled = false;
						if(questType != QUEST_TYPE.STORY && questType != QUEST_TYPE.DOOR && questType != QUEST_TYPE.MINE) {
							masterDataManager.Instance.UserStatus.playerInfo.stamina--;
							uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
						}
					} else {
						EnemyCurrent.SetIdle ();
					}
					break;
			}
		}
		else {
			// On the old API, NONE and the event type right after it in the enum are treated as
			// plain turns with the same button rules as EXIT.
			if(TurnObjectCurrent.eventType <= uQuestMissionTurnData.eEventType.NONE + 1) {
				if (isAutoAttackMode) {
					uiQuest.SetButtonActive(false, true, false);
				} else if (isAttackSceduled) {
					uiQuest.SetButtonActive(true, true, false);
				} else {
					uiQuest.SetButtonActive(true, true, true);
				}
				
				if(!IsAutoAttack){
					MyCharacter.SetIdle();
				}
			}
			else {
				if(TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RAID_APPEAR 
				   || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RARERAID_APPEAR
				   || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.ALLOY_APPEAR
				   || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.CLEAR
				   || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.LEVELUP
				   || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.NO_AP
				   || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.DROP_ITEM
				   || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.EXTRA_APPER
				   || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.JOKER_APPEAR) {
					uiQuest.SetButtonActive(true, true, true);
				}
				else {
					uiQuest.SetButtonActive(false, false, false);
				}
				MyCharacter.SetIdle();
			}
			
			switch (TurnObjectCurrent.eventType) {
			case uQuestMissionTurnData.eEventType.RAID_APPEAR:
			case uQuestMissionTurnData.eEventType.RARERAID_APPEAR:
			case uQuestMissionTurnData.eEventType.FULLMOONRAID_APPEAR:
				if (isAutoAttackMode || isAttackSceduled || touchFrmCnt == Time.frameCount || touchFrmCnt == (Time.frameCount - 1)) {
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn (string.Empty);
					SetStateEnemyBattle ();
					if(questType != QUEST_TYPE.STORY && questType != QUEST_TYPE.DOOR && questType != QUEST_TYPE.MINE) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina--;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				} else {
					EnemyCurrent.SetIdle ();
				}
				break;
			case uQuestMissionTurnData.eEventType.DROP_ITEM:
				if (isAutoAttackMode || isAttackSceduled || touchFrmCnt == Time.frameCount || touchFrmCnt == (Time.frameCount - 1)) {
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn (string.Empty);
					SetStateEnemyBattle ();
					if(questType != QUEST_TYPE.STORY && questType != QUEST_TYPE.DOOR && questType != QUEST_TYPE.MINE) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina--;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				} else {
					EnemyCurrent.SetIdle ();
				}
				break;
			case uQuestMissionTurnData.eEventType.NO_AP:
				if (isAutoAttackMode || isAttackSceduled || touchFrmCnt == Time.frameCount || touchFrmCnt == (Time.frameCount - 1)) {
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn (string.Empty);
					SetStateEnemyBattle ();
					if(questType != QUEST_TYPE.STORY && questType != QUEST_TYPE.DOOR && questType != QUEST_TYPE.MINE) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina--;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				} else {
					EnemyCurrent.SetIdle ();
				}
				break;
			case uQuestMissionTurnData.eEventType.LEVELUP:
				if (isAutoAttackMode || isAttackSceduled || touchFrmCnt == Time.frameCount || touchFrmCnt == (Time.frameCount - 1)) {
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn (string.Empty);
					SetStateEnemyBattle ();
					if(questType != QUEST_TYPE.STORY && questType != QUEST_TYPE.DOOR && questType != QUEST_TYPE.MINE) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina--;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				} else {
					EnemyCurrent.SetIdle ();
				}
				break;
			case uQuestMissionTurnData.eEventType.CLEAR:
				if (isAutoAttackMode || isAttackSceduled || touchFrmCnt == Time.frameCount || touchFrmCnt == (Time.frameCount - 1)) {
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn (string.Empty);
					SetStateEnemyBattle ();
					if(questType != QUEST_TYPE.STORY && questType != QUEST_TYPE.DOOR && questType != QUEST_TYPE.MINE) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina--;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				} else {
					EnemyCurrent.SetIdle ();
				}
				break;
			case uQuestMissionTurnData.eEventType.EXTRA_APPER:
				if (isAutoAttackMode || isAttackSceduled || touchFrmCnt == Time.frameCount || touchFrmCnt == (Time.frameCount - 1)) {
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn (string.Empty);
					SetStateEnemyBattle ();
					if(questType != QUEST_TYPE.STORY && questType != QUEST_TYPE.DOOR && questType != QUEST_TYPE.MINE) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina--;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				} else {
					EnemyCurrent.SetIdle ();
				}
				break;
			// MINE_APPEAR, DIMENSION_APPEAR and METAL_RASH_APPEAR do nothing here. They neither
			// advance into battle nor idle the enemy.
			case uQuestMissionTurnData.eEventType.MINE_APPEAR:
				break;
			case uQuestMissionTurnData.eEventType.DIMENSION_APPEAR:
				break;
			case uQuestMissionTurnData.eEventType.METAL_RASH_APPEAR:
				break;
			case uQuestMissionTurnData.eEventType.JOKER_APPEAR:
				if (isAutoAttackMode || isAttackSceduled || touchFrmCnt == Time.frameCount || touchFrmCnt == (Time.frameCount - 1)) {
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn (string.Empty);
					SetStateEnemyBattle ();
					if(questType != QUEST_TYPE.STORY && questType != QUEST_TYPE.DOOR && questType != QUEST_TYPE.MINE) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina--;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				} else {
					EnemyCurrent.SetIdle ();
				}
				break;
			default:
				if (isAutoAttackMode || isAttackSceduled) {
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn (string.Empty);
					SetStateEnemyBattle ();
					isAttackSceduled = false;
					if(questType != QUEST_TYPE.STORY && questType != QUEST_TYPE.DOOR && questType != QUEST_TYPE.MINE) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina--;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				} else {
					EnemyCurrent.SetIdle ();
				}
				break;
			}
		}
	}

	private uQuestExecutionDataBase.eQuestActionType ActionType {
		get {
			// Falls back to the execution data's action type when no turn object is set.
			if(TurnObjectCurrent != null) {
				return TurnObjectCurrent.actionType;
			} else {
				return m_questExecutionData.actionType;
			}
		}
	}

	public void OnTapAction(){

		QuestDebugLog("OnTapAction - questState : " + questState);
		// The tap frame is stored so that a SetStateAppear running in this frame or the next still
		// counts the tap.
		touchFrmCnt = Time.frameCount;
		QuestDebugLog("OnTapAction - touchFrmCnt : " + touchFrmCnt);
		//API新旧分岐
		if(IsNewAPI()) {
			QuestDebugLog("OnTapAction - TurnObjectCurrent.actionType : " + (TurnObjectCurrent == null ? "<null>" : TurnObjectCurrent.actionType.ToString()));
			// On the new API, a tap in APPEAR advances at once whatever the action type. A tap in
			// MOVE or ENEMY_BATTLE is saved for the next SetStateAppear.
			if(questState == QUEST_STATE.APPEAR) {
				QuestDebugLog("OnTapAction - APPEAR");
				RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn (string.Empty);
				SetStateEnemyBattle ();
				
				if(questType != QUEST_TYPE.STORY && questType != QUEST_TYPE.DOOR && questType != QUEST_TYPE.MINE) {
					masterDataManager.Instance.UserStatus.playerInfo.stamina--;
					uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
				}
			} else if(questState == QUEST_STATE.MOVE || questState == QUEST_STATE.ENEMY_BATTLE) {
				QuestDebugLog("OnTapAction - MOVE : ENEMY_BATTLE");
				isAttackSceduled = true;
			}
		}
		else {
			if (questState == QUEST_STATE.APPEAR) {
                // On the old API only these event types advance on a tap. Other types in APPEAR
                // ignore it, though the tap frame above is still recorded.
                if (TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.NONE
                    || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RAID_APPEAR
                    || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.RARERAID_APPEAR
                    || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.FULLMOONRAID_APPEAR
                    || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.CLEAR
                    || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.LEVELUP
                    || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.NO_AP
                    || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.DROP_ITEM
                    || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.EXTRA_APPER
                    || TurnObjectCurrent.eventType == uQuestMissionTurnData.eEventType.JOKER_APPEAR) {
					RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn (string.Empty);
					SetStateEnemyBattle ();
					if(questType != QUEST_TYPE.STORY && questType != QUEST_TYPE.DOOR && questType != QUEST_TYPE.MINE) {
						masterDataManager.Instance.UserStatus.playerInfo.stamina--;
						uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.stamina);
					}
				}
			}
			else if (questState == QUEST_STATE.MOVE || questState == QUEST_STATE.ENEMY_BATTLE) {
				isAttackSceduled = true;
			}
		}
	}

	//ボスを倒すボタン
	public void OnTapBossBattleAction() {
		// Handles the boss-battle button. Once the boss is dead, further presses do nothing.
		if(IsBossDeath) {
			//勝負決まってるので何もしない
			return;
		}

		//最初の一突きだった場合はそのまま最初の一突きに
		if(IsBossFirstAttack) {
			// The first press only sets a flag for other code to read. Later presses start a boss
			// attack, finishing when IsBossFinish is true.
			m_isFirstBBBtnPush = true;
		}
		else {
			MyCharacter.SetBossAttack(IsBossFinish);
		}
	}

	// ボスの一蹴が起こっている時に後ろに移動して早く来る処理
	public IEnumerator MoveToBack() {
		// IsBossIgnore stays true for the whole move back and is cleared only at the end.
		IsBossIgnore = true;
		MyCharacter.SetRun(true);
		var isFinish = false;
		m_fieldObj.ChangeScrollSpeed(1.0f,0,0,iTween.EaseType.spring );
		// The scroll eases down over NearMovePositionFrame / MINE_REDZONE_TIME. The character's
		// move below uses 10 fewer frames in the same formula.
		m_fieldObj.ChangeScrollSpeed(0,((MyCharacter.NearMovePositionFrame) / MINE_REDZONE_TIME), 0, iTween.EaseType.easeInQuart);
		
		MyCharacter.DoMove(new Vector3(0,0,0) 
		                   , (MyCharacter.NearMovePositionFrame - 10) / MINE_REDZONE_TIME, 0f 
		                   , true
		                   , ()=>{ isFinish = true; MyCharacter.SetIdle();}
		                   , iTween.EaseType.easeInQuart);
		
		RsUtil.StartCoroutineSafe(this, MyCharacter.CoSetIdle());
		
		// Polls each frame until DoMove's completion callback sets isFinish. If that callback
		// never runs, this coroutine never ends and IsBossIgnore stays true.
		while(!isFinish) { yield return null; }
		m_fieldObj.ChangeScrollSpeed(1.0f,0,0,iTween.EaseType.spring );
		IsBossIgnore = false;
	}

	private void EndTurn() {
		QuestDebugLog(">@>@>@>@> EndTurn - m_CurrentTurn : " + m_CurrentTurn);

		AddLogForIlligalTurn("EndTurn");	
		// The actual end-of-turn work runs in co_EndTurn, which is started after the turn is
		// logged.
		RsUtil.StartCoroutineSafe(this, co_EndTurn());
	}
}
