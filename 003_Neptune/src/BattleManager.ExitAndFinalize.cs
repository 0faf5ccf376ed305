/*
 * Finishes a battle quest and hands control back to the menus. ExitQuest (or
 * ExitQuestWithDummyScreen, which first stores a dummy-screen flag and callback) either fades the
 * camera to black or, for a cleared full-moon warp, calls OnEndExitFade at once. OnEndExitFade
 * then picks the next screen from the navigation flags (IsGoHome, IsGoGuildBattle, IsGoJobGet,
 * IsGoMaterialGet), the clear flags and questType. It ends with FinalizeQuest, which starts a
 * teardown coroutine spread over several frames and resets per-quest state through ResetParam. The
 * file also holds the ruins reward dialogs, the errand period getters, the extra-monster
 * appearance sequence and the full-moon clear helpers.
 */
using Chopin;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using System.Xml.Serialization;

public partial class BattleManager : RsSingleton<BattleManager>
{
	#region UI周り

	/// <summary>
	/// ルインズの地下100階報酬ダイアログ
	/// </summary>
	public IEnumerator ShowRuinsCrearRewardDialog(Action callback)
	{
		// The reward comes from the currently selected quest id in questWork and is shown as one
		// combined dialog.
		ExtendRewardData areaReward = UISupporter.GetWorldQuestClearReward(masterDataManager.questWork.SelectQuestId);

		var dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, null, null);
		dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
		dialog.SetRewardData(areaReward.ConvartRewardData());
		// The title is a fixed two-line text with errandMaxFloar inserted as the floor number.
		dialog.DirectTitle = "古代遺跡\n地下" + errandMaxFloar + "階クリア報酬";

		// Polls once per frame and relies on the dialog reference comparing equal to null once the
		// dialog has been closed and destroyed, so the callback runs only after the player
		// dismisses it.
		while (dialog != null)
		{
			yield return null;
		}
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// ルインズエクストラモードクリア報酬ダイアログ
	/// </summary>
	public IEnumerator ShowRuinsExtraClearRewardDialog(Action callback)
	{
		// A missing or empty reward list skips every dialog, but the callback is still invoked so
		// the caller's flow continues.
		if (m_questExecutionData.rewardList == null || m_questExecutionData.rewardList.questRewardList == null || m_questExecutionData.rewardList.questRewardList.Count <= 0)
		{
			if (callback != null)
				callback();
			yield break;
		}

		// Dialogs are shown one after another: the next opens only when the previous one has
		// closed. For example, three entries give three dialogs in a row, and then the callback
		// runs.
		foreach (var area in m_questExecutionData.rewardList.questRewardList)
		{
			var dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, null, null);
			dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
			dialog.SetRewardData(area.ConvertCommonRewardData());

			// Every entry gets the same title, built from the current loop count in the errand
			// world status.
			dialog.DirectTitle = "エクストラステージ\n" + masterDataManager.Instance.ErrandRodoriQuest.worldStatus.loopNum + "周目クリア報酬";

			while (dialog != null)
			{
				yield return null;
			}
		}

