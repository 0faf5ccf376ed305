/*
 * Runs the guild-battle screen. Init calls the battle API, connects the GvG socket, waits for the
 * first info message to build the shared static GvgStatus, preloads the GVGTOP animator stage and
 * starts the end-of-battle countdown. The socket handlers registered in Init then drive the
 * screen: info rebuilds GvgStatus, attack results update it and either play the player's own
 * presentation and result dialog or show cut-ins and stage effects for other players' actions, and
 * recovery results refresh the counters. CurrentTake records which animator take is active and
 * gates result dialogs and cut-in handling. OnTerminate unhooks the handlers and disconnects, and
 * the countdown reaching zero calls it before the time-over animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenGuildBattle : UIScreen
{
	/// <summary>
	/// Persisted id of the last entered guild battle. The setter writes the save data to storage
	/// right away, so each assignment costs one Save call.
	/// </summary>
	private static int LastGuildBattleId
	{
		get
		{
			return RsSingleton<SaveDataManager>.Instance.localSaveData.GvgInProcessEffectEntryId;
		}
		set
		{
			RsSingleton<SaveDataManager>.Instance.localSaveData.GvgInProcessEffectEntryId = value;
			RsSingleton<SaveDataManager>.Instance.Save();
		}
	}

	/// <summary>
	/// Caches the header face once it is found. While UIFaceGuildBattleHeader.Instance is null,
	/// each access repeats the lookup and returns null.
	/// </summary>
	private UIFaceGuildBattleHeader GvgHeader
	{
		get
		{
			if (this._GvgHeader != null)
			{
				return this._GvgHeader;
			}
			this._GvgHeader = UIFaceGuildBattleHeader.Instance;
			return this._GvgHeader;
		}
	}

	/// <summary>
	/// Always returns true, so ReqScreenThis always turns off the camera fade-in and Init always
	/// builds the opening data and sets is1stInitialize.
	/// </summary>
	private static bool Is1stInitialize
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Requests this screen by name. The callback receives the created screen and turns off its
	/// camera fade-in; OnShown then runs its own white fade on the first entry.
	/// </summary>
	public static void ReqScreenThis()
	{
		RsGUIManager.ReqScreen("UIScreenGuildBattle", true, false, false, delegate(UIScreen screen)
		{
			if (UIScreenGuildBattle.Is1stInitialize)
			{
				screen.isNoCameraFadeIn = true;
			}
		});
	}

	protected override void OnStart()
	{
		base.OnStart();
		// The header face requested here is what GvgHeader later finds through
		// UIFaceGuildBattleHeader.Instance. OnHide and OnDestroy remove it again.
		RsGUIManager.ReqFace<UIFaceGuildBattleHeader>("UIFaceGuildBattleHeader");
	}

	public override void OnFinishFocusIn()
	{
		base.OnFinishFocusIn();
		// The header depth is set back to 9 only while the battle is still running and the talk
		// manager reports no talk in progress. After time-over, the header stays where
		// CountDownCallback placed it, one below the time-over panel.
		if (!this.isFinishGuildBattle && this.GvgHeader && RsSingleton<TalkManager>.Instance.GetIsEnd())
		{
			this.GvgHeader.SetDepth(9);
		}
	}

	/// <summary>
	/// Setup coroutine with four early exits, each setting isInitCancel. Three show
	/// GVG_CONNECT_FAILED: the API call reports false, the socket does not connect, or the first
	/// info request ends in error. The fourth shows GVG_ALREADY_FINISHED when the end time has
	/// passed. In every case the dialog's callback requests UIScreenResetGuildTop.
	/// </summary>
	protected override IEnumerator Init()
	{
		// Instance is set first, so RefreshElixerNum can reach this screen even if Init cancels
		// later. OnTerminate clears it.
		UIScreenGuildBattle.Instance = this;
		LogHelper.Log("UIScreenGuildBattle.Init()");
		UIPartsPocoSystem pocoSys = UIPartsPocoSystem.Create(this.PanelFooter, true);
		UIPartsCommonBack cbk = UIPartsCommonBack.Create(this.PanelFooter, true, null);
		cbk.ForceSetButton("Guild/UIScreenGuildTop", 3);
		UIPartsTabChat.ParentPanel = this.PanelGuildChat;
		// Captured and set by the callback. It stays false unless the call reports success.
		bool connectRes = false;
		yield return this.StartCoroutineSafe(GuildBattleApiManager.GvgApiCall(delegate(bool res)
		{
			connectRes = res;
		}, true));
		if (!connectRes)
		{
			base.isInitCancel = true;
			UIDialogMsg.ShowDialogForKey("GVG_CONNECT_FAILED", delegate(int x)
			{
				RsGUIManager.ReqScreen("UIScreenResetGuildTop", true, false, false, null);
			});
			// Stops here, so no socket connection is attempted after the API call fails.
			yield break;
		}
		yield return RsSingleton<UIAPISocketGvG>.Instance.Connect("GVG");
		// IsConnected is the only success signal checked after Connect has been awaited.
		if (!RsSingleton<UIAPISocketGvG>.Instance.IsConnected)
		{
			base.isInitCancel = true;
			UIDialogMsg.ShowDialogForKey("GVG_CONNECT_FAILED", delegate(int x)
			{
				RsGUIManager.ReqScreen("UIScreenResetGuildTop", true, false, false, null);
			});
		}
		else
		{
			// Only the two info handlers are hooked before RequestInfo, so the loop below can wait
			// for their result. The attack, recovery, reconnect and join handlers are added only
			// after the first info arrives.
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveInfoCallback += this.OnReceiveGVGInfo;
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveInfoErrorCallback += this.OnErrorGVGInfo;
			RsSingleton<UIAPISocketGvG>.Instance.RequestInfo();
			// Polls once per frame until OnReceiveGVGInfo sets GvgStatus or OnErrorGVGInfo sets
			// GvgInfoErr. The loop itself has no time limit.
			while (UIScreenGuildBattle.GvgStatus == null && this.GvgInfoErr == null)
			{
				yield return null;
			}
			// An error or a still-null status counts as failure. OnReceiveGVGInfo also turns
			// invalid team or info data into an error through OnErrorGVGInfo.
			if (this.GvgInfoErr != null || UIScreenGuildBattle.GvgStatus == null)
			{
				base.isInitCancel = true;
				UIDialogMsg.ShowDialogForKey("GVG_CONNECT_FAILED", delegate(int x)
				{
					RsGUIManager.ReqScreen("UIScreenResetGuildTop", true, false, false, null);
				});
			}
			else
			{
				RsSingleton<UIAPISocketGvG>.Instance.OnReconnectCallback += this.OnReconnect;
				RsSingleton<UIAPISocketGvG>.Instance.OnReceiveAttackCallback += this.OnReceiveAttackResult;
				RsSingleton<UIAPISocketGvG>.Instance.OnReceiveAttackErrorCallback += this.OnReceiveAttackError;
				RsSingleton<UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryCallback += this.OnReceiveGBPRecovery;
				RsSingleton<UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryErrorCallback += this.OnErrorGBPRecovery;
				RsSingleton<UIAPISocketGvG>.Instance.OnReceiveJoinCallback += this.OnReceiveJoin;
				// Grand-prix entries get a different BGM track from all other battle statuses.
				if (masterDataManager.Instance.UserGuildbattleEntryInfo.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.GRANDPRIX)
				{
					SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM074, 1f, true, 1f);
				}
				else
				{
					SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM010, 1f, true, 1f);
				}
				if (this.GvgHeader)
				{
					if (this.GvgHeader.TMPro_Mode)
					{
						this.GvgHeader.TMPro_Mode.text = UIScreenGuildBattle.GvgStatus.GuildBattleRule;
					}
					if (this.GvgHeader.LabelMyTeamName)
					{
						this.GvgHeader.LabelMyTeamName.text = masterDataManager.Instance.UserTeamInfo.teamData.teamName;
					}
					if (this.GvgHeader.LabelEnemyTeamName)
					{
						this.GvgHeader.LabelEnemyTeamName.text = masterDataManager.Instance.EnemyTeamInfo.teamData.teamName;
					}
					// The header's member buttons open the ally or enemy member dialog through
					// these actions.
					this.GvgHeader.ActOnClick_OpenAllyMembers = new Action(this.OnClick_OpenAllyMembers);
					this.GvgHeader.ActOnClick_OpenEnemyMembers = new Action(this.OnClick_OpenEnemyMembers);
				}
				// Both toggles follow MyStatus.IsBack. The same back-row flag picks which dialogs
				// the click handlers open.
				if (this.Toggle_Buttons && UIScreenGuildBattle.GvgStatus != null)
				{
					this.Toggle_Buttons.booleanValue = UIScreenGuildBattle.GvgStatus.MyStatus.IsBack;
				}
				if (this.Toggle_MyPoint && UIScreenGuildBattle.GvgStatus != null)
				{
					this.Toggle_MyPoint.booleanValue = UIScreenGuildBattle.GvgStatus.MyStatus.IsBack;
				}
				yield return null;
				// The instance flag copies the static Is1stInitialize. OnShown reads it to play
				// the applause and white fade once and then clears it.
				this.is1stInitialize = false;
				if (UIScreenGuildBattle.Is1stInitialize)
				{
					this.is1stInitialize = true;
					masterDataManager.Instance.CurrentGVGProcessType = masterDataManager.ProcessType.GvGInitialize;
					// The opening data is built from the status and awaited before SetData applies
					// the same status. Both branches leave the process type at GvGInitialize.
					yield return this.StartCoroutineSafe(masterDataManager.TopGVGBattleParamData.SetOpeningData(UIScreenGuildBattle.GvgStatus));
				}
				else
				{
					masterDataManager.Instance.CurrentGVGProcessType = masterDataManager.ProcessType.GvGInitialize;
				}
				masterDataManager.TopGVGBattleParamData.SetData(UIScreenGuildBattle.GvgStatus);
				masterDataManager.TopGVGBattleParamData.PlayerGuildName = masterDataManager.Instance.UserTeamInfo.teamData.teamName;
				masterDataManager.TopGVGBattleParamData.EnemyGuildName = masterDataManager.Instance.EnemyTeamInfo.teamData.teamName;
				// The loading dialog covers the GVGTOP stage preload and is hidden once
				// IsPreLoading returns false.
				UIDialogLoadingConnect.ShowDialog(true, 0f, 0.003921569f, false);
				AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.GVGTOP, 1);
				AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.GVGTOP, null);
				while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.GVGTOP))
				{
					yield return null;
				}
				UIDialogLoadingConnect.HideDialog(true, false);
				// The battle id is saved only after the preload, so an Init that cancels earlier
				// leaves the previous id in save data.
				UIScreenGuildBattle.LastGuildBattleId = masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.guildbattleId;
				// Item and dialog prefabs are pooled here and released in OnDestroy. The revenge
				// list is pooled only for front-row players, matching OnClick_RevengeUserList,
				// which opens it only when IsBack is false.
				RsGUIManager.PoolPrefabUI<UIPartsGVGAbilityItem>("UIPartsGVGAbilityItem");
				RsGUIManager.PoolPrefabUI<UIPartsGVGTargetItem>("UIPartsGVGTargetItem");
				RsGUIManager.PoolPrefabDialog<UIDialogGVGAbilityList>("Guild/UIDialogGVGAbilityList");
				RsGUIManager.PoolPrefabDialog<UIDialogGVGTargetList>("Guild/UIDialogGVGTargetList");
				if (!UIScreenGuildBattle.GvgStatus.MyStatus.IsBack)
				{
					RsGUIManager.PoolPrefabDialog<UIDialogGVGRevengeList>("Guild/UIDialogGVGRevengeList");
				}
				// The end time is compared with local DateTime.Now, so this check depends on the
				// device clock.
				if (UIScreenGuildBattle.GvgStatus.BattleEndTime <= DateTime.Now)
				{
					base.isInitCancel = true;
					UIDialogMsg.ShowDialogForKey("GVG_ALREADY_FINISHED", delegate(int x)
					{
						RsGUIManager.ReqScreen("UIScreenResetGuildTop", true, false, false, null);
					});
				}
				else
				{
					if (this.GvgHeader && this.GvgHeader.CdTimer)
					{
						// RemainTimeCallbackStart is set to 4. CountDownCallback acts on remaining
						// values 3, 2, 1 and 0; for any other value it only creates the shutter if
						// it does not exist yet.
						this.GvgHeader.CdTimer.SetEndTime(UIScreenGuildBattle.GvgStatus.BattleEndTime);
						this.GvgHeader.CdTimer.RemainTimeCallbackStart = 4;
						this.GvgHeader.CdTimer.RemainTimeCallback = new Action<int>(this.CountDownCallback);
					}
					// All stages are exited before the GVGTOP take starts with an empty completion
					// callback.
					AnimatorManager.ExitAllStage();
					AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.GVGTOP, delegate()
					{
					});
					Debug.LogWarning("UIScreenGuildBattle.Init() end");
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Releases the prefabs pooled in Init, including the revenge list, and removes the header
	/// face.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
		RsGUIManager.ReleasePrefabUI("UIPartsGVGAbilityItem");
		RsGUIManager.ReleasePrefabUI("UIPartsGVGTargetItem");
		RsGUIManager.ReleasePrefabDialog("Guild/UIDialogGVGAbilityList");
		RsGUIManager.ReleasePrefabDialog("Guild/UIDialogGVGTargetList");
		RsGUIManager.ReleasePrefabDialog("Guild/UIDialogGVGRevengeList");
		RsGUIManager.RemoveFace<UIFaceGuildBattleHeader>();
	}

	protected override void OnShow()
	{
	}

	/// <summary>
	/// Nothing runs while the process type is GvG1stInitialize. On the first entry, applause plays
	/// and a 2-second white fade-in ends in OnOpeningFinished, and the flag is cleared. Otherwise
	/// OnOpeningFinished runs at once.
	/// </summary>
	protected override void OnShown()
	{
		if (masterDataManager.Instance.CurrentGVGProcessType == masterDataManager.ProcessType.GvG1stInitialize)
		{
			return;
		}
		if (this.is1stInitialize)
		{
			SoundManager.SeStagingPlay("applause_03", 1f, false);
			RsGUIManager.CameraFadeWhiteIn(2f, new Action(this.OnOpeningFinished), true);
			this.is1stInitialize = false;
		}
		else
		{
			this.OnOpeningFinished();
		}
	}

	/// <summary>
	/// Shows a fixed title and message with a single OK button and an empty close callback. It is
	/// the last step of every path in SubTutorialTalk.
	/// </summary>
	private void ConnectionWarning()
	{
		UIDialogMsg.ShowDialog("【通信環境について】", "ギルドバトル開催中は\nサーバーへのアクセス状況によっては\n通信が遅くなる場合があります", UIDialog.CommandType.OK, delegate(int x)
		{
		});
	}

	/// <summary>
	/// Offers the front-row or back-row sub tutorial, resets the screen's x position, adds the BGM
	/// pitch component, applies team effects with no delay, and sets CurrentTake to GVGTOP. From
	/// then on ShowResult can open dialogs, and other players' actions start stage effects.
	/// </summary>
	public void OnOpeningFinished()
	{
		// Uses the same conditions SubTutorialTalk checks itself, so the tutorial is offered only
		// when the row-specific first-time tutorial is due.
		if ((!UIScreenGuildBattle.GvgStatus.MyStatus.IsBack && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.GVG_FRONT_FIRST)) || (UIScreenGuildBattle.GvgStatus.MyStatus.IsBack && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.GVG_BACK_FIRST)))
		{
			this.SubTutorialTalk();
		}
		RsUtil.SetLocalPosX(base.transform, 0f);
		base.gameObject.AddComponent<UIPartsGVGBGMPitch>();
		this.StartCoroutineSafe(this.RefreshEffect(false, 0f));
		UIScreenGuildBattle.CurrentTake = AnimatorManager.TAKE_NAME.GVGTOP;
	}

	/// <summary>
	/// Unhooks the eight socket handlers Init added and disconnects the GVG socket, then clears the
	/// shared status and Instance. CountDownCallback also calls this directly at time zero.
	/// </summary>
	protected override void OnTerminate()
	{
		LogHelper.Log("UIScreenGuildBattle.OnTerminate()");
		// When the socket singleton is null, the handlers stay registered and only the statics
		// below are cleared.
		if (RsSingleton<UIAPISocketGvG>.Instance != null)
		{
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveInfoCallback -= this.OnReceiveGVGInfo;
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveInfoErrorCallback -= this.OnErrorGVGInfo;
			RsSingleton<UIAPISocketGvG>.Instance.OnReconnectCallback -= this.OnReconnect;
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveAttackCallback -= this.OnReceiveAttackResult;
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveAttackErrorCallback -= this.OnReceiveAttackError;
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryCallback -= this.OnReceiveGBPRecovery;
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryErrorCallback -= this.OnErrorGBPRecovery;
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveJoinCallback -= this.OnReceiveJoin;
			RsSingleton<UIAPISocketGvG>.Instance.Disconnect("GVG");
			LogHelper.Log("UIScreenGuildBattle.OnTerminate() disconnect");
		}
		// Once GvgStatus is null, RefreshUI, RefreshEffect and the attack and recovery handlers
		// all return early.
		UIScreenGuildBattle.GvgStatus = null;
		UIScreenGuildBattle.Instance = null;
	}

	/// <summary>
	/// After a reconnect, the full info is requested again, which replaces GvgStatus through
	/// OnReceiveGVGInfo. All open dialogs are removed.
	/// </summary>
	private void OnReconnect()
	{
		RsSingleton<UIAPISocketGvG>.Instance.RequestInfo();
		RsGUIManager.RemoveDialogAll(true, null, false);
	}

	protected override void OnHideNextShownBefore()
	{
		base.OnHideNextShownBefore();
		// The battle stage is exited only when it is the current take; the GVGTOP stage is always
		// exited.
		if (AnimatorManager.CurrentTakeName == AnimatorManager.TAKE_NAME.BATTLE)
		{
			AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.BATTLE);
		}
		AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.GVGTOP);
	}

	protected override void OnHide()
	{
		// Resetting CurrentTake makes ShowResult return without a dialog and sends other players'
		// actions down the cut-in-only path.
		UIScreenGuildBattle.CurrentTake = AnimatorManager.TAKE_NAME.NONE;
		if (AnimatorManager.CurrentTakeName == AnimatorManager.TAKE_NAME.BATTLE)
		{
			AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.BATTLE);
		}
		AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.GVGTOP);
		RsGUIManager.RemoveFace<UIFaceGuildBattleHeader>();
	}

	private void OnClick_GuildTop()
	{
		// The stage teardown coroutine starts inside the callback passed to ReqScreen, not right
		// after the request.
		Action<UIScreen> action = delegate(UIScreen s)
		{
			this.StartCoroutineSafe(this.WaitExitAnimator());
		};
		RsGUIManager.ReqScreen("Guild/UIScreenGuildTop", true, false, false, action);
	}

	private void OnClick_MyPage()
	{
		UISupporter.ReqScreenMyPage(null);
		// Here the teardown starts right after the request instead of in a callback.
		this.StartCoroutineSafe(this.WaitExitAnimator());
	}

	/// <summary>
	/// Fades to black over 0.1 s and waits the same 0.1 s before exiting the stages, so the exits
	/// happen behind a black screen.
	/// </summary>
	private IEnumerator WaitExitAnimator()
	{
		RsGUIManager.CameraFadeBlackOut(0.1f, null, false);
		yield return new WaitForSeconds(0.1f);
		if (AnimatorManager.CurrentTakeName == AnimatorManager.TAKE_NAME.BATTLE)
		{
			AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.BATTLE);
		}
		AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.GVGTOP);
		yield break;
	}

	/// <summary>
	/// Back-row players get the target list preset to ability 149. Front-row players get the
	/// revenge list, which is kept in RevengeDialog until its close callback clears it, so attack
	/// errors can reload it.
	/// </summary>
	private void OnClick_RevengeUserList()
	{
		if (UIScreenGuildBattle.GvgStatus == null)
		{
			return;
		}
		if (UIScreenGuildBattle.GvgStatus.MyStatus.IsBack)
		{
			UIDialogGVGTargetList dialog = RsGUIManager.ReqDialog<UIDialogGVGTargetList>("Guild/UIDialogGVGTargetList", true, null, null);
			dialog.UseAbilityData = masterDataManager.Instance.GetAbilityData(149);
		}
		else
		{
			this.RevengeDialog = RsGUIManager.ReqDialog<UIDialogGVGRevengeList>("Guild/UIDialogGVGRevengeList", true, delegate(int x)
			{
				this.RevengeDialog = null;
			}, null);
		}
	}

	private void OnClick_BattleUserList()
	{
		if (UIScreenGuildBattle.GvgStatus == null)
		{
			return;
		}
		// Back-row players get ability 148. Front-row players get the normal attack of their
		// current job.
		if (UIScreenGuildBattle.GvgStatus.MyStatus.IsBack)
		{
			UIDialogGVGTargetList dialog = RsGUIManager.ReqDialog<UIDialogGVGTargetList>("Guild/UIDialogGVGTargetList", true, null, null);
			dialog.UseAbilityData = masterDataManager.Instance.GetAbilityData(148);
		}
		else
		{
			UIDialogGVGTargetList dialog2 = RsGUIManager.ReqDialog<UIDialogGVGTargetList>("Guild/UIDialogGVGTargetList", true, null, null);
			dialog2.UseAbilityData = masterDataManager.Instance.GetAbilityData(masterDataManager.Instance.GetJobData(masterDataManager.Instance.UserJob.jobId).NormalAttack);
		}
	}

	private void OnClick_UseAbilityList()
	{
		RsGUIManager.ReqDialog("Guild/UIDialogGVGAbilityList", true, null, null, false);
	}

	private void OnClick_LiveList()
	{
		UIDialogGVGLiveList dialog = RsGUIManager.ReqDialog<UIDialogGVGLiveList>("Guild/UIDialogGVGLiveList", true, null, null);
	}

	private void OnClick_MedalList()
	{
		UIDialogGVGMedalCountList dialog = RsGUIManager.ReqDialog<UIDialogGVGMedalCountList>("Guild/UIDialogGVGMedalCountList", true, null, null);
		dialog.Boot(true);
	}

	private void OnClick_ChatList()
	{
		UIPartsTabChat.Create();
	}

	private void OnClick_BattleMenu()
	{
		UIDialogGVGBattleMenu battleMenu = RsGUIManager.ReqDialog<UIDialogGVGBattleMenu>("Guild/UIDialogGVGBattleMenu", true, null, null);
		battleMenu.OnCompleteTwitter = new Action(this.OnCompleteTwitter);
	}

	/// <summary>
	/// Sends the completion, check and item-list requests in one batch, typed by the completion
	/// response. The error callback is empty.
	/// </summary>
	private void OnCompleteTwitter()
	{
		Debug.LogWarning("UIScreenGuildBattle.OnCompleteTwitter");
		List<APIRequestBase> apiList = new List<APIRequestBase>();
		apiList.Add(new APIRequestGuildBattleTwitterComplete());
		apiList.Add(new APIRequestGuildBattleTwitterCheck());
		apiList.Add(new APIRequestItemList());
		APIAgent.Instance.Access<APIResponseGuildBattleTwitterComplete>(apiList, new APIAccessBase.SuccessCallback<APIResponseGuildBattleTwitterComplete>(this.OnSuccessTwitterComleteApi), delegate(APIError err)
		{
		}, false, false, false, false, -1, -1, 0f, false);
	}

	private void OnSuccessTwitterComleteApi(APIResponseGuildBattleTwitterComplete _result)
	{
		Debug.LogWarning("UIScreenGuildBattle.OnSuccessTwitterComleteApi");
		string message = "Twitter投稿送信完了";
		// The reward line is appended only when RewardName is non-empty.
		if (!string.IsNullOrEmpty(_result.RewardName))
		{
			message += string.Format("\n{0}獲得!", _result.RewardName);
		}
		UIDialogNotice notice = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice", true, null, null);
		notice.Boot(UIDialogNotice.TYPE.MESSAGE, message, delegate()
		{
			// RefreshElixerNum redraws the elixir count from the current GvgStatus through the
			// static Instance.
			UIScreenGuildBattle.RefreshElixerNum();
		}, 0);
	}

	private void OnClick_AssistEffect()
	{
		UIDialogGVGAssistEffect dialog = RsGUIManager.ReqDialog<UIDialogGVGAssistEffect>("Guild/UIDialogGVGAssistEffect", true, null, null);
		dialog.TargetUserId = UIScreenGuildBattle.GvgStatus.MyUserId;
	}

	private void OnClick_GBPRecovery()
	{
		UIDialogRecovery dialog = RsGUIManager.ReqDialog<UIDialogRecovery>("QuestUI/UIDialogRecovery", true, null, null);
		dialog.TransitionFromLocation = masterDataManager.eTransitionFromLocation.GuildBattle;
		dialog.ItemCategory = ItemData.eItemEffectTargetRecovery.BP;
		dialog.PointNotEnoughFlg = false;
	}

	private void OnClick_OpenAllyMembers()
	{
		// guildWork.ListTeamId is set before the dialog opens: 0 for the ally list here, the
		// opponent's VsTeamId for the enemy list.
		masterDataManager.guildWork.ListTeamId = 0;
		UIDialogGuildMember dialog = RsGUIManager.ReqDialog<UIDialogGuildMember>("Guild/UIDialogGuildMember", true, null, null);
		dialog.GvgMemberData = UIScreenGuildBattle.GvgStatus.MyMembers;
	}

	private void OnClick_OpenEnemyMembers()
	{
		masterDataManager.guildWork.ListTeamId = UIScreenGuildBattle.GvgStatus.VsTeamId;
		UIDialogGuildMember dialog = RsGUIManager.ReqDialog<UIDialogGuildMember>("Guild/UIDialogGuildMember", true, null, null);
		dialog.GvgMemberData = UIScreenGuildBattle.GvgStatus.VsMembers;
	}

	private void OnClick_ActionReward()
	{
		// TodayGvgCntSelf above 2 (3 or more) picks the third-battle reward dialog; 0 to 2 pick
		// the regular one.
		if (masterDataManager.Instance.TodayGvgCntSelf > 2)
		{
			UIDialogGVGActionReward3rd dialog = RsGUIManager.ReqDialog<UIDialogGVGActionReward3rd>("Guild/UIDialogGVGActionReward3rd", true, null, null);
		}
		else
		{
			UIDialogGVGActionReward dialog = RsGUIManager.ReqDialog<UIDialogGVGActionReward>("Guild/UIDialogGVGActionReward", true, null, null);
		}
	}

	/// <summary>
	/// Join messages are received but change nothing on this screen.
	/// </summary>
	private void OnReceiveJoin(APISocketCallbackGvGJoin joinData)
	{
	}

	private void OnReceiveAttackResult(APISocketCallbackGvGAttack attackResult)
	{
		// Handling runs as a coroutine because it may wait for recovery dialogs to close.
		this.StartCoroutineSafe(this.Co_OnReceiveAttackResult(attackResult));
	}

	/// <summary>
	/// Follows one of three routes. The player's own manual action (IsMyAttack with isAutoBattle 0)
	/// is stored for the result dialog and plays a cheer, trap, counter or attack presentation. Any
	/// other action while a different take is active only adds a cut-in. On the GVGTOP take, the
	/// cut-in plays and ally or enemy stage effects start. Before any route, the status is updated
	/// and the owner is recorded as a join member.
	/// </summary>
	private IEnumerator Co_OnReceiveAttackResult(APISocketCallbackGvGAttack attackResult)
	{
		if (UIScreenGuildBattle.GvgStatus == null)
		{
			yield break;
		}
		LogHelper.LogWarning("OnReceiveAttackResult IsMyAttack ? " + attackResult.IsMyAttack + " currentTake=" + UIScreenGuildBattle.CurrentTake);
		// Invalid results go to OnReceiveAttackError with null, which returns at once, so no
		// message is shown.
		if (!attackResult.IsValid)
		{
			this.OnReceiveAttackError(null);
			yield break;
		}
		UIScreenGuildBattle.GvgStatus.UpdateData(attackResult);
		masterDataManager.TopGVGBattleParamData.AddJoinMember(attackResult.ownerUserId, UIScreenGuildBattle.GvgStatus.IsMyTeamMember(attackResult.ownerUserId));
		AbilityData abilityData = masterDataManager.Instance.GetAbilityData(attackResult.abilityId);
		APISocketCallbackGvGBattleAttackResult mainResult = null;
		// mainResult stays null when battleResult is null or empty. The counter and attack
		// presentations start only when it is set.
		if (attackResult.result.battleResult != null && attackResult.result.battleResult.Count > 0)
		{
			mainResult = attackResult.result.battleResult[0];
		}
		if (attackResult.IsMyAttack && attackResult.result.isAutoBattle == 0)
		{
			this.m_APISocketCallbackGvGAttack = attackResult;
			this.RevengeDialog = null;
			// Cheer: each open recovery dialog is closed and awaited, all dialogs are removed, and
			// the UI is redrawn. Ability 161 cheers everyone; any other ability cheers the first
			// result's opponent. The result appears 1.5 s later behind a barrier.
			if (abilityData.IsCheer)
			{
				if (UIDialogRecovery.Instance != null)
				{
					yield return this.StartCoroutineSafe(UIDialogRecovery.Instance.CloseWithDialogMsg(null));
				}
				if (UIDialogStatusRecovery.Instance != null)
				{
					yield return this.StartCoroutineSafe(UIDialogStatusRecovery.Instance.CloseWithDialogMsg(null));
				}
				RsGUIManager.RemoveDialogAll(true, null, false);
				this.RefreshUI(false, false);
				if (attackResult.abilityId == 161)
				{
					masterDataManager.TopGVGBattleParamData.StartCheerAll();
				}
				else
				{
					masterDataManager.TopGVGBattleParamData.StartCheer(attackResult.result.battleResult[0].vsUserId);
				}
				RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
				this.StartCoroutineSafe(this.DelayShowResult(1.5f));
			}
			else if (attackResult.IsTrap)
			{
				if (UIDialogRecovery.Instance != null)
				{
					yield return this.StartCoroutineSafe(UIDialogRecovery.Instance.CloseWithDialogMsg(null));
				}
				if (UIDialogStatusRecovery.Instance != null)
				{
					yield return this.StartCoroutineSafe(UIDialogStatusRecovery.Instance.CloseWithDialogMsg(null));
				}
				RsGUIManager.RemoveDialogAll(true, null, false);
				RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
				masterDataManager.TopGVGBattleParamData.StartAllyTrap(attackResult.ownerUserId);
				SaveDataManager.SkipConfig skipConfig = RsSingleton<SaveDataManager>.Instance.GetSkipConfig();
				// Waits 2 s normally, or 0 s when the guild skip setting is on.
				float delay = (!skipConfig.isGuild) ? 2f : 0f;
				this.StartCoroutineSafe(this.DelayShowResult(delay));
			}
			else if (attackResult.IsCounter)
			{
				if (UIDialogRecovery.Instance != null)
				{
					yield return this.StartCoroutineSafe(UIDialogRecovery.Instance.CloseWithDialogMsg(null));
				}
				if (UIDialogStatusRecovery.Instance != null)
				{
					yield return this.StartCoroutineSafe(UIDialogStatusRecovery.Instance.CloseWithDialogMsg(null));
				}
				RsGUIManager.RemoveDialogAll(true, null, false);
				RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
				if (mainResult != null)
				{
					masterDataManager.TopGVGBattleParamData.StartAllyCounter(attackResult.ownerUserId, mainResult.vsUserId);
				}
				SaveDataManager.SkipConfig skipConfig = RsSingleton<SaveDataManager>.Instance.GetSkipConfig();
				float delay = (!skipConfig.isGuild) ? 2f : 0f;
				this.StartCoroutineSafe(this.DelayShowResult(delay));
			}
			else
			{
				SaveDataManager.SkipConfig skipConfig = RsSingleton<SaveDataManager>.Instance.GetSkipConfig();
				// With guild skip on, no battle animation plays. A non-cannon attack with a main
				// result starts the ally attack effect and shows the result at once; anything else
				// goes straight to ShowResult.
				if (skipConfig.isGuild)
				{
					if (UIDialogRecovery.Instance != null)
					{
						yield return this.StartCoroutineSafe(UIDialogRecovery.Instance.CloseWithDialogMsg(null));
					}
					if (UIDialogStatusRecovery.Instance != null)
					{
						yield return this.StartCoroutineSafe(UIDialogStatusRecovery.Instance.CloseWithDialogMsg(null));
					}
					RsGUIManager.RemoveDialogAll(true, null, false);
					this.WaitRefreshUI = true;
					if (abilityData.IsAttack && !abilityData.IsCannon && mainResult != null)
					{
						masterDataManager.TopGVGBattleParamData.StartAllyAttack(attackResult.ownerUserId, mainResult.vsUserId, attackResult.IsRevenge);
						RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
						this.StartCoroutineSafe(this.DelayShowResult(0f));
					}
					else
					{
						// ShowResult opens nothing unless CurrentTake is GVGTOP.
						this.ShowResult();
					}
				}
				else
				{
					this.WaitRefreshUI = true;
					RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
					// Without skip, the animation data is built from the result. If SetData
					// returns false, the call goes to OnReceiveAttackError(null), which returns at
					// once.
					if (!masterDataManager.AnimationGVGBattleData.SetData(attackResult, UIScreenGuildBattle.GvgStatus))
					{
						this.OnReceiveAttackError(null);
						yield break;
					}
					this.StartCoroutineSafe(this.StartAttackAnimation(attackResult));
				}
			}
		}
		else if (UIScreenGuildBattle.CurrentTake != AnimatorManager.TAKE_NAME.GVGTOP)
		{
			// Added with true here and with false on the GVGTOP branch. OnCloseResult later calls
			// the container's FlashQueue.
			if (attackResult.ShowCutin && this.cutinContainer)
			{
				this.cutinContainer.AddItem(attackResult, true);
			}
		}
		else
		{
			if (attackResult.ShowCutin && this.cutinContainer)
			{
				this.cutinContainer.AddItem(attackResult, false);
			}
			if (attackResult.IsTrap)
			{
				// Trap and counter effects choose ally or enemy by the owner's team. Attacks do
				// the same but pass mainResult's userId rather than the owner's id.
				if (UIScreenGuildBattle.GvgStatus.IsMyTeamMember(attackResult.ownerUserId))
				{
					masterDataManager.TopGVGBattleParamData.StartAllyTrap(attackResult.ownerUserId);
				}
				else
				{
					masterDataManager.TopGVGBattleParamData.StartEnemyTrap(attackResult.ownerUserId);
				}
			}
			else if (attackResult.IsCounter)
			{
				if (mainResult != null)
				{
					if (UIScreenGuildBattle.GvgStatus.IsMyTeamMember(attackResult.ownerUserId))
					{
						masterDataManager.TopGVGBattleParamData.StartAllyCounter(attackResult.ownerUserId, mainResult.vsUserId);
					}
					else
					{
						masterDataManager.TopGVGBattleParamData.StartEnemyCounter(attackResult.ownerUserId, mainResult.vsUserId);
					}
				}
			}
			else if (abilityData.IsAttack && !abilityData.IsCannon && mainResult != null)
			{
				if (UIScreenGuildBattle.GvgStatus.IsMyTeamMember(attackResult.ownerUserId))
				{
					masterDataManager.TopGVGBattleParamData.StartAllyAttack(mainResult.userId, mainResult.vsUserId, attackResult.IsRevenge);
				}
				else
				{
					masterDataManager.TopGVGBattleParamData.StartEnemyAttack(mainResult.userId, mainResult.vsUserId, attackResult.IsRevenge);
				}
			}
			this.RefreshUI(false, false);
			// Effects wait 2.8 s when the action raised overdrive and start at once otherwise.
			// RefreshEffect adds 1.2 s more for the overdrive panel, so the panel waits 4.0 s in
			// the overdrive case.
			float _delay = (!attackResult.RiseOverDrive) ? 0f : 2.8f;
			this.StartCoroutineSafe(this.RefreshEffect(false, _delay));
		}
		yield break;
	}

	/// <summary>
	/// Opens the result dialog for the stored own action only while on the GVGTOP take.
	/// OnCloseResult is passed as the dialog's callback.
	/// </summary>
	private void ShowResult()
	{
		if (UIScreenGuildBattle.CurrentTake != AnimatorManager.TAKE_NAME.GVGTOP)
		{
			return;
		}
		UIDialogGVGAttackResult dialog = RsGUIManager.ReqDialog<UIDialogGVGAttackResult>("Guild/UIDialogGVGAttackResult", false, new Action<int>(this.OnCloseResult), null);
		dialog.SetData(this.m_APISocketCallbackGvGAttack);
	}

	/// <summary>
	/// Opens the same dialog as ShowResult after the delay, without checking CurrentTake.
	/// </summary>
	private IEnumerator DelayShowResult(float delay)
	{
		yield return new WaitForSeconds(delay);
		UIDialogGVGAttackResult dialog = RsGUIManager.ReqDialog<UIDialogGVGAttackResult>("Guild/UIDialogGVGAttackResult", false, new Action<int>(this.OnCloseResult), null);
		dialog.SetData(this.m_APISocketCallbackGvGAttack);
		yield break;
	}

	/// <summary>
	/// Sets CurrentTake to BATTLE first, so other players' actions take the cut-in path during the
	/// animation. Fades to black in 0.05 s and closes both recovery dialogs, preloads the battle
	/// stage, hides the header and the GVGTOP animator, then starts the BATTLE take, whose
	/// completion calls cbFinishGuildBattleAnime. The fade back in comes one frame later.
	/// </summary>
	private IEnumerator StartAttackAnimation(APISocketCallbackGvGAttack attackResult)
	{
		UIScreenGuildBattle.CurrentTake = AnimatorManager.TAKE_NAME.BATTLE;
		RsGUIManager.CameraFadeBlackOut(0.05f, delegate()
		{
			UIDialogRecovery.Close();
			UIDialogStatusRecovery.Close();
		}, false);
		AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.BATTLE, 0);
		AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.BATTLE, null);
		while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.BATTLE))
		{
			yield return null;
		}
		if (UIFaceGuildBattleHeader.Instance)
		{
			UIFaceGuildBattleHeader.Instance.gameObject.SetActive(false);
		}
		RsGUIManager.RemoveDialogAll(true, null, false);
		// ButtobiFlg is set back to false in ChangeAnimBattleToGVTTop and GvgBattleEndCallback.
		UIButtobiTween.ButtobiFlg = true;
		AnimatorManager.HideAnimator(AnimatorManager.TAKE_NAME.GVGTOP);
		yield return new WaitForSeconds(0.1f);
		Debug.LogWarning(string.Concat(new object[] { "[", Time.frameCount, "] call EecuteTake" }));
		AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.BATTLE, new Action(this.cbFinishGuildBattleAnime));
		yield return null;
		RsGUIManager.CameraFadeBlackIn(0f, null, false);
		yield break;
	}

	/// <summary>
	/// A null error returns with no dialog. An empty message falls back to the GVG_SOCKET_TIMEOUT
	/// text. After the dialog's callback, the first recovery dialog found is closed with its
	/// message, and then a follow-up runs. If the revenge list is open, it is reloaded. Otherwise
	/// dialogs are removed and fresh info is requested.
	/// </summary>
	private void OnReceiveAttackError(APISocketErrorParam err)
	{
		if (err == null)
		{
			return;
		}
		string message = err.errorMessage;
		if (string.IsNullOrEmpty(message))
		{
			message = masterDataManager.Instance.MessageForKey("GVG_SOCKET_TIMEOUT");
		}
		if (this.RevengeDialog != null)
		{
			RsSingleton<CommunicationErrorManager>.Instance.APIError(UIDialog.CommandType.OK, null, message, delegate(int value)
			{
				Action action = delegate()
				{
					this.RevengeDialog.Reload();
				};
				UIDialogRecovery uidialogForRevenge = UIDialogRecovery.Instance;
				UIDialogStatusRecovery uidialogForRevenge2 = UIDialogStatusRecovery.Instance;
				if (uidialogForRevenge != null)
				{
					this.StartCoroutineSafe(uidialogForRevenge.CloseWithDialogMsg(action));
				}
				else if (uidialogForRevenge2 != null)
				{
					this.StartCoroutineSafe(uidialogForRevenge2.CloseWithDialogMsg(action));
				}
				else
				{
					action();
				}
			}, CommunicationErrorManager.APIERROR_TYPE.SOCKET_ERROR, true);
		}
		else
		{
			RsSingleton<CommunicationErrorManager>.Instance.APIError(UIDialog.CommandType.OK, null, message, delegate(int value)
			{
				Action action2 = delegate()
				{
					RsGUIManager.RemoveDialogAll(true, this, false);
					RsSingleton<UIAPISocketGvG>.Instance.RequestInfo();
				};
				Debug.LogWarning("@@@@@@ OKOKOK1111");
				UIDialogRecovery uidialog = UIDialogRecovery.Instance;
				UIDialogStatusRecovery uidialogForOther = UIDialogStatusRecovery.Instance;
				if (uidialog != null)
				{
					Debug.LogWarning("@@@@@@ OKOKOK222");
					this.StartCoroutineSafe(uidialog.CloseWithDialogMsg(action2));
				}
				else if (uidialogForOther != null)
				{
					Debug.LogWarning("@@@@@@ OKOKOK333");
					this.StartCoroutineSafe(uidialogForOther.CloseWithDialogMsg(action2));
				}
				else
				{
					action2();
				}
			}, CommunicationErrorManager.APIERROR_TYPE.SOCKET_ERROR, true);
		}
	}

	/// <summary>
	/// Rejects the message with an empty error param when either team's info or the message itself
	/// is missing or invalid. Otherwise it replaces GvgStatus with a new object built from both
	/// teams, the info and the entry's battle data, so a reconnect's RequestInfo resets all local
	/// status. It then redraws directly with the marquee restarted.
	/// </summary>
	private void OnReceiveGVGInfo(APISocketCallbackGvGInfo info)
	{
		if (masterDataManager.Instance.UserTeamInfo == null || !masterDataManager.Instance.UserTeamInfo.IsValid)
		{
			this.OnErrorGVGInfo(new APISocketErrorParam());
			return;
		}
		if (masterDataManager.Instance.EnemyTeamInfo == null || !masterDataManager.Instance.EnemyTeamInfo.IsValid)
		{
			this.OnErrorGVGInfo(new APISocketErrorParam());
			return;
		}
		if (info == null || !info.IsValid)
		{
			this.OnErrorGVGInfo(new APISocketErrorParam());
			return;
		}
		UIScreenGuildBattle.GvgStatus = new GVGStatus(masterDataManager.Instance.UserTeamInfo, masterDataManager.Instance.EnemyTeamInfo, info, masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData);
		this.RefreshUI(true, true);
	}

	private void OnErrorGVGInfo(APISocketErrorParam err)
	{
		// Only stores the error. Init's wait loop reads it; after Init has finished, later info
		// errors are stored and nothing else happens.
		this.GvgInfoErr = err;
	}

	private void OnReceiveGBPRecovery(APISocketCallbackGvGGBPRecovery recoveryResult)
	{
		if (UIScreenGuildBattle.GvgStatus == null)
		{
			return;
		}
		UIScreenGuildBattle.GvgStatus.UpdateDataRecovery(recoveryResult);
		this.RefreshUI(false, false);
	}

	/// <summary>
	/// Error code E-IT01 shows the RECOVARY_BP_MAX validation message. Other errors show the server
	/// message, or a fixed fallback text when the message is empty. On close, both paths remove all
	/// dialogs and request fresh info.
	/// </summary>
	private void OnErrorGBPRecovery(APISocketErrorParam err)
	{
		if (err.errorCode == "E-IT01")
		{
			UISupporter.ReqValidateMsg("RECOVARY_BP_MAX", delegate()
			{
				RsGUIManager.RemoveDialogAll(true, null, false);
				RsSingleton<UIAPISocketGvG>.Instance.RequestInfo();
			}, null, string.Empty);
		}
		else
		{
			string message = "予期せぬエラーが発生しました";
			if (err != null && err.errorMessage != string.Empty)
			{
				message = err.errorMessage;
			}
			UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, delegate(int x)
			{
				RsGUIManager.RemoveDialogAll(true, null, false);
				RsSingleton<UIAPISocketGvG>.Instance.RequestInfo();
			});
		}
	}

	/// <summary>
	/// Returns early without a status or MyStatus. direct is passed to both situation views.
	/// marqueeRestart reloads the scrolling text from GvgStatus and restarts it, installing
	/// BuildMarqueeStr as the text builder the first time. OnReceiveGVGInfo passes (true, true),
	/// OnCloseResult passes (false, true), and the other callers use the defaults.
	/// </summary>
	private void RefreshUI(bool direct = false, bool marqueeRestart = false)
	{
		if (UIScreenGuildBattle.GvgStatus == null)
		{
			return;
		}
		if (UIScreenGuildBattle.GvgStatus.MyStatus == null)
		{
			return;
		}
		if (this.GvgHeader)
		{
			this.GvgHeader.ViewGameSituation.SetData(UIScreenGuildBattle.GvgStatus, direct);
		}
		this.viewGameSituation.SetData(UIScreenGuildBattle.GvgStatus, direct);
		if (marqueeRestart && this.ScrollFont_Effect)
		{
			if (this.ScrollFont_Effect.TextBuilder == null)
			{
				this.ScrollFont_Effect.TextBuilder = new UIScrollStringFont.TextBuildAction(this.BuildMarqueeStr);
			}
			this.ScrollFont_Effect.SetTextList(UIScreenGuildBattle.GvgStatus.BuildMarqueeStr());
			this.ScrollFont_Effect.ReStart();
		}
	}

	/// <summary>
	/// Returns null once GvgStatus has been cleared.
	/// </summary>
	private List<string> BuildMarqueeStr()
	{
		if (UIScreenGuildBattle.GvgStatus == null)
		{
			return null;
		}
		return UIScreenGuildBattle.GvgStatus.BuildMarqueeStr();
	}

	/// <summary>
	/// Static so callbacks without a screen reference can reach the live screen. Does nothing when
	/// no screen is registered.
	/// </summary>
	public static void RefreshElixerNum()
	{
		if (UIScreenGuildBattle.Instance != null)
		{
			UIScreenGuildBattle.Instance.viewGameSituation.RefreshElixerNum(UIScreenGuildBattle.GvgStatus);
		}
	}

	/// <summary>
	/// Never yields before ending, so it runs to completion as soon as it starts. Both team effect
	/// lists get forceUpdate and the delay. The overdrive panel gets only the ally list, with 1.2 s
	/// added; for example, a _delay of 0 gives the panel 1.2 s.
	/// </summary>
	private IEnumerator RefreshEffect(bool forceUpdate = false, float _delay = 0f)
	{
		if (UIScreenGuildBattle.GvgStatus == null)
		{
			yield break;
		}
		if (this.partsTeamEffect)
		{
			this.partsTeamEffect.SetMyEffect(UIScreenGuildBattle.GvgStatus.MyTeam.effectList, forceUpdate, _delay);
			this.partsTeamEffect.SetVsEffect(UIScreenGuildBattle.GvgStatus.VsTeam.effectList, forceUpdate, _delay);
		}
		if (this.Parts_OverDrive)
		{
			this.Parts_OverDrive.SetMyEffect(UIScreenGuildBattle.GvgStatus.MyTeam.effectList, _delay + 1.2f);
		}
		yield break;
	}

	private void cbFinishGuildBattleAnime()
	{
		LogHelper.LogWarning("cbFinishGuildBattleAnime");
		// The coroutine handle is kept so CountDownCallback can stop it at time zero.
		this.AfterBattleAnimCoroutine = this.StartCoroutineSafe(this._cbFinishGuildBattleAnime());
	}

	/// <summary>
	/// Returns from the battle take to GVGTOP: starts auto play, fades to white instantly, shows
	/// the header again, switches stages, waits three frames, fades in over 0.4 s, and opens the
	/// result after that same 0.4 s.
	/// </summary>
	private IEnumerator _cbFinishGuildBattleAnime()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		yield return null;
		RsGUIManager.CameraFadeWhiteOut(0f, null, true);
		yield return null;
		if (UIFaceGuildBattleHeader.Instance)
		{
			UIFaceGuildBattleHeader.Instance.gameObject.SetActive(true);
		}
		this.ChangeAnimBattleToGVTTop();
		yield return null;
		yield return null;
		yield return null;
		RsGUIManager.CameraFadeWhiteIn(0.4f, null, true);
		yield return new WaitForSeconds(0.4f);
		this.ShowResult();
		yield break;
	}

	/// <summary>
	/// Sets process type GvGCameraInitialize before running the GVGTOP take again, and restores
	/// CurrentTake to GVGTOP so ShowResult can open its dialog.
	/// </summary>
	private void ChangeAnimBattleToGVTTop()
	{
		AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.BATTLE);
		AnimatorManager.ShowAnimator(AnimatorManager.TAKE_NAME.GVGTOP);
		masterDataManager.Instance.CurrentGVGProcessType = masterDataManager.ProcessType.GvGCameraInitialize;
		AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.GVGTOP, null);
		UIScreenGuildBattle.CurrentTake = AnimatorManager.TAKE_NAME.GVGTOP;
		UIButtobiTween.ButtobiFlg = false;
	}

	/// <summary>
	/// Switches back to the GVGTOP take before the normal close handling.
	/// </summary>
	private void OnCloseResultAfterAnim(int res)
	{
		this.ChangeAnimBattleToGVTTop();
		this.OnCloseResult(res);
	}

	/// <summary>
	/// Clears WaitRefreshUI, redraws with the marquee restarted, flushes the cut-in queue, then
	/// runs the effects again with forceUpdate. The delay is 2.8 s when the container reports an
	/// overdrive item queued, otherwise 0.
	/// </summary>
	private void OnCloseResult(int res)
	{
		this.WaitRefreshUI = false;
		this.RefreshUI(false, true);
		if (this.cutinContainer)
		{
			this.cutinContainer.FlashQueue();
		}
		float _delay = (!this.cutinContainer.ContainsOverDriveQueue()) ? 0f : 2.8f;
		this.StartCoroutineSafe(this.RefreshEffect(true, _delay));
	}

	/// <summary>
	/// Creates the shutter animation on the first call. Values 3, 2 and 1 set the shutter toggle
	/// index to the same number. At 0 the battle ends: a barrier goes up, OnTerminate disconnects
	/// and clears GvgStatus, dialogs are removed, any post-animation coroutine is stopped, the BGM
	/// fades out, and the grand-prix or regular time-over part plays.
	/// </summary>
	private void CountDownCallback(int remainTime)
	{
		LogHelper.Log("CountDownCallback(" + remainTime + ")");
		if (this.Animation_Shutter == null)
		{
			this.Animation_Shutter = RsGUIManager.CreateUI<UIAnimationGVGBattleEndShutter>("Animation/UIAnimationGVGBattleEndShutter", base.gameObject, false);
		}
		UICompositeToggle shutterToggle = this.Animation_Shutter.GetComponent<UICompositeToggle>();
		if (remainTime == 3)
		{
			shutterToggle.indexValue = 3;
		}
		else if (remainTime == 2)
		{
			shutterToggle.indexValue = 2;
		}
		else if (remainTime == 1)
		{
			shutterToggle.indexValue = 1;
		}
		else if (remainTime == 0)
		{
			// IsGrandPrix is read before OnTerminate sets GvgStatus to null.
			bool isGrandPrix = UIScreenGuildBattle.GvgStatus.IsGrandPrix;
			RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
			this.OnTerminate();
			RsGUIManager.RemoveDialogAll(false, null, false);
			if (this.AfterBattleAnimCoroutine != null)
			{
				base.StopCoroutine(this.AfterBattleAnimCoroutine);
			}
			// This flag stops OnFinishFocusIn from setting the header depth back to 9.
			this.isFinishGuildBattle = true;
			SoundManager.BgmStop(1.5f);
			UIScreenGuildBattle.CurrentTake = AnimatorManager.TAKE_NAME.NONE;
			if (isGrandPrix)
			{
				UIPartsGVGTimeOver timeOver = RsGUIManager.CreateUI<UIPartsGVGTimeOver>("UIPartsGVGTimeOver_GPX", base.gameObject, true);
				timeOver.StartAnim(new Action(this.GvgBattleEndCallback));
				if (this.GvgHeader)
				{
					UIPanel panel = timeOver.GetComponent<UIPanel>();
					if (panel)
					{
						// The header goes one below the time-over panel; for example, a panel
						// depth of 20 puts the header at 19.
						this.GvgHeader.SetDepth(panel.depth - 1);
					}
				}
			}
			else
			{
				UIPartsGVGTimeOver timeOver = RsGUIManager.CreateUI<UIPartsGVGTimeOver>("UIPartsGVGTimeOver", base.gameObject, true);
				timeOver.StartAnim(new Action(this.GvgBattleEndCallback));
				if (this.GvgHeader)
				{
					UIPanel panel = timeOver.GetComponent<UIPanel>();
					if (panel)
					{
						this.GvgHeader.SetDepth(panel.depth - 1);
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs when the time-over animation finishes. It exits the battle and GVGTOP stages, resets
	/// CurrentTake, stops the BGM, clears ButtobiFlg, and hides the barrier raised at time zero.
	/// </summary>
	private void GvgBattleEndCallback()
	{
		RsGUIManager.CameraFadeWhiteIn(0f, null, true);
		LogHelper.Log("GvgBattleEndCallback()");
		if (AnimatorManager.CurrentTakeName == AnimatorManager.TAKE_NAME.BATTLE)
		{
			AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.BATTLE);
		}
		AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.GVGTOP);
		UIScreenGuildBattle.CurrentTake = AnimatorManager.TAKE_NAME.NONE;
		SoundManager.BgmStop(1.5f);
		UIButtobiTween.ButtobiFlg = false;
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
	}

	/// <summary>
	/// Chooses front-row or back-row by IsBack, each only if its first-time sub tutorial is due.
	/// Answer 1 plays two row-specific talks before the common part; any other answer goes straight
	/// to the common part. Both paths end by reporting the row tutorial finished and showing
	/// ConnectionWarning.
	/// </summary>
	private void SubTutorialTalk()
	{
		// Captured by the closures below and assigned inside them just before the end report.
		TutorialManager.SUB_TUTORIAL_ID tutorialId;
		if (!UIScreenGuildBattle.GvgStatus.MyStatus.IsBack && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.GVG_FRONT_FIRST))
		{
			string title = "ギルドバトルの前列編";
			string message = "チュートリアルを開始しますか？\n後からヘルプより\n確認することもできます";
			UIDialogMsg.ShowDialog(title, message, UIDialog.CommandType.YesNo, delegate(int d)
			{
				if (d == 1)
				{
					RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
					RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_tutorial_001");
					RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_GVG_F_001", delegate(int x)
					{
						RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_GVG_F_002", delegate(int x2)
						{
							this.SubTutorialTalkCommon(delegate
							{
								tutorialId = TutorialManager.SUB_TUTORIAL_ID.GVG_FRONT_FIRST;
								RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(tutorialId, delegate()
								{
								}, false);
								this.ConnectionWarning();
							});
						}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
					}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
				}
				else
				{
					RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
					RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_tutorial_001");
					this.SubTutorialTalkCommon(delegate
					{
						tutorialId = TutorialManager.SUB_TUTORIAL_ID.GVG_FRONT_FIRST;
						RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(tutorialId, delegate()
						{
						}, false);
						this.ConnectionWarning();
					});
				}
			});
		}
		else if (UIScreenGuildBattle.GvgStatus.MyStatus.IsBack && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.GVG_BACK_FIRST))
		{
			string title = "ギルドバトルの後列編";
			string message = "チュートリアルを開始しますか？\n後からヘルプより\n確認することもできます";
			UIDialogMsg.ShowDialog(title, message, UIDialog.CommandType.YesNo, delegate(int d)
			{
				if (d == 1)
				{
					RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
					RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_tutorial_001");
					RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_GVG_B_001", delegate(int x)
					{
						RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_GVG_B_002", delegate(int x2)
						{
							this.SubTutorialTalkCommon(delegate
							{
								tutorialId = TutorialManager.SUB_TUTORIAL_ID.GVG_BACK_FIRST;
								RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(tutorialId, delegate()
								{
								}, false);
								this.ConnectionWarning();
							});
						}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
					}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
				}
				else
				{
					RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
					RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_tutorial_001");
					this.SubTutorialTalkCommon(delegate
					{
						tutorialId = TutorialManager.SUB_TUTORIAL_ID.GVG_BACK_FIRST;
						RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(tutorialId, delegate()
						{
						}, false);
						this.ConnectionWarning();
					});
				}
			});
		}
	}

	/// <summary>
	/// Plays the common talk and reports GVG_COMMON_FIRST finished only if it is still due, running
	/// Callback from that report's completion. Otherwise it runs Callback at once. A null Callback
	/// is skipped.
	/// </summary>
	private void SubTutorialTalkCommon(Action Callback)
	{
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.GVG_COMMON_FIRST))
		{
			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_GVG_C_002", delegate(int x)
			{
				TutorialManager.SUB_TUTORIAL_ID tuto_id = TutorialManager.SUB_TUTORIAL_ID.GVG_COMMON_FIRST;
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(tuto_id, delegate()
				{
					if (Callback != null)
					{
						Callback();
					}
				}, false);
			}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
		}
		else if (Callback != null)
		{
			Callback();
		}
	}

	[SerializeField]
	private UIPanel PanelHeader;

	[SerializeField]
	private UIPanel PanelFooter;

	[SerializeField]
	private UIPanel PanelGuildChat;

	[SerializeField]
	private UIViewGuildBattleGameSituation viewGameSituation;

	[SerializeField]
	private UIPartsGVGCutinContainer cutinContainer;

	[SerializeField]
	private UIPartsGVGEffect partsTeamEffect;

	[SerializeField]
	private UIPartsGVGOverDrivePanel Parts_OverDrive;

	/// <summary>
	/// The player's own action result, used by ShowResult and DelayShowResult to fill the result
	/// dialog.
	/// </summary>
	private APISocketCallbackGvGAttack m_APISocketCallbackGvGAttack;

	[SerializeField]
	private GameObject m_GBPButton;

	[SerializeField]
	private UICompositeToggle Toggle_Buttons;

	[SerializeField]
	private UICompositeToggle Toggle_MyPoint;

	[SerializeField]
	private UIScrollStringFont ScrollFont_Effect;

	[SerializeField]
	private UIPartsChatNotify ChatNotify;

	/// <summary>
	/// Set by OnErrorGVGInfo; a non-null value ends Init's wait as a failure.
	/// </summary>
	public APISocketErrorParam GvgInfoErr;

	/// <summary>
	/// Shared across instances. Built by OnReceiveGVGInfo, updated by attack and recovery messages,
	/// and cleared by OnTerminate.
	/// </summary>
	public static GVGStatus GvgStatus = null;

	private static UIScreenGuildBattle Instance;

	private UIFaceGuildBattleHeader _GvgHeader;

	/// <summary>
	/// GVGTOP allows result dialogs and stage effects for other players' actions. BATTLE is set
	/// during the player's own animation, and NONE after hiding or at battle end.
	/// </summary>
	public static AnimatorManager.TAKE_NAME CurrentTake;

	private bool is1stInitialize;

	private bool isFinishGuildBattle;

	/// <summary>
	/// Non-null while the revenge list opened here is up, which makes attack errors reload it
	/// instead of requesting info.
	/// </summary>
	private UIDialogGVGRevengeList RevengeDialog;

	/// <summary>
	/// Set true on the player's own non-special actions and cleared in OnCloseResult.
	/// </summary>
	private bool WaitRefreshUI;

	private Coroutine AfterBattleAnimCoroutine;

	/// <summary>
	/// Created by CountDownCallback on its first call.
	/// </summary>
	private UIAnimationGVGBattleEndShutter Animation_Shutter;
}
