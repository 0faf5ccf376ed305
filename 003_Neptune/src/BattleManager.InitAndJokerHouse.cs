/*
 * Drives three quest flows that run inside the battle singleton: the full-moon stair exit,
 * start-up loading, and the joker-house card event, plus the level-up step after a quest. Init
 * starts the API call and the loading coroutines, tracks progress as bit flags in _initStep, and
 * continues only when the flags reach InitStep.ALL_DONE. After the shutter opens it sets up the
 * joker card pattern. The joker flow chains appear, card-select dialog, close handler, then either
 * clear and exit or another turn. Most coroutines wait on a local flag set by an animation or
 * dialog callback, then move to the next step.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using JsonFx.Json;
using ICSharpCode.SharpZipLib.Zip;
using FRIEND_COG = CampaignData.FRIEND_COG;
using ExtendCarryoverItemMaster = CarryoverItemMaster.ExtendCarryoverItemMaster;
using QrDataLocalWrite = QuestUtility.QrDataLocalWrite;
using CUSTOM_TEXT = QuestUtility.CUSTOM_TEXT;

public partial class BattleManager : RsSingleton<BattleManager>
{
	/// <summary>
	/// Runs the stair-select animation, then the stair timeline, resolves the warp quest and exits
	/// with fullmoon_clear set; each stage blocks on isDone, which a fade callback sets.
	/// </summary>
	IEnumerator co_FullMoonSelect()
	{
		bool isDone = false;
		int currentFloor = masterDataManager.questWork.FullMoonBeforeFloorNum;
		// The stair UI is parented beside uiQuest so it stays visible after the quest UI, player
		// and field are hidden below.
		GameObject _go = RsGUIManager.CreateUI("FullMoon/UIPartsFullMoonStairSelect", uiQuest.transform.parent);
		_fullMoonStairSelect = _go.GetComponent<UIPartsFullMoonStairSelect>();
		uFullMoonQuestExecutionData execFullMoon = m_questExecutionData as uFullMoonQuestExecutionData;
		List<uFullMoonQuestReward> rewardList = execFullMoon.rewardList;
		_fullMoonStairSelect.StartAnimation(currentFloor, rewardList, () =>
		{
			RsGUIManager.CameraFadeBlackOut(0.3f, () =>
			{
				isDone = true;
			}, true);
		});

		uiQuest.HideUI();
		MyCharacter.Kill();
		m_fieldObj.gameObject.SetActive(false);
		uiQuest.ChangeBackGroundColor(Color.clear);

		// isDone becomes true only after the stair animation ends and the 0.3s black fade
		// finishes.
		while (!isDone)
			yield return null;

		// One extra frame passes before the stair UI is destroyed.
		yield return null;
		GameObject.Destroy(_fullMoonStairSelect.gameObject);

		// isDone is reused for the timeline stage, so it must be reset before the take starts.
		isDone = false;
		AnimatorTakeFullMoon.SceneType = AnimatorTakeFullMoon.SCENE_TYPE.QUEST_ED_STAIR;
		AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.FULLMOON_STAIR, () =>
		{
			LogHelper.Log("### FullMoon TimeLineEnd!! ");
			RsGUIManager.CameraFadeWhiteOut(0f, () =>
			{
				isDone = true;
			}, true);

		});

		while (!isDone)
			yield return null;

		AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.FULLMOON_STAIR);

		// On failure the error dialog's OK button exits the quest, so this coroutine just stops.
		if (!SetWarpAfterQuestId())
		{
			ShowErrorMsg();
			yield break;
		}

		yield return AccessQuestWarp();

		int lastQuestId = UIFullMoon.NormalLastQuestId;
		int afterQuestId = masterDataManager.questWork.WarpAfterQuestId;

		LogHelper.LogWarning("### FullMoon Exit Quest");
		fullmoon_clear = true;
		ExitQuest();
	}

	/// <summary>
	/// Shows one reward dialog per entry of the first rewardList element, in order, then calls
	/// callback; every path calls callback exactly once, including a missing execution data object
	/// or an empty reward list.
	/// </summary>
	public IEnumerator ShowFullmoonExtraClearRewardDialog(Action callback)
	{
		uFullMoonQuestExecutionData execData = masterDataManager.Instance.FullMoonQuestExecutionData;

		if (execData != null)
		{
			if (execData.rewardList == null
				|| execData.rewardList.Count <= 0
				|| execData.rewardList[0].questRewardList == null
				|| execData.rewardList[0].questRewardList.Count <= 0)
			{
				if (callback != null)
				{
					callback();
				}

				yield break;
			}

			foreach (uQuestRewardListData reward in execData.rewardList[0].questRewardList)
			{
				UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward");
				dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
				dialog.SetRewardData(reward.ConvertCommonRewardData());
				// The loop count is shown one lower, so an ExtraLoopCount() of 3 gives a title for
				// loop 2.
				dialog.DirectTitle = "エクストラステージ\n" + (UIFullMoon.ExtraLoopCount() - 1) + "周目クリア報酬";

				// The dialog reference compares equal to null once Unity destroys the dialog, so
				// this waits until the player closes it before the next reward opens.
				while (dialog != null)
				{
					yield return null;
					continue;
				}
			}

			if (callback != null)
			{
				callback();
			}

			yield break;
		}

		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// A null or empty message falls back to a fixed generic error text; pressing OK clears all
	/// dialogs and leaves the quest with IsGoHome set.
	/// </summary>
	void ShowErrorMsg(string message = default(string))
	{
		string _str_message = RsUtil.IsNullOrEmpty(message) ? "予期せぬエラーが発生しました" : message;

		UIDialogMsg.ShowDialog(string.Empty, _str_message, UIDialog.CommandType.OK, (x) =>
		{
			RsGUIManager.RemoveDialogAll();
			IsGoHome = true;
			ExitQuest();
		});
	} // ShowErrorMsg()

	/// <summary>
	/// Reads only the first action entry; positive warp ids are gathered for the log, and the value
	/// stored for the warp is decisionQuestId. Returns false when there is no action list, or it is
	/// empty, so the caller can show an error.
	/// </summary>
	bool SetWarpAfterQuestId()
	{
		List<int> warpIds = new List<int>();
		if (m_questExecutionData.action == null || m_questExecutionData.action.Count <= 0)
		{
			LogHelper.LogWarning("### FullMoon Warp Param NotFound!!");
			return false;
		}

		int warpId1 = m_questExecutionData.action[0].warpWorldQuestId1;
		int warpId2 = m_questExecutionData.action[0].warpWorldQuestId2;
		int warpId3 = m_questExecutionData.action[0].warpWorldQuestId3;
		int decisionQuestId = m_questExecutionData.action[0].decisionQuestId;

		if (warpId1 > 0)
		{
			warpIds.Add(warpId1);
		}

		if (warpId2 > 0)
		{
			warpIds.Add(warpId2);
		}

		if (warpId3 > 0)
		{
			warpIds.Add(warpId3);
		}

		foreach (int id in warpIds)
		{
			LogHelper.LogWarning("### FullMoon WarpQuestIds :" + id);
		}
		masterDataManager.questWork.WarpAfterQuestId = decisionQuestId;

		return true;
	}

	//-------------------------------------------------------------------
	// Initialize
	//-------------------------------------------------------------------


	public bool IsInit()
	{
		return isInit;
	}

	/// <summary>
	/// Index 1 to 3 picks an effect name; any other index gives an empty string. When extend data
	/// exists it is used alone, so an empty extend entry does not fall back to the default data.
	/// </summary>
	public string GetEffectName(int index)
	{
		//extend系を優先的に参照し、なければデフォルト適応とする
		if (questLocalEffectExtendData != null)
		{
			switch (index)
			{
				//	演出1
				case 1:
					{
						return questLocalEffectExtendData.EffectName1st;
					}

				//	演出2
				case 2:
					{
						return questLocalEffectExtendData.EffectName2nd;
					}

				//	演出3
				case 3:
					{
						return questLocalEffectExtendData.EffectName3rd;
					}
			}

			return string.Empty;
		}

		if (questLocalEffectData == null)
			return string.Empty;

		switch (index)
		{
			//	演出1
			case 1:
				{
					return questLocalEffectData.EffectName1st;
				}

			//	演出2
			case 2:
				{
					return questLocalEffectData.EffectName2nd;
				}

			//	演出3
			case 3:
				{
					return questLocalEffectData.EffectName3rd;
				}
		}

		return string.Empty;
	}

	/// <summary>
	/// Extend data wins even if its name is empty; empty is returned only when neither source is
	/// set.
	/// </summary>
	public string GetBossEffectName()
	{
		//extend系を優先的に参照し、なければデフォルト適応とする
		if (questLocalEffectExtendData != null)
			return questLocalEffectExtendData.BossEffectName;

		if (questLocalEffectData == null)
			return string.Empty;

		return questLocalEffectData.BossEffectName;
	}

	/// <summary>
	/// A stored value of "0" means no prepare effect and becomes an empty string, in both sources.
	/// </summary>
	public string GetBossEffectPrepareName()
	{
		//extend系を優先的に参照し、なければデフォルト適応とする
		if (questLocalEffectExtendData != null)
		{
			if (questLocalEffectExtendData.BossEffectPrepareName == "0")
				return string.Empty;

			return questLocalEffectExtendData.BossEffectPrepareName;
		}

		if (questLocalEffectData == null
		 || questLocalEffectData.BossEffectPrepareName == "0")
		{
			return string.Empty;
		}

		return questLocalEffectData.BossEffectPrepareName;
	}

	/// <summary>
	/// Each parallel step sets one InitStep bit when it finishes. The API success callback sets API
	/// and isLoad; the error callback sets only isError. The screen UI must exist before the API
	/// result is handled, because the error dialog and OnSuccess_Access come after that wait.
	/// </summary>
	IEnumerator Init(bool isOpSkip)
	{
		isAlreadyBossAppear = false;

		SetupExpList(masterDataManager.questWork.SelectQuestId);

		masterDataManager.Instance.IsDeviceExitForSystemError = true;
		// Loading runs at 60 fps; the rate drops to 30 once every init flag is set.
		Application.targetFrameRate = 60;

		_initStep = InitStep.None;
		bool isLoad = false;
		bool isError = false;
		AccessExec(() =>
		{
			_initStep |= InitStep.API;
			isLoad = true;
		}, () =>
		{
			isError = true;
		});

		ProcInit proc = new ProcInit(this);
		proc.PreProc();

		yield return RsUtil.StartCoroutineSafe(this, proc.CloseShutter());

		// The 2D screen and 3D object coroutines run at the same time; only the screen coroutine
		// is awaited here, and the 3D flag is checked later in the ALL_DONE loop.
		Coroutine coroutineScreen = RsUtil.StartCoroutineSafe(this, proc.CreateUIScreen(() =>
		{
			_initStep |= InitStep.Init2D;
		}));

		RsUtil.StartCoroutineSafe(this, proc.Create3DObject(() =>
		{
			_initStep |= InitStep.Init3D;
		}));

		proc.PoolDialog();
		proc.CreateRaidCache();

		yield return coroutineScreen;

		while ((_initStep & InitStep.Init2D) != InitStep.Init2D)
			yield return null;

		// Waits for either API outcome; when both are still unset the loop keeps yielding.
		while (!isLoad && !isError)
			yield return null;

		if (isError)
		{
			// An API failure is reported as the event period having ended, and OK leaves the
			// quest.
			UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, (_) =>
			{
				showEventEndDialog = false;
				ExitQuest();
			});
			yield break;
		}

		OnSuccess_Access();

		proc.CreateUIScreenAfterAPI(() =>
		{
			_initStep |= InitStep.Init2D_AfterAPI;
		});

		proc.CreateEffectPool();

		// Avatar and enemy cache setup depend on the API data, so they start only after
		// OnSuccess_Access.
		RsUtil.StartCoroutineSafe(this, proc.CreateAvatar(() =>
		{
			_initStep |= InitStep.InitPlayer;
		}));

		RsUtil.StartCoroutineSafe(this, proc.CreateEnemyCache(() =>
		{
			_initStep |= InitStep.InitEnemy;
		}));

		proc.CreateCardSelectCache();
		proc.CreatePool();
		proc.SetCamera();

		RsGUIManager.PoolPrefabScreen<UIScreenRaidTop>("Quest/UIScreenRaidTop");

		// Ends only when _initStep equals ALL_DONE exactly, so every flag the enum combines there
		// must have been set by some callback above.
		while (_initStep != InitStep.ALL_DONE)
			yield return null;

		uiQuest.SetBlack();
		uiQuest.SetBlackOut(0.5f);

		Application.targetFrameRate = 30;

		yield return RsUtil.StartCoroutineSafe(this, proc.Setup());

		yield return RsUtil.StartCoroutineSafe(this, proc.OpenShutter());

		yield return null;

		// Joker state is computed after the shutter opens; both calls return at once for other
		// quest types.
		CheckJokerClearedAreaCount();
		SetJokerCardPattern();

		proc.PostProc();

		_attackDeckMaxCost = masterDataManager.Instance.UserStatus.playerInfo.attackDeckMaxCost;
		_defenseDeckMaxCost = masterDataManager.Instance.UserStatus.playerInfo.defenseDeckMaxCost;

		StartShortOp();
	}

	/// <summary>
	/// Counts areas with achievementFlg set in the first world of the joker quest list; the count
	/// starts from zero each call.
	/// </summary>
	private void CheckJokerClearedAreaCount()
	{
		if (this.questType != QUEST_TYPE.JOKERHOUSE)
		{
			return;
		}

		this.jokerClearedAreaCount = 0;

		uJokerQuestList theJokerQuestList = masterDataManager.Instance.JokerQuestList;
		List<uAreaListData> theAreaList = theJokerQuestList.worldList[0].areaList;
		foreach (uAreaListData area in theAreaList)
		{
			if (area.achievementFlg == true)
			{
				this.jokerClearedAreaCount++;
			}
		}
	}

	/// <summary>
	/// Picks one of the fixed card orderings from the user id, an optional server constant and the
	/// selected area. Example with 31 patterns: userId 1234 gives 34; jokerConst 5 gives 39; 39 %
	/// 31 = 8; Spade adds 3, so index 11. A base of 29 with Spade gives 32, which wraps to 1.
	/// </summary>
	public void SetJokerCardPattern()
	{
		if (this.questType != QUEST_TYPE.JOKERHOUSE)
		{
			return;
		}

		int patternNo = 0;
		// The pattern table is filled on first use, so a later call reuses the same entries.
		if (pickCardPatternList == null || pickCardPatternList.Count <= 0)
		{
			SetChoicedCardList();
		}

		int placeId = masterDataManager.Instance.UserStatus.playerInfo.userId % 100;
		if (masterDataManager.Instance.JokerHouseCardPatternConst != null)
		{
			placeId += masterDataManager.Instance.JokerHouseCardPatternConst.jokerConst;
		}
		// The base index is below Count, and the area offset adds at most 3, so one subtraction
		// further down brings the index back into range whenever Count is above 3.
		patternNo = placeId % pickCardPatternList.Count;

		if (masterDataManager.questWork.SelectedJokerAreaIndex == UIScreenJokerHouseTop.JokerAreaIndex.Spade)
		{
			patternNo = patternNo + 3;
		}
		else if (masterDataManager.questWork.SelectedJokerAreaIndex == UIScreenJokerHouseTop.JokerAreaIndex.Heart)
		{
			patternNo++;
		}
		else if (masterDataManager.questWork.SelectedJokerAreaIndex == UIScreenJokerHouseTop.JokerAreaIndex.Diamond)
		{
			// Diamond keeps the base index.
			patternNo = patternNo;
		}
		else if (masterDataManager.questWork.SelectedJokerAreaIndex == UIScreenJokerHouseTop.JokerAreaIndex.Clover)
		{
			patternNo = patternNo + 2;
		}

		// Wraps an index pushed past the end by the area offset.
		if (patternNo >= pickCardPatternList.Count)
		{
			patternNo = patternNo - pickCardPatternList.Count;
		}

		choicedCardPattern = pickCardPatternList[patternNo];
	}

	/// <summary>
	/// Same selection as SetJokerCardPattern, but the area comes from a command value: 13 adds 3,
	/// 14 adds 1, 11 adds 0 and 12 adds 2. Any other value keeps the base index. No quest-type
	/// check is made here.
	/// </summary>
	public void SetJokerCardPatternFromTop(int cmdVal)
	{
		int patternNo = 0;
		if (pickCardPatternList == null || pickCardPatternList.Count <= 0)
		{
			SetChoicedCardList();
		}

		int placeId = masterDataManager.Instance.UserStatus.playerInfo.userId % 100;
		if (masterDataManager.Instance.JokerHouseCardPatternConst != null)
		{
			placeId += masterDataManager.Instance.JokerHouseCardPatternConst.jokerConst;
		}
		patternNo = placeId % pickCardPatternList.Count;

		if (cmdVal == 13)	//スペード
		{
			patternNo = patternNo + 3;
		}
		else if (cmdVal == 14)	//ハート
		{
			patternNo++;
		}
		else if (cmdVal == 11)	//ダイヤ
		{
			patternNo = patternNo;
		}
		else if (cmdVal == 12)	//クローバー
		{
			patternNo = patternNo + 2;
		}

		if (patternNo >= pickCardPatternList.Count)
		{
			patternNo = patternNo - pickCardPatternList.Count;
		}

		choicedCardPattern = pickCardPatternList[patternNo];
	}

	/// <summary>
	/// Appends 31 fixed arrays of 14 values each. It adds without clearing, so calling it again
	/// doubles the list and changes the modulus used for the pick.
	/// </summary>
	public void SetChoicedCardList()
	{
		pickCardPatternList.Add(new int[] { 10, 8, 13, 7, 4, 2, 12, 1, 6, 5, 3, 9, 14, 11 });
		pickCardPatternList.Add(new int[] { 9, 8, 4, 11, 7, 13, 12, 5, 10, 3, 1, 6, 2, 14 });
		pickCardPatternList.Add(new int[] { 3, 6, 4, 11, 1, 9, 8, 2, 7, 14, 5, 10, 12, 13 });
		pickCardPatternList.Add(new int[] { 7, 8, 2, 12, 9, 3, 5, 13, 6, 4, 14, 11, 10, 1 });
		pickCardPatternList.Add(new int[] { 12, 9, 11, 10, 14, 5, 7, 1, 4, 8, 3, 6, 2, 13 });
		pickCardPatternList.Add(new int[] { 11, 14, 4, 7, 5, 9, 13, 3, 12, 8, 6, 1, 2, 10 });
		pickCardPatternList.Add(new int[] { 6, 7, 2, 8, 3, 14, 4, 11, 9, 10, 1, 13, 12, 5 });
		pickCardPatternList.Add(new int[] { 12, 7, 3, 10, 11, 13, 2, 5, 6, 8, 9, 1, 14, 4 });
		pickCardPatternList.Add(new int[] { 2, 11, 14, 12, 13, 1, 4, 6, 7, 3, 9, 5, 10, 8 });
		pickCardPatternList.Add(new int[] { 14, 2, 5, 9, 13, 1, 8, 11, 10, 7, 3, 4, 12, 6 });
		pickCardPatternList.Add(new int[] { 11, 13, 5, 1, 4, 2, 3, 9, 12, 8, 10, 6, 7, 14 });
		pickCardPatternList.Add(new int[] { 8, 6, 11, 7, 12, 10, 14, 9, 1, 3, 5, 2, 4, 13 });
		pickCardPatternList.Add(new int[] { 10, 4, 13, 8, 5, 1, 11, 9, 3, 7, 6, 2, 12, 14 });
		pickCardPatternList.Add(new int[] { 14, 6, 11, 5, 10, 2, 3, 1, 7, 9, 13, 12, 4, 8 });
		pickCardPatternList.Add(new int[] { 12, 9, 7, 13, 2, 1, 6, 11, 5, 4, 14, 8, 3, 10 });
		pickCardPatternList.Add(new int[] { 8, 4, 5, 3, 6, 14, 2, 10, 12, 13, 9, 1, 11, 7 });
		pickCardPatternList.Add(new int[] { 5, 13, 1, 7, 6, 2, 3, 9, 4, 10, 14, 12, 11, 8 });
		pickCardPatternList.Add(new int[] { 14, 4, 11, 13, 8, 1, 12, 3, 7, 5, 10, 6, 9, 2 });
		pickCardPatternList.Add(new int[] { 9, 8, 14, 6, 10, 7, 2, 12, 13, 5, 1, 11, 4, 3 });
		pickCardPatternList.Add(new int[] { 5, 11, 4, 3, 8, 1, 2, 13, 9, 7, 12, 6, 14, 10 });
		pickCardPatternList.Add(new int[] { 7, 4, 6, 13, 8, 11, 5, 3, 14, 9, 1, 2, 12, 10 });
		pickCardPatternList.Add(new int[] { 5, 2, 9, 4, 10, 6, 12, 7, 1, 8, 3, 13, 14, 11 });
		pickCardPatternList.Add(new int[] { 12, 6, 4, 1, 2, 5, 14, 10, 11, 3, 13, 7, 8, 9 });
		pickCardPatternList.Add(new int[] { 4, 8, 11, 9, 14, 6, 1, 12, 5, 7, 10, 3, 13, 2 });
		pickCardPatternList.Add(new int[] { 2, 11, 13, 7, 4, 14, 10, 1, 8, 6, 3, 5, 12, 9 });
		pickCardPatternList.Add(new int[] { 7, 10, 11, 4, 2, 5, 3, 6, 9, 14, 13, 8, 12, 1 });
		pickCardPatternList.Add(new int[] { 7, 13, 3, 12, 9, 11, 14, 4, 1, 8, 6, 2, 10, 5 });
		pickCardPatternList.Add(new int[] { 7, 9, 5, 3, 11, 13, 2, 1, 10, 6, 4, 14, 12, 8 });
		pickCardPatternList.Add(new int[] { 3, 14, 4, 12, 1, 6, 9, 11, 7, 8, 10, 5, 13, 2 });
		pickCardPatternList.Add(new int[] { 6, 12, 1, 4, 13, 3, 8, 9, 2, 14, 5, 7, 11, 10 });
		pickCardPatternList.Add(new int[] { 11, 13, 8, 14, 4, 6, 9, 1, 12, 7, 5, 2, 3, 10 });
	}

	/// <summary>
	/// Rebuilds alreadyPickedNumberList from the chosen pattern. It keeps the pattern values, in
	/// pattern order, that match no assetValue in data. When data holds exactly 14 entries the list
	/// stays empty. choicedCardPattern must already be set with at least 14 values.
	/// </summary>
	public void SetAlreadyPickedCardList(List<uQuestActionData> data)
	{
		alreadyPickedNumberList.Clear();
		if (data.Count == 14)
		{
			return;
		}

		for (int i = 0; i < 14; ++i)
		{
			bool isExist = false;
			for (int j = 0; j < data.Count; ++j)
			{
				if (data[j].assetValue == BattleManager.Instance.choicedCardPattern[i])
				{
					isExist = true;
					break;
				}
			}
			if (isExist == true)
			{
				continue;
			}

			alreadyPickedNumberList.Add(this.choicedCardPattern[i]);
		}
	}

	//-------------------------------------------------------
	//  ジョーカーイベント
	//-------------------------------------------------------

	private void JokerAppear()
	{
		LogHelper.LogWarning("@@@ JokerAppear.");
		RsUtil.StartCoroutineSafe(this, co_JokerAppear());
	}

	/// <summary>
	/// Waits two frames, then plays the entrance sound and walk animation. It springs the joker to
	/// local x = 8 over 0.3s and starts the throw only after the move callback fires.
	/// </summary>
	private IEnumerator co_JokerAppear()
	{
		// 少し間をもたせる
		yield return null;
		yield return null;

		// ジョーカー登場演出
		SoundManager.SeStagingPlay("joker_quest_deru");
		ExtraObject.SetJokerWalkIn();
		bool _isEndrun = false;
		Vector3 _pos = ExtraObject.transform.localPosition;
		_pos.x = 8f;
		ExtraObject.DoMove(_pos, 0.3f, 0f, true, () =>
		{
			_isEndrun = true;
		}, iTween.EaseType.spring);
		while (!_isEndrun) yield return null;
		ExtraObject.SetThrow();
	}

	private void OpenJokerAppearDialog()
	{
		RsUtil.StartCoroutineSafe(this, co_OpenJokerAppearDialog());
	}

	/// <summary>
	/// Does nothing if the battle is finalizing. Otherwise it loads the card-select UI
	/// asynchronously and boots it with the quest actions and two close callbacks: one for missing
	/// the joker and one for getting it.
	/// </summary>
	private IEnumerator co_OpenJokerAppearDialog()
	{
		//ダイアログを開く直前に終了確認
		if (isFinalize)
		{
			yield break;
		}

		RsSingleton<RsAssetManager>.Instance.LoadUIAsync("Prefab/JokerHouse/UIPartsJokerHouseCardSelect", (x) =>
		{
			x.name = "JokerHouse/UIPartsJokerHouseCardSelect";
			this._jokerCardSelect = x.GetComponent<UIPartsJokerHouseCardSelect>();
			if (this._jokerCardSelect != null)
			{
				// The dialog needs the joker object's ActionId before Boot reads the action list.
				this._jokerCardSelect.ActionId = this.ExtraObject.ActionId;
				this._jokerCardSelect.Boot(this.m_questExecutionData.action, () =>
				{
					OnCloseDialogNotJoker();
				}, () =>
				{
					OnCloseDialogGetJoker();
				});
			}
		}, uiQuest.transform.parent, true);
	}

	/// <summary>
	/// Miss path: the joker leaves the field, the card UI is destroyed and the room is marked not
	/// cleared before the shared close coroutine runs.
	/// </summary>
	private void OnCloseDialogNotJoker()
	{
		StartCoroutine(RemoveJokerFromField());

		if (this._jokerCardSelect != null)
		{
			GameObject.Destroy(this._jokerCardSelect.gameObject);
		}

		this.isAttackSceduled = false;
		masterDataManager.questWork.IsJokerRoomClear = false;
		RsUtil.StartCoroutineSafe(this, co_OnCloseJokerAppearDialog());
	}

	/// <summary>
	/// Tweens the joker from its current spot back to its pop point and marks it dead once it
	/// reaches that exact position.
	/// </summary>
	private IEnumerator RemoveJokerFromField()
	{
		// ジョーカー退場演出
		TweenPosition twPos = ExtraObject.GetComponent<TweenPosition>();
		if (twPos != null)
		{
			SoundManager.SeStagingPlay("joker_quest_saru");
			twPos.enabled = true;
			twPos.from = ExtraObject.transform.localPosition;
			twPos.to = ExtraObject._popPoint;
			twPos.ResetToBeginning();
			twPos.Play();
		}
		while (ExtraObject.transform.localPosition != twPos.to)
		{
			yield return 0;
		}
		ExtraObject.SetDie();
	}

	/// <summary>
	/// Hit path: marks the room cleared; the card UI is left in place here.
	/// </summary>
	private void OnCloseDialogGetJoker()
	{
		this.isAttackSceduled = false;
		masterDataManager.questWork.IsJokerRoomClear = true;
		RsUtil.StartCoroutineSafe(this, co_OnCloseJokerAppearDialog());
	}

	/// <summary>
	/// Cleared rooms show the area reward, send the clear request and exit. Otherwise the turn-end
	/// API runs, an expired event ends the quest through a dialog, and after any pending API call
	/// one closed card is subtracted before the field advances and the next turn begins.
	/// </summary>
	private IEnumerator co_OnCloseJokerAppearDialog()
	{
		if (masterDataManager.questWork.IsJokerRoomClear)
		{
			yield return StartCoroutine(ShowAreaCrearRewardDialog());

			yield return AccessClear();

			ExitQuest();
		}
		else
		{
			yield return RsUtil.StartCoroutineSafe(this, co_WaitEndTurnAPI(false));

			if (CheckEventEnd(QUEST_TYPE.JOKERHOUSE))
			{
				UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, (_) =>
				{
					showEventEndDialog = false;
					ExitQuest();
				});
				yield break;
			}

			while (isApiConnecting)
				yield return null;

			masterDataManager.questWork.JokerHouseCloseCardNum--;
			yield return RsUtil.StartCoroutineSafe(this, RunLittle());

			QuestDebugLog("=====getItemDialog3");
			this.isAttackSceduled = false;
			NextTurn();
		}
	}

	private IEnumerator ShowAreaCrearRewardDialog()
	{
		ExtendRewardData areaReward = UISupporter.GetWorldAreaClearReward(masterDataManager.questWork.SelectAreaId);

		UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward");
		dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
		dialog.SetRewardData(areaReward.ConvartRewardData());
		dialog.DirectTitle = "ルームクリア報酬";

		// Waits until the player closes the reward dialog and Unity destroys it.
		while (dialog != null)
		{
			yield return null;
			continue;
		}

		yield break;
	}

	/// <summary>
	/// Returns default(DateTime) when no start string is found; DateTime.Parse throws on a string
	/// that is not a date.
	/// </summary>
	public DateTime GetJokerExecStartDate()
	{
		string startDateStr = GetJokerExecStartDateStr();
		if (RsUtil.IsNullOrEmpty(startDateStr))
		{
			return default(DateTime);
		}

		return DateTime.Parse(startDateStr);
	}

	public DateTime GetJokerExecEndDate()
	{
		string endDateStr = GetJokerExecEndDateStr();
		if (RsUtil.IsNullOrEmpty(endDateStr))
		{
			return default(DateTime);
		}

		return DateTime.Parse(endDateStr);
	}

	public DateTime GetJokerDisplayStartDate()
	{
		string startDateStr = GetJokerDisplayStartDateStr();
		if (RsUtil.IsNullOrEmpty(startDateStr))
		{
			return default(DateTime);
		}

		return DateTime.Parse(startDateStr);
	}

	public DateTime GetJokerDisplayEndDate()
	{
		string endDateStr = GetJokerDisplayEndDateStr();
		if (RsUtil.IsNullOrEmpty(endDateStr))
		{
			return default(DateTime);
		}

		return DateTime.Parse(endDateStr);
	}

	/// <summary>
	/// Uses the first joker world's exec start time when present, then the event time data for the
	/// joker house, and returns an empty string when neither has a value. The three other getters
	/// below follow the same order for their field.
	/// </summary>
	public string GetJokerExecStartDateStr()
	{
		if (masterDataManager.Instance.JokerQuestList != null &&
			masterDataManager.Instance.JokerQuestList.worldList != null &&
			masterDataManager.Instance.JokerQuestList.worldList.Count > 0 &&
			!RsUtil.IsNullOrEmpty(masterDataManager.Instance.JokerQuestList.worldList[0].execStartTime))
		{
			return masterDataManager.Instance.JokerQuestList.worldList[0].execStartTime;
		}

		ExtendStartEndTimeData en = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.JOKER_HOUSE);
		if (en == null)
		{
			return string.Empty;
		}

		return RsUtil.IsNullOrEmpty(en.ExecStartTime) == false ? en.ExecStartTime : string.Empty;
	}

	public string GetJokerExecEndDateStr()
	{
		if (masterDataManager.Instance.JokerQuestList != null &&
			masterDataManager.Instance.JokerQuestList.worldList != null &&
			masterDataManager.Instance.JokerQuestList.worldList.Count > 0 &&
			!RsUtil.IsNullOrEmpty(masterDataManager.Instance.JokerQuestList.worldList[0].execEndTime))
		{
			return masterDataManager.Instance.JokerQuestList.worldList[0].execEndTime;
		}

		ExtendStartEndTimeData en = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.JOKER_HOUSE);
		if (en == null)
		{
			return string.Empty;
		}

		return RsUtil.IsNullOrEmpty(en.ExecEndTime) == false ? en.ExecEndTime : string.Empty;
	}

	public string GetJokerDisplayStartDateStr()
	{
		if (masterDataManager.Instance.JokerQuestList != null &&
			masterDataManager.Instance.JokerQuestList.worldList != null &&
			masterDataManager.Instance.JokerQuestList.worldList.Count > 0 &&
			!RsUtil.IsNullOrEmpty(masterDataManager.Instance.JokerQuestList.worldList[0].displayStartTime))
		{
			return masterDataManager.Instance.JokerQuestList.worldList[0].displayStartTime;
		}

		ExtendStartEndTimeData en = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.JOKER_HOUSE);
		if (en == null)
		{
			return string.Empty;
		}

		return RsUtil.IsNullOrEmpty(en.DisplayStartTime) == false ? en.DisplayStartTime : string.Empty;
	}

	public string GetJokerDisplayEndDateStr()
	{
		if (masterDataManager.Instance.JokerQuestList != null &&
			masterDataManager.Instance.JokerQuestList.worldList != null &&
			masterDataManager.Instance.JokerQuestList.worldList.Count > 0 &&
			!RsUtil.IsNullOrEmpty(masterDataManager.Instance.JokerQuestList.worldList[0].displayEndTime))
		{
			return masterDataManager.Instance.JokerQuestList.worldList[0].displayEndTime;
		}

		ExtendStartEndTimeData en = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.JOKER_HOUSE);
		if (en == null)
		{
			return string.Empty;
		}

		return RsUtil.IsNullOrEmpty(en.DisplayEndTime) == false ? en.DisplayEndTime : string.Empty;
	}

	public uUserStatusData OldUserStatusData
	{
		get {
			return _old_data;
		}
	}

	/// <summary>
	/// Reads the quest progress from the last step (new API) or the last turn's gauge. Already
	/// cleared quests keep 0. At 100 or more, with the quest not cleared, it records the player
	/// info read before the level request as _old_data, runs the level and emulate requests and
	/// goes straight to the next turn. Otherwise it shows the rank-up dialog while the requests and
	/// recovery animation run in the background.
	/// </summary>
	IEnumerator LevelUpAnimation()
	{
		_old_data = null;

		bool isAlreadyClear = (uiQuest.IsAlreadyCleared);
		int nowProgress = 0;

		// The new API keeps progress in stepList; older quest types keep it in the mission result
		// of their own start response, with story quests in a separate response.
		if (RsSingleton<BattleManager>.Instance.IsNewAPI())
		{
			List<uQuestActionStepListData> stepList = m_questExecutionData.stepList;

			if (!isAlreadyClear && stepList.Count > 0)
			{
				nowProgress = stepList[stepList.Count - 1].progress;
			}
		}
		else
		{
			switch (questType)
			{
				case QUEST_TYPE.STORY:
					{
						uQuestMissionResultData result = masterDataManager.Instance.StoryQuestMissionStart.missionResult;

						if (!isAlreadyClear && result.turn.Count > 0)
						{
							nowProgress = result.turn[result.turn.Count - 1].gauge;
						}
					}
					break;

				default:
					{
						uQuestMissionResultData result = masterDataManager.Instance.QuestMissionStart.missionResult;

						if (!isAlreadyClear && result.turn.Count > 0)
						{
							nowProgress = result.turn[result.turn.Count - 1].gauge;
						}
					}
					break;
			}
		}

		uUserStatusData data = new uUserStatusData();
		data = masterDataManager.Instance.UserStatus.playerInfo;

		Debug.LogWarning("@@@@ isAlreadyClear = " + isAlreadyClear + ", nowProgress = " + nowProgress);

		if (!isAlreadyClear && nowProgress >= 100)
		{
			isExistLevelUp = true;
			_old_data = data;
			yield return AccessLevel();
			if (CheckAccessEmulate())
			{
				yield return AccessEmulate();
			}
			AddLogForIlligalTurn();
			NextTurn();
			yield break;
		}

		MyCharacter.SetIdle();

		// Set before the background coroutines start, so the recovery animation cannot read player
		// info before the level request finishes.
		isNowAccessLevel = true;
		RsUtil.StartCoroutineSafe(this, ControllAccessLevel());

		AddLogForIlligalTurn();

		UIDialogQuestRankUp _uiDialogRU = RsGUIManager.ReqDialog<UIDialogQuestRankUp>("QuestUI/UIDialogQuestRankUp", true, (_v) =>
		{
			uiQuest.SetStatusUI();
		});
		_uiDialogRU.Boot(data, OnCloseLevelUpDialog);
		RsUtil.StartCoroutineSafe(this, LevelUpAnimation_BackGroundRecovery());
	}

	/// <summary>
	/// Runs level, rank-up mission and optional emulate requests in order, then clears
	/// isNowAccessLevel to release LevelUpAnimation_BackGroundRecovery.
	/// </summary>
	IEnumerator ControllAccessLevel()
	{
		yield return AccessLevel();
		yield return StartCoroutine(AccessRankUpMission());
		if (CheckAccessEmulate())
		{
			yield return AccessEmulate();
		}
		isNowAccessLevel = false;
	}

	/// <summary>
	/// After the requests finish, plays BP and AP recovery to the new maxima together. It waits
	/// only for the AP one before stopping the loop sound.
	/// </summary>
	IEnumerator LevelUpAnimation_BackGroundRecovery()
	{
		while(isNowAccessLevel)
		{
			yield return null;
		}

		uUserStatusData _new_data = masterDataManager.Instance.UserStatus.playerInfo;

		RsUtil.StartCoroutineSafe(this, uiQuest.PlayBpRecovery(_new_data.bpMax, true));
		yield return RsUtil.StartCoroutineSafe(this, uiQuest.PlayApRecovery(_new_data.stamina, true));

		uiQuest.StopLoopSe();
	}

	// レベルアップダイアログを閉じた後
	private void OnCloseLevelUpDialog()
	{
		RsUtil.StartCoroutineSafe(this, NextTurnForLevelUp());

	}

	/// <summary>
	/// Runs after the rank-up dialog closes. If the event ended, mine quests switch to the
	/// time-over state and others exit. Otherwise the character moves forward a little and the next
	/// turn starts.
	/// </summary>
	IEnumerator NextTurnForLevelUp()
	{
		uiQuest.SetStatusUI();

		//クエスト終了後、問答無用でホームに戻される場合のアクション
		if (showEventEndDialog)
		{
			UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, (_) =>
			{
				showEventEndDialog = false;

				if (questType == QUEST_TYPE.MINE)
				{
					RsUtil.StartCoroutineSafe(this, SetStateTimeOver());
				}
				else
				{
					ExitQuest();
				}
			});
			yield break;
		}

		yield return RsUtil.StartCoroutineSafe(this, RunLittle());

		isAttackSceduled = false;

		AddLogForIlligalTurn();

		NextTurn();
	}
}