		if (callback != null)
		{
			callback();
		}
	}

	#endregion

	#region 期間制御用取得

	/// <summary>
	/// An empty source string gives default(DateTime), which is DateTime.MinValue. Otherwise
	/// DateTime.Parse uses the current culture and throws FormatException on text it cannot read as
	/// a date. The three getters below follow the same pattern.
	/// </summary>
	public DateTime GetErrandExecStartDate()
	{
		string startDateStr = GetErrandExecStartDateStr();

		if (RsUtil.IsNullOrEmpty(startDateStr))
		{
			return new DateTime();
		}

		return System.DateTime.Parse(startDateStr);
	}

	public System.DateTime GetErrandExecEndDate()
	{
		string endDateStr = GetErrandExecEndDateStr();

		if (RsUtil.IsNullOrEmpty(endDateStr))
		{
			return new DateTime();
		}

		return System.DateTime.Parse(endDateStr);
	}

	public DateTime GetErrandDisplayStartDate()
	{
		string startDateStr = GetErrandDisplayStartDateStr();

		if (RsUtil.IsNullOrEmpty(startDateStr))
		{
			return new DateTime();
		}

		return System.DateTime.Parse(startDateStr);
	}

	public DateTime GetErrandDisplayEndDate()
	{
		string endDateStr = GetErrandDisplayEndDateStr();

		if (RsUtil.IsNullOrEmpty(endDateStr))
		{
			return new DateTime();
		}

		return System.DateTime.Parse(endDateStr);
	}

	/// <summary>
	/// Lookup order: first the first entry of the errand quest world list, then the event start/end
	/// table for RUINS_MISSION, and finally string.Empty. Only worldList[0] is ever consulted, even
	/// if the list holds more worlds.
	/// </summary>
	public string GetErrandExecStartDateStr()
	{
		if (masterDataManager.Instance.ErrandRodoriQuest != null
			&& masterDataManager.Instance.ErrandRodoriQuest.worldList != null
			&& masterDataManager.Instance.ErrandRodoriQuest.worldList.Count > 0
			&& !RsUtil.IsNullOrEmpty(masterDataManager.Instance.ErrandRodoriQuest.worldList[0].execStartTime))
		{
			return masterDataManager.Instance.ErrandRodoriQuest.worldList[0].execStartTime;
		}

		ExtendStartEndTimeData eventData = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.RUINS_MISSION);

		if (eventData == null)
		{
			return string.Empty;
		}

		// Whenever RsUtil.IsNullOrEmpty rejects the event value, string.Empty is returned instead,
		// so callers only need to test for an empty result.
		return RsUtil.IsNullOrEmpty(eventData.ExecStartTime) ? string.Empty : eventData.ExecStartTime;
	}

	/// <summary>
	/// Same lookup order as the exec start getter, reading the exec end field at each level.
	/// </summary>
	public string GetErrandExecEndDateStr()
	{
		if (masterDataManager.Instance.ErrandRodoriQuest != null
			&& masterDataManager.Instance.ErrandRodoriQuest.worldList != null
			&& masterDataManager.Instance.ErrandRodoriQuest.worldList.Count > 0
			&& !RsUtil.IsNullOrEmpty(masterDataManager.Instance.ErrandRodoriQuest.worldList[0].execEndTime))
		{
			return masterDataManager.Instance.ErrandRodoriQuest.worldList[0].execEndTime;
		}

		ExtendStartEndTimeData eventData = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.RUINS_MISSION);

		if (eventData == null)
		{
			return string.Empty;
		}

		return RsUtil.IsNullOrEmpty(eventData.ExecEndTime) ? string.Empty : eventData.ExecEndTime;
	}

	/// <summary>
	/// Same lookup order, reading the display start field.
	/// </summary>
	public string GetErrandDisplayStartDateStr()
	{
		if (masterDataManager.Instance.ErrandRodoriQuest != null
			&& masterDataManager.Instance.ErrandRodoriQuest.worldList != null
			&& masterDataManager.Instance.ErrandRodoriQuest.worldList.Count > 0
			&& !RsUtil.IsNullOrEmpty(masterDataManager.Instance.ErrandRodoriQuest.worldList[0].displayStartTime))
		{
			return masterDataManager.Instance.ErrandRodoriQuest.worldList[0].displayStartTime;
		}

		ExtendStartEndTimeData eventData = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.RUINS_MISSION);

		if (eventData == null)
		{
			return string.Empty;
		}

		return RsUtil.IsNullOrEmpty(eventData.DisplayStartTime) ? string.Empty : eventData.DisplayStartTime;
	}

	/// <summary>
	/// Same lookup order, reading the display end field.
	/// </summary>
	public string GetErrandDisplayEndDateStr()
	{
		if (masterDataManager.Instance.ErrandRodoriQuest != null
			&& masterDataManager.Instance.ErrandRodoriQuest.worldList != null
			&& masterDataManager.Instance.ErrandRodoriQuest.worldList.Count > 0
			&& !RsUtil.IsNullOrEmpty(masterDataManager.Instance.ErrandRodoriQuest.worldList[0].displayEndTime))
		{
			return masterDataManager.Instance.ErrandRodoriQuest.worldList[0].displayEndTime;
		}

		ExtendStartEndTimeData eventData = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.RUINS_MISSION);

		if (eventData == null)
		{
			return string.Empty;
		}

		return RsUtil.IsNullOrEmpty(eventData.DisplayEndTime) ? string.Empty : eventData.DisplayEndTime;
	}
	#endregion

	#region ID取得
	/// <summary>
	/// ボスとのクエスト終了時にダミー画面を挟む
	/// </summary>
	public void ExitQuestWithDummyScreen(Action callBack)
	{
		// These two fields are read later by OnEndExitFade, after the fade completes, so they must
		// be set before ExitQuest starts the fade.
		m_DummyScreenFlag = true;
		m_DummyScreenCB = callBack;

		ExitQuest();
	}

	public void ExitQuest()
	{
		QuestDebugLog(">@>@>@>@> ExitQuest");

		// Sets the header-refresh flag before leaving the quest, and stops and clears the
		// illegal-turn log so nothing is recorded during the exit.
		masterDataManager.Instance.IsChangedFaceHeader = true;

		StopAddLogForIlligalTurn();
		ClearLogForIlligalTurn();

		// フルムーンリザルトならスキップ
		bool is_shutter = true;
		// A cleared full-moon warp goes straight to its result screen with no black fade. This
		// matches the FULLMOON branch of OnEndExitFade.
		if (IsFullMoonSelect && fullmoon_clear)
		{
			is_shutter = false;
		}

		// The 0.8 second fade takes OnEndExitFade as its completion callback, so screen selection
		// happens only after the screen is black.
		if (is_shutter)
			RsGUIManager.CameraFadeBlackOut(0.8f, OnEndExitFade, false);
		else
			OnEndExitFade();
	}

	private void OnEndExitFade()
	{
		// is_shutter is passed to FinalizeQuest as _isExit. Branches that set it to false keep the
		// clear flags alive for a later screen callback, such as the quest list callback, which
		// reads IsWorldClear and similar flags and then calls ResetParam itself.
		bool is_shutter = true;

		uiQuest.panelBg.gameObject.SetActive(false);
		uiQuest.HideUI(false, true, true);

		//	「ダミー」作成
		if (m_DummyScreenFlag)
		{
			// The caller's callback is attached to the dummy screen's OnShownE, so it runs when
			// the dummy screen is shown rather than right away.
			Action<UIScreen> func = (UIScreen dummy) =>
			{
				dummy.OnShownE += m_DummyScreenCB;
			};
			RsGUIManager.ReqScreen("UIScreenDummy", true, false, false, func);

			// Both fields are cleared so that a later plain ExitQuest does not create another
			// dummy screen or reuse an old callback.
			m_DummyScreenFlag = false;
			m_DummyScreenCB = null;

			//	クエスト画面出さないなら開放しておく
			FinalizeQuest(is_shutter);
			return;
		}

		// Going home takes priority over the guild-battle request and over the questType switch.
		if (IsGoHome)
		{
			if (questType == QUEST_TYPE.MINE)
			{
				// For a mine quest, the execute-success handler and the time-over access run
				// before my page is requested.
				OnSuccess_QuestExecute();

				AccessTimeOver();
			}
			UISupporter.ReqScreenMyPage(null);
		}
		else if (IsGoGuildBattle)
		{
			// Three-way choice: an open guild battle leads to the guild battle screen, team
			// membership leads to the guild top, and anything else shows the no-guild dialog. Each
			// path first shows the loading barrier.
			if (masterDataManager.Instance.UserGuildbattleEntryInfo != null && masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData != null && masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.IsOpen)
			{
				UIDialogLoadingBarrier.ShowDialog(0, false);
				UIScreenGuildBattle.ReqScreenThis();
			}
			else if (masterDataManager.Instance.UserTeamInfo != null && masterDataManager.Instance.UserTeamInfo.teamData != null)
			{
				UIDialogLoadingBarrier.ShowDialog(0, false);
				RsGUIManager.ReqScreen("Guild/UIScreenGuildTop", true, false, false, null);
			}
			else
			{
				UIDialogLoadingBarrier.ShowDialog(0, false);
				UIDialogMypageNoGuildData dialog = RsGUIManager.ReqDialog("Guild/UIDialogMypageNoGuildData", true, null, null, false) as UIDialogMypageNoGuildData;
			}
		}
		else
		{
			switch (questType)
			{
				case QUEST_TYPE.WORLD:
					if (IsGoJobGet)
					{
						is_shutter = false;

						UIDialogLoadingBarrier.ShowDialog(0, false);

						Action<UIScreenJobGet> func = (UIScreenJobGet _screen_jg) =>
						{
							var is_world_clear = IsWorldClear;
							// The job-get screen receives the selected job id and the world-clear
							// flag, copied when the screen is ready. When it finishes, it either
							// plays the sub-tutorial scene (after resetting parameters) or moves
							// on to the quest list.
							_screen_jg.Boot(masterDataManager.questWork.SelectOpenJobId, 0, is_world_clear, () =>
							{
								if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
								{
									ResetParam();
									RsSingleton<TutorialManager>.Instance.PlayTakeOpeningScene_Sakura(false, false);
								}
								else
								{
									GoScreenQuestList();
								}
							}, false, masterDataManager.questWork.SelectQuestId);
						};
						RsGUIManager.ReqScreen<UIScreenJobGet>("UIScreenJobGet", true, false, false, func);
					}
					else if (IsGoMaterialGet)
					{
						is_shutter = false;
						// An empty handler is supplied as the dialog callback. Navigation happens
						// only through the action passed to Boot, which opens the quest list.
						Action<int> __cbB = (_x) =>
						{

						};
						var dialog = RsGUIManager.ReqDialogIndependent<UIDialogQuestMaterialGet>("QuestUI/UIDialogQuestMaterialGet", true, __cbB);
						dialog.Boot(m_questExecutionData.rewardList.areaRewardList, new Action(() =>
						{
							GoScreenQuestList();
						}));
					}
					else
					{
						is_shutter = false;
						GoScreenQuestList();
					}
					break;
				case QUEST_TYPE.STORY:
					{
						// 次のミッションを遊ぶ
						int mission_id = 0;
						// After a boss clear, the target is the last mission of the selected stage
						// with ClearTextType <= 0, ordered by id. For example, with missions 101,
						// 102 and 103 all at ClearTextType 0, mission_id becomes 103.
						if (IsBossClear)
						{
							int now_stage_id = masterDataManager.questWork.SelectAreaId;
							int stage_id = masterDataManager.questWork.SelectStageId;
							var reword_list = masterDataManager.Instance.StoryQuestBossResult.storyQuestStageClearReward;
							if (reword_list.Count <= 0)
							{
								LogHelper.LogError("no exist storyQuestAreaClearReward !! missionId = " + masterDataManager.questWork.SelectMissionId);
							}
							var reward = reword_list.FirstOrDefault();

							List<StoryQuestMissionData> now_area_list = masterDataManager.Instance.MasterStoryQuestMissionList.FindAll(_ => _.StoryQuestStageId == stage_id && _.ClearTextType <= 0).OrderBy(_ => _.StoryQuestMissionId).ToList();
							if (now_area_list.Count > 0)
							{
								mission_id = now_area_list[now_area_list.Count - 1].StoryQuestMissionId;
							}
						}
						else if (IsMissionClear)
						{
							// After a mission clear, the target is the first mission in master
							// list order that has the same stage and priority as the mission just
							// played and ClearTextType <= 0.
							StoryQuestMissionData now_mission = masterDataManager.Instance.MasterStoryQuestMissionList.Find(_ => _.StoryQuestMissionId == questMissionStartData.missionId);
							if (now_mission != null)
							{
								mission_id = masterDataManager.Instance.MasterStoryQuestMissionList.Find(_ => _.StoryQuestStageId == now_mission.StoryQuestStageId && _.Priority == now_mission.Priority && _.ClearTextType <= 0).StoryQuestMissionId;
							}
						}

						// A mission_id of zero or less opens the story top in stage select.
						// Otherwise the current screen is removed and the chosen mission starts
						// directly.
						if (mission_id <= 0)
						{
							//	エリア先頭
							Action<UIScreenStoryTop> __cbScrnEpiS = (UIScreenStoryTop screen) =>
							{
								screen.BootStageSelect(false);
							};
							RsGUIManager.ReqScreen<UIScreenStoryTop>("Story/UIScreenStoryTop", true, false, false, __cbScrnEpiS);
						}
						else
						{
							//	次クエスト
							RsGUIManager.RemoveScreen(false);
							UIStory.StartMission(mission_id, false, true);
						}
					}
					break;
				case QUEST_TYPE.FULLMOON:
					// Uses the same condition as the fade skip in ExitQuest. Otherwise the
					// full-moon top is fetched first, and the callback picks the event top or the
					// quest top depending on CheckEventEnd.
					if (IsFullMoonSelect && fullmoon_clear)
					{
						RsGUIManager.ReqScreen<UIScreenFullMoonResult>("FullMoon/UIScreenFullMoonResult", false, false, false, null);
					}
					else
					{
						APIAgent.Instance.AccessFullMoonTop((uFullMoonQuestList res) =>
						{
							if (CheckEventEnd(QUEST_TYPE.FULLMOON))
							{
								UIFullMoon.ReqScreenTop();
							}
							else
							{
								UIFullMoon.ReqScreenQuestTop();
							}
						}, (APIError error) => { });
					}

					// Cleared in both branches so the next full-moon quest starts without a clear
					// recorded.
					fullmoon_clear = false;
					break;
				case QUEST_TYPE.ERRAND:
					APIAgent.Instance.ShowConnectingIndicator();

					// API結果のTop画面で期間切れのチェック
					// doorEnterEndFlagは、DOOR起因でくるやつにはTrueを入れている(TopがBossのタイプでデータが残ってるから・・)
					if (CheckEventEnd(QUEST_TYPE.ERRAND) || doorEnterEnd)
					{
						doorEnterEnd = false;
						RsGUIManager.ReqScreen("ErrandRodori/UIScreenErrandRodoriTop", true, false, false, null);
					}
					else
					{
						Action<UIScreenErrandRodoriQuest> __cbScrrandQ;
						__cbScrrandQ = (UIScreenErrandRodoriQuest screen) =>
						{
							// The coin effect is told whether the stage was cleared.
							screen.PlayCoinEffect(IsStageClear);
						};
						RsGUIManager.ReqScreen<UIScreenErrandRodoriQuest>("ErrandRodori/UIScreenErrandRodoriQuest", true, false, false, __cbScrrandQ);
					}
					break;
				case QUEST_TYPE.DOOR:
					//	特別なミッションリザルトダイアログ（クッキー）
					StartCoroutine(co_ShowGetPointReward(() =>
					{
						APIAgent.Instance.ShowConnectingIndicator();

						if (CheckEventEnd(QUEST_TYPE.DOOR))
						{
							RsGUIManager.ReqScreen("ErrandRodori/UIScreenErrandRodoriTop", true, false, false, null);
						}
						else
						{
							Action<UIScreenErrandRodoriQuest> __cbScrd;
							__cbScrd = (UIScreenErrandRodoriQuest screen) =>
							{
								screen.PlayPointRewardEffect(true);
							};
							RsGUIManager.ReqScreen<UIScreenErrandRodoriQuest>("ErrandRodori/UIScreenErrandRodoriQuest", true, false, false, __cbScrd);
						}
					}));
					break;
				case QUEST_TYPE.JOKERHOUSE:
					APIAgent.Instance.ShowConnectingIndicator();

					RsGUIManager.ReqScreen("JokerHouse/UIScreenJokerHouseTop", true, false, false, null);
					break;
				case QUEST_TYPE.METAL_RUSH:
					APIAgent.Instance.ShowConnectingIndicator();

					//APIでTOP取得でイベント更新が検知されなかったら、期間内
					//TOP取得でイベント更新があった場合、Panelが現時点のデータクラスにない事象発生
					//期間報酬、累積報酬のとこが最悪型ない事象発生
					//なのでクエスト画面に戻ると見せかけて、クエストクラスにイベント情報登録
					if (CheckEventEnd(QUEST_TYPE.METAL_RUSH))
					{
						RsGUIManager.ReqScreen("MetalRash/UIScreenMetalRashTop", true, false, false, null);
					}
					else
					{
						Action<UIScreenMetalRushQuest> __cbScrmrQ = (UIScreenMetalRushQuest screen) =>
						{
							// The quest screen is told whether the boss was cleared so it can set
							// up the area reward.
							screen.SetAreaReward(IsBossClear);
						};
						RsGUIManager.ReqScreen<UIScreenMetalRushQuest>("MetalRash/UIScreenMetalRashQuest", true, false, false, __cbScrmrQ);
					}
					break;

				case QUEST_TYPE.AVALON_WAR:
					// API結果のTop画面で期間切れのチェック
					if (CheckEventEnd(QUEST_TYPE.AVALON_WAR))
					{
						RsGUIManager.ReqScreen("AvalonWar/UIScreenAvalonWarTop", true, false, false, null);
					}
					else
					{
						Action<UIScreenAvalonWarQuestTop> __cbAvalon = (UIScreenAvalonWarQuestTop screen) =>
						{

						};
						RsGUIManager.ReqScreen<UIScreenAvalonWarQuestTop>("AvalonWar/UIScreenAvalonWarQuestTop", true, false, false, __cbAvalon);
					}
					break;

				case QUEST_TYPE.MINE_BEFORE:
					RsGUIManager.ReqScreen("Mine/UIScreenMineTop", true, false, false, null);
					break;

				case QUEST_TYPE.MINE:
					// Destination depends on the quest type that the mine run was found from. The
					// API branches request a screen only in their success callbacks; the error
					// callbacks are empty.
					switch (masterDataManager.questWork.MineFoundQuestType)
					{
						case QUEST_TYPE.FULLMOON:
							{
								APIAgent.Instance.AccessFullMoonTop((uFullMoonQuestList res) =>
								{
									UIFullMoon.ReqScreenQuestTop();
								}, (APIError error) => { });
							}
							break;
						case QUEST_TYPE.MINE_BEFORE:
							{
								APIAgent.Instance.AccessMineTop((uMineQuestList res) =>
								{
									RsGUIManager.ReqScreen("Mine/UIScreenMineTop", true, false, false, null);
								}, (APIError error) => { });
							}
							break;
						case QUEST_TYPE.ERRAND:
							{
								APIAgent.Instance.AccessMineTop((uMineQuestList res) =>
								{
									RsGUIManager.ReqScreen("ErrandRodori/UIScreenErrandRodoriQuest", true, false, false, null);
								}, (APIError error) => { });
							}
							break;
						default:
							UISupporter.ReqScreenMyPage(null);
							break;
					}
					break;

				default:
					UISupporter.ReqScreenMyPage(null);
					break;
			}
		}

		// This runs right after the screen requests above, before any of their asynchronous
		// callbacks fire.
		FinalizeQuest(is_shutter);
	}

	public void CloseQuestScreen()
	{
		// Sends the exit access first, then finalizes with the default full reset.
		RsSingleton<BattleManager>.Instance.AccessExit();

		RsSingleton<BattleManager>.Instance.FinalizeQuest();
	}

	/// <summary>
	/// クエスト終了
	/// </summary>
	/// <param name="_isExit">パラメータの初期化を行うフラグ</param>
	public void FinalizeQuest(bool _isExit = true)
	{
		// isFinalize stays true after this call. Coroutines such as co_OpenExtraAppearDialog check
		// it to stop before opening UI for a quest that has already ended.
		masterDataManager.Instance.IsDeviceExitForSystemError = false;

		isFinalize = true;

		// The isInit guard makes repeated calls harmless: only the first call after initialisation
		// destroys objects and optionally resets parameters.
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

	/// <summary>
	/// クエスト選択シーンに移動
	/// </summary>
	private void GoScreenQuestList()
	{
		// The screen callback decides what the quest list shows. World or area clear takes
		// precedence over stage clear, which takes precedence over mission clear. Only world or
		// area clear switches to the area list; every other case stays on the stage list.
		QuestDebugLog(">@>@>@>@> GoScreeQuestList");

		Action<UIScreenWorldQuestList> __cbScrwqL = (UIScreenWorldQuestList _questListR) =>
		{
			var nowState = UIScreenWorldQuestList.DispPart.StageList;

			LogHelper.LogWarning("@@@ IsWorldClear = " + IsWorldClear + ", IsAreaClear = " + IsAreaClear + ", IsStageClear = " + IsStageClear + ", IsMissionClear = " + IsMissionClear);

			if (IsWorldClear == true || IsAreaClear == true)
			{
				nowState = UIScreenWorldQuestList.DispPart.AreaList;

				_questListR.PlayAreaClear(masterDataManager.questWork.SelectAreaId);
			}
			else if (IsStageClear == true)
			{
				_questListR.PlayStageClear(masterDataManager.questWork.SelectQuestId);
			}
			else if (IsMissionClear == true)
			{
				_questListR.PlayQuestClear(masterDataManager.questWork.SelectQuestId);
			}

			_questListR.NowDispPart = nowState;

			// ResetParam runs only after the clear flags above have been read, which is why
			// callers of this method pass false to FinalizeQuest.
			ResetParam();
		};

		RsGUIManager.ReqScreen<UIScreenWorldQuestList>("Quest/UIScreenWorldQuestList", true, false, false, __cbScrwqL);
	}

	/// <summary>
	/// 生成したものを削除
	/// </summary>
	private void DestroyQuestObject()
	{
		QuestDebugLog(">@>@>@>@> DestroyQuestObject");
		// Teardown runs as a coroutine so destruction and prefab release are spread over several
		// frames.
		RsUtil.StartCoroutineSafe(this, co_WaitDestroyQuestObject());
	}

	private IEnumerator co_WaitDestroyQuestObject()
	{
		// The first frame is skipped, so teardown starts only after the screen requests made in
		// the current frame.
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

		// Each destroyed object is given a frame before its reference is dropped, because Unity's
		// Object.Destroy takes effect at the end of the frame.
		if (m_Shutter != null)
		{
			UnityEngine.Object.Destroy(m_Shutter.gameObject);
			yield return null;

			m_Shutter = null;
		}

		if (m_Curtain != null)
		{
			UnityEngine.Object.Destroy(m_Curtain.gameObject);
			yield return null;

			m_Curtain = null;
		}

		if (m_Mine != null)
		{
			UnityEngine.Object.Destroy(m_Mine.gameObject);
			yield return null;

			m_Mine = null;
		}

		if (m_Door != null)
		{
			UnityEngine.Object.Destroy(m_Door.gameObject);
			yield return null;

			m_Door = null;
		}

		if (ErrandObjectDoor != null)
		{
			// The errand door's parent is only deactivated, not destroyed, so it can be shown
			// again later.
			ErrandObjectDoor.transform.parent.gameObject.SetActive(false);
		}

		NGUITools.DestroyChildren(BackGroundParent);

		yield return null;

		DestoryEnemy();

		if (null != m_effectStoryBossAppear)
		{
			Destroy(m_effectStoryBossAppear.gameObject);
		}

		if (_jokerCardSelect != null)
		{
			Destroy(_jokerCardSelect.gameObject);
		}

		m_manaDropPrefab = null;

		SoundManager.SeClearCache();

		yield return null;

		// When m_isNotInactive is set, QuestObject is left active.
		if (!m_isNotInactive)
		{
			QuestObject.SetActive(false);
		}

		// Cached prefabs shared by all quest types are released. The ones after this are released
		// only for the quest type that used them.
		RsGUIManager.ReleasePrefabScreen("Quest/UIScreenRaidTop");
		RsGUIManager.ReleasePrefabDialog("QuestUI/UIDialogQuestRankUp");
		RsGUIManager.ReleasePrefabDialog("QuestUI/UIDialogStatusRecovery");
		RsGUIManager.ReleasePrefabUI("Animation/UIAnimationRaidAppear_normal");
		RsGUIManager.ReleasePrefabUI("Animation/UIAnimationRaidAppear_rare");
		RsGUIManager.ReleasePrefabUI("Animation/UIAnimationRaidAppear_Bahamut");
		RsGUIManager.ReleasePrefabUI("Animation/UIAnimationRaidAppear_MetalRush");
		RsGUIManager.ReleasePrefabUI("Animation/UIAnimationRaidAppear_MonkeyJoe");
		RsGUIManager.ReleasePrefabUI("Animation/UIAnimationRaidAppear_MonkeyJoeJr");
		RsGUIManager.ReleasePrefabUI("Animation/UIAnimationExclamation");

		// 鉱山専用の固定ダイアログ
		if (questType == BattleManager.QUEST_TYPE.MINE_BEFORE)
		{
			RsGUIManager.ReleasePrefabDialog("Mine/UIDialogMineFound");
		}

		// 鉱山専用の残り時間なくなるダイアログ
		if (questType == BattleManager.QUEST_TYPE.MINE)
		{
			RsGUIManager.ReleasePrefabDialog("Mine/UIDialogMineTimeOver");
		}

		if (questType == BattleManager.QUEST_TYPE.METAL_RUSH)
		{
			RsGUIManager.ReleasePrefabUI("MetalRash/UIPartsMetalRushCardSelet");
		}

		if (questType == BattleManager.QUEST_TYPE.AVALON_WAR)
		{
			RsGUIManager.ReleasePrefabUI("AvalonWar/UIPartsAvalonWarCardSelect");
		}

		yield break;
	}

	/// <summary>
	/// パラメータを初期化
	/// </summary>
	private void ResetParam()
	{
		// Returns every per-quest flag to its starting value. IsBossFirstAttack is the only one
		// that resets to true.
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
		isCardPlaying = false;

		m_nextStatus = uQuestMissionClearData.eNextStatus.None;

		ObjectCameraRoot.transform.localPosition = Vector3.zero;
		ObjectCameraPosition.transform.localPosition = Vector3.zero;

		masterDataManager.Instance.QuestBossBattleResult = null;

		_old_data = null;
		addCostAttackNum = 0;
		addCostDefenseNum = 0;

		// Clearing the mine reward list is followed by Save, so the cleared list is persisted and
		// not just held in memory.
		RsSingleton<SaveDataManager>.Instance.MineGetRewardListClear();
		RsSingleton<SaveDataManager>.Instance.Save();

		masterDataManager.Instance.StoryQuestBossStart = null;
		questLocalEffectExtendData = null;
	}
	#endregion

	#region エクストラモンスター関連レスポンス
	/// <summary>
	/// エクストラモンスター
	/// </summary>
	private void ExtraAppear()
	{
		// Each step of the extra-monster sequence adds an empty entry to the illegal-turn log.
		AddLogForIlligalTurn("");

		RsUtil.StartCoroutineSafe(this, co_ExtraAppear());
	}

	private IEnumerator co_ExtraAppear()
	{
		var isEndRun = false;
		// The extra monster runs to x = 8 over 0.3 seconds, and the loop below waits for the
		// move's completion callback before continuing.
		var pos = ExtraObject.transform.localPosition; pos.x = 8.0f;
		ExtraObject.DoMove(pos, 0.3f, 0.0f, true, () =>
		{
			isEndRun = true;
		});

		while (!isEndRun)
		{
			yield return null;
		}

		MyCharacter.SetIdle();

		yield return null;

		// The end-turn API coroutine must finish before the monster switches to its charge state.
		yield return RsUtil.StartCoroutineSafe(this, co_WaitEndTurnAPI(false));

		AddLogForIlligalTurn("");

		ExtraObject.SetCharge();
	}

	/// <summary>
	/// エクストラ切り替えでダイアログを開く
	/// </summary>
	private void OpenExtraAppearDialog()
	{
		AddLogForIlligalTurn("");

		RsUtil.StartCoroutineSafe(this, co_OpenExtraAppearDialog());
	}

	private IEnumerator co_OpenExtraAppearDialog()
	{
		// data ends up holding the m_beforeStatus reference captured before RequestUserStatusOnly,
		// and this is what the dialog receives as the earlier status.
		uUserStatusData data = new uUserStatusData();
		data = m_beforeStatus;

		RequestUserStatusOnly();

		// Waits for the status request to finish, then aborts if the quest was finalized in the
		// meantime.
		while (isApiConnecting)
		{
			yield return null;
		}

		if (isFinalize)
		{
			yield break;
		}

		AddLogForIlligalTurn("");

		var uiDialogSS = RsGUIManager.ReqDialog<UIDialogQuestExtraAppear>("QuestUI/UIDialogQuestExtraAppear", true, null, null);
		// OnCloseExtraAppearDialog is passed as the close handler, so the rest of the turn
		// continues only after the player closes this dialog.
		uiDialogSS.Boot(ExtraObject.DropItem, data, OnCloseExtraAppearDialog);
	}

	private void OnCloseExtraAppearDialog()
	{
		// The extra monster dies as soon as the dialog closes. The coroutine then waits for any
		// running API call before choosing the next step.
		ExtraObject.SetDie();

		AddLogForIlligalTurn("");

		RsUtil.StartCoroutineSafe(this, co_OnCloseExtraAppearDialog());
	}

	private IEnumerator co_OnCloseExtraAppearDialog()
	{
		while (isApiConnecting)
		{
			yield return null;
		}

		// A value of 1 means the next turn has no stamina: AP recovery starts, and the coroutine
		// waits until m_isAPRecovery is set. Any other value requests a mission start, clears the
		// scheduled attack and moves to the next turn.
		if (ExtraObject.EventAction.nextTurnNoStamina == 1)
		{
			QuestDebugLog("===== >@>@>@>@> nextTurnNoStamina");

			AddLogForIlligalTurn("");

			APEmpty();

			while (m_isAPRecovery == false)
				yield return null;
		}
		else
		{
			//ターンを減らす
			QuestDebugLog("=====getItemDialog3");
			yield return __RequestMissionStart();

			isAttackSceduled = false;

			AddLogForIlligalTurn("");

			//次のターンへ
			NextTurn();
		}
	}
	#endregion

	#region フルムーン

	/// <summary>
	/// フルムーン・ワープ確認
	/// </summary>
	public bool IsFullMoonSelect
	{
		// False for any non-full-moon quest. Otherwise the current enemy's action type is checked,
		// or the quest execution data's action type when no enemy is present.
		get
		{
			if (questType != QUEST_TYPE.FULLMOON) return false;

			if (EnemyCurrent == null)
			{
				return (m_questExecutionData.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_WARP);
			}
			else
			{
				return (EnemyCurrent.actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_WARP);
			}
		}
	}

	/// <summary>
	/// フルムーン　移動コマンド
	/// </summary>
	private void FullMoonSelect()
	{
		RsUtil.StartCoroutineSafe(this, co_FullMoonSelect());
	}

	/// <summary>
	///  フルムーンクエスト　クリア処理
	/// </summary>
	private IEnumerator SetClearFullMoon()
	{
		// Sets the clear state, starts the character's 0.5 second run to (9, 0, 0) with
		// EndClearRun as its completion, and calls ClearQuest right away without waiting for the
		// run to end. The coroutine finishes on its first step.
		QuestDebugLog("### FullMoonSelect - m_CurrentTurn : " + m_CurrentTurn);

		questState = QUEST_STATE.CLEAR;

		MyCharacter.DoMove(new Vector3(9.0f, 0.0f, 0.0f), 0.5f, 0.0f, true, MyCharacter.EndClearRun);

		ClearQuest();

		yield break;
	}
	#endregion
}
