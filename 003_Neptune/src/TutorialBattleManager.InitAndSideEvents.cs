/// ---------------------------------------------
/// チュートリアルバトル用
/// ---------------------------------------------
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// バトルマネージャ
/// </summary>
public partial class TutorialBattleManager : RsSingleton<TutorialBattleManager>
{
	/// <summary>
	/// Collects the warp quest ids from the first action entry, draws one at random, caps it at
	/// UIFullMoon.NormalLastQuestId and stores it in questWork.WarpAfterQuestId. Returns false,
	/// leaving that value untouched, when no action entry exists.
	/// </summary>
	private bool SetWarpAfterQuestId()
	{
		List<int> randomWork = new List<int>();

		// A null or empty action list means there is no warp data to read, so the method logs a
		// warning and reports failure instead of indexing action[0].
		if (m_questExecutionData.action == null || m_questExecutionData.action.Count <= 0)
		{
			LogHelper.LogWarning("### FullMoon Warp Param NotFound!!");
			return false;
		}
  	 
		int questId1 = m_questExecutionData.action[0].warpWorldQuestId1;
		int questId2 = m_questExecutionData.action[0].warpWorldQuestId2;
		int questId3 = m_questExecutionData.action[0].warpWorldQuestId3;

		// Only ids above zero join the draw. An id of zero or below in any of the three slots is
		// left out.
		if (questId1 > 0)
		{
			randomWork.Add(m_questExecutionData.action[0].warpWorldQuestId1);
		}
		if (questId2 > 0)
		{
			randomWork.Add(m_questExecutionData.action[0].warpWorldQuestId2);
		}
		if (questId3 > 0)
		{
			randomWork.Add(m_questExecutionData.action[0].warpWorldQuestId3);
		}

		foreach(int questId in randomWork)
		{
			LogHelper.LogWarning("### FullMoon WarpQuestIds :" + questId);
		}

		// Worked example: slot values 12, 0 and 7 give the candidates {12, 7}. With a cap of 10,
		// drawing 12 stores 10 and drawing 7 stores 7.
		masterDataManager.questWork.WarpAfterQuestId = Mathf.Min(RsUtil.RandomAt(randomWork), UIFullMoon.NormalLastQuestId);

		return true;
	}

	/// <summary>
	/// Maps a 1-based index to one of three effect names. An index outside 1 to 3, or absent effect
	/// data, yields an empty string, which callers can treat as "no effect".
	/// </summary>
	public string GetEffectName(int index)
	{
		if (questLocalEffectData == null)
		{
			return string.Empty;
		}

		switch (index)
		{
			case 1:
				return questLocalEffectData.EffectName1st;
			case 2:
				return questLocalEffectData.EffectName2nd;
			case 3:
				return questLocalEffectData.EffectName3rd;
			default:
				return string.Empty;
		}
	}
	public string GetBossEffectName()
	{
		if (questLocalEffectData == null)
		{
			return string.Empty;
		}

		return questLocalEffectData.BossEffectName;
	}
	public string GetBossEffectPrepareName()
	{
		// A stored name of "0" is treated the same as absent data, so callers see an empty string
		// in both cases.
		if (questLocalEffectData == null || questLocalEffectData.BossEffectPrepareName == "0")
		{
			return string.Empty;
		}

		return questLocalEffectData.BossEffectPrepareName;
	}

