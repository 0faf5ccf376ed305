/*
 * Stages the Avalon War event scenes and the boss battle for the battle manager, as Unity
 * coroutines chained through RsUtil.StartCoroutineSafe. Most timings and positions for the event
 * are read by key from UISupporter.GetSimpleNumberFloat. After a card pick,
 * AvalonWarSelectEndCoroutine plays the throw and its result, then either moves to the next turn
 * or exits the quest. The boss path runs StartAreaBossAppear, then co_StartAreaBossAppear, which
 * starts co_AreaBossCreate. BossAppearEnd builds the attack UI, and each PlayerBossAttack deals
 * damage until the boss falls through DieAreaBoss or PlayIdoFinish, both ending in
 * co_EndBossBattle. State such as m_ptclMagicB, isAlreadyBossAppear and IsBossFirstAttack is
 * shared between these steps.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class BattleManager : RsSingleton<BattleManager>
{
	/// <summary>
	/// Runs the extra character in from its configured start point to the configured X, keeping its
	/// current Y and Z, then switches it to a battle idle loop; it does nothing when there is no
	/// ExtraObject.
	/// </summary>
	private IEnumerator AvalonWarExtraRunIn()
	{
		QuestExtra extra = this.ExtraObject;
		if (extra == null)
		{
			yield break;
		}
		extra.SetExtendMotionLoop("run_lp");
		extra.transform.localPosition = new UnityEngine.Vector3(UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_INIT_X"), UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_INIT_Y"), extra.transform.localPosition.z);
		bool isFinish = false;
		UnityEngine.Vector3 targetPos = new UnityEngine.Vector3(UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_MOVE_TO_X"), extra.transform.localPosition.y, extra.transform.localPosition.z);
		extra.DoMove(targetPos, UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_MOVE_TO_TIME"), 0f, true, delegate()
		{
			isFinish = true;
		}, iTween.EaseType.spring);
		// Polls once per frame until the DoMove completion callback sets isFinish, so the idle
		// motion only starts after the tween ends.
		while (!isFinish)
		{
			yield return null;
		}
		extra.SetExtendMotionLoop("idle_battle_lp");
		yield break;
	}

	/// <summary>
	/// Plays the throw, the pay or free holy-water effect and the result branch, then updates the
	/// event UI, sends the enemy away and restarts the player's run; GuyFadeOut is started but not
	/// awaited, so this coroutine returns while the extra is still moving out.
	/// </summary>
	private IEnumerator PlayAvalonWarBeforeResult()
	{
		QuestExtra extra = this.ExtraObject;
		if (extra == null)
		{
			yield break;
		}
		extra.SetExtendMotion("z_throw", "idle_battle_lp", 0.8f, true);
		// Both sound effects start in the same frame; neither call waits.
		UISupporter.SePlay("AVALON_WAR_EVENT_THROW");
		UISupporter.SePlay("AVALON_WAR_EVENT_HIT");
		yield return new WaitForSeconds(UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_DELAY_EFFECT_MOVE"));
		// The result is read once here and used for both the effect choice and the FAULT or
		// success branch below.
		UIAvalonWar.RESUlT result = UIAvalonWar.ResultChange;
		float delayEffectHit = UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_DELAY_EFFECT_HIT");
		if (this.avalonWarCardSelect.IsSelectPay)
		{
			yield return extra.PlayEffectHolyWaterPay(delayEffectHit);
		}
		else
		{
			// The free effect gets a flag that is true only for a PERFECT result.
			yield return extra.PlayEffectHolyWaterFree(delayEffectHit, result == UIAvalonWar.RESUlT.PERFECT);
		}
		yield return new WaitForSeconds(UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_DELAY_CHANGE_ENEMY"));
		if (result == UIAvalonWar.RESUlT.FAULT)
		{
			yield return RsUtil.StartCoroutineSafe(this, this.PlayAvalonWarBeforeResult_FAULT());
		}
		else
		{
			yield return RsUtil.StartCoroutineSafe(this, this.PlayAvalonWarBeforeResult_Success());
		}
		// With the delayed point setting on, the UI refresh goes through UpdateAvalonWarEvent,
		// which waits AVALON_WAR_DELAY_POINT_GET seconds first; otherwise the event UI refreshes
		// right away.
		if (UISupporter.IsEnableDelayPointGet)
		{
			this.UpdateAvalonWarEvent();
		}
		else
		{
			UIPartsEventAvalonWar ui = this.uiQuest.GetEventAvalonWarUI();
			if (ui != null)
			{
				ui.UpdateUI();
			}
		}
		yield return new WaitForSeconds(UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_DELAY_MOVE_OUT_ENEMY"));
		this.avalonWarEnemy.RunAway();
		yield return new WaitForSeconds(UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_DELAY_PLAYER_RUN"));
		extra.SetExtendMotionLoop("jump_step");
		yield return new WaitForSeconds(UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_TIME_JUMP_STEP"));
		// Speeds the field scroll back up before the player resumes running, so the background
		// moves with the run.
		this.m_fieldObj.ChangeScrollSpeed(1f, 0.01f, 0f, iTween.EaseType.spring);
		this.MyCharacter.IsFirstAttack = true;
		this.MyCharacter.SetRun(true);
		RsUtil.StartCoroutineSafe(this, this.GuyFadeOut(extra));
		yield break;
	}

	/// <summary>
	/// Hosts the delayed UI refresh on UISupporter.Instance rather than on this manager and returns
	/// the Coroutine handle, which the caller here does not wait on.
	/// </summary>
	private UnityEngine.Coroutine UpdateAvalonWarEvent()
	{
		return RsUtil.StartCoroutineSafe(UISupporter.Instance, this._UpdateAvalonWarEvent());
	}

	private IEnumerator _UpdateAvalonWarEvent()
	{
		yield return new WaitForSeconds(UISupporter.GetSimpleNumberFloat("AVALON_WAR_DELAY_POINT_GET"));
		UIScreenQuestBattle quest = this.uiQuest;
		// Uses Unity's object truth test, so a destroyed quest screen is skipped as well as a null
		// one.
		if (quest)
		{
			UIPartsEventAvalonWar ui = quest.GetEventAvalonWarUI();
			if (ui != null)
			{
				ui.UpdateUI();
			}
		}
		yield break;
	}

	/// <summary>
	/// Moves the extra to the configured move-out point on both X and Y while it plays a backward
	/// jump loop, and finishes only when the tween's callback fires.
	/// </summary>
	private IEnumerator GuyFadeOut(QuestExtra extra)
	{
		bool isFinish = false;
		extra.SetExtendMotionLoop("jump_backward_lp");
		float posX = UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_MOVE_OUT_TO_X");
		float posY = UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_MOVE_OUT_TO_Y");
		float time = UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_MOVE_OUT_TO_TIME");
		UnityEngine.Vector3 targetPos = new UnityEngine.Vector3(posX, posY, extra.transform.localPosition.z);
		extra.DoMove(targetPos, time, 0f, true, delegate()
		{
			isFinish = true;
		}, iTween.EaseType.spring);
		while (!isFinish)
		{
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// On success the enemy plays its success reaction and both the player and the extra play a
	/// level-up motion; this path uses ExtraObject directly without a null check.
	/// </summary>
	private IEnumerator PlayAvalonWarBeforeResult_Success()
	{
		this.avalonWarEnemy.Success();
		this.avalonWarCardSelect.PlayResult(UIAvalonWar.ResultChange);
		this.avalonWarEnemy.SetAnimRefresh();
		this.MyCharacter.SetExtendMotion("levelup", null, 0f, false);
		this.ExtraObject.SetExtendMotion("levelup", null, 0f, false);
		yield break;
	}

	/// <summary>
	/// On FAULT only the card result and the enemy's animation refresh run; the characters get no
	/// level-up motion.
	/// </summary>
	private IEnumerator PlayAvalonWarBeforeResult_FAULT()
	{
		this.avalonWarCardSelect.PlayResult(UIAvalonWar.ResultChange);
		this.avalonWarEnemy.SetAnimRefresh();
		yield break;
	}

	/// <summary>
	/// Runs the extra out to the move-out X at its current height, then sets it idle and puts it
	/// back at the start X and Y with Z set to 0, ready for the next run-in.
	/// </summary>
	private IEnumerator PlayAvalonWarAfterResult()
	{
		QuestExtra extra = this.ExtraObject;
		if (extra == null)
		{
			yield break;
		}
		extra.SetExtendMotionLoop("run_lp");
		bool isFinish = false;
		UnityEngine.Vector3 targetPos = new UnityEngine.Vector3(UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_MOVE_OUT_TO_X"), extra.transform.localPosition.y, extra.transform.localPosition.z);
		extra.DoMove(targetPos, UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_MOVE_OUT_TO_TIME"), 0f, true, delegate()
		{
			isFinish = true;
		}, iTween.EaseType.spring);
		while (!isFinish)
		{
			yield return null;
		}
		extra.SetExtendMotionLoop("idle_lp");
		float posX = UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_INIT_X");
		float posY = UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_INIT_Y");
		extra.transform.localPosition = new UnityEngine.Vector3(posX, posY, 0f);
		yield break;
	}

	/// <summary>
	/// Waits for the whole before-result scene, writes an empty entry to the illegal-turn log,
	/// clears isDone, then hands off to the result end.
	/// </summary>
	private IEnumerator AvalonWarSelectEndCoroutine()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.PlayAvalonWarBeforeResult());
		RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
		this.isDone = false;
		this.AvalonWarResultEnd();
		yield break;
	}

	private void AvalonWarResultEnd()
	{
		base.StartCoroutine_Auto(this.co_AvalonWarResultEnd());
	}

	/// <summary>
	/// If the event is still running, waits for AccessEmulate, destroys the card-select object,
	/// restarts the run and calls NextTurn; otherwise shows an OK dialog and does the same cleanup
	/// before ExitQuest only when it is closed.
	/// </summary>
	private IEnumerator co_AvalonWarResultEnd()
	{
		if (!this.CheckEventEnd(QUEST_TYPE.AVALON_WAR))
		{
			yield return RsSingleton<BattleManager>.Instance.AccessEmulate();
			UnityEngine.Object.Destroy(this.avalonWarCardSelect.gameObject);
			// Clearing the field after Destroy keeps later code from reaching the destroyed
			// card-select component.
			avalonWarCardSelect = null;
			this.MyCharacter.SetRun(true);
			this.NextTurn();
		}
		else
		{
			UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, delegate(int x)
			{
				UnityEngine.Object.Destroy(this.avalonWarCardSelect.gameObject);
				avalonWarCardSelect = null;
				ExitQuest();
			});
		}
		yield break;
	}

	/// <summary>
	/// Number of hits needed to defeat the boss; the four event quest types read it from the first
	/// action of the execution data, so that action list must not be empty for them.
	/// </summary>
	public int BossHpMax
	{
		get
		{
			switch (this.questType)
			{
			case BattleManager.QUEST_TYPE.WORLD:
			case BattleManager.QUEST_TYPE.FULLMOON:
			case BattleManager.QUEST_TYPE.METAL_RUSH:
			case BattleManager.QUEST_TYPE.AVALON_WAR:
				return this.m_questExecutionData.action[0].needAttackCount;
			case BattleManager.QUEST_TYPE.STORY:
				return masterDataManager.Instance.StoryQuestBossStart.defeatAttackCount;
			}
			return masterDataManager.Instance.QuestBossBattleStart.defeatAttackCount;
		}
	}

	/// <summary>
	/// Mana granted per boss hit; for story quests it is the boss money split evenly over its
	/// attack count using integer division, so money 100 and attackCount 3 give 33 per hit.
	/// </summary>
	public int BossManaForOneAttack
	{
		get
		{
			switch (this.questType)
			{
			case BattleManager.QUEST_TYPE.WORLD:
			case BattleManager.QUEST_TYPE.FULLMOON:
			case BattleManager.QUEST_TYPE.METAL_RUSH:
			case BattleManager.QUEST_TYPE.AVALON_WAR:
			{
				return this.m_questExecutionData.action[0].attackBonus;
			}
			case BattleManager.QUEST_TYPE.STORY:
				return masterDataManager.Instance.StoryQuestBossStart.storyQuestStageBoss.money / masterDataManager.Instance.StoryQuestBossStart.storyQuestStageBoss.attackCount;
			default:
			{
				uQuestActionData action = this.m_questExecutionData.action[0];
				if (action.attackBonus != 0)
				{
					return action.attackBonus;
				}
				return 0;
			}
			}
		}
	}

	/// <summary>
	/// Only the first call starts the appearance sequence; isAlreadyBossAppear is set here and not
	/// cleared in this file, so repeat calls return at once.
	/// </summary>
	private void StartAreaBossAppear()
	{
		Debug.LogWarning("@@@@ StartAreaBossAppear!!", false);
		if (this.isAlreadyBossAppear)
		{
			return;
		}
		this.isAlreadyBossAppear = true;
		RsUtil.StartCoroutineSafe(this, this.co_StartAreaBossAppear());
	}

	/// <summary>
	/// Stages the boss entrance: the player moves back, buttons are hidden, optional magic and
	/// appear effects load and play, the boss is created in parallel, and the battle begins after
	/// any first-boss tutorial.
	/// </summary>
	private IEnumerator co_StartAreaBossAppear()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		if (this.IsBossIdo)
		{
			// For the Ido boss the wave sound is loaded ahead of time; the load callback ignores
			// the clip.
			StagingSEData stagingSEData = masterDataManager.Instance.GetStagingSEdData(masterDataManager.Instance.MessageForKey("SE_NAME_IDO_WAVE"));
			RsSingleton<RsAssetManager>.Instance.LoadAudioAsync(stagingSEData.Filename, delegate(AudioClip x)
			{
			});
		}
		yield return RsUtil.StartCoroutineSafe(this, this.MoveToBack());
		this.uiQuest.EnableControllerBoss();
		yield return new WaitForSeconds(1f);
		// isApplyButtonViewForStatus is true only around this SetButtonActive call, so the
		// status-driven button view applies just to hiding the three buttons here.
		this.uiQuest.isApplyButtonViewForStatus = true;
		this.uiQuest.SetButtonActive(false, false, false);
		this.uiQuest.isApplyButtonViewForStatus = false;
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		this.MyCharacter.IsNeverRun = true;
		this.uiQuest.SetAutoDisable();
		yield return RsUtil.StartCoroutineSafe(this, this.MyCharacter.CreateHitEffect(this.BossObject.transform.parent));
		// Cleared before the optional load so that, when there is no prepare effect, m_ptclMagicB
		// stays null rather than pointing at an effect from an earlier battle.
		this.m_ptclMagicB = null;
		string effectPrepare = RsSingleton<BattleManager>.Instance.GetBossEffectPrepareName();
		if (!string.IsNullOrEmpty(effectPrepare))
		{
			string effectName = "Prefab/Quest/" + effectPrepare;
			// The loaded magic effect is parented to the quest UI at local position (100, 200) and
			// kept in m_ptclMagicB, which PlayerBossAttack uses on every hit.
			yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>(effectName, delegate(GameObject x)
			{
				GameObject effect = UnityEngine.Object.Instantiate<GameObject>(x);
				effect.transform.SetParent(this.uiQuest.transform, true);
				effect.transform.localScale = UnityEngine.Vector3.one;
				effect.transform.localPosition = new UnityEngine.Vector3(100f, 200f);
				this.m_ptclMagicB = effect.GetComponent<EffectBBMagicDamage>();
				this.m_ptclMagicB.gameObject.SetActive(true);
				QuestDebugLog("===== ===== success");
			});
		}
		this.MyCharacter.SetIdleBattle2();
		// Places the exclamation mark over the player: the character's world position goes to
		// screen space through the battle camera, then back into UI world space, and only X is
		// taken, plus 0.02.
		GameObject exclamation = RsGUIManager.CreateUI("Animation/UIAnimationExclamation", RsGUIManager.uiCamera.gameObject);
		UnityEngine.Vector3 _pos = exclamation.transform.position;
		UnityEngine.Vector3 screenPos = this.CameraObject.GetComponent<UnityEngine.Camera>().WorldToScreenPoint(this.MyCharacter.transform.position);
		UnityEngine.Vector3 worldPos = RsGUIManager.ScreenToWorld(screenPos, null);
		_pos.x = worldPos.x + 0.02f;
		exclamation.transform.position = _pos;
		this.StartEffectStoryBossAppear();
		// Under the older API the boss battle start request is made and awaited here; the newer
		// API skips it.
		if (!this.IsNewAPI())
		{
			yield return this.RequestBossBattleStart();
		}
		yield return new WaitForSeconds(0.4f);
		// Boss creation is started but not awaited, so the boss loads and appears while the appear
		// effect and sounds below play.
		RsUtil.StartCoroutineSafe(this, this.co_AreaBossCreate());
		bool isIgnore = false;
		if (this.questType != BattleManager.QUEST_TYPE.STORY && !isIgnore)
		{
			ParticleActivation bossAppearEffect = null;
			// Newer API: the appear effect is picked only when a reward list exists, with the
			// area-boss effect for the last stage and the quest-boss effect otherwise; without a
			// reward list bossAppearEffect stays null.
			if (this.IsNewAPI())
			{
				if (this.m_questExecutionData.rewardList != null)
				{
					if (UISupporter.IsLastStage(masterDataManager.questWork.SelectQuestId))
					{
						yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Prefab/Quest/Effect_AreaBossAppear", delegate(GameObject x)
						{
							GameObject effect = UnityEngine.Object.Instantiate<GameObject>(x);
							effect.name = "ptcl_AreaBossAppear";
							effect.transform.SetParent(RsGUIManager.uiCamera.transform, false);
							effect.transform.localPosition = new UnityEngine.Vector3(effect.transform.localPosition.x, 70f, effect.transform.localPosition.z);
							bossAppearEffect = effect.GetComponent<ParticleActivation>();
						});
					}
					else
					{
						yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Prefab/Quest/Effect_QuestBossAppear", delegate(GameObject x)
						{
							GameObject effect = UnityEngine.Object.Instantiate<GameObject>(x);
							effect.name = "ptcl_QuestBossAppear";
							effect.transform.SetParent(RsGUIManager.uiCamera.transform, false);
							effect.transform.localPosition = new UnityEngine.Vector3(effect.transform.localPosition.x, 70f, effect.transform.localPosition.z);
							bossAppearEffect = effect.GetComponent<ParticleActivation>();
						});
					}
				}
			}
			else if (this.questMissionStartData.stageBossBattle == 1 || this.m_nextStatus == uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE)
			{
				yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Prefab/Quest/Effect_QuestBossAppear", delegate(GameObject x)
				{
					GameObject effect = UnityEngine.Object.Instantiate<GameObject>(x);
					effect.name = "ptcl_QuestBossAppear";
					effect.transform.SetParent(RsGUIManager.uiCamera.transform, false);
					effect.transform.localPosition = new UnityEngine.Vector3(effect.transform.localPosition.x, 70f, effect.transform.localPosition.z);
					bossAppearEffect = effect.GetComponent<ParticleActivation>();
				});
			}
			else if (this.m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE)
			{
				yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Prefab/Quest/Effect_AreaBossAppear", delegate(GameObject x)
				{
					GameObject effect = UnityEngine.Object.Instantiate<GameObject>(x);
					effect.name = "ptcl_AreaBossAppear";
					effect.transform.SetParent(RsGUIManager.uiCamera.transform, false);
					effect.transform.localPosition = new UnityEngine.Vector3(effect.transform.localPosition.x, 70f, effect.transform.localPosition.z);
					bossAppearEffect = effect.GetComponent<ParticleActivation>();
				});
			}
			// Waits one frame after loading before playing the effect.
			yield return null;
			if (this.questType != BattleManager.QUEST_TYPE.STORY)
			{
				SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM028, 1f, true, 1f);
			}
			if (bossAppearEffect != null)
			{
				bossAppearEffect.PlayOneShot(true);
			}
			// The appear, charge and appear sounds are spaced 0.25 s apart, then the effect gets 2
			// s before it is deactivated and destroyed.
			SoundManager.SeStagingPlay("appear", 1f, false);
			yield return new WaitForSeconds(0.25f);
			SoundManager.SeStagingPlay("fire_charge", 1f, false);
			yield return new WaitForSeconds(0.25f);
			SoundManager.SeStagingPlay("appear", 1f, false);
			yield return new WaitForSeconds(2f);
			if (bossAppearEffect != null)
			{
				bossAppearEffect.SetActivate(false);
				UnityEngine.Object.Destroy(bossAppearEffect.gameObject);
			}
			yield return null;
			bossAppearEffect = null;
		}
		bool end_wait = false;
		// If the first-boss sub tutorial boots, the battle start is held until its talk callback
		// clears end_wait.
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.QUEST_BOSS_FIRST))
		{
			end_wait = true;
			this.SubTutorialTalk(delegate
			{
				end_wait = false;
			});
		}
		while (end_wait)
		{
			yield return null;
		}
		this.StartAreaBossBattle();
		yield break;
	}

	/// <summary>
	/// Story quests only: finds the stage boss record for the selected stage, plays the raid alert
	/// sound and shows the blink message in a new appear effect whose animation is rewound so it
	/// plays from the start.
	/// </summary>
	private void StartEffectStoryBossAppear()
	{
		if (this.questType != BattleManager.QUEST_TYPE.STORY)
		{
			return;
		}
		int stageId = masterDataManager.questWork.SelectStageId;
		// Find returns null when no record matches the stage, and BlinkMessage is read from the
		// result without a check.
		StoryQuestStageBossData storyQuestStageBossData = masterDataManager.Instance.MasterStoryQuestStageBossList.Find((StoryQuestStageBossData x) => x.StoryQuestStageId == stageId);
		SoundManager.SePlay(SoundManager.SE_ID._quest_raid_alert, 1f, false);
		this.m_effectStoryBossAppear = ObjectManager.CreateEffect("Effect_StoryBossAppear", RsGUIManager.uiCamera.gameObject).GetComponent<EffectStoryBossAppear>();
		this.m_effectStoryBossAppear.gameObject.name = "effect_StoryBossAppear";
		this.m_effectStoryBossAppear.SetStoryBossAppearText(storyQuestStageBossData.BlinkMessage);
		this.m_effectStoryBossAppear.GetComponent<Animation>().Rewind();
		this.m_effectStoryBossAppear.GetComponent<Animation>().Play();
	}

	private void StartAreaBossBattle()
	{
		this.m_nameEffect = RsSingleton<BattleManager>.Instance.GetBossEffectName();
	}

	/// <summary>
	/// Waits one frame, picks the raid boss id by quest type, passes it through FilterRaidbossId,
	/// and builds the boss from it.
	/// </summary>
	private IEnumerator co_AreaBossCreate()
	{
		yield return null;
		int raidBossId;
		switch (this.questType)
		{
		case BattleManager.QUEST_TYPE.WORLD:
		case BattleManager.QUEST_TYPE.FULLMOON:
		case BattleManager.QUEST_TYPE.METAL_RUSH:
		case BattleManager.QUEST_TYPE.AVALON_WAR:
			raidBossId = this.m_questExecutionData.action[0].bossId;
			break;
		case BattleManager.QUEST_TYPE.STORY:
			raidBossId = masterDataManager.Instance.StoryQuestBossStart.storyQuestStageBoss.raidbossId;
			break;
		default:
		{
			QuestStageBossData questStageBossData = masterDataManager.Instance.GetQuestStageBossData(masterDataManager.questWork.SelectStageId);
			raidBossId = questStageBossData.RaidbossId;
			break;
		}
		}
		raidBossId = UISupporter.FilterRaidbossId(raidBossId);
		// The avatar id is 10000 plus the raid boss id, so id 25 gives 10025; a filtered id of 0
		// would give 10000, which is changed to 10001.
		int job_avatar_id = 10000 + raidBossId;
		if (job_avatar_id == 10000)
		{
			job_avatar_id = 10001;
		}
		this.BossObject.gameObject.SetActive(true);
		yield return RsUtil.StartCoroutineSafe(this, this.BossObject.Init(job_avatar_id, this.CameraObject.Cam));
		// HP is set only after Init finishes, so the boss starts with the full hit count from
		// BossHpMax.
		this.BossObject.HP = this.BossHpMax;
		SoundManager.SeStagingPlay("appear", 1f, false);
		this.BossObject.SetAppear();
		// Seven frames pass after SetAppear before the boss's local Y is set to 0.
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		RsUtil.SetLocalY(this.BossObject.transform, 0f);
		if (this.IsBossIdo)
		{
			this.BossObject.PlayEffectImpact();
		}
		yield break;
	}

	/// <summary>
	/// The boss argument is not used; this only starts the attack UI setup.
	/// </summary>
	public void BossAppearEnd(QuestBoss boss)
	{
		RsUtil.StartCoroutineSafe(this, this.co_CreateAreaBossAttackUI());
	}

	/// <summary>
	/// Prepares the first boss attack: the UI is switched and disabled and the player's animation
	/// runs at 1.75 times speed. Melee characters wait for the first button press, then dash in and
	/// attack on arrival; other characters may attack at once.
	/// </summary>
	private IEnumerator co_CreateAreaBossAttackUI()
	{
		int hpMax = this.BossHpMax;
		RsUtil.StartCoroutineSafe(this, this.uiQuest.SetBossBattleUI());
		this.uiQuest.DisableAllButton();
		this.MyCharacter.SetSkeletonAnimationTimeScale(1.75f);
		this.m_isFirstBBBtnPush = false;
		this.IsBossFirstAttack = true;
		this.MyCharacter.IsOpenNextAttack = false;
		if (this.MyCharacter.JobAvatar.IsNear)
		{
			// Waits frame by frame until m_isFirstBBBtnPush turns true; it was set to false just
			// above.
			while (!this.m_isFirstBBBtnPush)
			{
				yield return null;
			}
			float moveTime = 0.2f;
			this.MyCharacter.SetRun(true);
			// Melee characters stop at X 12, or at X 9.5 when middle range; NextBossAttack runs as
			// the move's completion callback.
			float posX = 12f;
			if (this.IsMyCharacterMiddleRange())
			{
				posX = 9.5f;
			}
			this.MyCharacter.DoMove(new UnityEngine.Vector3(posX, 0f, 0f), moveTime, 0f, true, new Action(this.MyCharacter.NextBossAttack), iTween.EaseType.spring);
			yield return new WaitForSeconds(moveTime);
		}
		else
		{
			this.MyCharacter.IsOpenNextAttack = true;
		}
		yield return new WaitForSeconds(0.1f);
		// Releasing the global button block after 0.1 s lets the boss battle buttons respond
		// again.
		UIButtonTween.EnableGlobalBlock = false;
		this.IsBossFirstAttack = false;
		yield break;
	}

	/// <summary>
	/// Blocks all button input and sets Time.timeScale to 0.2, which slows scaled waits, so a 1 s
	/// WaitForSeconds takes 5 real seconds. It then marks the boss battle as won and starts the end
	/// sequence.
	/// </summary>
	private void DieAreaBoss()
	{
		UIButtonTween.EnableGlobalBlock = true;
		Time.timeScale = 0.2f;
		masterDataManager.questWork.IsBossBattleWin = true;
		RsUtil.StartCoroutineSafe(this, this.co_EndBossBattle());
	}

	/// <summary>
	/// Waits one frame, hides the boss UI unless the boss is Ido, waits for the win request, then
	/// clears the quest.
	/// </summary>
	private IEnumerator co_EndBossBattle()
	{
		yield return null;
		if (!this.IsBossIdo)
		{
			RsUtil.StartCoroutineSafe(this, this.uiQuest.HideBossBattleUI());
		}
		yield return AccessBossWin();
		ClearQuest();
		yield break;
	}

	/// <summary>
	/// Handles one player hit: it shows the magic effect if one is set, delays for bomber
	/// characters, adds mana, applies damage and, when that hit kills the boss, starts the normal
	/// death or the Ido finish. The HP bar is refreshed last on every hit that gets past the death
	/// check.
	/// </summary>
	public IEnumerator PlayerBossAttack(QuestPlayer player, int attackId)
	{
		if (this.IsBossDeath)
		{
			yield break;
		}
		this.MyCharacter.PlayHitEffect(new UnityEngine.Vector3(0f, 3f, 0f));
		QuestDebugLog("===== ===== PlayerBossAttack");
		string effectPrepare = RsSingleton<BattleManager>.Instance.GetBossEffectPrepareName();
		if (!string.IsNullOrEmpty(effectPrepare))
		{
			QuestDebugLog("===== ===== MAGIC");
			// m_ptclMagicB must have been created by the appear sequence whenever a prepare effect
			// name exists; it is reactivated here if something turned it off.
			if (!this.m_ptclMagicB.gameObject.activeSelf)
			{
				QuestDebugLog("===== ===== MAGIC ON");
				this.m_ptclMagicB.gameObject.SetActive(true);
			}
			this.m_ptclMagicB.StartPtcl();
			this.m_ptclMagicB.AddEmissionRate();
		}
		if (RsSingleton<BattleManager>.Instance.IsMyCharacterBomber())
		{
			float time = 0.5f;
			// Bomber characters wait 0.5 s before the hit applies, or 0.55 s when attackId is 1.
			if (attackId == 1)
			{
				time = 0.55f;
			}
			yield return new WaitForSeconds(time);
		}
		// An Ido boss gives no mana and no mana-drop effect.
		if (!this.IsBossIdo)
		{
			int addMana = this.BossManaForOneAttack;
			if (addMana > 0)
			{
				this.uiQuest.AddMana(addMana, false);
			}
			RsUtil.StartCoroutineSafe(this, this.co_CreateEffectManaDrop());
		}
		// SetDamage returning true means this hit defeated the boss.
		if (this.BossObject.SetDamage())
		{
			if (!this.IsBossIdo)
			{
				if (this.m_ptclMagicB != null)
				{
					this.m_ptclMagicB.EndPtcl();
				}
				this.BossObject.SetDeath();
				this.DieAreaBoss();
			}
			else
			{
				RsUtil.StartCoroutineSafe(this, this.PlayIdoFinish());
			}
		}
		this.uiQuest.SetBossHp(this.BossObject.HP, this.BossHpMax);
		yield break;
	}

	public bool IsDebugAlwaysIdo
	{
		get
		{
			return false;
		}
	}

	/// <summary>
	/// True for a story quest only when the master mission id for the extra guy is nonzero and
	/// equals the selected mission, and for Avalon War when UIAvalonWar reports Ido for the
	/// selected quest; false for every other type.
	/// </summary>
	public bool IsAppearBossIdo
	{
		get
		{
			switch (this.questType)
			{
			case BattleManager.QUEST_TYPE.STORY:
			{
				int missionIdExtraNormalGuy = masterDataManager.Instance.MissionIdExtraNormalGuy;
				if (missionIdExtraNormalGuy == 0)
				{
					return false;
				}
				return missionIdExtraNormalGuy == masterDataManager.questWork.SelectMissionId;
			}
			case BattleManager.QUEST_TYPE.AVALON_WAR:
				return UIAvalonWar.IsAppearIdo(masterDataManager.questWork.SelectQuestId);
			}
			return false;
		}
	}

	/// <summary>
	/// True when the current boss's raid id equals RAID_ID_IDO, checked for story and Avalon War
	/// quests only; any missing start data or an empty action list gives false rather than an
	/// error.
	/// </summary>
	public bool IsBossIdo
	{
		get
		{
			switch (this.questType)
			{
			case BattleManager.QUEST_TYPE.STORY:
			{
				uStoryQuestBossStart storyQuestBossStart = masterDataManager.Instance.StoryQuestBossStart;
				if (storyQuestBossStart == null)
				{
					return false;
				}
				uStoryQuestBossStartInfo storyQuestStageBoss = storyQuestBossStart.storyQuestStageBoss;
				if (storyQuestStageBoss == null)
				{
					return false;
				}
				return storyQuestStageBoss.raidbossId == BattleManager.RAID_ID_IDO;
			}
			case BattleManager.QUEST_TYPE.AVALON_WAR:
			{
				if (this.m_questExecutionData == null)
				{
					return false;
				}
				if (this.m_questExecutionData.action == null || this.m_questExecutionData.action.Count <= 0)
				{
					return false;
				}
				return this.m_questExecutionData.action[0].bossId == BattleManager.RAID_ID_IDO;
			}
			}
			return false;
		}
	}

	/// <summary>
	/// Plays the Ido win scene as a fixed timeline of TIME_PLAY_IDO_* waits, then marks the battle
	/// as won and starts co_EndBossBattle. Unlike DieAreaBoss it does not change Time.timeScale or
	/// call SetDeath on the boss.
	/// </summary>
	private IEnumerator PlayIdoFinish()
	{
		yield return new WaitForSeconds(this.TIME_PLAY_IDO_START);
		SoundManager.SeStagingPlay(masterDataManager.Instance.MessageForKey("SE_NAME_IDO_WAVE"), 1f, false);
		yield return new WaitForSeconds(0.1f);
		this.ExtraObject.transform.localScale = this.MyCharacter.transform.localScale;
		this.ExtraObject.gameObject.SetActive(true);
		this.ExtraObject.SetExtendMotion("lose_lp", null, 0f, false);
		this.BossObject.PlayEffectImpact();
		// The player's slide to X 5 lasts WAVE plus COUNTER_DAMAGED seconds, matching the two
		// waits that follow, so it ends just as the lose loop starts.
		float time = this.TIME_PLAY_IDO_FINISH_WAVE + this.TIME_PLAY_IDO_FINISH_COUNTER_DAMAGED;
		RsiTween.MoveToX(this.MyCharacter.gameObject, 5f, time, 0f, iTween.EaseType.easeInOutCubic, null);
		this.MyCharacter.PlayEffectFootSmake();
		yield return new WaitForSeconds(this.TIME_PLAY_IDO_FINISH_WAVE);
		this.BossObject.SetExtendMotion("lose", "lose_lp", this.TIME_PLAY_IDO_FINISH_COUNTER, false);
		this.MyCharacter.SetExtendMotion("damage_00_lp", null, 0f, false);
		yield return new WaitForSeconds(this.TIME_PLAY_IDO_FINISH_COUNTER_DAMAGED);
		this.MyCharacter.SetExtendMotion("lose_lp", null, 0f, false);
		yield return new WaitForSeconds(this.TIME_PLAY_IDO_FINISH_COUNTER_GUY_WHITE_OUT_ON);
		this.MyCharacter.PlayEffectChangeEnd();
		SoundManager.SeStagingPlay(masterDataManager.Instance.MessageForKey("SE_NAME_IDO_CHANGE_END"), 1f, false);
		yield return new WaitForSeconds(this.TIME_PLAY_IDO_FINISH_COUNTER_GUY_WHITE_OUT_OFF);
		// The extra is placed 9 units left of and 5.22 units above the player right before the
		// player is hidden.
		this.ExtraObject.transform.localPosition = new UnityEngine.Vector3(this.MyCharacter.transform.localPosition.x - 9f, this.MyCharacter.transform.localPosition.y + 5.22f, 0f);
		this.MyCharacter.HidePlayer();
		yield return new WaitForSeconds(this.TIME_PLAY_IDO_FINISH_COUNTER_IDO_WIN);
		this.BossObject.SetExtendMotion("win", "win_lp", this.TIME_PLAY_IDO_FINISH_COUNTER_IDO_WIN_MOTION, false);
		SoundManager.SeStagingPlay(masterDataManager.Instance.MessageForKey("SE_NAME_IDO_KIME"), 1f, false);
		yield return new WaitForSeconds(this.TIME_PLAY_IDO_FINISH_COUNTER_IDO_WIN_MOTION);
		UIButtonTween.EnableGlobalBlock = true;
		masterDataManager.questWork.IsBossBattleWin = true;
		RsUtil.StartCoroutineSafe(this, this.co_EndBossBattle());
		yield break;
	}

	/// <summary>
	/// Logs the card appearance to both the debug log and the illegal-turn log, then starts
	/// co_CardAppear without waiting for it.
	/// </summary>
	private void CardAppear()
	{
		QuestDebugLog(">@>@>@>@> CardAppear");
		AddLogForIlligalTurn("CardAppear");
		RsUtil.StartCoroutineSafe(this, co_CardAppear());
	}
}
