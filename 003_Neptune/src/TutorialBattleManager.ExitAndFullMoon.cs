using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Battle;
using UI.FullMoon;

#if UNITY_EDITOR
using UnityEditor;
#endif

public partial class TutorialBattleManager : RsSingleton<TutorialBattleManager>
{
	//-----------------------------------------------------------------------------
	// Public Methods
	//-----------------------------------------------------------------------------


	public void EnemyDamage(QuestEnemy enemy, QuestEnemy.DAMAGE_MOTION motion)
	{
		if (enemy == null)
		{
			return;
		}

		if (enemy.state == QuestTurnObject.STATE.DAMAGE || enemy.state == QuestTurnObject.STATE.DIE)
		{
			return;
		}

		// ダメージの種類
		motion = QuestEnemy.DAMAGE_MOTION.NORMAL;

		if (MyCharacter.IsFinishMotion)
		{
			motion = QuestEnemy.DAMAGE_MOTION.CRITICAL_UP;

			if (MyCharacter.JobAvatar.IsFar)
			{
				motion = QuestEnemy.DAMAGE_MOTION.CRITICAL_SIDE;
			}
		}

		enemy.SetDamage(motion);
		QuestDebugLog(">@>@>@>@> EnemyDamage - enemy.gameObject.name : " + enemy.gameObject.name);

		Vector3 screenPos = CameraObject.GetComponent<Camera>().WorldToScreenPoint(enemy.transform.position);

		if (MyCharacter.JobAvatar.IsFar)
		{
			screenPos += adjustUI_FarJob;
		}
		else
		{
			screenPos += adjustUI_NearJob;

		}

		Vector3 worldPos = RsGUIManager.ScreenToWorld(screenPos);
		uiQuest.AddExp(enemy.Exp, worldPos, false);
		uiQuest.AddMana(enemy.Mana, false);
		uiQuest.AddComp(TurnObjectCurrent.Gauge, false);

		

		if (questType == QUEST_TYPE.ERRAND)
		{
			currendProgress = TurnObjectCurrent.Gauge;
		}

		if (questType == QUEST_TYPE.DOOR)
		{
			if (m_CurrentTurn < m_questExecutionData.stepList.Count)
			{
				uQuestActionStepListData stepData = m_questExecutionData.stepList[m_CurrentTurn];

				AddDoorPointTmp(stepData.extra);
				uiQuest.AddDoorPointTmp(stepData.extra);
			}
			else
			{
				LogHelper.LogError("m_CurrentTurn >= m_questExecutionData.stepList.Count ");
			}
		}
		else
		{
			if (enemy.IsItem)
			{
				RsSingleton<SaveDataManager>.Instance.MineGetRewardListAdd(enemy.Extra);
				getMineRewardsList.Add(enemy.Extra);

				RsSingleton<SaveDataManager>.Instance.Save();

				LogHelper.LogWarning("### Mine Effect Pos : " + worldPos);
				uiQuest.PlayMineEffect(worldPos, enemy.Extra);
			}
		}
	}

	public void EnemyDie(QuestEnemy enemy)
	{
		enemy.SetDie();
	}


	//-----------------------------------------------------------------------------
	// 会敵処理
	//-----------------------------------------------------------------------------