	// Use this for initialization
	private IEnumerator Init(bool isOpSkip)
	{
		// Cleared at the start of each initialization so the boss appearance handling starts fresh
		// for this battle.
		isAlreadyBossAppear = false;

		SetupExpList(masterDataManager.questWork.SelectQuestId);

		masterDataManager.Instance.IsDeviceExitForSystemError = true;

		// 必要情報の構築
		Application.targetFrameRate = 60;															//	一時的に60fps

		// _initStep is a bit-flag set. Each asynchronous creation step ORs its own flag in from
		// its completion callback, and the wait loops below poll these bits.
		_initStep = InitStep.None;
		ProcInit _proc_init;
		_proc_init = new ProcInit(this);
		_proc_init.PreProc();																		//	処理起動前
		// This is yielded, so no creation work below starts until the shutter coroutine has
		// finished.
		yield return RsUtil.StartCoroutineSafe( this, _proc_init.CloseShutter() );					//	カーテンを閉じて

		Coroutine _coroutine_screen = null;
		// UI creation and 3D object creation run side by side. Only the UI coroutine is kept, so
		// the yield below waits for the UI, while 3D completion is tracked solely through the
		// Init3D bit.
		_coroutine_screen = RsUtil.StartCoroutineSafe( this, _proc_init.CreateUIScreen(() =>		//	UI作成
		{
			_initStep |= InitStep.Init2D;
		} ) );
		RsUtil.StartCoroutineSafe( this, _proc_init.Create3DObject(() =>							//	3Dオブジェクト作成
		{
			_initStep |= InitStep.Init3D;
		} ) );

		// These run synchronously while the two creation coroutines are still in flight.
		_proc_init.PoolDialog();
		_proc_init.CreateRaidCache();

		yield return _coroutine_screen;

		// AccessExec starts only after the UI screen coroutine ends, and its callback adds the API
		// bit once the call completes.
		yield return AccessExec(() =>																//	所有権キープ
		{
			_initStep |= InitStep.API;
		} );


		// Step2 - 各種処理が完了するまで待機
		while( ( _initStep & InitStep.Init2D ) != InitStep.Init2D )
		{
			// The post-API UI work, the avatar and the enemy cache are started only after Init2D
			// is set and the API call above has returned.
			yield return null;
		}

		// These callbacks add the Init2D_AfterAPI, InitPlayer and InitEnemy bits, which the final
		// wait below depends on.
		_proc_init.CreateUIScreenAfterAPI(() => { _initStep |= InitStep.Init2D_AfterAPI; } );
		RsUtil.StartCoroutineSafe( this, _proc_init.CreateAvatar(() =>								//	アバター作成
		{
			_initStep |= InitStep.InitPlayer;
		} ) );
		RsUtil.StartCoroutineSafe( this, _proc_init.CreateEnemyCache(() =>							//	エネミーキャッシュ作成
		{
			_initStep |= InitStep.InitEnemy;
		} ) );
		_proc_init.CreateCardSelectCache();
		_proc_init.CreatePool();

		_proc_init.SetCamera();																		//	カメラ設定

		//	未使用のキャッシュを作る必要がある。
		RsGUIManager.PoolPrefabScreen<UIScreenRaidTop>("Quest/UIScreenRaidTop");
		
		// Step3 - 各種処理が完了するまで待機
		while( _initStep != InitStep.ALL_DONE )
		{
			// The test is equality, not a mask test, so every bit in InitStep.ALL_DONE must be set
			// by its callback, and no bit outside it, before the shutter opens.
			yield return null;
		}

		// The screen is set to black with a half-strength fade before the shutter opens, so the
		// opening reveals it in that state.
		uiQuest.SetBlack();
		uiQuest.SetBlackOut(0.5f);
		yield return RsUtil.StartCoroutineSafe(this, _proc_init.OpenShutter());						// カーテンを開く

		// Restores the normal rate after the temporary 60 fps used while loading.
		Application.targetFrameRate = 30;															// 処理を戻す

		yield return RsUtil.StartCoroutineSafe( this, _proc_init.Setup() );

		yield return null;

		// Runs after Setup has completed. For quest types other than JOKERHOUSE it returns at once
		// and leaves the count alone.
		CheckJokerClearedAreaCount();

		_proc_init.PostProc();

		// ゲーム開始時点のデッキ最大コストを保持
		_attackDeckMaxCost = masterDataManager.Instance.UserStatus.playerInfo.attackDeckMaxCost;
		_defenseDeckMaxCost = masterDataManager.Instance.UserStatus.playerInfo.defenseDeckMaxCost;

		// The short opening starts only after PostProc and the deck cost snapshot, so anything it
		// triggers sees the saved costs.
		StartShortOp();
	}

	//	現在のジョーカーをミッションクリアした数をカウントする。
	private void CheckJokerClearedAreaCount()
	{
		if( questType != QUEST_TYPE.JOKERHOUSE )
		{
			return;
		}

		// The count is reset before recounting, so repeated calls do not add to an earlier total.
		jokerClearedAreaCount = 0;

		uJokerQuestList _joker_cache = masterDataManager.Instance.JokerQuestList;
		// Only areas of the first world in the joker quest list are counted. Each area with
		// achievementFlg set adds one.
		List<uAreaListData> _area_list = _joker_cache.worldList[ 0 ].areaList;
		foreach( uAreaListData _area_data in _area_list )
		{
			if( _area_data.achievementFlg == true )
			{
				jokerClearedAreaCount++;
			}
		}
	}

	//	注意してトランプにインスタンス化された方を登場させることを指示する。
	private void JokerAppear()
	{
		LogHelper.LogWarning( "@@@ JokerAppear." );
		// Fire-and-forget: the caller does not wait for the walk-in to finish.
		RsUtil.StartCoroutineSafe( this, co_JokerAppear() );
	}
	private IEnumerator co_JokerAppear()
	{
		yield return null;
		yield return null;	//	二回待たないと動き始めがずれる。

		SoundManager.SeStagingPlay( "joker_quest_deru" );

		ExtraObject.SetJokerWalkIn();
		
		bool _isEndrun = false;
		// The target keeps the current y and z and only sets x to 8.0. DoMove's completion
		// callback raises _isEndrun, so SetThrow waits until the joker has arrived.
		Vector3 _pos = ExtraObject.transform.localPosition;
		_pos.x = 8.0f;
		ExtraObject.DoMove( _pos, 0.3f, 0.0f, true, () => { _isEndrun = true; }, iTween.EaseType.spring );

		while( _isEndrun == false ){ yield return null; }

		ExtraObject.SetThrow();
	}

	//	登場後にダイアログを開くことを指示する
	private void OpenJokerAppearDialog()
	{
		RsUtil.StartCoroutineSafe( this, co_OpenJokerAppearDialog() );
	}
	
