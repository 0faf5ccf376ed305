/*
 * Runs the interludes between quest battles: the metal-rush high-and-low card game, the mine
 * discovery and time-over flow, the quest exit buttons, the opening camera sequence with
 * tap-to-skip, and the raid appearance animation. Most flows are coroutines chained through
 * animation or dialog callbacks. Bool fields such as pushed, isDone, m_loadFinish and
 * isMineTimeOverFlag stop a step from running twice, or hold a step until a server response has
 * arrived. The card game draws its numbers locally but takes the outcome from the execution data.
 * The full opening and its skip path both end in EndOp, which marks initialization done and
 * advances the turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UIWidget = UIExWidget;

public partial class BattleManager : RsSingleton<BattleManager>
{
	/// <summary>
	/// Shows the egg and starts its Init coroutine; when egg is null it does nothing.
	/// </summary>
	void SetEggObject()
	{
		if ( egg != null )
		{
			egg.gameObject.SetActive( true );
			StartCoroutine_Auto( egg.Init() );
		}
	}

	/// <summary>
	/// Draws a normally distributed integer centred on the midpoint of [min, max] and retries until
	/// the rounded value falls inside the range. variance is used as the spread multiplier on the
	/// unit normal sample. Example: min 2, max 12 and variance 1.8 give mean 7; a sample of 1.0
	/// gives 1.8 + 7 = 8.8, which rounds to 9 and is accepted.
	/// </summary>
	private int RandomBoxMuller(int min, int max, float variance = 0.5f)
	{
		float mean = (max + min) / 2.0f;
		int res = 0;
		bool skip;
		do
		{
			float rand1;
			float rand2;
			// rand1 must be non-zero because Math.Log(0) is negative infinity, which would make
			// the result non-finite.
			do
			{
				rand1 = UnityEngine.Random.value;
			} while (rand1 == 0f);
			rand2 = UnityEngine.Random.value;
			float result = (float)(Math.Sqrt(-2.0 * Math.Log(rand1)) * Math.Cos(2.0 * Math.PI * rand2));
			res = Mathf.RoundToInt(result * variance + mean);
			// skip is true once res lies in [min, max], so the outer loop repeats only for
			// out-of-range draws.
			skip = !(res < min || res > max);
		} while (!skip);
		return res;
	}

	/// <summary>
	/// Builds the card-select UI, picks the three cards and runs the egg entrance. The final
	/// StartHiandLow hands control to the UI, whose animation-end callback is HighAndLowSelectEnd.
	/// </summary>
	private IEnumerator SetStateMetalRushEggAppear()
	{
		QuestDebugLog("### SetStateErrandAppear - m_CurrentTurn : " + m_CurrentTurn);
		questState = QUEST_STATE.CLEAR;

		GameObject _eggCardSelect = RsGUIManager.CreateUI("MetalRash/UIPartsMetalRushCardSelect", uiQuest.transform.parent);
		m_metalRushCardSelect = _eggCardSelect.GetComponent<UIPartsMetalRushCardSelect>();

		// Reset so that the next animation-end callback can start the save coroutine.
		pushed = false;

		// ボタン非表示
		uiQuest.SetButtonActive(false, false, false);

		if (m_metalRushCardSelect)
		{
			string eggName = "エッグ";

			uMetalRushExecutionData _execute = masterDataManager.Instance.MetalRushExecutionData;
			// Only the first action entry is read; the same entry is read again later when the
			// result is saved.
			uQuestActionData action = _execute.action[0];
			m_eggId = action.egg.eggId;

			m_metalRushCardSelect.Init(m_eggId, () =>
			{
				var ui = uiQuest.GetEventMetalRushUI();
				if (ui != null)
				{
					ui.SetPointHiLow();
				}
			});
			
			m_won = action.won;

			int min = 1;
			int max = 13;

			// The left card is drawn from 2..12 so that at least one value lies below it and one
			// above it within 1..13.
			int lowCard = 0, highCard = 0;
			
			int oldcard = m_leftCard;
			int minimum = min + 1;
			int maximum = max - 1;
			do
			{
				int newcard = 0;
				do
				{
					if (m_won > 0)
						newcard = UnityEngine.Random.Range(minimum, maximum + 1);
					else
						newcard = RandomBoxMuller(minimum, maximum, 1.8f);
					
				} while (newcard == oldcard);

				m_leftCard = newcard;
				// Unity's int Random.Range excludes its max, so lowCard falls in 1..left-1 and
				// highCard in left+1..13. Example: with left 5, low is 1..4 and high is 6..13.
				lowCard = UnityEngine.Random.Range(min, m_leftCard);
				highCard = UnityEngine.Random.Range(m_leftCard + 1, max + 1);
			} while (m_leftCard <= lowCard || m_leftCard >= highCard);

			m_metalRushCardSelect.SetLeftNum(m_leftCard);
			m_metalRushCardSelect.SetUpperRightNum(highCard);
			m_metalRushCardSelect.SetLowerRightNum(lowCard);
			m_metalRushCardSelect.SetWinLose(m_won);
			m_metalRushCardSelect.SetHighAndLowAnimationEndCallback(HighAndLowSelectEnd);

			// IsEggWin is set true exactly when won is zero.
			egg.IsEggWin = m_won == 0;
			TurnObjectCurrent = EnemyCurrent = egg;

			// currentTurn keeps the real turn index for the save request in
			// HighAndLowSelectEndCoroutine, and m_CurrentTurn is parked at -1 while the minigame
			// runs.
			currentTurn = m_CurrentTurn;
			m_CurrentTurn = -1;

			yield return new WaitForSeconds(1.0f);

			egg.SetRunIn();
			m_metalRushCardSelect.PlayAnim(UIPartsMetalRushCardSelect.AnimSwitch.ENCOUNNT);

			yield return new WaitForSeconds(1.5f);

			m_metalRushCardSelect.StartHiandLow();
		}
	}


	/// <summary>
	/// Guarded by pushed so that repeated callbacks start the save coroutine only once per round.
	/// </summary>
	private void HighAndLowSelectEnd()
	{
		if (pushed == false)
		{
			pushed = true;
			RsUtil.StartCoroutineSafe(this, HighAndLowSelectEndCoroutine());
		}
	}

	/// <summary>
	/// Sends the result to the server while the egg runs at the player. The egg's effect callback
	/// (co_CardSelect) starts the result animations, and m_loadFinish later lets the point move
	/// wait for the response.
	/// </summary>
	private IEnumerator HighAndLowSelectEndCoroutine()
	{
		RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn();

		isDone = false;
		egg.effectCallback = co_CardSelect;

		egg.SetRunToPlayer();

		MyCharacter.SetStartAttack(false);
		m_metalRushCardSelect.BackupPoint();

		m_loadFinish = false;

		List<APIRequestBase> requestList = new List<APIRequestBase>();

		uMetalRushExecutionData _execute = masterDataManager.Instance.MetalRushExecutionData;
		uQuestActionData action = _execute.action[0];

		{
			APIRequestMetalRushQuestSaveHiAndLo request = new APIRequestMetalRushQuestSaveHiAndLo();
			BattleManagerApi.SetRequestSaveBase(request, m_questExecutionData, BattleManagerApi.ACTION_TYPE.METALRUSH_HILO, currentTurn);
			request.SetEggId(action.egg.eggId);
			request.SetWin(action.won);

			rewardIds = string.Empty;

			// Joins the reward ids with commas. Example: ids 10, 20, 30 give "10,20,30"; an empty
			// list leaves rewardIds empty.
			int count = 0;
			foreach (var reward in action.rewardIds)
			{
				if (count == 0) 
				{ 
					rewardIds = reward.ToString(); 
				}
				else 
				{ 
					rewardIds += "," + reward.ToString(); 
				}
				count++;
			}

			request.SetrewardId(rewardIds);

			requestList.Add(request);
		}

		{
			APIRequestMetalRushRankingData request = new APIRequestMetalRushRankingData();
			request.worldId = masterDataManager.Instance.MetalRushQuestList.worldList[0].worldId;

			requestList.Add(request);
		}



		// Both requests are sent in one call. The success handler sets the reward display and
		// releases co_HighAndLoPointMove; a failure goes to OnError_QuestExecuteSave and
		// m_loadFinish stays false.
		yield return APIAgent.Instance.AccessHidden<APIResponseBase>
			(
				requestList, res =>
				{
					m_metalRushCardSelect.SetResultReward();
					m_loadFinish = true;
				},

				// 通信失敗時
				OnError_QuestExecuteSave
			);
	}

	/// <summary>
	/// Runs once per round because of isDone. It plays SUCCESS or FAILURE depending on won, and
	/// chains on to HighAndLowSelectResult.
	/// </summary>
	void co_CardSelect()
	{
		if (isDone == false)
		{
			isDone = true;

			MyCharacter.SetIdle();

			SoundManager.SeStagingPlay("skill_kime");

			if (m_won != 0)
			{
				m_metalRushCardSelect.PlayAnim(UIPartsMetalRushCardSelect.AnimSwitch.SUCCESS, HighAndLowSelectResult);
			}
			else
			{
				m_metalRushCardSelect.PlayAnim(UIPartsMetalRushCardSelect.AnimSwitch.FAILURE, HighAndLowSelectResult);
			}
		}
	}

	/// <summary>
	/// Second stage of the chain. It plays WIN or LOSE and then moves on to the point move.
	/// </summary>
	void HighAndLowSelectResult()
	{
		if (m_won != 0)
			m_metalRushCardSelect.PlayAnim(UIPartsMetalRushCardSelect.AnimSwitch.WIN, HighAndLowPointMove);
		else
			m_metalRushCardSelect.PlayAnim(UIPartsMetalRushCardSelect.AnimSwitch.LOSE, HighAndLowPointMove);
	}

	void HighAndLowPointMove()
	{
		StartCoroutine_Auto(co_HighAndLoPointMove());
	}

	/// <summary>
	/// Polls every frame until the save response has arrived, so points animate only after the
	/// server has taken the result.
	/// </summary>
	IEnumerator co_HighAndLoPointMove()
	{
		while (!m_loadFinish)
			yield return null;

		m_metalRushCardSelect.PlayAnim(UIPartsMetalRushCardSelect.AnimSwitch.POINTMOVE, HighAndLowClose);
	}

	void HighAndLowClose()
	{
		StartCoroutine_Auto(co_HighAndLowClose());
	}

	/// <summary>
	/// Holds the point display for 3 seconds before the END animation.
	/// </summary>
	IEnumerator co_HighAndLowClose()
	{
		yield return (new WaitForSeconds(3.0f));
		m_metalRushCardSelect.PlayAnim(UIPartsMetalRushCardSelect.AnimSwitch.END, HighAndLowResultEnd);
	}

	void HighAndLowResultEnd()
	{
		StartCoroutine_Auto(co_HighAndLowResultEnd());
	}

	/// <summary>
	/// If the event is still running, it emulates the next access, removes the card UI and resumes
	/// the quest at the next turn. Otherwise it shows an OK dialog, and the dialog's handler
	/// removes the UI and exits the quest.
	/// </summary>
	IEnumerator co_HighAndLowResultEnd()
	{
		if (!CheckEventEnd(QUEST_TYPE.METAL_RUSH))
		{
			yield return RsSingleton<BattleManager>.Instance.AccessEmulate();

			// HighAndLowオブジェクト破棄
			UnityEngine.Object.Destroy(m_metalRushCardSelect.gameObject);

			// キャラクター再開
			MyCharacter.SetRun(true);

			// ターンを次に勧める
			NextTurn();
		}
		else
        {
            UIDialogMsg.ShowDialog("", "イベント期間が終了しています。", UIDialog.CommandType.OK, (int x) =>
            {
                UnityEngine.Object.Destroy(m_metalRushCardSelect.gameObject); // HighAndLowオブジェクト破棄

                showEventEndDialog = false;

                ExitQuest();
            });
        }
	}

	/// <summary>
	/// Returns the default DateTime (DateTime.MinValue) when no start string is available;
	/// otherwise it parses the string.
	/// </summary>
	public DateTime GetMetalExecStartDate()
	{
		string startTimeString = GetMetalExecStartDateStr();
		if (RsUtil.IsNullOrEmpty(startTimeString))
		{
			return new DateTime();
		}

		return DateTime.Parse(startTimeString);
	}

	/// <summary>
	/// Same as GetMetalExecStartDate, but for the end time.
	/// </summary>
	public DateTime GetMetalExecEndDate()
	{
		string endTimeString = GetMetalExecEndDateStr();
		if (RsUtil.IsNullOrEmpty(endTimeString))
		{
			return new DateTime();
		}

		return DateTime.Parse(endTimeString);
	}

	/*String*/
	public string GetMetalExecStartDateStr()
	{
		// Prefers the first world's start time from the quest list. If the list is missing, empty
		// or has a blank time, it falls back to the event time data, and returns an empty string
		// when that is also absent.
		if (masterDataManager.Instance.MetalRushQuestList != null &&
			masterDataManager.Instance.MetalRushQuestList.worldList != null && 
			masterDataManager.Instance.MetalRushQuestList.worldList.Count > 0 &&
			!RsUtil.IsNullOrEmpty(masterDataManager.Instance.MetalRushQuestList.worldList[0].execStartTime))
		{
			return masterDataManager.Instance.MetalRushQuestList.worldList[0].execStartTime;
		}

		//不正アクセス対策のため、開始終了はマスタから調べる
		var data = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.METAL_RUSH);
		if (data == null)
		{
			return string.Empty;
		}

		return (RsUtil.IsNullOrEmpty(data.ExecStartTime) ? string.Empty : data.ExecStartTime);
	}

	/*String*/
	public string GetMetalExecEndDateStr()
	{
		// Mirrors GetMetalExecStartDateStr for the end time, with the same fallback order.
		if (masterDataManager.Instance.MetalRushQuestList != null &&
			masterDataManager.Instance.MetalRushQuestList.worldList != null && 
			masterDataManager.Instance.MetalRushQuestList.worldList.Count > 0 &&
			!RsUtil.IsNullOrEmpty(masterDataManager.Instance.MetalRushQuestList.worldList[0].execEndTime))
		{
			return masterDataManager.Instance.MetalRushQuestList.worldList[0].execEndTime;
		}

		//不正アクセス対策のため、開始終了はマスタから調べる
		var data = UISupporter.GetEventStartEndTimeData(UISupporter.EVENT_TYPE.METAL_RUSH);
		if (data == null)
		{
			return string.Empty;
		}

		return (RsUtil.IsNullOrEmpty(data.ExecEndTime) ? string.Empty : data.ExecEndTime);
	}

	/// <summary>
	/// Shows only the first quest reward in a dialog and waits for the dialog callback. The
	/// caller's callback runs afterwards, or at once when there is no reward.
	/// </summary>
	public IEnumerator co_ShowGetQuestReward(Action callback)
	{
		if (masterDataManager.Instance.MetalRushExecutionData != null &&
			masterDataManager.Instance.MetalRushExecutionData.rewardList != null &&
			masterDataManager.Instance.MetalRushExecutionData.rewardList.questRewardList != null &&
			masterDataManager.Instance.MetalRushExecutionData.rewardList.questRewardList.Count > 0)
		{
			UIDialogCommonReward _dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward");
			_dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;

			// questRewardList is checked above to be non-null and non-empty.
			uQuestRewardListData data = masterDataManager.Instance.MetalRushExecutionData.rewardList.questRewardList[0];
			_dialog.DirectTitle = data.prizeMessage;
			_dialog.DirectSubTitle = null;
			bool isFinish = false;
			_dialog.SetAssetValues((masterDataManager.eAssetCategory)data.assetCategoryId, data.assetValue, data.assetNum);
			_dialog.Callback = () => { isFinish = true; };

			while (!isFinish)
			{
				yield return null;
			}
		}

		if (callback != null)
		{
			callback();
		}
	}


	#region マインフェイズ用

	public void MineFind(QuestMine mine)
	{
		mine.SetDie();
	}

	/// <summary>
	/// Mine discovery sequence: it initializes or resets the mine, marks the character with an
	/// exclamation, moves the mine in, records alloy counts, then waits for the found dialog before
	/// the mine is removed.
	/// </summary>
	IEnumerator SetStateMineAppear()
	{
		QuestDebugLog("### SetStateMineAppear - m_CurrentTurn : " + m_CurrentTurn);
		questState = QUEST_STATE.CLEAR;
		MineObject.gameObject.SetActive(true);
		// Init runs only the first time; after that, Reset reuses the already initialized object.
		if (!MineObject.isInit)
		{
			yield return RsUtil.StartCoroutineSafe(this, MineObject.Init());
		}
		else
		{
			MineObject.Reset();
		}
		MyCharacter.SetIdle();
		yield return new WaitForSeconds(0.5f);

		GameObject _effectAppearExclamation = RsGUIManager.CreateUI("Animation/UIAnimationExclamation", RsGUIManager.uiCamera.gameObject);
		Vector3 pos = _effectAppearExclamation.transform.position;
		Vector3 screenPos = CameraObject.GetComponent<Camera>().WorldToScreenPoint(MyCharacter.transform.position);
		Vector3 worldPos = RsGUIManager.ScreenToWorld(screenPos, null);
		// The exclamation keeps its own y and z and takes only the x of the character's projected
		// position, plus a small offset.
		pos.x = worldPos.x + 0.02f;
		_effectAppearExclamation.transform.position = pos;

		MineObject.effectAppear.gameObject.SetActive(true);
		MineObject.effectAppear.SetActivate(true);
		yield return new WaitForSeconds(1.0f);
		MyCharacter.SetRun(true);

		bool _isEndrun = false;


		// 左端のナイトの後ろまで移動する
		pos = MineObject.transform.localPosition;
		// The mine moves to local x 8 over 0.95 seconds; the loop below waits for its completion
		// callback.
		pos.x = 8.0f;
		MineObject.DoMove(pos, 0.95f, 0, true, () =>
		{
			_isEndrun = true;
			MyCharacter.SetIdle();
			LogHelper.Log("### SetStateMineAppear - DoMove End");
		});

		while (!_isEndrun)
		{
			yield return null;
		}

		yield return new WaitForSeconds(0.5f);

		// マイン獲得時にアロイの所持数を保持する
		GetBeforeAlloyCount();

		// マインダイアログ表示
		// ミッションダイアログの場合は半透明背景にしたくないので最後の引数にfalseを指定
		LogHelper.Log("### SetStateMineAppear - ShowDialog");
		var dialog = RsGUIManager.ReqDialog("Mine/UIDialogMineFound", true, null, null, false);
		// Polls until the dialog object compares equal to null, which for a Unity object also
		// holds once it has been destroyed.
		while (dialog != null)
		{
			yield return null;
		}

		MineObject.SetDie();
	}

	/// <summary>
	/// Appends the held count of each alloy item in descending Priority order, so index i of
	/// userBeforeAlloyCounts matches the i-th sorted item. Unowned items record 0, and items with
	/// missing item data compare as equal.
	/// </summary>
	private void GetBeforeAlloyCount()
	{
		var items = masterDataManager.Instance.GetViewItemCategoryList(ItemData.eItemViewCategory.ALLOY);
		items.Sort((x, y) =>
		{
			var xItem = masterDataManager.Instance.GetItemData(x.ItemId);
			var yItem = masterDataManager.Instance.GetItemData(y.ItemId);
			if (xItem != null && yItem != null)
			{
				if (xItem.Priority > yItem.Priority)
				{
					return -1;
				}
				else if (xItem.Priority < yItem.Priority)
				{
					return 1;
				}
			}
			return 0;
		});

		foreach (var item in items)
		{
			var userItem = masterDataManager.Instance.GetUserItem(item.ItemId);
			if (userItem != null)
			{
				userBeforeAlloyCounts.Add(userItem.itemLife);
			}
			else
			{
				userBeforeAlloyCounts.Add(0);
			}
		}
	}

	/// <summary>
	/// Runs once per quest because of isMineTimeOverFlag. It waits for any card playback to finish,
	/// clears dialogs and sends the time-over access behind a barrier. It then shows the reward
	/// dialog, whose close handler exits the quest.
	/// </summary>
	IEnumerator SetStateTimeOver()
	{
		if (isMineTimeOverFlag == true)
		{
			yield break;
		}
		isMineTimeOverFlag = true;

		while (isCardPlaying)
		{
			yield return null;
		}

		// ダイアログがが表示されていたら全て消去しておく
		RsGUIManager.RemoveDialogAll(true);

		uiQuest.SetButtonActive(false, false, false);

		// APIアクセス
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

		MyCharacter.SetIdle();
		yield return AccessTimeOver();
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);

		// ミッションダイアログ表示
		// ミッションダイアログの場合は半透明背景にしたくないので最後の引数にfalseを指定
		bool dialogClose = false;
		var dialog = RsGUIManager.ReqDialog<UIDialogMineTimeOver>("Mine/UIDialogMineTimeOver", true);
		dialog.SetReward(getMineRewardsList);
		dialog.callback = () => 
		{ 
			dialogClose = true;
			ExitQuest();
		};

		while (!dialogClose)
		{
			yield return null;
		}
	}
	#endregion


	//----------------------------------------------------------------------



	// 爆発エフェクト時に、攻撃手番だったらターンを進める
	bool CheckFinishMotion()
	{
		// New API path: the motion counts as finished only on the last step (stepCount - 1), and
		// not when the action type is EXIT, AP_EMPTY or TIME_OVER.
		if (IsNewAPI())
		{
			if (m_CurrentTurn == m_questExecutionData.stepCount - 1)
			{
				uQuestExecutionDataBase.eQuestActionType type = m_questExecutionData.actionType;
				switch (type)
				{
					case uQuestExecutionDataBase.eQuestActionType.EXIT:
					case uQuestExecutionDataBase.eQuestActionType.AP_EMPTY:
					case uQuestExecutionDataBase.eQuestActionType.TIME_OVER:
						{
							return false;
						}
					default:
						{
							QuestDebugLog("######### Finish Attack! ######### : " + type);
							return true;
						}
				}
				
			}
			return false;
		}
		
		//今のターンのhitEventの種類をみて、召喚とかならバトルを止めない
		uQuestMissionTurnData.eEventType nowEvent = questMissionStartData.turn[m_CurrentTurn].hitEvent;

		//リストには入れてあるけど、戦闘ターン
		//リスト終わり
		//召喚等で非戦闘ターンになるタイプ

		if (	//バトルターンじゃないがバトルを止めない場合
				   (nowEvent == uQuestMissionTurnData.eEventType.RAID_APPEAR)
				|| (nowEvent == uQuestMissionTurnData.eEventType.RARERAID_APPEAR)
				|| (nowEvent == uQuestMissionTurnData.eEventType.ALLOY_APPEAR)
				|| (nowEvent == uQuestMissionTurnData.eEventType.DROP_ITEM)
				|| (nowEvent == uQuestMissionTurnData.eEventType.LEVELUP)
				|| (nowEvent == uQuestMissionTurnData.eEventType.CLEAR)
				|| (nowEvent == uQuestMissionTurnData.eEventType.EXTRA_APPER)
				|| (nowEvent == uQuestMissionTurnData.eEventType.MINE_APPEAR)
				|| (nowEvent == uQuestMissionTurnData.eEventType.DIMENSION_APPEAR)
				|| (nowEvent == uQuestMissionTurnData.eEventType.METAL_RASH_APPEAR)
				|| (nowEvent == uQuestMissionTurnData.eEventType.JOKER_APPEAR)
			)
		{
			QuestDebugLog("######### Finish Attack! #########");
			return true;
		}

		//次のターンのhitEventの確認
		if (m_CurrentTurn + 1 >= questMissionStartData.turn.Count)
		{
			return false;
		}
		uQuestMissionTurnData.eEventType nextEvent = questMissionStartData.turn[m_CurrentTurn + 1].hitEvent;

		if (	//次がフルムンレイドかリストにはいってないやつ
				    (nextEvent == uQuestMissionTurnData.eEventType.APPLE_APPEAR)
				|| (nextEvent == uQuestMissionTurnData.eEventType.FULLMOONRAID_APPEAR)
				|| (nextEvent == uQuestMissionTurnData.eEventType.SUBSPECIESRAID_APPEAR)
			)
		{
			QuestDebugLog("######### Finish Attack! #########");
			return true;
		}
		
		return false;
	}
    //----------------------------------------------------------------------

    /// <summary> オートボタンON/OFF </summary>
    public void		OnClickButtonAuto(bool flag)
	{
		// Turning auto on also fires OnTapAction immediately, so an attack starts without waiting
		// for another tap.
		isAutoAttackMode = flag;
		if(flag) OnTapAction();
    }

    /// <summary> クエストリストへ戻るボタンのクリックイベント </summary>
    public void OnClick_BackQuestList()
	{
		// Accepted only in the APPEAR state; taps in any other state are ignored.
		if (questState != QUEST_STATE.APPEAR) {
			return;
		}

		RsUtil.StartCoroutineSafe(this, co_OnClick_BackQuestList());
	}

	public void MineApiExit()
	{
		RsUtil.StartCoroutineSafe(this, "CO_MineApiExit");
	}

	/// <summary>
	/// Shows the mine result dialog with the second SetReward flag set, and exits the quest when
	/// the dialog closes.
	/// </summary>
	public IEnumerator CO_MineApiExit()
	{
		uiQuest.SetButtonActive(false, false, false);

		bool dialogClose = false;

		var dialog = RsGUIManager.ReqDialog<UIDialogMineTimeOver>("Mine/UIDialogMineTimeOver", true);

		UIPanel dialogPanel = dialog.gameObject.GetComponent<UIPanel>();
		if (dialogPanel != null)
		{
			int depth = dialogPanel.depth;
			// Takes a depth above 10000 down by 10000 (for example 10050 becomes 50) and leaves
			// lower depths unchanged.
			if (depth > 10000)
			{
				depth -= 10000;
			}
			dialogPanel.depth = depth;
		}
		
		dialog.SetReward(getMineRewardsList, true);
		dialog.callback = () =>
		{
			dialogClose = true;
			ExitQuest();
		};

		while (!dialogClose)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Mine quests send the exit access and then show the result dialog. Door quests show the
	/// result dialog first and send the point access after it closes. Other quests only send the
	/// exit access. Every branch ends in ExitQuest.
	/// </summary>
	public IEnumerator co_OnClick_BackQuestList()
	{
		if (questType == QUEST_TYPE.MINE)
		{
			// ダイアログがが表示されていたら全て消去しておく
			RsGUIManager.RemoveDialogAll(true);

			uiQuest.SetButtonActive(false, false, false);

			// APIアクセス
			RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

			yield return AccessExit();
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);

			// ミッションダイアログ表示
			// ミッションダイアログの場合は半透明背景にしたくないので最後の引数にfalseを指定
			bool dialogClose = false;
			var dialog = RsGUIManager.ReqDialog<UIDialogMineTimeOver>("Mine/UIDialogMineTimeOver", true);

			dialog.SetReward(getMineRewardsList, true);
			dialog.callback = () =>
			{
				dialogClose = true;
			};

			while (!dialogClose)
			{
				yield return null;
			}
		}
		else if (questType == QUEST_TYPE.DOOR)
		{
			// ダイアログがが表示されていたら全て消去しておく
			RsGUIManager.RemoveDialogAll(true);

			uiQuest.SetButtonActive(false, false, false);

			bool dialogClose = false;

			var dialog = RsGUIManager.ReqDialog<UIDialogDoorChallengeResultNew>("Door/UIDialogDoorChallengeResult", true);

			UIPanel dialogPanel = dialog.gameObject.GetComponent<UIPanel>();
			if (dialogPanel != null)
			{
				int depth = dialogPanel.depth;
				if (depth > 10000)
				{
					depth -= 10000;
				}
				dialogPanel.depth = depth;
			}
			
			// The first argument is the fixed value 2; the other two are the temporary UI points
			// and the current world points.
			dialog.SetResult( 2, masterDataManager.questWork.DoorPointTmpUIPoint, masterDataManager.Instance.DoorQuest.worldStatus.point );

			dialog.callBack = () =>
			{
				dialogClose = true;
			};

			while (!dialogClose)
			{
				yield return null;
			}


			RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
			yield return AccessDoorPt(eDOOR_POINT_RESULT.DOORCLEAR_OR_RETIRE);
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
		}
		else
		{
			yield return AccessExit();
		}

		ExitQuest();
	}

	/// <summary> ホーム戻るボタンのクリックイベント </summary>
	public void OnClick_GoHome()
	{
		// IsGoHome is set only for quest types outside this list; the quest is exited in every
		// case.
		if (questType != QUEST_TYPE.DOOR && 
			questType != QUEST_TYPE.ERRAND &&
			questType != QUEST_TYPE.FULLMOON &&
			questType != QUEST_TYPE.MINE_BEFORE &&
			questType != QUEST_TYPE.JOKERHOUSE &&
			questType != QUEST_TYPE.METAL_RUSH &&
			questType != QUEST_TYPE.AVALON_WAR
			) 
		{
			IsGoHome = true;
		}
		ExitQuest();
	}

	public void OnClick_GoGuildBattle()
	{
		// Accepted only in the APPEAR state.
		if (questState != QUEST_STATE.APPEAR)
			return;

		IsGoGuildBattle = true;
		ExitQuest();
	}

	/// <summary> ボスに到着してからのオープニングのモーション再生開始 </summary>
	private void StartOp()
	{
		// The handle is kept so that OnOpeningSkip can stop this coroutine.
		m_startOpCoroutine = RsUtil.StartCoroutineSafe(this, co_StartOp());
	}

	/// <summary> ボスに到着してからのオープニングのモーション再生 </summary>
	private IEnumerator co_StartOp()
	{
		// ボスに近づいていって止まる
		iTween.StopByName(ObjectCameraRoot, "RootMove");
		iTween.MoveTo(
				ObjectCameraRoot,
				iTween.Hash(
					"name", "RootMove",
					"position", new Vector3(-8f, 9f), "islocal", true,
					"time", 2.0f, "easeType", iTween.EaseType.easeInOutQuad
				)
			);
		// Waits 1.5001 seconds, half a second before the 2-second camera move ends, so the title
		// info starts while the camera is still moving.
		yield return new WaitForSeconds(2.0f - 0.5f + 0.0001f);

		uiQuest.questInfo.gameObject.SetActive(true);
		uiQuest.InitQuestTitleInfo();
		uiQuest.questInfo.StartAnimation();
		if (questType == QUEST_TYPE.STORY) {
			uiQuest.StartStoryGoalAnimation();
		}

		// The skip tap is accepted only from here until the unsubscribe below; taps before this
		// point have no effect.
		EasyTouch.On_SimpleTap += OnOpeningSkip;
		// モーション終了後にカメラを戻す
		yield return new WaitForSeconds(6f - 2.5f + 0.0001f);

		// Returns both cameras' view, distance and angle to the quest preset over 2 seconds,
		// together with the camera root moving back to the origin.
		CameraObject.SetView(CameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Quest), 2.0f, 0f, iTween.EaseType.easeInOutCubic);
		BgCameraObject.SetView(BgCameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Quest), 2.0f, 0f, iTween.EaseType.easeInOutCubic);
		CameraObject.SetDist(CameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Quest), 2.0f, 0f, iTween.EaseType.easeInOutCubic);
		BgCameraObject.SetDist(BgCameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Quest), 2.0f, 0f, iTween.EaseType.easeInOutCubic);
		CameraObject.SetAngle(CameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Quest), 2.0f, 0f, iTween.EaseType.easeInOutCubic);
		BgCameraObject.SetAngle(BgCameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Quest), 2.0f, 0f, iTween.EaseType.easeInOutCubic);
		string id = "TweenCamera";
		iTween.StopByName(ObjectCameraRoot, id);
		iTween.MoveTo(
			ObjectCameraRoot,
			iTween.Hash(
				"name", id, "position", Vector3.zero, "islocal", true,
				"time", 2.0f, "easeType", iTween.EaseType.easeInOutCubic
			)
		);
		uiQuest.ShowUI(true, true,true);

		// Waits 1.8001 seconds, slightly less than the 2-second return, before unsubscribing and
		// ending the opening.
		yield return new WaitForSeconds(2.0f - 0.2f + 0.0001f);
		EasyTouch.On_SimpleTap -= OnOpeningSkip;

		EndOp(false);
	}

	/// <summary>
	/// Unsubscribes itself first because stopping co_StartOp skips that coroutine's own unsubscribe
	/// line.
	/// </summary>
	private void OnOpeningSkip(Gesture _g)
	{
		EasyTouch.On_SimpleTap -= OnOpeningSkip;
		if (m_startOpCoroutine != null)
		{
			RsUtil.StopCoroutineSafe(this, m_startOpCoroutine);
		}
		RsUtil.StartCoroutineSafe(this, "co_OpeningSkip");
	}

	/// <summary>
	/// Waits one frame, then runs the same camera return as the full opening, but in 0.75 seconds.
	/// </summary>
	private IEnumerator co_OpeningSkip()
	{
		yield return null;
		uiQuest.questInfo.StopAnimation();
		uiQuest.questInfo.gameObject.SetActive(false);

		// クエスト画面のカメラへ移動
		float skipTime = 0.75f;
		CameraObject.SetView(CameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Quest), skipTime, 0f, iTween.EaseType.easeInOutCubic);
		BgCameraObject.SetView(BgCameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Quest), skipTime, 0f, iTween.EaseType.easeInOutCubic);
		CameraObject.SetDist(CameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Quest), skipTime, 0f, iTween.EaseType.easeInOutCubic);
		BgCameraObject.SetDist(BgCameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Quest), skipTime, 0f, iTween.EaseType.easeInOutCubic);
		CameraObject.SetAngle(CameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Quest), skipTime, 0f, iTween.EaseType.easeInOutCubic);
		BgCameraObject.SetAngle(BgCameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Quest), skipTime, 0f, iTween.EaseType.easeInOutCubic);
		string id = "TweenCamera";
		iTween.StopByName(ObjectCameraRoot, id);
		iTween.MoveTo(
			ObjectCameraRoot,
			iTween.Hash(
				"name", id, "position", Vector3.zero, "islocal", true,
				"time", skipTime, "easeType", iTween.EaseType.easeInOutCubic
			)
		);
		uiQuest.ShowUI(true, true, true);

		yield return new WaitForSeconds(skipTime + 0.0001f);

		// カメラ移動し終わるまでに次ターンが始まってしまうと挙動がおかしくなるので次フレームで実行
		yield return null;

		EndOp(false);
	}

	private void StartShortOp()
	{
		RsUtil.StartCoroutineSafe(this, co_StartShortOp());
	}

	/// <summary>
	/// A boss battle is detected from an empty step list (new API) or stageBossBattle == 1 (old
	/// API). Boss battles mark initialization done at once and leave the buttons alone. Other
	/// quests enable the buttons and set IsEndInitialize after the 2-second title animation.
	/// </summary>
	private IEnumerator co_StartShortOp()
	{
		bool isBossBattle = false;
		if (IsNewAPI())
		{
			if (m_questExecutionData.stepList.Count == 0)
			{
				isBossBattle = true;
			}
		}
		else if (questMissionStartData.stageBossBattle == 1)
		{
			isBossBattle = true;
		}
		if (isBossBattle)
		{
			IsEndInitialize = true;
		}
		else
		{
			uiQuest.SetButtonActive(true, true, true);
		}
		uiQuest.questInfo.gameObject.SetActive(true);
		uiQuest.InitQuestTitleInfo();
		uiQuest.questInfo.StartAnimation();
		yield return new WaitForSeconds(2.0f + 0.0001f);

		if (!isBossBattle)
		{
			IsEndInitialize = true;
			uiQuest.SetButtonActive(true, true, true);
		}
	}

	/// <summary>
	/// IsEndInitialize is set in both cases; only the false path resets the camera and UI, logs the
	/// turn and advances to the next turn. Both callers here pass false.
	/// </summary>
	private void EndOp(bool isOpSkip)
	{
		IsEndInitialize = true;

		if (isOpSkip) { }
		else
		{
			CameraObject.SetPreset(RsOrbitCamera.Preset.Quest);
			ObjectCameraRoot.transform.localPosition = Vector3.zero;
			uiQuest.ShowUI(false, true, true);

			// 演出ボタン入力によるイリーガル対策
			AddLogForIlligalTurn();
			// 次のターンへ
			NextTurn();
		}
	}

	private void StartRaidUIAnimation()
	{
		RsUtil.StartCoroutineSafe(this, ExecuteUIAnimation());
	}

	/// <summary>
	/// Waits for the raid API flag and stops when RequestRaidbossInfo returns false. Otherwise it
	/// plays the appear animation with DestroyRaidAppearAnimation as its callback and starts the
	/// raid.
	/// </summary>
	private IEnumerator ExecuteUIAnimation()
	{
		while (!isFinishAPIRaid)
		{
			yield return null;
		}

		// レイド情報取れなかったら処理を中止
		if (!RequestRaidbossInfo())
		{
			yield break;
		}

		m_RaidAppear.gameObject.SetActive(true);

		m_RaidAppear.PlayAnimation(DestroyRaidAppearAnimation);

		uiQuest.SaveForRaid();

		// Cleared here so that co_DestoryRaidAppearAnimation waits for a new completion rather
		// than one left over from an earlier raid.
		masterDataManager.questWork.IsCompRaidAppear = false;
		RaidBattleManager.isRaidbossInfoAccessSuccess = true;
		RaidBattleManager.InitRaid();
	}

	private void DestroyRaidAppearAnimation()
	{
		RsUtil.StartCoroutineSafe(this, co_DestoryRaidAppearAnimation());
	}

	/// <summary>
	/// Polls StartRaidAppear every frame until it returns true, then waits for the appearance to
	/// complete before destroying the appear object after 0.1 seconds.
	/// </summary>
	private IEnumerator co_DestoryRaidAppearAnimation()
	{
		while (!RaidBattleManager.StartRaidAppear())
		{
			yield return null;
		}

		RsSingleton<RaidBattleManager>.Instance.RaidPeear1st();

		while (!masterDataManager.questWork.IsCompRaidAppear)
		{
			yield return null;
		}

		UnityEngine.Object.Destroy(m_RaidAppear.gameObject, 0.1f);
	}
	//---------------------------------
	public bool RequestRaidbossInfo()
	{
		QuestDebugLog("RequestRaidbossInfo");
		isApiConnecting = true;

		return OnSuccess_RAIDBOSS_INFO();
	}
}