	IEnumerator SetStateErrandAppear()
	{
		QuestDebugLog("### SetStateErrandAppear - m_CurrentTurn : " + m_CurrentTurn);

		questState = QUEST_STATE.CLEAR;

		ErrandObjectDoor.transform.parent.gameObject.SetActive(true);

		if (ErrandObjectDoor.isInit == false)
		{
			yield return RsUtil.StartCoroutineSafe(this, ErrandObjectDoor.Init());
		}
		else
		{
			ErrandObjectDoor.Reset();
		}

		yield return new WaitForSeconds(1f);
		MyCharacter.SetIdle();

		while (MyCharacter.IsRun())
		{
			yield return null;
		}

		// カメラを固定する(preset & シェイクの強度)
		CameraObject.SetView(CameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.ClearApperDoor));
		BgCameraObject.SetView(BgCameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.ClearApperDoor));
		CameraObject.SetDist(CameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.ClearApperDoor));
		BgCameraObject.SetDist(BgCameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.ClearApperDoor));
		CameraObject.SetAngle(CameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.ClearApperDoor));
		BgCameraObject.SetAngle(BgCameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.ClearApperDoor));

		iTween.MoveTo(ObjectCameraPosition, iTween.Hash("name", "MoveToCamPosition",
														"position", new Vector3(0, 0),
														"islocal", true,
														"time", 1f,
														"easeType", iTween.EaseType.easeOutExpo
														));

		LogHelper.LogWarning("### MyChara => " + MyCharacter.transform.position.x);

		iTween.MoveTo(ObjectCameraRoot, iTween.Hash("name", "MoveToCamRoot",
													"position", new Vector3(MyCharacter.transform.position.x, 4),
													"islocal",false,
													"time", 1f,
													"easeType", iTween.EaseType.easeOutExpo
													));

		yield return new WaitForSeconds(0.5f);

		yield return RsUtil.StartCoroutineSafe(this, MyCharacter.StartAnimationWin());

		// カメラを戻す(preset & シェイクの強度)
		CameraObject.SetView(CameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Quest));
		BgCameraObject.SetView(BgCameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Quest));
		CameraObject.SetDist(CameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Quest));
		BgCameraObject.SetDist(BgCameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Quest));
		CameraObject.SetAngle(CameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Quest));
		BgCameraObject.SetAngle(BgCameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Quest));

		iTween.MoveTo(ObjectCameraPosition, iTween.Hash("name", "MoveToCamPosition2",
														"position", new Vector3(0, 0),
														"islocal", true,
														"time", 1f,
														"easeType", iTween.EaseType.easeOutExpo
														));

		LogHelper.LogWarning("### MyChara => " + MyCharacter.transform.position.x);

		iTween.MoveTo(ObjectCameraRoot, iTween.Hash("name", "MoveToCamRoot2",
													"position", new Vector3(0, 0),
													"islocal",true,
													"time", 1f,
													"easeType", iTween.EaseType.easeOutExpo
													));
		ErrandObjectEffect.SetActivate(true);
		yield return new WaitForSeconds(1.2f);

		// 「！」
		GameObject exclamation = RsGUIManager.CreateUI("Animation/UIAnimationExclamation", RsGUIManager.uiCamera.gameObject);
		Vector3 pos = exclamation.transform.position;
		Vector3 playerPos = MyCharacter.transform.position;
		Vector3 screenPos = CameraObject.GetComponent<Camera>().WorldToScreenPoint(playerPos);
		Vector3 worldPos = RsGUIManager.ScreenToWorld(screenPos);
		pos.x = worldPos.x + 0.02f;
		exclamation.transform.position = pos;

		yield return new WaitForSeconds(0.5f);

		MyCharacter.SetRun(true);
		bool isEndrun = false;

		pos = ErrandObjectDoor.transform.localPosition;
		pos.x = 8f;

		ErrandObjectDoor.DoMove(pos, 1.2f, 0f, true
			, () => {
				isEndrun = true;
				LogHelper.Log("### SetStateErrandAppear - DoMove End");
			});

		while (isEndrun == false)
		{
			yield return null;
		}

		MyCharacter.SetIdle();
		LogHelper.LogWarning("@@@@@@@@@@@@ end errand rodori!!!!!!!!!!");

		yield return new WaitForSeconds(0.5f);


		yield return AccessSubSpaceAppear();

		if (currendProgress >= 100f)
		{
			yield return AccessClear();
		}

		ExitQuest();
	}
	//-----------------------------------------------------------------------------
	// 終了処理
	//-----------------------------------------------------------------------------

	public void ExitQuestWithDummyScreen(Action callBack)
	{
		m_DummyScreenFlag = true;
		m_DummyScreenCB = callBack;
		ExitQuest();
	}

	public void ExitQuest()
	{
		QuestDebugLog(">@>@>@>@> ExitQuest");

		masterDataManager.Instance.IsChangedFaceHeader = true;

		StopAddLogForIlligalTurn();
		ClearLogForIlligalTurn();

		bool isFadeOut = true;
		if (IsFullMoonSelect && fullmoon_clear)
		{
			isFadeOut = false;
		}

		if (isFadeOut)
		{
			RsGUIManager.CameraFadeBlackOut(0.8f, OnEndExitFade, false);
		}
		else
		{
			OnEndExitFade();
		}
	}

	private void OnEndExitFade()
	{
		bool isExit = true;

		uiQuest.panelBg.gameObject.SetActive(false);
		uiQuest.HideUI(false);

		if(m_DummyScreenFlag == true)
		{
			Action<UIScreen> callBack = (UIScreen dummy) =>
			{
				dummy.OnShownE += m_DummyScreenCB;
			};

			RsGUIManager.ReqScreen("UIScreenDummy", true, false, false, callBack);

			// 一応、初期化しておく。
			m_DummyScreenFlag = false;
			m_DummyScreenCB = null;

			FinalizeQuest(isExit);
			return;
		}

		if (IsGoHome)
		{
			// タイムオーバー
			if (questType == QUEST_TYPE.MINE)
			{
				OnSuccess_QuestExecute();
				AccessTimeOver();
			}

			UISupporter.ReqScreenMyPage(null);
		}
		else if (IsGoGuildBattle)
		{
			// ギルドバトル
			if (masterDataManager.Instance.UserGuildbattleEntryInfo != null
				&& masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData != null
				&& masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.IsOpen)
			{
				UIDialogLoadingBarrier.ShowDialog(0);
				UIScreenGuildBattle.ReqScreenThis();
			}
			else
			{
				if (masterDataManager.Instance.UserTeamInfo != null
					&& masterDataManager.Instance.UserTeamInfo.teamData != null)
				{
					UIDialogLoadingBarrier.ShowDialog(0);
					// ギルドができていればギルドTOPに飛ぶ
					RsGUIManager.ReqScreen("Guild/UIScreenGuildTop");
				}
				else
				{
					// できていなければギルドページに飛ぶ
					UIDialogLoadingBarrier.ShowDialog(0);
					UIDialogMypageNoGuildData _dialog
						= RsGUIManager.ReqDialog("Guild/UIDialogMypageNoGuildData") as UIDialogMypageNoGuildData;
				}
			}
		}
		else
		{
			switch (questType)
			{
				case QUEST_TYPE.WORLD:
					// ワールドエクスプロトの場合は冒険者遷移
					if (IsGoJobGet)
					{
						isExit = false;
						UIDialogLoadingBarrier.ShowDialog(0);

						RsGUIManager.ReqScreen("UIScreenJobGet", true, false, false, (UIScreenJobGet _screen_jg) =>
						{
							bool flagNoMemory = IsWorldClear;
							_screen_jg.Boot(masterDataManager.questWork.SelectOpenJobId, 0, flagNoMemory,
								() =>
								{
									//▽▽▽ 途中入会チュートリアル ▽▽▽
									if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
									{
										ResetParam();
										RsSingleton<TutorialManager>.Instance.PlayTakeOpeningScene_Sakura(false);
									}
									else
									{
										GoScreenQuestList();
									}
									//△△△ 途中入会チュートリアル △△△
								});
						}
						);
					}
					else if (IsGoMaterialGet)
					{
						// 素材ゲット
						isExit = false;
						Action<int> closeCallback = (int _x) =>
						{
						};
						UIDialogQuestMaterialGet _dialog = RsGUIManager.ReqDialogIndependent<UIDialogQuestMaterialGet>(
																								"QuestUI/UIDialogQuestMaterialGet", true, closeCallback);
						_dialog.Boot(this.m_questExecutionData.rewardList.areaRewardList, () =>
							{

								GoScreenQuestList();
							});
					}
					else
					{
						isExit  = false;
						GoScreenQuestList();
					}
					break;
				case QUEST_TYPE.STORY:
					// ストーリークエストの場合はお話再生画面へ
					if (IsBossClear)
					{
						epilogueIdList = masterDataManager.Instance.StoryQuestBossResult.storyQuestMovieIdList;
					}

					if (epilogueIdList == null || epilogueIdList.Count <= 0)
					{
						Action<UIScreenStoryTop> callback = (UIScreenStoryTop screen) =>
						{
							screen.BootStageSelect(false);
						};

						RsGUIManager.ReqScreen<UIScreenStoryTop>("Story/UIScreenStoryTop", true, false, false, callback);
					}
					else
					{
						RsGUIManager.RemoveScreen(false);

						List<int> playList = UIStory.ConvertPlayList(epilogueIdList);

						Action<UIScreenStoryEzTimeline> callback = (UIScreenStoryEzTimeline screen) =>
						{
							// ストーリーオリジナルエクスプロトへのケースはここに来ないから。
							if (!IsBossClear)
							{
								// この判定は「お話表示」判定
								int areaId = masterDataManager.questWork.SelectAreaId;
								int stageId = masterDataManager.questWork.SelectStageId;
								screen.BootAsStoryWithoutQuest(playList, areaId, stageId);
							}
							else
							{
								// この判定は「BOSS→ED」判定
								int areaId = masterDataManager.questWork.SelectAreaId;
								int stageId = masterDataManager.questWork.SelectStageId;
								List<uQuestRewardData> rewardList = masterDataManager.Instance.StoryQuestBossResult.storyQuestStageClearReward;
								if(rewardList.Count <= 0)
								{
									LogHelper.LogError("no exist storyQuestAreaClearReward !! missionId = " + masterDataManager.questWork.SelectMissionId);
									screen.BootAsStoryWithoutQuest(playList, areaId, stageId);
								}
								else
								{
									uQuestRewardData rewardData = rewardList[0];

									screen.BootAsEpilogue(playList, areaId, stageId,
										(masterDataManager.eAssetCategory)rewardData.assetCategoryId, rewardData.assetValue, rewardData.assetNum);
								}
							}
							epilogueIdList = null;
						};

						RsGUIManager.ReqScreen<UIScreenStoryEzTimeline>("Story/UIScreenStoryEzTimeline", true, false, false, callback);
					}
					break;
				case QUEST_TYPE.FULLMOON:
					if (IsFullMoonSelect && fullmoon_clear)
					{
						// エンド階層を上がった場合はここに到達する
						// リザルト画面を挟む
						RsGUIManager.ReqScreen<UIScreenFullMoonResult>("FullMoon/UIScreenFullMoonResult", false, false, false, null);
					}
					else
					{
						// ここには基本的に来ないが、エラー時の場合
						// 通常クエストに戻るため「FullMoonQuestTop」に飛ばす
						APIAgent.Instance.AccessFullMoonTop(
							(uFullMoonQuestList res) =>
							{
								UIFullMoon.ReqScreenQuestTop();
							},
							(APIError error) =>
							{
							});

					}
					fullmoon_clear = false;
					break;
				case QUEST_TYPE.ERRAND:
					APIAgent.Instance.ShowConnectingIndicator();

					Action<UIScreenErrandRodoriQuest> callbackErrand = (UIScreenErrandRodoriQuest screen) =>
					{
						screen.PlayCoinEffect(IsStageClear);
					};

					RsGUIManager.ReqScreen<UIScreenErrandRodoriQuest>("ErrandRodori/UIScreenErrandRodoriQuest", true, false, false, callbackErrand);
					break;
					
				case QUEST_TYPE.DOOR:
					APIAgent.Instance.ShowConnectingIndicator();

					Action<UIScreenErrandRodoriQuest> callbackDoor = (UIScreenErrandRodoriQuest screen) =>
					{
						screen.PlayPointRewardEffect(true);
					};

					RsGUIManager.ReqScreen<UIScreenErrandRodoriQuest>("ErrandRodori/UIScreenErrandRodoriQuest", true, false, false, callbackDoor);
					break;

				case QUEST_TYPE.JOKERHOUSE:
					APIAgent.Instance.ShowConnectingIndicator();
					RsGUIManager.ReqScreen("JokerHouse/UIScreenJokerHouseTop", true, false, false, null);
					break;

				case QUEST_TYPE.MINE_BEFORE:
					
					RsGUIManager.ReqScreen("Mine/UIScreenMineTop");
					break;

				default:
					// エラー時の場合
					UISupporter.ReqScreenMyPage(null);
					break;
			}
		}
		FinalizeQuest(isExit);
	}

	public void FinalizeQuest(bool _isExit = true)
	{
		masterDataManager.Instance.IsDeviceExitForSystemError = false;

		isFinalize = true;
		if (isInit)
		{
			DestroyQuestObject();
			isInit = false;

			if (_isExit)
			{
				ResetParam();
			}
		}

		isInit = false;
	}

	private void GoScreenQuestList()
	{
		QuestDebugLog(">@>@>@>@> GoScreeQuestList");

		Action<UIScreenWorldQuestList> callback = (UIScreenWorldQuestList _questListR) =>
		{
			LogHelper.LogWarning("@@@ IsWorldClear = " + IsWorldClear + ", IsAreaClear = " + IsAreaClear + ", IsStageClear = " + IsStageClear + ", IsMissionClear = " + IsMissionClear);

			UIScreenWorldQuestList.DispPart dispPart = UIScreenWorldQuestList.DispPart.StageList;

			// 最終ボスクリアはここでやる
			if (IsWorldClear || IsAreaClear)
			{
				dispPart = UIScreenWorldQuestList.DispPart.AreaList;
				_questListR.PlayAreaClear(masterDataManager.questWork.SelectAreaId);
			}
			else if (IsStageClear)
			{
				_questListR.PlayStageClear(masterDataManager.questWork.SelectQuestId);
			}
			else if (IsMissionClear)
			{
				_questListR.PlayQuestClear(masterDataManager.questWork.SelectQuestId);
			}

			_questListR.NowDispPart = dispPart;

			ResetParam();
		};

		RsGUIManager.ReqScreen<UIScreenWorldQuestList>("Quest/UIScreenWorldQuestList", true, false, false, callback);
	}


	//-----------------------------------------------------------------------------
	// Private Methods
	//-----------------------------------------------------------------------------

	private void DestroyQuestObject()
	{
		QuestDebugLog(">@>@>@>@> DestroyQuestObject");

		RsUtil.StartCoroutineSafe(this, co_WaitDestroyQuestObject());
	}

	private IEnumerator co_WaitDestroyQuestObject()
	{
		yield return null;

		MyCharacter.Reset();

		if (ExtraObject != null)
		{
			ExtraObject.SetDie();
		}

		if (null != BossObject)
		{
			BossObject.Reset();
		}

		if (null != MineObject)
		{
			MineObject.Reset();
		}

		if (m_Shutter != null)
		{
			GameObject.Destroy(m_Shutter.gameObject);
			yield return null;
			m_Shutter = null;
		}

		if (m_Curtain != null)
		{
			GameObject.Destroy(m_Curtain.gameObject);
			yield return null;
			m_Curtain = null;
		}

		if (m_Mine != null)
		{
			GameObject.Destroy(m_Mine.gameObject);
			yield return null;
			m_Mine = null;
		}

		if (ErrandObjectDoor != null)
		{
			ErrandObjectDoor.transform.parent.gameObject.SetActive(false);
		}

		GameObject.Destroy(m_fieldObj.gameObject);
		yield return null;
		
		DestoryEnemy();

		if (null != m_effectStoryBossAppear)
		{
			GameObject.Destroy(m_effectStoryBossAppear.gameObject);
		}

		if (_jokerCardSelect != null)
		{
			GameObject.Destroy(_jokerCardSelect.gameObject);
		}

		m_manaDropPrefab = null;

		SoundManager.SeClearCache();

		yield return null;

		if (!m_isNotInactive)
		{
			QuestObject.SetActive(false);
		}

		// パフォーマンスが下がってしまうので、ここでアセットを解放します
		RsGUIManager.ReleasePrefabScreen("Quest/UIScreenRaidTop");
		RsGUIManager.ReleasePrefabDialog("QuestUI/UIDialogQuestRankUp");
		RsGUIManager.ReleasePrefabDialog("QuestUI/UIDialogStatusRecovery");
		RsGUIManager.ReleasePrefabUI("Animation/UIAnimationRaidAppear_normal");

		if (questType == QUEST_TYPE.MINE_BEFORE)
		{
			RsGUIManager.ReleasePrefabDialog("Mine/UIDialogMineFound");
		}
		if (questType == QUEST_TYPE.MINE)
		{
			RsGUIManager.ReleasePrefabDialog("Mine/UIDialogMineTimeOver");
		}

		if (questType == QUEST_TYPE.JOKERHOUSE)
		{
			RsGUIManager.ReleasePrefabUI("JokerHouse/UIPartsJokerHouseCardSelect_BU0203");
		}

	}


	private void ResetParam()
	{
		IsGoHome = false;
		IsGoGuildBattle = false;
		IsGoJobGet = false;
		IsGoMaterialGet = false;
		IsWorldClear = false;
		IsAreaClear = false;
		IsStageClear = false;
		IsMissionClear = false;
		IsBossClear = false;
		isAutoAttackMode = false;
		isAttackSceduled = false;
		isQuestFinishFlag = false;
		IsBossFirstAttack = true;
		isMineTimeOverFlag = false;
		m_nextStatus = uQuestMissionClearData.eNextStatus.None;

		ObjectCameraRoot.transform.localPosition = Vector3.zero;
		ObjectCameraPosition.transform.localPosition = Vector3.zero;

		masterDataManager.Instance.QuestBossBattleResult = null;

		RsSingleton<SaveDataManager>.Instance.MineGetRewardListClear();
		RsSingleton<SaveDataManager>.Instance.Save();
	}

	//-----------------------------------------------------------------------------
	// レアエネミー出現
	//-----------------------------------------------------------------------------

	private void ExtraAppear()
	{
		RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
		RsUtil.StartCoroutineSafe(this, co_ExtraAppear());
	}

	private IEnumerator co_ExtraAppear()
	{
		// オブジェクト移動

		var isEndMove = false;
		var pos = ExtraObject.transform.localPosition;
		pos.x = 8f;

		ExtraObject.DoMove(pos, 0.3f, 0f, true
			, () => {
				isEndMove = true;
			});

		while (isEndMove == false)
		{
			yield return null;
		}

		MyCharacter.SetIdle();

		yield return null;
		yield return RsUtil.StartCoroutineSafe(this, co_WaitEndTurnAPI(false));
		RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);

		ExtraObject.SetCharge();
	}

	private void OpenExtraAppearDialog()
	{
		//----------------------------------------
		//	レアエネミー出現ダイアログ
		//----------------------------------------
		AddLogForIlligalTurn(string.Empty);
		RsUtil.StartCoroutineSafe(this, co_OpenExtraAppearDialog());
	}

	private IEnumerator co_OpenExtraAppearDialog()
	{
		uUserStatusData data = new uUserStatusData();
		data = m_beforeStatus;
		yield return RequestUserStatusOnly();

		if (this.isFinalize)
		{
			yield break;
		}

		AddLogForIlligalTurn(string.Empty);

		UIDialogQuestExtraAppear _uiDialogSS = RsGUIManager.ReqDialog<UIDialogQuestExtraAppear>("QuestUI/UIDialogQuestExtraAppear", true);
		_uiDialogSS.Boot(ExtraObject.DropItem, data, OnCloseExtraAppearDialog);

	}
	private void OnCloseExtraAppearDialog()
	{
		ExtraObject.SetDie();
		AddLogForIlligalTurn(string.Empty);
		RsUtil.StartCoroutineSafe(this, co_OnCloseExtraAppearDialog());
	}

	private IEnumerator co_OnCloseExtraAppearDialog()
	{
		while (isApiConnecting)
		{
			yield return null;
		}

		// 行動済み + nextTurnNoStamina = 戦えなくする
		if (ExtraObject.EventAction.nextTurnNoStamina == 1)
		{
			QuestDebugLog("===== >@>@>@>@> nextTurnNoStamina");
			AddLogForIlligalTurn(string.Empty);
			APEmpty();

			while (m_isAPRecovery == false)
			{
				yield return null;
			}
			yield break;
		}

		QuestDebugLog("=====getItemDialog3");
		yield return __RequestMissionStart();

		isAttackSceduled = false;
		AddLogForIlligalTurn(string.Empty);
		NextTurn();
	}

	//=============================================================================
	// ターン制のロジック
	//=============================================================================
	/// <summary>
	/// フルムーン：クエストワープ中かどうか
	/// </summary>
	public bool IsFullMoonSelect
	{
		get
		{
			if (questType != QUEST_TYPE.FULLMOON) return false;

			if (EnemyCurrent == null)
			{
				return m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_WARP;
			}
			else
			{
				return EnemyCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_WARP;
			}
		}
	}

	void FullMoonSelect()
	{
		RsUtil.StartCoroutineSafe(this, co_FullMoonSelect());
	}

	IEnumerator SetClearFullMoon()
	{
		QuestDebugLog("### FullMoonSelect - m_CurrentTurn : " + m_CurrentTurn);

		questState = QUEST_STATE.CLEAR;

		MyCharacter.DoMove(new Vector3(9f, 0f, 0f), 0.5f, 0f, true, MyCharacter.EndClearRun, iTween.EaseType.spring);

		ClearQuest();

		yield break;
	}

	IEnumerator co_FullMoonSelect()
	{
		bool isDone = false;

		//---------------------------------
		// 階層選択
		//---------------------------------
		int currentFloor = masterDataManager.questWork.FullMoonBeforeFloorNum;

		GameObject stairSelectObj = RsGUIManager.CreateUI("FullMoon/UIPartsFullMoonStairSelect", this.uiQuest.transform.parent);
		_fullMoonStairSelect = stairSelectObj.GetComponent<UIPartsFullMoonStairSelect>();
		uFullMoonQuestExecutionData execFullMoon = m_questExecutionData as uFullMoonQuestExecutionData;
		List<uFullMoonQuestReward> rewardList = execFullMoon.rewardList;
		_fullMoonStairSelect.StartAnimation(currentFloor
			, rewardList
			, () =>
			{
				RsGUIManager.CameraFadeBlackOut(0.3f, () =>
				{
					isDone = true;
				}, true);
			});
		uiQuest.HideUI(false);
		MyCharacter.gameObject.SetActive(false);
		m_fieldObj.gameObject.SetActive(false);
		uiQuest.ChangeBackGroundColor(Color.clear, 0f, 0f, null);

		while (!isDone)
		{
			yield return null;
		}
		yield return null;
		GameObject.Destroy(_fullMoonStairSelect.gameObject);

		//---------------------------------
		// タイムライン
		//---------------------------------
		isDone = false;
		AnimatorTakeFullMoon.SceneType = AnimatorTakeFullMoon.SCENE_TYPE.QUEST_ED_STAIR;
		AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.FULLMOON_STAIR
			, () =>
			{
				LogHelper.Log("### FullMoon TimeLineEnd!! ");
				RsGUIManager.CameraFadeWhiteOut(0f, () =>
				{
					isDone = true;
				}, true);
			});
		while (!isDone)
		{
			yield return null;
		}
		AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.FULLMOON_STAIR);

		//---------------------------------
		// クエストワープする
		//---------------------------------
		if (!SetWarpAfterQuestId())
		{
			//-------------------------------------------------
			// エラー発生！！
			ShowErrorMsg();
			//-------------------------------------------------
			yield break;
		}

		//通信して、Quest取得
		yield return AccessQuestWarp();
		//-------------------------------------------------------------
		//Stage 完了処理
		//-------------------------------------------------------------
		//Mission 完了処理
		int lastQuestId = UIFullMoon.NormalLastQuestId;
		int afterQuestId = masterDataManager.questWork.WarpAfterQuestId;
		if (lastQuestId <= afterQuestId)
		{
			LogHelper.LogWarning("### FullMoon NormalArea Clear!!  lastQuestId = " + lastQuestId + "   adterQuestId = " + afterQuestId);
			//通信：面クリア処理
			yield return AccessClear();
		}

		//----------------------------------------------
		// 通常のExit処理に入る
		// リザルト画面のタイミングに特別な処理が入っているため
		//----------------------------------------------
		LogHelper.LogWarning("### FullMoon Exit Quest");
		fullmoon_clear = true; // エンド階層からクリアタイミングのExit（リザルトあり）
		ExitQuest();
	}

	private void ShowErrorMsg(string message = null)
	{
		string shownMessage
			= RsUtil.IsNullOrEmpty(message) ? "予期せぬエラーが発生しました" : message;

		UIDialogMsg.ShowDialog(string.Empty, shownMessage, UIDialog.CommandType.OK,
			(int x) =>
			{
				RsGUIManager.RemoveDialogAll(true);
				IsGoHome = true;
				ExitQuest();
			});
	}
}