	private IEnumerator co_OpenJokerAppearDialog()
	{
		uUserStatusData data = m_beforeStatus;

		// If the battle is finalizing, no selection UI is created at all.
		if (isFinalize)
		{
			yield break;
		}

		GameObject ui = RsGUIManager.CreateUI( "JokerHouse/UIPartsJokerHouseCardSelect_BU0203", this.uiQuest.transform.parent );
		// The component stored here is what co_CreateJokerCardSelectUI waits for before booting
		// the dialog.
		_jokerCardSelect = ui.GetComponent<UIPartsJokerHouseCardSelect>();

		// The setup runs as its own coroutine, started by name, and waits for _jokerCardSelect
		// before using it.
		RsUtil.StartCoroutineSafe( this, "co_CreateJokerCardSelectUI" );

	}

	private IEnumerator co_CreateJokerCardSelectUI()
	{
		while( _jokerCardSelect == null )
		{
			yield return null;
		}
		QuestDebugLog( ">@>@>@>@> co_CreateJokerCardSelectUI" );
		_jokerCardSelect.ActionId = ExtraObject.ActionId;
		// Boot gets two close callbacks. Whichever one the dialog calls decides whether the room
		// counts as cleared in co_OnCloseJokerAppearDialog.
		_jokerCardSelect.Boot( m_questExecutionData.action, this.OnCloseDialogNotJoker, this.OnCloseDialogGetJoker );
	}

	/// <summary>
	/// Not-joker path: starts the joker's exit animation, destroys the selection UI, marks the room
	/// not cleared, then continues the quest through the shared close coroutine.
	/// </summary>
	private void OnCloseDialogNotJoker()
	{
		this.StartCoroutine( RemoveJokerFromField() );

		if( _jokerCardSelect != null )
		{
			UnityEngine.Object.Destroy( _jokerCardSelect.gameObject );
		}

		isAttackSceduled = false;
		// False here sends co_OnCloseJokerAppearDialog down the branch that sends the move API
		// call and advances the turn.
		masterDataManager.questWork.IsJokerRoomClear = false;
		RsUtil.StartCoroutineSafe( this, co_OnCloseJokerAppearDialog() );

	}
	private IEnumerator RemoveJokerFromField()
	{
		//	退場アニメーション
		TweenPosition _twPos = this.ExtraObject.GetComponent<TweenPosition>();
		// Without a TweenPosition the exit sound and tween are skipped, and the wait loop below is
		// skipped too, so SetDie runs at once.
		if (_twPos != null)
		{
			SoundManager.SeStagingPlay( "joker_quest_saru" );
			_twPos.enabled = true;
			_twPos.from = this.ExtraObject.transform.localPosition;
			// The tween runs from wherever the joker stands now back to its _popPoint.
			_twPos.to = this.ExtraObject._popPoint;

			_twPos.ResetToBeginning();
			_twPos.Play();
		}

		//	終わるまでまつ。
		while( _twPos != null && this.ExtraObject.transform.localPosition != _twPos.to )
		{
			// The loop ends only when localPosition exactly equals the tween's target. Yielding 0
			// waits one frame, like yielding null.
			yield return 0;
		}

		this.ExtraObject.SetDie();
	}

	private void OnCloseDialogGetJoker()
	{
		// Get-joker path: same shared continuation, but with the room marked cleared, so no turn
		// is advanced.
		isAttackSceduled = false;
		masterDataManager.questWork.IsJokerRoomClear = true;
		RsUtil.StartCoroutineSafe( this, co_OnCloseJokerAppearDialog() );
	}

	private IEnumerator co_OnCloseJokerAppearDialog()
	{
		// The value checked here was set by whichever close callback ran just before this
		// coroutine started.
		if( masterDataManager.questWork.IsJokerRoomClear == true )
		{
			// Cleared room: the reward dialog is shown and closed, AccessClear completes, and the
			// quest exits without another turn.
			yield return StartCoroutine( ShowAreaCrearRewardDialog() );

			yield return AccessClear();

			ExitQuest();
			yield break;
		}

		//	移動APIを飛ばす。
		yield return RsUtil.StartCoroutineSafe( this, co_WaitEndTurnAPI() );
		
		// Even after co_WaitEndTurnAPI returns, this waits until isApiConnecting is false before
		// the card count is changed.
		while( this.isApiConnecting != false )
		{
			yield return null;
		}

		//	カードを一つことったので、減らしておく（jokerCleared数は減らさない）。
		masterDataManager.questWork.JokerHouseCloseCardNum--;

		//	接敵前演出
		yield return RsUtil.StartCoroutineSafe( this, RunLittle() );

		QuestDebugLog("=====getItemDialog3");
		isAttackSceduled = false;

		// The next turn starts only after the pre-encounter run has finished and isAttackSceduled
		// has been cleared.
		NextTurn();
		
	}

