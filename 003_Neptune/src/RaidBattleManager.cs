/*
 * Runs the raid-boss phase: it brings up the raid top screen, plays the boss appearance, attack,
 * update and victory takes, and leaves for the next screen. The static entry points only forward
 * to the singleton instance. InitRaid stores its flags and starts co_WaitInitialized. That
 * coroutine opens or fades the raid top screen, starts BGM, preloads the battle take, and waits
 * for the raid boss info flag and for the preload to finish. It then plays the second appearance,
 * or leaves the first one to RaidPeear1st. An attack runs through SetProcess into
 * OnCompleteAttackAnim. The result dialog closing leads to OnCloseAttackResultDialog, the update
 * take and DoWaitInput, and a win leads to DoResultWin and _ExitRaidResultAfter.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;

using System.Collections.Generic;

public class RaidBattleManager : RsSingleton<RaidBattleManager>
{
	/// <summary>
	/// Static, so the parameterless InitRaid reuses whatever value the last InitRaid(bool, bool,
	/// bool) call stored. The value is also copied to uiRaidTop and to the battle result screen.
	/// </summary>
	static bool FromQuest = false; //クエスト経由かどうか

	/*アクセスされる可能性のある部分の変数*/
	public UIScreenRaidTop uiRaidTop;
	/// <summary>
	/// When true, co_WaitInitialized picks the first appearance type and the crossfade BGM, but
	/// does not start the appearance itself; RaidPeear1st has to be called for that.
	/// </summary>
	private bool m_firstFlg;
	/// <summary>
	/// Set at the start of co_WaitInitialized whenever uiRaidTop already exists. In that case the
	/// screen is faded to black first, and DoWaitInput fades it back in.
	/// </summary>
	private bool MoveWithinRaidTop; // RaidTopからの遷移
	/// <summary>
	/// Cleared at the start of initialization and set only once boss info and the battle preload
	/// are both ready. StartRaidAppear reports this flag.
	/// </summary>
	private bool m_isStartRaidAppear;	// レイド出現演出開始
	/// <summary>
	/// This class only reads this flag: co_WaitInitialized yields every frame until it is true, so
	/// initialization stalls until other code sets it.
	/// </summary>
	public static bool isRaidbossInfoAccessSuccess;  // レイドボス情報取得に成功したかどうか
	private bool m_isOwner; // レイドに参加する時owner:通常ボス、[false]:緊急ボス

	/// <summary>
	/// While false on entry, co_WaitInitialized selects the appearance type and starts the battle
	/// preload. It is reset to false after loading, so each initialization preloads again unless
	/// something sets it to true in between.
	/// </summary>
	public bool IsLoaded { get; set; }

	// 戦闘に入る前にボスのアニメーションタイプを切り替えるメソッド
	public void SetProcess(masterDataManager.ProcessType _type, System.Action _act = null)
	{
		masterDataManager.Instance.CurrentBattleProcessType = _type;
		AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.BATTLE, () =>
		{
			if (_type == masterDataManager.ProcessType.RaidNormalAttack || _type == masterDataManager.ProcessType.RaidCommandAttack)
			{
				uiRaidTop.HideCutin();   // カットインは別途起動する
			}
			else
			{
				RsSingleton<AnimatorManager>.Instance.TakeBattle.m_battleUI.gameObject.SetActive(false);
			}
			AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.BATTLE, _act);
		});
	}

	//***************************************************************************************
	// RaidTopScreenから出現演出起動
	//***************************************************************************************
	public void RaidPeear1st()
	{
		// Covers the first appearance, which co_WaitInitialized deliberately skips when m_firstFlg
		// is set, and then returns input through DoWaitInput.
		SetProcess(masterDataManager.ProcessType.RaidAppear1st, DoWaitInput);
	}

	//***************************************************************************************
	// RaidBattleManagerの外から呼ばれるメソッド
	//***************************************************************************************
	public static void InitRaid(bool _fromQuest, bool firstFlg, bool owner = true)
	{
		RsSingleton<RaidBattleManager>.Instance._InitRaid(_fromQuest, firstFlg, owner);
	}

	//レイド進行他でシーン内から
	public static void InitRaid()
	{
		// Keeps the stored FromQuest and forces firstFlg to false, so this path always plays the
		// second appearance and the _BGM003_b track; owner falls back to its default of true.
		RsSingleton<RaidBattleManager>.Instance._InitRaid(RaidBattleManager.FromQuest, false);
	}

	private void _InitRaid(bool _fromQuest, bool firstFlg, bool owner = true)
	{
		FromQuest = _fromQuest;
		m_firstFlg = firstFlg;
		m_isOwner = owner;
		// Initialization spans several frames, so it runs as a coroutine and this method returns
		// before it finishes.
		RsUtil.StartCoroutineSafe(this, co_WaitInitialized());
	}

	//***************************************************************************************
	// ProcessType切り替えまでの初期化処理
	//***************************************************************************************
	private IEnumerator co_WaitInitialized()
	{
		// Loading and animation run at 60 fps; DoWaitInput drops the rate back to 30 once input is
		// allowed.
		Application.targetFrameRate = 60;

		// A non-null uiRaidTop means the raid top screen is already showing, so it is reused
		// rather than requested again.
		MoveWithinRaidTop = (uiRaidTop != null);
		if (MoveWithinRaidTop)
		{
			// The lambda clears this captured flag when the fade-out completes, and the loop
			// yields one frame per pass. Dialogs are therefore removed only after the screen is
			// black.
			bool wait = true;
			RsGUIManager.CameraFadeBlackOut(UISupporter.TRANSISION_FADE_OUT_NEED_TIME, () =>
				{
					wait = false;
				});

			while (wait)
			{
				yield return null;
			}

			RsGUIManager.RemoveDialogAll();
			AnimatorTakeBattleUIControllerRAID.Hide();
		}
		else if(FromQuest && m_firstFlg)
		{
			// The first entry from a quest starts auto play and opens the raid top screen. The
			// last ReqScreenSync argument here is true, where the other branch passes false.
			RsSingleton<UISupporter>.Instance.StartAutoPlay();
			uiRaidTop = RsGUIManager.ReqScreenSync<UIScreenRaidTop>("Quest/UIScreenRaidTop", true, false, true);
			AnimatorTakeBattleUIControllerRAID.Hide();
		}
		else
		{
			uiRaidTop = RsGUIManager.ReqScreenSync<UIScreenRaidTop>("Quest/UIScreenRaidTop", true, false, false);
			// Any other entry opens the raid top screen and boots it from the raid list.
			uiRaidTop.BootFromRaidList();
		}

		// Every branch above leaves uiRaidTop non-null: the first branch already had it, and the
		// other two request it.
		uiRaidTop.FromQuest = RaidBattleManager.FromQuest;
		RsSingleton<RaidBattleManager>.Instance.m_isStartRaidAppear = false;

		// BGM起動
		if (m_firstFlg == true)
		{
			// The first entry crossfades from _BGM003_a to _BGM003_b; later entries play _BGM003_b
			// directly.
			SoundManager.BgmCrossFade(  SoundManager.BGM_ID._BGM003_a,
										SoundManager.BGM_ID._BGM003_b, 1.5f, true, 1.0f);
		}
		else
		{
			SoundManager.BgmPlay(SoundManager.BGM_ID._BGM003_b, 1.0f, 0f, true);
		}



		//QuestListから戻ってきた場合は、TOPのイメージが1個残ってしまうため
		if (AnimatorManager.CurrentTakeName == AnimatorManager.TAKE_NAME.TOP)
		{
			AnimatorManager.HideAnimator(AnimatorManager.TAKE_NAME.TOP);
			AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.TOP);
		}

		// The preload callback is null here; the IsPreLoading loop further down is what detects
		// that it has finished.
		if (IsLoaded == false)
		{
			//最初か次以降かによってAnimTypeを分ける
			if (m_firstFlg)
			{
				masterDataManager.Instance.CurrentBattleProcessType = masterDataManager.ProcessType.RaidAppear1st;
			}
			else
			{
				masterDataManager.Instance.CurrentBattleProcessType = masterDataManager.ProcessType.RaidAppear2nd;
			}

			AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.BATTLE, null);
		}

		// SetSummaryData, CheckFreeBp and SetData run only after the boss info flag is up.
		while (isRaidbossInfoAccessSuccess == false)
		{
			yield return null;
		}

		//ここで更新させる
		uiRaidTop.SetSummaryData();
		//ここでパチパチを取らないと自動召喚解禁に補充が対応できない。
		//ownerを取ってくるタイミングがここなので、メソッドを属性にするより直にここに書くのがよさそう。
		uiRaidTop.CheckFreeBp();
		uiRaidTop.SetData();

		// Waits for the battle preload to finish, whether it was started above or earlier by
		// SetProcess.
		while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.BATTLE))
		{
			yield return null;
		}

		IsLoaded = false;
		m_isStartRaidAppear = true;

		// The first appearance is started from the raid top screen through RaidPeear1st, so
		// nothing is played here.
		if (m_firstFlg == true)
		{
			//起動時ここのメソッドでは何も行わないように修正（呼出元が1st環境）
		}
		else
		{
			SetProcess(masterDataManager.ProcessType.RaidAppear2nd, DoWaitInput);
		}
	}


	/// <summary>
	/// This is where the appearance and update sequences meet to hand control back to the player.
	/// It resets the summary and attack UI and drops to 30 fps. It then lifts the button barrier,
	/// either at once or only after the spark tutorial finishes.
	/// </summary>
	public void DoWaitInput()
	{

		//★V1_4仕様変更
		//特定のチュートリアルトークの後にUIを操作させないパターンを用意する必要から
		//↓で処理を分けて、シークエンスの合流地点で入力を受け付けられるように
		bool tut_wait_flg = false;

		//パチパチチュートリアル
		uiRaidTop.RaidSummary.WaitFlg = true;
		uiRaidTop.OnEndAttack();
		Application.targetFrameRate = 30;
		// All three conditions must hold: the boss has sparkFlg set, the current player is the
		// boss owner, and the RAID_PATIPATI sub tutorial is due to boot.
		if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.sparkFlg &&
			masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId &&
			RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.RAID_PATIPATI) == true)
		{
			tut_wait_flg = true;

			RsSingleton<TalkManager>.Instance.ResetCloseTalk();
			RsSingleton<TalkManager>.Instance.SetEventData(this.uiRaidTop.transform, "evt_talk_tutorial_001");
			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_RAID_PATIPATI", delegate(int x)
			{
				//チュートリアル消化
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.RAID_PATIPATI, () =>
				{
					// In the tutorial case the barrier stays up until the tutorial-end access
					// calls back, so the UI cannot be used during or right after the talk.
					uiRaidTop.IsBtnBarrier = false;
				}, false);
			});
		}

		if (tut_wait_flg == false)
		{
			uiRaidTop.IsBtnBarrier = false;
		}

		if (MoveWithinRaidTop)
		{
			// Undoes the fade-out that co_WaitInitialized performed when entering from an existing
			// raid top screen.
			RsGUIManager.CameraFadeBlackIn(UISupporter.TRANSISION_FADE_IN_NEED_TIME);
		}
	}


	//***************************************************************************************
	// RaidBattleManagerの外から呼ばれるメソッド
	//***************************************************************************************
	public static void ExitRaid(bool SceneJump = true)
	{
		RsSingleton<RaidBattleManager>.Instance._ExitRaid(SceneJump);
	}
	/// <summary>
	/// With SceneJump the destination screen is chosen in co_ExitRaid. Without it the animator is
	/// hidden and the face is shown in place. The battle take exits the stage in both cases.
	/// </summary>
	private void _ExitRaid(bool SceneJump = true)
	{
		if (SceneJump)
		{
			RsUtil.StartCoroutineSafe(this, co_ExitRaid());
		}
		else
		{
			AnimatorManager.HideAnimator();
			RsGUIManager.ShowFace(true);
		}
		AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.BATTLE);
	}
	//***************************************************************************************
	// レイドフェイズを抜ける直前の処理
	//***************************************************************************************
	private IEnumerator co_ExitRaid()
	{
		//念のためバリアをかけておく
		UIDialogLoadingBarrier.ShowDialog(0, false);

		// Picks the return screen from BattleManager.questType. ERRAND and DOOR share one screen,
		// and any type not listed falls back to the my page screen.
		if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.ERRAND ||
			RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.DOOR)
		{
			RsGUIManager.ReqScreen("ErrandRodori/UIScreenErrandRodoriQuest", true);
		}
		else if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.MINE_BEFORE ||
			RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.MINE_BEFORE)
		{
			RsGUIManager.ReqScreen("Mine/UIScreenMineTop", true);
		}
		else if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.JOKERHOUSE)
		{
			RsGUIManager.ReqScreen("JokerHouse/UIScreenJokerHouseTop", true);
		}
		else if (RsSingleton<BattleManager>.Instance.questType == BattleManager.QUEST_TYPE.METAL_RUSH)
		{
			RsGUIManager.ReqScreen("MetalRash/UIScreenMetalRashTop", true);
		}
		else
		{
			UISupporter.ReqScreenMyPage();
		}
		RsGUIManager.ShowFace(true);

		yield return null;
	}

	//***************************************************************************************
	// クエストへ戻る（APが足りない場合は回復ダイアログを表示する）
	//***************************************************************************************
	private void _ReturnQuest()
	{
		int NeedStamina = GetNeedStamina();

		//出撃コストが0未満の場合（取得出来ていない）はコスト0で出撃させる
		if (NeedStamina < 0)
		{
			LogHelper.LogWarning("Quest Data Not Found!.");

		}

		//イベントエミュレートが動作しているかのチェック
		if (RsSingleton<BattleManager>.Instance.CheckAccessEmulate())
		{
			//開催中は、最大値以上が有り得る。
			//以上ではないが、【以上にしても影響はない】
			if (masterDataManager.Instance.UserStatus.playerInfo.Ap >= NeedStamina)
			{
				RsSingleton<BattleManager>.Instance.ReStartQuest();

				RsUtil.StartCoroutineSafe(this, WaitShatter());
			}
			else
			{
				//★仮対応：消費APだけ足りていればOKにする
				UIDialogStatusRecovery dialog = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery");
				// The success callback calls _ReturnQuest again, so the AP check repeats with the
				// recovered value.
				dialog.BootQuest(UIDialogStatusRecovery.RECOVERY_STATUS_TYPE.AP, masterDataManager.Instance.UserStatus.playerInfo, true, null, () => { _ReturnQuest(); }, null);
			}
		}
		else
		{
			// The OK callback clears showEventEndDialog before leaving through ExitRaid with a
			// scene jump.
			UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, x => { 
				RsSingleton<BattleManager>.Instance.showEventEndDialog = false;
				ExitRaid();
			});
		}
	}

	/// <summary>
	/// Looks up the quest selected in questWork, by world, area and quest id, in the list that
	/// matches the current quest type, and returns its needAp. AVALON_WAR returns a fixed 1. A
	/// quest that is not found, or any type not listed, returns 0, which lets any non-negative AP
	/// pass the check in _ReturnQuest.
	/// </summary>
	private int GetNeedStamina()
	{
		int worldid = masterDataManager.questWork.SelectWorldId;
		int areaid = masterDataManager.questWork.SelectAreaId;
		int questid = masterDataManager.questWork.SelectQuestId;

		switch (RsSingleton<BattleManager>.Instance.questType)
		{
			case BattleManager.QUEST_TYPE.WORLD:
				uWorldQuestList wqlist = masterDataManager.Instance.UserWorldQuestList;
				uQuestListData data = masterDataManager.Instance.GetQuestData(wqlist, worldid, areaid, questid);
				if (data != null)
				{
					return data.needAp;
				}
				break;
			case BattleManager.QUEST_TYPE.JOKERHOUSE:
				uJokerQuestList jqlist = masterDataManager.Instance.JokerQuestList;
				uQuestListData jdata = masterDataManager.Instance.GetQuestData(jqlist, worldid, areaid, questid);
				if (jdata != null)
				{
					return jdata.needAp;
				}
				break;
			case BattleManager.QUEST_TYPE.METAL_RUSH:
				uMetalRushQuestList mrqlist = masterDataManager.Instance.MetalRushQuestList;
				uQuestListData mrdata = masterDataManager.Instance.GetQuestData(mrqlist, worldid, areaid, questid);
				if (mrdata != null)
				{
					return mrdata.needAp;
				}
				break;
			case BattleManager.QUEST_TYPE.AVALON_WAR:
				//アバロンは初期スタミナで出撃可能
				return 1;
			case BattleManager.QUEST_TYPE.FULLMOON:
				uFullMoonQuestList fmqlist = masterDataManager.Instance.FullMoonQuestList;
				uQuestListData fmdata = masterDataManager.Instance.GetQuestData(fmqlist, worldid, areaid, questid);
				if (fmdata != null)
				{
					return fmdata.needAp;
				}
				break;
			case BattleManager.QUEST_TYPE.MINE_BEFORE:
				uMineBeforeQuestList mbqlist = masterDataManager.Instance.MineBeforeQuestList;
				uQuestListData mbdata = masterDataManager.Instance.GetQuestData(mbqlist, worldid, areaid, questid);
				if (mbdata != null)
				{
					return mbdata.needAp;
				}
				break;
		}
		return 0;
	}


	/// <summary>
	/// シャッターが降りるまでは画面から消すことを抑止する
	/// </summary>
	/// <returns></returns>
	private IEnumerator WaitShatter()
	{
		// Polls once per frame so the raid visuals stay on screen until the shutter has closed
		// over them.
		while (RsSingleton<BattleManager>.Instance.IsCloseShutter == false)
		{
			yield return null;
		}

		AnimatorManager.HideAnimator();
	}


	public static void ReturnQuest()
	{
		RsSingleton<RaidBattleManager>.Instance._ReturnQuest();
	}

	public static bool StartRaidAppear()
	{
		return RsSingleton<RaidBattleManager>.Instance.m_isStartRaidAppear;
	}

	//***************************************************************************************
	// 攻撃アニメーション起動
	//***************************************************************************************
	public static void DoAttackNormal()
	{
		if (RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isRaid)
		{
			AnimatorTakeBattleUIControllerRAID.Hide();
			if (masterDataManager.Instance.UserRaidbossAttack.battleResult.winFlg)
			{
				RsSingleton<RaidBattleManager>.Instance.DoResultWin();
			}
			else
			{
				OnCompleteAttackAnim();
			}
		}
		else
		{
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
			RsSingleton<RaidBattleManager>.Instance.SetProcess(masterDataManager.ProcessType.RaidNormalAttack, () => OnCompleteAttackAnim());
		}
	}

	//***************************************************************************************
	// コマンドアタックアニメーション起動
	//***************************************************************************************
	public static void DoAttackCommand()
	{
		if (RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isRaid)
		{
			AnimatorTakeBattleUIControllerRAID.Hide();
			if (masterDataManager.Instance.UserRaidbossAttack.battleResult.winFlg)
			{
				RsSingleton<RaidBattleManager>.Instance.DoResultWin();
			}
			else
			{
				OnCompleteAttackAnim();
			}
		}
		else
		{
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
			RsSingleton<RaidBattleManager>.Instance.SetProcess(masterDataManager.ProcessType.RaidCommandAttack, () => OnCompleteAttackAnim());
		}
	}

	//***************************************************************************************
	// ボスの戦闘が終了した時のメソッド
	//***************************************************************************************
	public static void OnCompleteAttackAnim()
	{
		LogHelper.LogWarning("OnCompleteAttackAnim");
		RsSingleton<RaidBattleManager>.Instance.uiRaidTop.IsBtnBarrier = false;

		uJobListData afterUserJobData = masterDataManager.Instance.UserJob;
		uJobListData beforeUserJobData = masterDataManager.Instance.UserRaidbossAttackBeforeUserJobData;

		System.Action<int> callback = (x) =>
		{
			RsSingleton<RaidBattleManager>.Instance.OnCloseAttackResultDialog();
		};
		if (masterDataManager.Instance.UserRaidbossAttack == null ||
				masterDataManager.Instance.UserRaidbossAttack.battleResult == null)
		{
			RsGUIManager.ReqDialog("QuestUI/UIDialogRaidAttackResult", true, callback);
			return;
		}
		if (masterDataManager.Instance.UserRaidbossAttack.battleResult.winFlg)
		{
			RsSingleton<RaidBattleManager>.Instance.DoResultWin();
		}
		else
		{
			int raidbossId = masterDataManager.Instance.UserRaidbossAttack.battleResult.userRaidbossData.raidbossId;
			RaidbossData raidbossM = masterDataManager.Instance.GetRaidbossData(raidbossId);

			RsGUIManager.ReqDialog("QuestUI/UIDialogRaidAttackResult", true, callback);
		}
	}



	//***************************************************************************************
	// ボスの戦闘が終了した時にダイヤロクが閉じるタイミング
	//***************************************************************************************
	private void OnCloseAttackResultDialog()
	{
		AllAttackExit();
		// BGM起動
		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM003_b, 1f, true, 1.0f);
		//アイドル更新演出入れる
		SetProcess(masterDataManager.ProcessType.RaidUpdate, DoWaitInput);
		uiRaidTop.ShowCutin();
	}

	//***************************************************************************************
	// 全員攻撃終了処理
	//***************************************************************************************
	private void AllAttackExit()
	{

		uRaidbossAttack userRaidbossAttack = masterDataManager.Instance.UserRaidbossAttack;

		uiRaidTop.RaidSummary.UserRaidbossInfo = masterDataManager.Instance.UserRaidbossInfo;
		uiRaidTop.AllAttackExit();

		if (userRaidbossAttack != null && uiRaidTop != null && uiRaidTop.RaidSummary != null)
		{
			if (userRaidbossAttack.eventRaidData != null)
			{
				uiRaidTop.RaidSummary.FirstDamageRank_Event = userRaidbossAttack.eventRaidData.firstDamageRanking;
				uiRaidTop.RaidSummary.FirstDamage_Event = userRaidbossAttack.eventRaidData.maxFirstDamage;
			}
			else if (userRaidbossAttack.rareRaidData != null)
			{
				uiRaidTop.RaidSummary.FirstDamageRank = userRaidbossAttack.rareRaidData.firstDamageRanking;
				uiRaidTop.RaidSummary.FirstDamage = userRaidbossAttack.rareRaidData.maxFirstDamage;
				uiRaidTop.RaidSummary.AllKillPointRank = userRaidbossAttack.rareRaidData.raidPointRanking;
				uiRaidTop.RaidSummary.AllKillPoint = userRaidbossAttack.rareRaidData.raidPointTotal;
				uiRaidTop.RaidSummary.TeamFirstDamageRank = userRaidbossAttack.rareRaidData.teamFirstDamageRanking;
				uiRaidTop.RaidSummary.TeamFirstDamage = userRaidbossAttack.rareRaidData.teamMaxFirstDamage;
			}
		}

		//参加人数をセットしておく
		if (userRaidbossAttack.battleResult.userRaidbossData != null)
		{
			uiRaidTop.RaidSummary.ParticipantNum = userRaidbossAttack.battleResult.userRaidbossData.joinUserCount;
		}

		//チェインデータ表示更新
		uiRaidTop.RaidSummary.SetChainData(userRaidbossAttack.battleResult.chainCount, 500);

		uiRaidTop.UpdateCutinContainerAnimTransform();


		//パチパチ系データの情報を更新する
		if (uiRaidTop.RaidSummary.FirstAttackFlag > 0)
		{
			uiRaidTop.RaidSummary.FirstAttackFlag = 0;
		
			if (uiRaidTop.ToggleButtonSupport != null)
			{
				// Only the boss owner sees the toggle. It shows switched off when an assist call
				// exists, switched on when helpFlg is set, and is hidden otherwise.
				if (masterDataManager.Instance.UserRaidbossInfo.ownerUserData.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
				{
					if (masterDataManager.Instance.UserRaidbossInfo.isAssistCall == true)
					{
						uiRaidTop.ToggleButtonSupport.gameObject.SetActive(true);
						uiRaidTop.ToggleButtonSupport.booleanValue = false;
					}
					else
					{
						if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.helpFlg == true)
						{
							uiRaidTop.ToggleButtonSupport.gameObject.SetActive(true);
							uiRaidTop.ToggleButtonSupport.booleanValue = true;
						}
						else
						{
							uiRaidTop.ToggleButtonSupport.gameObject.SetActive(false);
						}
					}
				}
				else
				{
					uiRaidTop.ToggleButtonSupport.gameObject.SetActive(false);
				}
			}
		}
	}


	//***************************************************************************************
	// ボス勝利演出を起動するメソッド
	//***************************************************************************************
	private void DoResultWin()
	{
		// BGMが歯抜けになるのでBGM切り替えを関数を組んで動くようにします
		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM005, 1f, true, 1.0f);
		SetProcess(masterDataManager.ProcessType.RaidComplete,
			() =>
			{
				int raidbossId = masterDataManager.Instance.UserRaidbossAttack.battleResult.userRaidbossData.raidbossId;
				RaidbossData raidbossM = masterDataManager.Instance.GetRaidbossData(raidbossId);

				if (RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isRaid == false)
				{
					System.Action<int> callback = (x) =>
					{
						if (RsSingleton<AnimatorManager>.Instance.TakeBattle != null)
						{
							RsSingleton<AnimatorManager>.Instance.TakeBattle.AttackAfter();
						}
					};
					UIDialogRaidAttackResult dialog = RsGUIManager.ReqDialog<UIDialogRaidAttackResult>("QuestUI/UIDialogRaidAttackResult", true, callback);
					dialog._callback = _ExitRaidResultAfter;
				}
			});

		if (RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isRaid == true)
		{
			//勝利演出が見えないとのことで、リザルトにスキップして、演出を再生するように設計を修正

			System.Action<int> callback = (x) =>
			{
				if (RsSingleton<AnimatorManager>.Instance.TakeBattle != null)
				{
					RsSingleton<AnimatorManager>.Instance.TakeBattle.AttackAfter();
				}
			};
			UIDialogRaidAttackResult dialog = RsGUIManager.ReqDialog<UIDialogRaidAttackResult>("QuestUI/UIDialogRaidAttackResult", true, callback);
			dialog._callback = _ExitRaidResultAfter;
		}
	}


	//***************************************************************************************
	// バトル終了時の処理
	//***************************************************************************************
	private void DoBattleEnd()
	{
		uiRaidTop.IsBtnBarrier = false;
		uRaidbossAttack attackData = masterDataManager.Instance.UserRaidbossAttack;

		// 討伐回数を更新する
		RaidbossData raidDataM = masterDataManager.Instance.GetRaidbossData(attackData.battleResult.userRaidbossData.raidbossId);
		if (attackData.rareRaidData == null)
		{
			masterDataManager.Instance.UserRaidbossInfo.raidbossProgressData.winCount++;
		}
		else
		{
			if(masterDataManager.Instance.UserRaidbossInfo.rareRaidData != null)
				masterDataManager.Instance.UserRaidbossInfo.rareRaidData.rareRaidbossProgressData.winCount++;
		}

		//ボーナス報酬がなかった場合は変化なし
		if (attackData.battleResult.reward.defeatBonus == null ||
			attackData.battleResult.reward.defeatBonus.Count <= 0)
		{
			RsSingleton<RaidBattleManager>.Instance._ExitRaidResultAfter();
			return;
		}

		//緊急討伐について(●●●’sアイテムの報酬ついて)
		//緊急ボスを討伐した時に貰える報酬
		//緊急ボスを討伐した時に自分に緊急討伐を発見した人がいない場合　討伐演出の表示前にアイテムの付与演出を行う
		//ApiResponse.battleResult.defeatBonus.assetCategoryId が 4(アイテム) で、ApiResponse.battleResult.defeatBonus.assetValue が raidbossDataの NameKey のアイテムが付与される
		//アイテム名は、raidbossDataの NameKeyから逆算する　raidbossPossession＝ unitName　raidbossOrigin = unitName + "'s"
		//緊急討伐を発見し、かつ自分がそのボスのオーナーではない場合はなにもなし

		//本人がやっつけた=緊急討伐によりアイテムゲットでOK
		if (attackData.battleResult.isOwner &&
			attackData.battleResult.reward.defeatBonus != null &&
			attackData.battleResult.reward.defeatBonus.Count > 0)
		{
			//発見者ボーナスアイテムを探して差し替え用意する。
			RaidbossRewardData specialRewardDataM = masterDataManager.Instance.GetRaidbossRewardListGroupRaidbossId(raidDataM.RaidbossId).FindAll(x => x.CountTarget == RaidbossRewardData.eCountTarget.Discoverer && x.CountType == RaidbossRewardData.eCountType.Match)
																						.Select(x => new { x })
																						.OrderByDescending(x => x.x.Count)
																						.Select(x => x.x).ToList().FirstOrDefault();
			//defeatBonusじゃなくて、defeatBonus > 発見者ボーナスアイテム>ExtraCount内で最大の物
			if (specialRewardDataM != null)
			{
				// A defeat bonus entry counts only when category, value and amount all equal those
				// of the chosen reward. Any match starts the reward animation; otherwise the
				// result screen opens directly.
				List<uRaidbossAttackRewardData> rewardList = attackData.battleResult.reward.defeatBonus.FindAll(x => x.AssetCategoryId == specialRewardDataM.AssetCategoryId && x.AssetValue == specialRewardDataM.AssetValue && x.AssetNum == specialRewardDataM.AssetNum);
				if (rewardList != null && rewardList.Count > 0)
				{
					RsUtil.StartCoroutineSafe(this, co_AnimRewardList(rewardList, attackData, raidDataM));
				}
				else
				{
					RsSingleton<RaidBattleManager>.Instance._ExitRaidResultAfter();
				}
			}
			else
			{
				RsSingleton<RaidBattleManager>.Instance._ExitRaidResultAfter();
			}

		}
		else
		{
			RsSingleton<RaidBattleManager>.Instance._ExitRaidResultAfter();
		}
	}


	public static void ExitRaidResultAfter()
	{
		RsSingleton<RaidBattleManager>.Instance._ExitRaidResultAfter();
	}

	//***************************************************************************************
	// 勝利後の結果画面への遷移
	//***************************************************************************************
	private void _ExitRaidResultAfter()
	{
		System.Action<UIScreenRaidBattleResultAfter> callback = (screen) =>
		{
			screen.RaidbossId = uiRaidTop.RaidbossId;
			screen.UserRaidbossId = uiRaidTop.UserRaidbossId;
			screen.FromQuest = FromQuest;
			screen.OnShownE += () =>
			{
				AnimatorManager.HideAnimator();
			};

			Application.targetFrameRate = 30;
		};
		RsGUIManager.ReqScreen<UIScreenRaidBattleResultAfter>("Quest/UIScreenRaidBattleResultAfter", true, false, false, callback);
	}


	//***************************************************************************************
	// 発見者ボーナスのアイテム→発見ボーナス報酬獲得ダイアログ
	//***************************************************************************************
	private IEnumerator co_AnimRewardList(List<uRaidbossAttackRewardData> rewardList, uRaidbossAttack attackData, RaidbossData raidDataM)
	{
		if (rewardList.Count == 0)
		{
			yield break;
		}


		// Without rare raid data no item dialog is shown, and the result screen opens immediately.
		if (attackData.rareRaidData == null)
		{
			RsSingleton<RaidBattleManager>.Instance._ExitRaidResultAfter();
		}
		else
		{

			UIDialogAnimGetItem dialog = null;
			Texture2D texture = null;
			foreach (uRaidbossAttackRewardData data in rewardList)
			{
				texture = null;
				// The texture arrives through a callback, so the loop yields each frame until it
				// is set.
				data.GetRewardTexture(null, (y) => texture = y);
				while (texture == null)
				{
					yield return null;
				}
				dialog = RsGUIManager.ReqDialog<UIDialogAnimGetItem>("UIDialogAnimGetItem");
				// This branch runs only when rareRaidData is non-null, so the second text is the
				// one used.
				dialog.TopText = attackData.rareRaidData == null ? "目標討伐報酬" : "完全討伐報酬";
				dialog.UnderText = "※プレゼントボックスに送られました";
				dialog.ItemTexture = texture;
				// Shows the reward name followed by x and the amount, for example x3 for an
				// AssetNum of 3.
				dialog.CenterText = "[ffff00]" + data.GetRewardName() + "x" + data.AssetNum;

				if (data.AssetCategoryId == masterDataManager.eAssetCategory.ITEM)
				{
					dialog.ItemId = data.AssetValue;
				}
				// Waits until the dialog reference compares equal to null, which shows the rewards
				// one dialog at a time.
				while (dialog != null)
				{
					yield return null;
				}
			}
			yield return null;
			// Opens the result screen after the last reward dialog has closed.
			RsSingleton<RaidBattleManager>.Instance._ExitRaidResultAfter();
		}
	}
}