	private IEnumerator ShowAreaCrearRewardDialog()
	{
		// 報酬
		ExtendRewardData areaReward = UISupporter.GetWorldAreaClearReward( masterDataManager.questWork.SelectAreaId );

		UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward> ("UIDialogCommonReward");
		dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
		dialog.SetRewardData(areaReward.ConvartRewardData());
		dialog.DirectTitle = "ルームクリア報酬";
		// UnityEngine.Object compares equal to null once destroyed, so this loop ends when the
		// dialog is closed and destroyed.
		while (dialog != null)
		{
			yield return null;
		}

		yield break;
	}


	/// <summary>
	/// バトル開始前のユーザー状態を返します
	/// </summary>
	public uUserStatusData OldUserStatusData { get { return _old_data; } }

	// レベルUPアニメーション再生
	private IEnumerator LevelUpAnimation()
	{
		// Cleared here and set again only on the full-gauge path below, so OldUserStatusData is
		// null on every other path.
		this._old_data = null;
		bool isAlreadyClear = ( uiQuest.IsAlreadyCleared );
		// Stays 0 when the quest is already cleared or there are no steps or turns, so the skip
		// branch below needs a not-cleared quest with a final value of at least 100.
		int nowProgress = 0;
		// The new API path takes the last step's progress. Otherwise the gauge of the last turn is
		// taken from the story or the general mission result, by quest type.
		if (RsSingleton<BattleManager>.Instance.IsNewAPI() == true)
		{
			List<uQuestActionStepListData> steps = m_questExecutionData.stepList;
			if (isAlreadyClear == false && steps.Count > 0)
			{
				// 最後の表示
				nowProgress = steps[steps.Count - 1].progress;
			}
		}
		else
		{
			switch (questType)
			{
				case QUEST_TYPE.STORY:
					{
						uQuestMissionResultData resultData = masterDataManager.Instance.StoryQuestMissionStart.missionResult;
						if (isAlreadyClear == false && resultData.turn.Count > 0)
						{
							// 最後の表示
							nowProgress = resultData.turn[resultData.turn.Count - 1].gauge;
						}
						break;
					}
				// ERRAND and every other non-story type share the general QuestMissionStart
				// result.
				case QUEST_TYPE.ERRAND:
				default:
					{
						uQuestMissionResultData resultData = masterDataManager.Instance.QuestMissionStart.missionResult;
						if (isAlreadyClear == false && resultData.turn.Count > 0)
						{
							// 最後の表示
							nowProgress = resultData.turn[resultData.turn.Count - 1].gauge;
						}
						break;
					}
			}
		}


		MyCharacter.SetIdle();							// 攻撃止め

		uUserStatusData data = new uUserStatusData ();
		data = m_beforeStatus;						// 移動前の保持値

		// The wait on the status request is why isFinalize is checked right after it: finalizing
		// may begin during the request.
		yield return RequestUserStatusOnly();						// ユーザーステータス取得

		if (isFinalize)
		{
			yield break;
		}

		uUserStatusData nowData = new uUserStatusData ();
		nowData = masterDataManager.Instance.UserStatus.playerInfo;

		// チュートリアルバトルはランクを2にしておく
		nowData.level = 2;
		// The rank-up dialog receives nowData with these tutorial values, while data keeps the
		// status held before the move.
		nowData.userCardStatus.totalStatus += 800; 

		AccessLevel();

		// ランクアップの時点で切断されるとランクアップ確認のダイアログが開かない事故があったので、サーバーのステータスを更新する
		TutorialManager.SaveStepByAPI( TutorialManager.STEP_ID.QUEST_RANKUP );

		// The dialog callback refills stamina to its maximum and sets the quest UI to rank 2, with
		// the exp bar value for rank 2.
		UIDialogQuestRankUp _uiDialogRU = RsGUIManager.ReqDialog<UIDialogQuestRankUp>("QuestUI/UIDialogQuestRankUp", true, (int _v) =>
			{
				masterDataManager.Instance.UserStatus.playerInfo.stamina = masterDataManager.Instance.UserStatus.playerInfo.staminaMax;
				uiQuest.SetAP(masterDataManager.Instance.UserStatus.playerInfo.staminaMax);
				uiQuest.SetRank(2);
				uiQuest.SetExpBar(uiQuest.GetExpNum(2));
			});

		// OnCloseLevelUpDialog runs when the dialog closes and leads to NextTurnForLevelUp.
		_uiDialogRU.Boot(data, OnCloseLevelUpDialog, nowData);

		//	以下の条件の時には、スタミナ回復演出をスキップして次のターンにすすめる。
		//	条件
		//	1) ゴールがない（レイドクエスト）
		//	2) クリア済みクエスト
		//	3) ゲージがMAXの場合
		if (isAlreadyClear == false && nowProgress >= 100)
		{
			// Example: a final gauge of 100 on an uncleared quest takes this branch and advances
			// the turn directly. A gauge of 80 falls through to the background stamina recovery
			// instead.
			isExistLevelUp = true;
			this._old_data = data;
			yield return AccessLevel();
			AddLogForIlligalTurn(string.Empty);
			NextTurn();
			yield break;
		}

		// Recovery runs as a separate coroutine, so LevelUpAnimation itself ends here and the turn
		// advances from the dialog's close callback.
		RsUtil.StartCoroutineSafe(this, LevelUpAnimation_BackGroundRecovery());
	}
	private IEnumerator LevelUpAnimation_BackGroundRecovery()
	{
		yield return new WaitForSeconds(0.5f); // レベルアップダイアログが開く前から回復が動いてしまう場合があり、それの対策
		// バックグラウンドで回復する
		yield return RsUtil.StartCoroutineSafe(this,
			uiQuest.PlayApRecovery(masterDataManager.Instance.UserStatus.playerInfo.stamina, true));
		// The looping sound is stopped only after the recovery coroutine has finished.
		uiQuest.StopLoopSe();
	}

	private void OnCloseLevelUpDialog()
	{
		RsUtil.StartCoroutineSafe( this, NextTurnForLevelUp() );
	}
	private IEnumerator NextTurnForLevelUp()
	{
		//	接敵前演出
		yield return RsUtil.StartCoroutineSafe( this, RunLittle() );
	
		// The attack schedule flag is cleared before the turn advances, mirroring the joker
		// continuation path.
		isAttackSceduled = false;

		AddLogForIlligalTurn( string.Empty );

		NextTurn();
	}


	//	☆　●　■　▲（2Cirlce3Box1Star)ゲーム	=========================================================
	private IEnumerator SetStateMetalRash()
	{
		QuestDebugLog("### SetStateErrandAppear - m_CurrentTurn : " + m_CurrentTurn);
		// The state is set to CLEAR as soon as the event begins.
		this.questState = QUEST_STATE.CLEAR;

		//	チュートリアル用の数値を設定
		uiQuest.GetEventMetalRashUI().SetEnemyName("エッグ！");
		// These displayed numbers must match leftNum and rightNum in HighAndLowSelectEndCoroutine,
		// because the result is judged from those locals, not from the UI.
		uiQuest.GetEventMetalRashUI().SetLeftNum(3);
		uiQuest.GetEventMetalRashUI().SetRightNum(6);
		uiQuest.GetEventMetalRashUI().SetEggWinNum(10);
		uiQuest.GetEventMetalRashUI().SetEggLoseNum(2);
		// HighAndLowSelectEnd runs when the player's high/low choice animation ends, and it starts
		// the judging coroutine.
		uiQuest.GetEventMetalRashUI().SetHighAndLowAnimationEndCallback(this.HighAndLowSelectEnd);

		//	演出スタート
		uiQuest.GetEventMetalRashUI().PlayAnim(UIPartsEventMetalRash.AnimSwitch.START);

		MyCharacter.SetIdle();

		yield break;
	}

	private void HighAndLowSelectEnd()
	{
		RsUtil.StartCoroutineSafe(this, HighAndLowSelectEndCoroutine());
	}

	private IEnumerator HighAndLowSelectEndCoroutine()
	{
		RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
		MyCharacter.SetStartAttack(false);

		// Holds for two seconds before the result is judged and the outcome animation plays.
		yield return new WaitForSeconds(2f);
		
		// Example: 3 < 6 is true, so choosing High matches and plays SUCCESS, while choosing Low
		// plays FAILURE.
		int leftNum=3, rightNum=6;
		//	結果を確認
		if(uiQuest.GetEventMetalRashUI().IsSelectHigh() == (leftNum<rightNum)){
			//	成功
			uiQuest.GetEventMetalRashUI().PlayAnim(UIPartsEventMetalRash.AnimSwitch.SUCCESS, this.HighAndLowSelectSuccess);
		}
		else
		{
			//	失敗
			uiQuest.GetEventMetalRashUI().PlayAnim(UIPartsEventMetalRash.AnimSwitch.FAILURE, this.HighAndLowSelectFailure);
		}
	}

	private void HighAndLowSelectSuccess()
	{
		//	Brownで固定
		uiQuest.GetEventMetalRashUI().ResultReward(true, masterDataManager.eAssetCategory.CARD, 1, 1, 2, 5, this.HighAndLowResultEnd);
	}

	private void HighAndLowSelectFailure()
	{
		//	BabyMetalで固定
		uiQuest.GetEventMetalRashUI().ResultReward(false, masterDataManager.eAssetCategory.CARD, 31, 1, 2, 5, this.HighAndLowResultEnd);
	}

	private void HighAndLowResultEnd()
	{
		// The animation is reset to NONE before the next turn starts, on both the success and the
		// failure path.
		uiQuest.GetEventMetalRashUI().PlayAnim(UIPartsEventMetalRash.AnimSwitch.NONE);

		NextTurn();
	}

	//	★　▲　●　鉱山（なんか掘りにいくヤツ）	========================================================
	public bool IsMineTimeOver
	{
		// True only for MINE quests between the end of initialization and the start of finalizing.
		get { return questType == QUEST_TYPE.MINE && IsEndInitialize && !isFinalize; }
	}

	public void MineFind(QuestMine mine)
	{
		mine.SetDie();
	}

	private IEnumerator SetStateMineAppear()
	{
		QuestDebugLog("### SetStateMineAppear - m_CurrentTurn : " + m_CurrentTurn);
		this.questState = QUEST_STATE.CLEAR;

		MineObject.gameObject.SetActive(true);
		// The first appearance runs the object's Init coroutine. Later appearances only call
		// Reset.
		if (!MineObject.isInit)
		{
			yield return RsUtil.StartCoroutineSafe(this, ((QuestTurnObject)MineObject).Init());
		}
		else
		{
			MineObject.Reset();
		}

		MyCharacter.SetIdle();

		yield return new WaitForSeconds(0.5f);

		GameObject exclamation = RsGUIManager.CreateUI( "Animation/UIAnimationExclamation", RsGUIManager.uiCamera.gameObject );
		Vector3 _p = exclamation.transform.position;
		// The character's world position goes through the quest camera to screen space, then to UI
		// world space. Only x is copied, shifted by 0.02, and the exclamation's own y and z are
		// kept.
		Vector3 screenPos = CameraObject.GetComponent<Camera>().WorldToScreenPoint(MyCharacter.transform.position);
		Vector3 worldPos = RsGUIManager.ScreenToWorld( screenPos );
		_p.x = worldPos.x + 0.02f;
		exclamation.transform.position = _p;

		MineObject.effectAppear.gameObject.SetActive(true);
		MineObject.effectAppear.SetActivate(true);
		yield return new WaitForSeconds(1.0f);

		MyCharacter.SetRun(true);

		bool _isEndrun = false;
		_p = MineObject.transform.localPosition;
		_p.x = 8.0f;
		// The mine slides to x 8.0 over 0.95 seconds. The completion callback raises the flag and
		// idles the character.
		MineObject.DoMove(_p, 0.95f, 0.0f, true, () =>
		{
			_isEndrun = true;
			MyCharacter.SetIdle();
			LogHelper.Log("### SetStateMineAppear - DoMove End");
		}, iTween.EaseType.spring);

		while (_isEndrun == false)
		{
			yield return null;
		}

		yield return new WaitForSeconds(0.5f);

		// Alloy holdings are recorded after the mine arrives and before the found dialog opens.
		GetBeforeAlloyCount ();

		LogHelper.Log("### SetStateMineAppear - ShowDialog");
	
		// ダイアログを出す
		UIDialog dialog = RsGUIManager.ReqDialog("Mine/UIDialogMineFound");
		// Waits until the found dialog has been destroyed, then removes the mine object.
		while (dialog != null)
		{
			yield return null;
		}

		MineObject.SetDie();

		yield break;
	}

	private void GetBeforeAlloyCount()
	{
		List<ItemData> alloyList = masterDataManager.Instance.GetViewItemCategoryList(ItemData.eItemViewCategory.ALLOY);
		// Sorts by Priority in descending order, so priorities 5 and 9 end up as 9 then 5. Counts
		// are then appended in that order.
		alloyList.Sort(delegate (ItemData x, ItemData y) {
			ItemData itemX = masterDataManager.Instance.GetItemData (x.ItemId);
			ItemData itemY = masterDataManager.Instance.GetItemData (y.ItemId);

			// When itemX is null the first test fails, and the else-if then reads itemX.Priority.
			if (itemX != null && itemX.Priority > itemY.Priority)
			{
				return -1;
			}
			else if (itemX.Priority < itemY.Priority)
			{
				return 1;
			}

			return 0;
		});

		foreach (ItemData alloy in alloyList)
		{
			// An alloy the user does not hold is recorded as 0, so the list keeps one entry per
			// alloy. The list is appended to, not cleared, here.
			uUserItemListData userAlloy = masterDataManager.Instance.GetUserItem(alloy.ItemId);
			if (userAlloy != null)
			{
				userBeforeAlloyCounts.Add(userAlloy.itemLife);
			}
			else
			{
				userBeforeAlloyCounts.Add(0);
			}
		}
	}

	private IEnumerator SetStateTimeOver()
	{
		// 制限時間終了フラグが立ってたら終了
		if (isMineTimeOverFlag)
		{
			yield break;
		}
		isMineTimeOverFlag = true;

		// Open dialogs are removed, buttons disabled and a forefront barrier shown while
		// AccessTimeOver runs, then the barrier is lifted.
		RsGUIManager.RemoveDialogAll(true);
		uiQuest.SetButtonActive(false);

		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

		MyCharacter.SetIdle();

		// 終了時のリワード
		yield return AccessTimeOver();

		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);

		bool dialogClose = false;

		UIDialogMineTimeOver dialog = RsGUIManager.ReqDialog<UIDialogMineTimeOver>("Mine/UIDialogMineTimeOver");
		dialog.SetReward (getMineRewardsList, false);
		// Closing the reward dialog both ends the wait below and exits the quest.
		dialog.callback = delegate 
		{ 
			dialogClose = true;
			ExitQuest ();
		};

		while (!dialogClose)
		{
			yield return null;
		}

		yield break;
	}

	// 攻撃モーションを止めるターンか判定する
	private bool CheckFinishMotion()
	{
		// New API: only the last step (stepCount - 1) can stop the motion, and only for the listed
		// action types. The legacy path checks the current turn's event, or three event types on
		// the next turn.
		if (IsNewAPI())
		{
			if (m_CurrentTurn == m_questExecutionData.stepCount - 1)
			{
				uQuestExecutionDataBase.eQuestActionType actionType = m_questExecutionData.actionType;
				if (actionType == uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR
					|| actionType == uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR
					|| actionType == uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE
					|| actionType == uQuestExecutionDataBase.eQuestActionType.LEVEL_UP
					|| actionType == uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE
					|| actionType == uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR)
				{
					QuestDebugLog("######### Finish Attack! #########");
					return true;
				}
			}
			else
			{
				return false;
			}
		}
		else
		{
			// 現在のターンのイベント
			uQuestMissionTurnData.eEventType hitEvent = questMissionStartData.turn[m_CurrentTurn].hitEvent;
			if (hitEvent == uQuestMissionTurnData.eEventType.RAID_APPEAR
				|| hitEvent == uQuestMissionTurnData.eEventType.RARERAID_APPEAR
				|| hitEvent == uQuestMissionTurnData.eEventType.ALLOY_APPEAR
				|| hitEvent == uQuestMissionTurnData.eEventType.DROP_ITEM
				|| hitEvent == uQuestMissionTurnData.eEventType.LEVELUP
				|| hitEvent == uQuestMissionTurnData.eEventType.CLEAR
				|| hitEvent == uQuestMissionTurnData.eEventType.EXTRA_APPER
				|| hitEvent == uQuestMissionTurnData.eEventType.MINE_APPEAR
				|| hitEvent == uQuestMissionTurnData.eEventType.DIMENSION_APPEAR
				|| hitEvent == uQuestMissionTurnData.eEventType.METAL_RASH_APPEAR
				|| hitEvent == uQuestMissionTurnData.eEventType.JOKER_APPEAR)
			{
				QuestDebugLog("######### Finish Attack! #########");
				return true;
			}

			// Guards the read of the next turn. Example: with 5 turns and m_CurrentTurn 4, 5 >= 5
			// returns false.
			if (m_CurrentTurn + 1 >= questMissionStartData.turn.Count)
			{
				return false;
			}

			// 次のターンのイベント
			hitEvent = questMissionStartData.turn[m_CurrentTurn + 1].hitEvent;
			if (hitEvent == uQuestMissionTurnData.eEventType.APPLE_APPEAR
				|| hitEvent == uQuestMissionTurnData.eEventType.FULLMOONRAID_APPEAR
				|| hitEvent == uQuestMissionTurnData.eEventType.SUBSPECIESRAID_APPEAR)
			{
				QuestDebugLog("######### Finish Attack! #########");
				return true;
			}
		}

		return false;
	}
	
	// AUTOの機能
	public void OnClickButtonAuto( bool flag )
	{
		// Turning auto on also triggers an action immediately. Turning it off only clears the
		// flag.
		isAutoAttackMode = flag;
		if (flag){ OnTapAction(); }
	}

	// クエスト一覧へ戻る
	public void OnClick_BackQuestList()
	{
		// Returning to the quest list is accepted only while the quest is in the APPEAR state.
		if( this.questState != QUEST_STATE.APPEAR )
		{
			return;
		}

		RsUtil.StartCoroutineSafe( this, co_OnClick_BackQuestList() );
	}
	public void MineApiExit()
	{
		// Starts CO_MineApiExit by name. It shows the mine reward dialog and exits when that
		// dialog closes.
		RsUtil.StartCoroutineSafe(this, "CO_MineApiExit");
	}
	public IEnumerator CO_MineApiExit()
	{
		//	ボタンを無効化
		uiQuest.SetButtonActive( false );

		bool dialogClose = false;

		UIDialogMineTimeOver dialog = RsGUIManager.ReqDialog<UIDialogMineTimeOver>( "Mine/UIDialogMineTimeOver" );
		UIPanel dialogPanel = dialog.gameObject.GetComponent<UIPanel>();
		if(dialogPanel != null)
		{
			int depth = dialogPanel.depth;
			depth -= 10000;
			dialogPanel.depth = depth;
		}
		//渡していた内容の違う報酬を渡さない（0になる)ようにサーバ確定分のものをコピーして渡してもらう
		dialog.SetReward(getMineRewardsList, true);
		dialog.callback = delegate
		{
		dialogClose = true;
			ExitQuest();
		};

		while ( !dialogClose)
		{
			yield return null;
		}
	}

	public IEnumerator co_OnClick_BackQuestList()
	{
		// Mine path: AccessExit runs behind a barrier, then the reward dialog is shown. Its
		// callback only ends the wait, because ExitQuest below runs for both branches.
		if(questType == QUEST_TYPE.MINE)
		{
			RsGUIManager.RemoveDialogAll(true);
			uiQuest.SetButtonActive(false);

			RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
			
			// 終了時のリワード
			yield return AccessExit();

			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);

			bool dialogClose = false;

			UIDialogMineTimeOver dialog = RsGUIManager.ReqDialog<UIDialogMineTimeOver>("Mine/UIDialogMineTimeOver");
			dialog.SetReward(getMineRewardsList, true);
			dialog.callback = delegate
			{
				dialogClose = true;
			};

			while (!dialogClose)
			{
				yield return null;
			}
		}
		else
		{
			yield return AccessExit();
		}

		ExitQuest();
	}

	public void OnClick_GoHome()
	{
		// IsGoHome is set only for quest types outside this list. ExitQuest runs in every case.
		if ( questType != QUEST_TYPE.DOOR && questType != QUEST_TYPE.ERRAND && questType != QUEST_TYPE.FULLMOON && questType != QUEST_TYPE.MINE_BEFORE && questType != QUEST_TYPE.JOKERHOUSE )
		{
			IsGoHome = true;
		}
		ExitQuest();
	}

	public void OnClick_GoGuildBattle()
	{
		// Going to the guild battle is accepted only in the APPEAR state, like returning to the
		// quest list.
		if( this.questState != QUEST_STATE.APPEAR )
		{
			return;
		}

		IsGoGuildBattle = true;
		ExitQuest();
	}

	// 開始演出
	private void StartOp()
	{
		// The coroutine handle is kept so OnOpeningSkip can stop the opening partway.
		m_startOpCoroutine = RsUtil.StartCoroutineSafe( this, co_StartOp() );
	}

	private IEnumerator co_StartOp()
	{
		// Any earlier tween named RootMove is stopped first, so two camera root moves under one
		// name never run at once.
		iTween.StopByName(ObjectCameraRoot, "RootMove");
		iTween.MoveTo(ObjectCameraRoot, 
			iTween.Hash("name", "RootMove", "position", new Vector3(-8.0f, 9.0f), "islocal", true, "time", 2.0f, "easeType", iTween.EaseType.easeInOutQuad));

		//////////////////////////////////
		yield return new WaitForSeconds( 1.5001f );
		//////////////////////////////////

		uiQuest.questInfo.gameObject.SetActive(true);
		uiQuest.InitQuestTitleInfo();
		uiQuest.questInfo.StartAnimation();
		if (questType == TutorialBattleManager.QUEST_TYPE.STORY)
		{
			uiQuest.StartStoryGoalAnimation();
		}

		// Tap-to-skip is registered only once the title info is showing. It is removed either at
		// the end of the opening or by OnOpeningSkip itself.
		EasyTouch.On_SimpleTap += OnOpeningSkip;

		//////////////////////////////////
		yield return new WaitForSeconds( 3.5001f );
		//////////////////////////////////

		CameraObject.SetView(CameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Quest), 2.0f, 0.0f, iTween.EaseType.easeInOutCubic);
		BgCameraObject.SetView(BgCameraObject.GetInitViewFromPreset(RsOrbitCamera.Preset.Quest), 2.0f, 0.0f, iTween.EaseType.easeInOutCubic);
		CameraObject.SetDist(CameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Quest), 2.0f, 0.0f, iTween.EaseType.easeInOutCubic);
		BgCameraObject.SetDist(BgCameraObject.GetInitDistanceFromPreset(RsOrbitCamera.Preset.Quest), 2.0f, 0.0f, iTween.EaseType.easeInOutCubic);
		CameraObject.SetAngle(CameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Quest), 2.0f, 0.0f, iTween.EaseType.easeInOutCubic);
		BgCameraObject.SetAngle(BgCameraObject.GetInitAngleFromPreset(RsOrbitCamera.Preset.Quest), 2.0f, 0.0f, iTween.EaseType.easeInOutCubic);
		string _id = "TweenCamera";
		iTween.StopByName(ObjectCameraRoot, _id);
		// The camera root tweens back to the origin over 2 seconds, alongside the preset view,
		// distance and angle tweens above.
		iTween.MoveTo( ObjectCameraRoot, iTween.Hash( "name", _id, "position",Vector3.zero, "islocal", true, "time", 2.0f, "easeType", iTween.EaseType.easeInOutCubic));

		uiQuest.ShowUI();

		//////////////////////////////////
		yield return new WaitForSeconds( 1.8001f );
		//////////////////////////////////
		EasyTouch.On_SimpleTap -= OnOpeningSkip;
		// This is the path where the opening ran to the end without a skip, and EndOp receives
		// false here.
		EndOp(false);
	}

	private void OnOpeningSkip( Gesture _g )
	{
		// Unsubscribed first, so a second tap cannot stop or start the skip again.
		EasyTouch.On_SimpleTap -= OnOpeningSkip;
		if( m_startOpCoroutine != null )
		{
			RsUtil.StopCoroutineSafe( this, m_startOpCoroutine );
		}
		// After the opening coroutine is stopped, the skip sequence is started by name.
		RsUtil.StartCoroutineSafe( this, "co_OpeningSkip" );
	}
}
