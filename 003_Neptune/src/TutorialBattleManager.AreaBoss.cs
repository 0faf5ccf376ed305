/*
 * Runs the boss-battle part of the tutorial quest and the recovery and treasure-card steps around
 * it. StartAreaBossAppear runs once and starts co_StartAreaBossAppear, which plays the hit and
 * appear effects, starts co_AreaBossCreate, waits for any pending boss sub-tutorial talk and then
 * picks the damage effect name. BossAppearEnd builds the attack UI, PlayerBossAttack lowers the
 * boss HP on each attack, and the killing blow goes through DieAreaBoss and co_EndBossBattle to
 * report the win and clear the quest. IsNewAPI chooses between the m_questExecutionData path and
 * the older questMissionStartData path at several steps. Fields such as isAlreadyBossAppear,
 * m_isFirstBBBtnPush, m_ptclMagicB and addGoldMedal carry state between these calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// クエスト管理クラス
/// </summary>
public partial class TutorialBattleManager : RsSingleton<TutorialBattleManager>
{
    /// <summary>
    /// Gives callers the quest execution data that BossHpMax, BossManaForOneAttack and the new-API
    /// branches read from.
    /// </summary>
    public uQuestExecutionDataBase GetExecData()
	{
		return m_questExecutionData;
	}
	/// <summary>
	/// Returns true for seven quest types, which use m_questExecutionData; every other type takes
	/// the older path built on questMissionStartData and RequestBossBattleStart.
	/// </summary>
	public bool IsNewAPI()
	{
		switch (questType)
		{
		case QUEST_TYPE.WORLD:
		case QUEST_TYPE.FULLMOON:
		case QUEST_TYPE.JOKERHOUSE:
		case QUEST_TYPE.ERRAND:
		case QUEST_TYPE.DOOR:
		case QUEST_TYPE.MINE:
		case QUEST_TYPE.MINE_BEFORE:
			return true;

		default:
			return false;
		}
	}

	/// <summary>
	/// Runs every frame and keeps the field and quest UI scroll flags in step with the player: both
	/// scroll only while the character runs and no boss battle is on.
	/// </summary>
	void Update()
	{
		if (m_fieldObj != null && MyCharacter != null && uiQuest != null)
		{
			m_fieldObj.IsScroll = uiQuest.IsScroll = (MyCharacter.IsRun() && !IsBossBattle);
		}

		// One time-over coroutine is started in each frame where IsMineTimeOver is true and
		// isMineTimeOverFlag is still false.
		if (IsMineTimeOver == true)
		{
			if (!isMineTimeOverFlag)
			{
				RsUtil.StartCoroutineSafe(this, SetStateTimeOver());
			}
		}
	}

    /// <summary>
    /// The world opening does not play here; the quest exits straight away.
    /// </summary>
    void StartWorldOp()
    {
		ExitQuest();
    }

    /// <summary>
    /// ワールドクエストオープニング終了した
    /// </summary>
    void EndWorldOp()
    {

    }

    /// <summary>
    /// 止めるポイント
    /// </summary>
    public void TurnObjectStopPoint()
    {
		SetStateAppear();
    }

    /// <summary>
    /// IsDamaged makes the hit register once per enemy, and later calls for the same enemy do
    /// nothing until something else clears the flag.
    /// </summary>
    public void MoveEffectHit( QuestEnemy enemy, QuestEnemy.DAMAGE_MOTION motion )
    {
        if( ! enemy.IsDamaged )
        {
            QuestDebugLog(">@>@>@>@> MoveEffectHit enemy name : " + enemy.gameObject.name);
            QuestDebugLog(">@>@>@>@> MoveEffectHit enemy state : " + enemy.state);

            // isQuestFinishFlag is passed on so the character's hit reaction can depend on whether
            // the quest is finishing.
            MyCharacter.SetHitAttack( isQuestFinishFlag );
            enemy.IsDamaged = true;
        }
    }

    /// <summary>
    /// Loads the mana-drop prefab on first use and keeps it in m_manaDropPrefab, so later drops
    /// skip the asset load.
    /// </summary>
    IEnumerator co_CreateEffectManaDrop()
    {
        if (m_manaDropPrefab == null)
        {
            yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Prefab/Quest/Effect_ManaDrop_Full", (x) =>
            {
                m_manaDropPrefab = x;
            });
        }

        GameObject go = GameObject.Instantiate(m_manaDropPrefab) as GameObject;

        EffectManaDrop manaDrop = go.GetComponent<EffectManaDrop>();
        // Placed under the boss's parent with local values kept, so the drop moves in the same
        // space as the boss.
        manaDrop.transform.SetParent(BossObject.transform.parent, false);

        Vector3 _pos = BossObject.transform.position;
        // Random offset from the boss: x between -1 and 2 and y between 1 and 4 units, so repeated
        // drops spread out instead of stacking.
        _pos.x += Random.Range(-1f, 2f);
        _pos.y += Random.Range(1f, 4f);
        manaDrop.Position = _pos;

        // SetDropMove is called one frame after the object is created.
        yield return null;

        manaDrop.SetDropMove();
    }

    /// <summary>
    /// チュートリアルサブトーク
    /// </summary>
    /// <param name="Callback"></param>
    void SubTutorialTalk( System.Action Callback = null )
    {
        // アイテム紹介取得 トーク
        RsSingleton<TalkManager>.Instance.ResetCloseTalk(false);
        // The event data is set before either talk starts. AFTER_QUEST_MAIN is checked first, so
        // when both sub-tutorials are pending, only that one plays on this call.
        RsSingleton<TalkManager>.Instance.SetEventData(uiQuest.transform, "evt_talk_tutorial_001");
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_MAIN))
        {
            // When the talk closes, the sub-tutorial is marked finished through
            // AccessSubTutorialEnd, and Callback runs only after that completes.
            RsSingleton<TalkManager>.Instance.StartTalk(
            "TALK_SUB_QUEST_MAIN_001",
            (x) =>
            {
                TutorialManager.SUB_TUTORIAL_ID SubId = TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_MAIN;
                RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(SubId, () =>
                    {
                        if (Callback != null)
                        {
                            Callback();
                        }
                    }
                );
            },
            TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true);
        }
        else if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.QUEST_BOSS_FIRST))
        {
            RsSingleton<TalkManager>.Instance.StartTalk(
            "TALK_SUB_QUEST_BOSS_001",
            (x) =>
            {
                TutorialManager.SUB_TUTORIAL_ID SubId = TutorialManager.SUB_TUTORIAL_ID.QUEST_BOSS_FIRST;
                RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(SubId, () =>
                    {
                        if (Callback != null)
                        {
                            Callback();
                        }
                    }
                );
            },
            TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true);
        }
        else if (Callback != null)
        {
            // With no sub-tutorial pending, the callback runs at once, so callers waiting on it do
            // not stall.
            Callback();
        }
    }

    /// <summary>
    /// 敵の移動スピードを決定する
    /// </summary>
    /// <param name="_isAuto">オートかどうか</param>
    /// <returns></returns>
    public float GetEnemySpeed(bool _isAuto = false)
    {
        // The speed depends on the job type. FIGHTER and SPEED use the near constants, MAGIC and
        // MACHINE use the far ones, _isAuto picks the auto variant, and any other type keeps the
        // default of 1.
        JobAvatarData.eJobAvatarType eJobType = MyCharacter.JobAvatar.EJobAvatarType;

        float enemySpeed = 1;
        if (eJobType == JobAvatarData.eJobAvatarType.FIGHTER || eJobType == JobAvatarData.eJobAvatarType.SPEED)
        {
            if (_isAuto)
            {
                enemySpeed = ENEMY_SPEED_NEAR_JOB_AUTO;
            }
            else
            {
                enemySpeed = ENEMY_SPEED_NEAR_JOB;
            }
        }
        else if (eJobType == JobAvatarData.eJobAvatarType.MAGIC || eJobType == JobAvatarData.eJobAvatarType.MACHINE)
        {
            if (_isAuto)
            {
                enemySpeed = ENEMY_SPEED_FAR_JOB_AUTO;
            }
            else
            {
                enemySpeed = ENEMY_SPEED_FAR_JOB;
            }
        }

        return enemySpeed;
    }

    // テスト用。画面を割る。
    [ContextMenu("TestScreenBreak")]
    public void TestScreenBreak()
    {
        // Can be run from the component's Inspector context menu to play the screen-break effect
        // with no callbacks.
        ScreenBreak.Instance.Play(true, null, null, null, null);
    }

	/// <summary>
	/// The extra argument is not used; an empty entry is added to the turn log and then the
	/// extra-appear dialog opens.
	/// </summary>
	public void ExtraChaged(QuestExtra extra)
	{
        AddLogForIlligalTurn(string.Empty);
		OpenExtraAppearDialog();
	}

	/// <summary>
	/// Opens the joker dialog once the joker motion ends; the extra argument is not used.
	/// </summary>
	public void JokerMotionEnd(QuestExtra extra)
	{
		OpenJokerAppearDialog();
	}

    /// <summary>
    /// エリアボス出現に呼び出し
    /// </summary>
    /// <param name="boss"></param>
    public void BossAppearEnd( QuestBoss boss )
    {
        // Called when the boss's appear motion ends; builds the attack UI, which for near-range
        // jobs waits for the first attack button press.
        RsUtil.StartCoroutineSafe(this, co_CreateAreaBossAttackUI());
    }

    /// <summary>
    /// エリアボスが死んだ
    /// </summary>
    /// <param name="boss"></param>
    public void BossDeathEnd( QuestBoss boss )
    {
        // 時を止めていたら戻す
        Time.timeScale = 1f;
    }

    /// <summary>
    /// マナ取得
    /// </summary>
    /// <returns></returns>
    public int GetMana()
    {
        // Mana is held by the quest UI, and this class only reads and writes it there.
        return uiQuest.Mana;
    }

    /// <summary>
    /// マナ追加
    /// </summary>
    /// <param name="mana"></param>
    public void AddMana(int mana)
    {
        // Adds mana with no upper or lower limit applied here; a negative value lowers it.
        uiQuest.Mana = uiQuest.Mana + mana;
    }

    /// <summary>
    /// ゴールドメダル数取得
    /// </summary>
    /// <returns></returns>
    public int GetGoldMedal()
    {
        // Adds the owned count of user item 67 to the medals gained in this quest, for example
        // itemLife 5 plus addGoldMedal 3 gives 8. If the item record is missing, the result is 0
        // even when addGoldMedal is not zero.
        uUserItemListData user_item = masterDataManager.Instance.GetUserItem(67);
        return user_item == null ? 0 : user_item.itemLife + addGoldMedal;
    }

    /// <summary>
    /// ゴールドメダル数追加
    /// </summary>
    /// <param name="goldMedal"></param>
    public void AddGoldMedal(int goldMedal)
    {
        // Only the local counter changes; the user item record is left as it is.
        addGoldMedal += goldMedal;
    }

    /// <summary>
    /// Starts the run and waits half a second. Running is not turned off here, so whatever resumes
    /// after this coroutine must handle that.
    /// </summary>
    IEnumerator RunLittle()
    {
        MyCharacter.SetRun( true );
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Guard for the IsMyCharacter* queries, so they return false instead of throwing when the
    /// character or its job avatar is not set up yet.
    /// </summary>
    bool ValidateJobAvatar()
    {
        if (MyCharacter == null)
        {
            return false;
        }
        if (MyCharacter.JobAvatar == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// プレイヤーが爆弾玉Lv.5を持っている
    /// </summary>
    /// <returns></returns>
    public bool IsMyCharacterBomber()
    {
        return ValidateJobAvatar() && MyCharacter.JobAvatar.JobId == JobData.JOB_ID_BOMBER;
    }

    /// <summary>
    /// プレイヤーのキャラクター攻撃範囲が中距離
    /// </summary>
    /// <returns></returns>
    public bool IsMyCharacterMiddleRange()
    {
        return ValidateJobAvatar() && MyCharacter.JobAvatar.AttackRange == JobAvatarData.eAttackRange.MIDDLE;
    }
    /// <summary>
    /// True only when the job avatar's attack range is SUPER_NEAR.
    /// </summary>
    public bool IsMyCharacterSuperNear()
	{
		return ValidateJobAvatar() && MyCharacter.JobAvatar.AttackRange == JobAvatarData.eAttackRange.SUPER_NEAR;
    }

    /// <summary>
    /// プレイヤーのキャラクター攻撃範囲が遠距離
    /// </summary>
    /// <returns></returns>
    public bool IsMyCharacterFarRange()
    {
        return ValidateJobAvatar() && MyCharacter.JobAvatar.IsFar;
    }

    /// <summary>
    /// プレイヤーのキャラクター攻撃範囲が近距離
    /// </summary>
    /// <returns></returns>
    public bool IsMyCharacterNearRange()
    {
        return ValidateJobAvatar() && MyCharacter.JobAvatar.IsNear;
    }

	/// <summary>
	/// Clears the AP recovery flag and opens the AP recovery dialog on a coroutine.
	/// </summary>
	private void APEmpty()
	{
        m_isAPRecovery = false;
        AddLogForIlligalTurn(string.Empty);
		RsUtil.StartCoroutineSafe(this, co_APEmpty());
	}

	private IEnumerator co_APEmpty()
	{
		// No dialog is opened while the manager is finalizing.
		if (isFinalize == true)
		{
			yield break;
		}

		// The dialog calls OnAPRecoveryUse when AP is restored and OnEndDialogReturnHome when the
		// player chooses to go home.
		UIDialogStatusRecovery _uiDialogAE = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true, null, null);
		_uiDialogAE.IsHiddenComplete = true;

        AddLogForIlligalTurn(string.Empty);
        _uiDialogAE.BootQuest(
			UIDialogStatusRecovery.RECOVERY_STATUS_TYPE.AP,
			masterDataManager.Instance.UserStatus.playerInfo,
			true, null,
			OnAPRecoveryUse,
			OnEndDialogReturnHome, false);
	}

	private void OnAPRecoveryUse()
	{
        // isAttackSceduled is cleared both here and again just before NextTurn, so no attack
        // queued during the recovery animation survives it.
        isAttackSceduled = false;

        AddLogForIlligalTurn(string.Empty);
		RsUtil.StartCoroutineSafe(this, co_OnAPRecoveryUse());
	}

	private IEnumerator co_OnAPRecoveryUse()
	{
		// Waits until the AP bar animates to the player's current stamina before the loop sound is
		// stopped.
		yield return RsUtil.StartCoroutineSafe(this, uiQuest.PlayApRecovery(masterDataManager.Instance.UserStatus.playerInfo.stamina, false));
        uiQuest.StopLoopSe();

        // On the last turn, the mission start is requested again before play continues. For
        // example, with stepCount 5 the request fires once m_CurrentTurn reaches 4. The old API
        // compares against questMissionStartData.turn.Count - 1 instead.
        if (IsNewAPI() == true)
        {
            if (m_CurrentTurn >= m_questExecutionData.stepCount - 1)
            {
                yield return __RequestMissionStart();
            }
        }
        else
        {
            if (m_CurrentTurn >= questMissionStartData.turn.Count - 1)
            {
                yield return __RequestMissionStart();
            }
        }

        // A short run restarts movement, then the next turn begins.
        yield return RsUtil.StartCoroutineSafe(this, RunLittle());

        isAttackSceduled = false;
        AddLogForIlligalTurn(string.Empty);
        NextTurn();
	}

	private void OnEndDialogReturnHome()
	{
		OnClick_GoHome();
	}

    /// <summary>
    /// エリアボス非常線で制限されたリミット体力を取得
    /// </summary>
    public int BossHpMax
    {
        // The boss's maximum HP is a count of attacks needed to defeat it. World and full-moon
        // quests take it from the first action, story quests from the story boss start data, and
        // all other types from the quest boss start data. It is looked up again on every access.
        get
        {
            switch (questType)
            {
                case QUEST_TYPE.WORLD:
                case QUEST_TYPE.FULLMOON:
                    return m_questExecutionData.action[0].needAttackCount;

                case QUEST_TYPE.STORY:
                    return masterDataManager.Instance.StoryQuestBossStart.defeatAttackCount;

                default:
                    return masterDataManager.Instance.QuestBossBattleStart.defeatAttackCount;
            }
        }
    }

	/// <summary>
	/// ボスに一回АTTACK するごとに得られるマナの量
	/// </summary>
	public int BossManaForOneAttack
	{
		// Mana per hit comes from the first action's attackBonus, except for story quests, which
		// always give 0.
		get
        {
            switch (questType)
            {
                case QUEST_TYPE.WORLD:
                case QUEST_TYPE.FULLMOON:
                    uQuestActionData world_action = m_questExecutionData.action[0];
                    return world_action.attackBonus;
                case QUEST_TYPE.STORY:
                    return 0;
                default:
                    // The conditional returns attackBonus in both branches, so other quest types
                    // give the same value as world quests.
                    uQuestActionData sugoroku_action = m_questExecutionData.action[0];
                    return sugoroku_action.attackBonus == 0 ? 0 : sugoroku_action.attackBonus;
            }
		}
	}

	/// <summary>
	/// エリアボス出現シーケンスの開始
	/// </summary>
	private void StartAreaBossAppear()
	{
        // isAlreadyBossAppear lets the appear sequence run only once; nothing in this method
        // resets it.
        if (isAlreadyBossAppear)
        {
            return;
        }
        isAlreadyBossAppear = true;

        // isApplyButtonViewForStatus is true only while the buttons are hidden, so that this call
        // is applied and later status updates go back to normal.
        uiQuest.isApplyButtonViewForStatus = true;
        uiQuest.SetButtonActive(false, false, false);
        uiQuest.isApplyButtonViewForStatus = false;

		RsUtil.StartCoroutineSafe(this, co_StartAreaBossAppear());
	}

	/// <summary>
	/// エリアボス出現シーケンスの開始 Coroutine
	/// </summary>
	private IEnumerator co_StartAreaBossAppear()
    {
        // Waits for the player's hit effect under the boss's parent to finish before any appear
        // effects start.
        yield return RsUtil.StartCoroutineSafe(this, MyCharacter.CreateHitEffect( BossObject.transform.parent ));

        m_ptclMagicB = null;
        // Only when DamageEffectId is 2 is the magic damage B particle loaded and kept in
        // m_ptclMagicB. Otherwise the field stays null, and PlayerBossAttack uses it only under
        // the same id check.
        if( MyCharacter.JobAvatar.DamageEffectId == 2 )
        {
            yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Prefab/Quest/UIEffect_BB_MagicDamageB", (x) =>
            {
                GameObject go = GameObject.Instantiate(x) as GameObject;
                go.transform.parent = uiQuest.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(100, 200);
                m_ptclMagicB = go.GetComponent<EffectBBMagicDamage>();
                m_ptclMagicB.gameObject.SetActive(true);
                QuestDebugLog("===== ===== success");
            });
        }

        MyCharacter.SetIdleBattle2();

        // Sets the exclamation bubble's x by projecting the character's world position to the
        // screen and then into UI space, plus 0.02. Its y and z keep the prefab's values.
        GameObject go_fukidashi = RsGUIManager.CreateUI( "Animation/UIAnimationExclamation", RsGUIManager.uiCamera.gameObject );
        Vector3 _pos = go_fukidashi.transform.position;
        Vector3 screenPos = CameraObject.GetComponent<Camera>().WorldToScreenPoint(MyCharacter.transform.position);
        Vector3 worldPosition = RsGUIManager.ScreenToWorld( screenPos );
        _pos.x = worldPosition.x + 0.02f;
        go_fukidashi.transform.position = _pos;

        // Plays the banner and alert sound for story quests only.
        StartEffectStoryBossAppear();

        // ボスバトル開始API
        if (IsNewAPI() == false)
        {
            // Only the older quest types ask the server to start the boss battle; new-API quests
            // already hold their boss data in m_questExecutionData.
            yield return RequestBossBattleStart();
        }

        yield return new WaitForSeconds(0.4f);

        // Boss creation starts without being awaited, so the boss is set up while the appear
        // effect below plays.
        RsUtil.StartCoroutineSafe(this, co_AreaBossCreate());

        // Picks the appear effect. New-API quests load one only when rewardList is set, using the
        // area-boss effect on the last stage and the quest-boss effect otherwise. Older quests use
        // the stage-boss flag or m_nextStatus, and with neither no effect is loaded.
        if (questType != QUEST_TYPE.STORY)
        {
            ParticleActivation m_ptclBossAppear = null;
            if (IsNewAPI() == true)
            {
                if (m_questExecutionData.rewardList != null)
                {
                    if (UISupporter.IsLastStage(masterDataManager.questWork.SelectQuestId) == true)
                    {
                        yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Prefab/Quest/Effect_AreaBossAppear", (x) =>
                        {
                            GameObject go = GameObject.Instantiate(x) as GameObject;
                            go.name = "ptcl_AreaBossAppear";
                            go.transform.SetParent(RsGUIManager.uiCamera.transform, false);
                            go.transform.localPosition = new Vector3(go.transform.localPosition.x, 70, go.transform.localPosition.z);

                            m_ptclBossAppear = go.GetComponent<ParticleActivation>();
                        });
                    }
                    else
                    {
                        yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Prefab/Quest/Effect_QuestBossAppear", (x) =>
                        {
                            GameObject go = GameObject.Instantiate(x) as GameObject;
                            go.name = "ptcl_QuestBossAppear";
                            go.transform.SetParent(RsGUIManager.uiCamera.transform, false);
                            go.transform.localPosition = new Vector3(go.transform.localPosition.x, 70, go.transform.localPosition.z);

                            m_ptclBossAppear = go.GetComponent<ParticleActivation>();
                        });
                    }
                }
            }
            else if (questMissionStartData.stageBossBattle == 1 || m_nextStatus == uQuestMissionClearData.eNextStatus.STAGE_BOSSBATTLE)
            {
                // クエストボスの出現演出
                yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Prefab/Quest/Effect_QuestBossAppear", (x) =>
                {
                    GameObject go = GameObject.Instantiate(x) as GameObject;
                    go.name = "ptcl_QuestBossAppear";
                    go.transform.SetParent(RsGUIManager.uiCamera.transform, false);
                    go.transform.localPosition = new Vector3(go.transform.localPosition.x, 70, go.transform.localPosition.z);

                    m_ptclBossAppear = go.GetComponent<ParticleActivation>();
                });
            }
            // エリアボスの出現演出
            else if (m_nextStatus == uQuestMissionClearData.eNextStatus.AREA_BOSSBATTLE)
            {
                yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Prefab/Quest/Effect_AreaBossAppear", (x) =>
                {
                    GameObject go = GameObject.Instantiate(x) as GameObject;
                    go.name = "ptcl_AreaBossAppear";
                    go.transform.SetParent(RsGUIManager.uiCamera.transform, false);
                    go.transform.localPosition = new Vector3( go.transform.localPosition.x, 70, go.transform.localPosition.z );

                    m_ptclBossAppear = go.GetComponent<ParticleActivation>();
                });
            }
            // Waits one frame after the effect is created before it plays.
            yield return null;

            if (questType != QUEST_TYPE.STORY)
            {
                SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM028, 1.0f);
            }
            if (m_ptclBossAppear != null)
            {
                m_ptclBossAppear.PlayOneShot(true);
            }
            // Sound timing: appear, 0.25 s later fire_charge, 0.25 s later appear again, then 2 s
            // before the effect is turned off and destroyed.
            SoundManager.SeStagingPlay("appear", 1.0f);
            yield return new WaitForSeconds(0.25f);
            SoundManager.SeStagingPlay("fire_charge", 1.0f);
            yield return new WaitForSeconds(0.25f);
            SoundManager.SeStagingPlay("appear", 1.0f);

            yield return new WaitForSeconds(2.0f);
            if (m_ptclBossAppear != null)
            {
                m_ptclBossAppear.SetActivate(false);
                GameObject.Destroy(m_ptclBossAppear.gameObject);
            }
            yield return null;
            m_ptclBossAppear = null;
        }

        // When the first-boss sub-tutorial is pending, the battle start waits for the talk's
        // callback. end_wait is cleared only by that callback.
        bool end_wait = false;
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.QUEST_BOSS_FIRST))
        {
            end_wait = true;
            SubTutorialTalk(() =>
            {
                end_wait = false;
            });
        }
        while (end_wait)
        {
            yield return null;
        }

		// Runs last, once the appear effects and any tutorial talk have finished.
		StartAreaBossBattle();
	}

    /// <summary>
    /// ストーリークエストボスの場合特別な演出を表示します
    /// </summary>
    private void StartEffectStoryBossAppear()
    {
        // Non-story quests return at once and play no banner.
        if (questType != QUEST_TYPE.STORY)
        {
            return;
        }

        int storyQuestStageId = masterDataManager.questWork.SelectStageId;
        // Uses the first boss entry whose stage id matches the selected stage; its BlinkMessage
        // becomes the banner text.
        StoryQuestStageBossData storyQuestStageBossData = masterDataManager.Instance.MasterStoryQuestStageBossList.Find(x => x.StoryQuestStageId == storyQuestStageId);

        SoundManager.SePlay(SoundManager.SE_ID._quest_raid_alert, 1.0f);
        m_effectStoryBossAppear = ObjectManager.CreateEffect("Effect_StoryBossAppear", RsGUIManager.uiCamera.gameObject).GetComponent<EffectStoryBossAppear>();
        m_effectStoryBossAppear.gameObject.name = "effect_StoryBossAppear";
        m_effectStoryBossAppear.SetStoryBossAppearText(storyQuestStageBossData.BlinkMessage);
        m_effectStoryBossAppear.GetComponent<Animation>().Rewind();
        m_effectStoryBossAppear.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// エリアボス出現完了時にエリアボスバトルが開始
    /// </summary>
    private void StartAreaBossBattle()
    {
        // DamageEffectId is cast to a job type to choose the damage effect name. Values that match
        // no case leave m_nameEffect as it was.
        switch ((JobAvatarData.eJobAvatarType)MyCharacter.JobAvatar.DamageEffectId)
        {
            case JobAvatarData.eJobAvatarType.FIGHTER:
                m_nameEffect = "UIEffect_BB_SwordDamage";
                break;
            case JobAvatarData.eJobAvatarType.MAGIC:
                m_nameEffect = "UIEffect_BB_MagicDamageA";
                break;
            case JobAvatarData.eJobAvatarType.SPEED:
                m_nameEffect = "UIEffect_BB_FistDamage";
                break;
            case JobAvatarData.eJobAvatarType.MACHINE:
                m_nameEffect = "UIEffect_BB_GunDamage";
                break;
        }

        // Runs after the first switch, so these job ids replace the name chosen by damage effect.
        switch( MyCharacter.JobAvatar.JobId )
        {
            case 17:
                m_nameEffect = "Effect_Damage_Bommer01";
                break;
            case 18:
            case 12:
            case 33:
                m_nameEffect = "Effect_Damage_Lance01";
                break;
        }
    }

	private IEnumerator co_AreaBossCreate()
	{
		// エリアボス生成
		yield return null;
		// Only WORLD reads the boss id from the execution data. Full-moon quests use the stage
		// boss data here, even though BossHpMax reads their first action.
		int raidBossId;
		switch (questType)
		{
		case QUEST_TYPE.WORLD:
			raidBossId = m_questExecutionData.action[0].bossId;
			break;

		case QUEST_TYPE.STORY:
			raidBossId = masterDataManager.Instance.StoryQuestBossStart.storyQuestStageBoss.raidbossId;
			break;

		default:
			QuestStageBossData _boss_data = masterDataManager.Instance.GetQuestStageBossData(masterDataManager.questWork.SelectStageId);
			raidBossId = _boss_data.RaidbossId;
			break;
		}
		raidBossId = UISupporter.FilterRaidbossId(raidBossId);

		// The avatar id is 10000 plus the filtered raid boss id, for example 25 gives 10025. If
		// the id is 0, the result 10000 becomes 10001.
		int job_avatar_id = 10000 + raidBossId;
		if (job_avatar_id == 10000)
		{
			job_avatar_id = 10001;
		}

		// The boss object is activated before Init so that Init's coroutine can run on it.
		BossObject.gameObject.SetActive(true);
		yield return RsUtil.StartCoroutineSafe(this, BossObject.Init(job_avatar_id, CameraObject.Cam));

        // HP is set after Init, to the attack count from BossHpMax.
        BossObject.HP = BossHpMax;

        SoundManager.SeStagingPlay("appear", 1.0f);
        BossObject.SetAppear();
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        // After seven frames of the appear motion, the boss's local y is set back to 0.
        RsUtil.SetLocalY(BossObject.transform, 0);
    }

	/// <summary>
	/// エリアボスが出現完了し、バトルで必要なUI など生成
	/// </summary>
	private IEnumerator co_CreateAreaBossAttackUI()
	{
        // The boss battle UI starts without being awaited, all buttons are disabled, and the
        // player's animation runs at 1.75 times speed.
        int	hpMax = BossHpMax;

		// ボスバトル用UIの表示開始
        RsUtil.StartCoroutineSafe(this, uiQuest.SetBossBattleUI());

		// ボタンの表示切替
        // ボスバトル開始
        uiQuest.DisableAllButton();
		
		// プレイヤーの走る速度を早くする
		MyCharacter.SetSkeletonAnimationTimeScale(1.75f);

        // Near-range jobs wait until m_isFirstBBBtnPush is set elsewhere by the first attack
        // press, then dash 12 units in 0.2 s and call NextBossAttack when the move ends. Other
        // jobs can attack at once.
        m_isFirstBBBtnPush = false;
        IsBossFirstAttack = true;

        MyCharacter.IsOpenNextAttack = false;
        if (MyCharacter.JobAvatar.IsNear == true)
        {
            while (m_isFirstBBBtnPush == false)
            {
                yield return null;
            }

			float moveTime = 0.2f;
			MyCharacter.SetRun(true);
            MyCharacter.DoMove(new Vector3(12, 0, 0), moveTime, 0.0f, true, new System.Action(MyCharacter.NextBossAttack), iTween.EaseType.spring);
            yield return new WaitForSeconds(moveTime);
        }
        else
        {
            MyCharacter.IsOpenNextAttack = true;
        }

        yield return new WaitForSeconds(0.1f);
        // Lifts the global button block; DieAreaBoss sets it again when the boss dies.
        UIButtonTween.EnableGlobalBlock = false;

        // IsBossFirstAttack is true only during this setup, from the start of the UI build until
        // this point.
        IsBossFirstAttack = false;
	}

	/// <summary>
	/// エリアボス死亡時の処理
	/// </summary>
	private void DieAreaBoss()
	{
        // Blocks buttons and slows time to 0.2, which makes the scaled waits in coroutines five
        // times longer in real time. BossDeathEnd sets the time scale back to 1.
        UIButtonTween.EnableGlobalBlock = true;

        // 時をスロウに
        Time.timeScale = 0.2f;

        // The win flag is stored on the quest work before the win is reported.
        masterDataManager.questWork.IsBossBattleWin = true;
		RsUtil.StartCoroutineSafe(this, co_EndBossBattle());
	}

    IEnumerator co_EndBossBattle()
    {
        // Waits one frame, starts hiding the boss UI without waiting for it, reports the win, and
        // clears the quest only after AccessBossWin completes.
        yield return null;

        RsUtil.StartCoroutineSafe(this, uiQuest.HideBossBattleUI());
        yield return AccessBossWin();
        ClearQuest();
    }

    /// <summary>
    /// プレイヤーが攻撃を行った時にボスのHP減らし、演出を行う
    /// </summary>
    /// <param name="player"></param>
    public IEnumerator PlayerBossAttack(QuestPlayer player, int attackId)
    {
        // Hits after the boss has died are ignored.
        if (IsBossDeath == true)
        {
            yield break;
        }

        MyCharacter.PlayHitEffect(new Vector3(0, 3, 0));

        QuestDebugLog("===== ===== PlayerBossAttack");

        // Same id check as the loading step, so m_ptclMagicB is only used when it was loaded. It
        // is reactivated if hidden and its emission is raised on each hit.
        if (MyCharacter.JobAvatar.DamageEffectId == 2)
        {
            QuestDebugLog("===== ===== MAGIC");
            if (m_ptclMagicB.gameObject.activeSelf == false)
            {
                QuestDebugLog("===== ===== MAGIC ON");
                m_ptclMagicB.gameObject.SetActive(true);
            }

            m_ptclMagicB.StartPtcl();
            m_ptclMagicB.AddEmissionRate();
        }

        // Bomber attacks wait 0.5 s before damage lands, or 0.55 s when attackId is 1.
        if (RsSingleton<BattleManager>.Instance.IsMyCharacterBomber())
        {
            float time = 0.5f;
            if (attackId == 1)
            {
                time = 0.55f;
            }
            yield return new WaitForSeconds(time);
        }

        // ボスの体力を減らす。
        int addMana = BossManaForOneAttack;
        // Mana is added only when the per-hit bonus is positive; story quests and a zero bonus add
        // none.
        if (addMana > 0)
        {
            uiQuest.AddMana(addMana, false);
        }

		// A mana-drop effect spawns on every hit, including a bonus of zero.
		RsUtil.StartCoroutineSafe(this, co_CreateEffectManaDrop());

        // When SetDamage returns true, the boss is treated as defeated: the magic particle stops
        // and the death sequence runs.
        if (BossObject.SetDamage())
        {
            if (m_ptclMagicB != null)
            {
                m_ptclMagicB.EndPtcl();
            }

            BossObject.SetDeath();
            DieAreaBoss();
        }

        // The HP bar is updated on every hit, including the killing blow.
        uiQuest.SetBossHp(BossObject.HP, BossHpMax);
    }

    #region BetaMethods

    /// <summary>
    /// お宝発見時（カードを出現させます）
    /// </summary>
    private void CardAppear()
    {
        //チュートリアル宝発見終了STEP保存
        TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.QUEST_ITEM);

        // Each step adds its name to the turn log, which makes the order of these calls traceable.
        QuestDebugLog(">@>@>@>@> CardAppear");

        AddLogForIlligalTurn("CardAppear");

        RsUtil.StartCoroutineSafe(this, co_CardAppear());
    }

    /// <summary>
    /// お宝発見時（カードを出現させます）
    /// </summary>
    private IEnumerator co_CardAppear()
    {
        // isMiddleResultAfter is set before the one-frame wait; isFinishAPICard is reset after it,
        // so the card API can report that it has finished.
        isMiddleResultAfter = true;
        yield return null;
        isFinishAPICard = false;

        AddLogForIlligalTurn("co_CardAppear");
        // AP_FAR and BP_FAR play the recovery presentation; any other result opens the item
        // selection dialog.
        switch (GetMiddleResult())
        {
            case UIScreenTutorialQuestBattle.TOGGLE_MIDDLE_RESULT.AP_FAR:
                RsUtil.StartCoroutineSafe(this, PlayMiddleResultAp());
                break;
            case UIScreenTutorialQuestBattle.TOGGLE_MIDDLE_RESULT.BP_FAR:
                RsUtil.StartCoroutineSafe(this, PlayMiddleResultBp());
                break;
            default:
                OpenGetItemDialog();
                break;
        }
    }

    /// <summary>
    /// アイテム選択ダイアログを開きます
    /// </summary>
    private void OpenGetItemDialog()
    {
        // No dialog is opened once the manager is finalizing.
        if (isFinalize == true)
        {
            return;
        }
        AddLogForIlligalTurn("OpenGetItemDialog");
        RsUtil.StartCoroutineSafe(this, co_CreateCardSelectUI());
    }

    /// <summary>
    /// AP回復結果演出再生
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayMiddleResultAp()
    {
        // Only the first quest action is read; its extend reward id is saved to quest work.
        uQuestActionData action = CardObject.QuestAction[0];
        int assetNum = action.assetNum;
        masterDataManager.questWork.SelectExtendRewardId = action.extendRewardId;

        uUserStatusData playerInfo = masterDataManager.Instance.UserStatus.playerInfo;
        // Recovery is capped at the room left under the maximum. For example, staminaMax 100,
        // stamina 90 and assetNum 30 give 10, so the bar animates to 100.
        int recovery_num = Mathf.Min(playerInfo.staminaMax - playerInfo.stamina, assetNum);
        int afterAp = playerInfo.stamina + recovery_num;

        // The API wait runs alongside the animation rather than before it.
        RsUtil.StartCoroutineSafe(this, CoWaitMiddleResultAPI(false));
        yield return RsUtil.StartCoroutineSafe(this, uiQuest.PlayApToPlayer());
        RsUtil.StartCoroutineSafe(this, MyCharacter.PlayApRecovery());
        yield return RsUtil.StartCoroutineSafe(this, uiQuest.PlayApRecovery(afterAp, false));
        uiQuest.StopLoopSe();

        uiQuest.PostProcApPlayer();

        // Post-processing starts only after the AP animation and player effect steps have been
        // awaited.
        RsUtil.StartCoroutineSafe(this, PostProcMiddleResult());
    }

    /// <summary>
    /// BP回復結果演出再生
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayMiddleResultBp()
    {
        uQuestActionData action = CardObject.QuestAction[0];
        int assetNum = action.assetNum;
        masterDataManager.questWork.SelectExtendRewardId = action.extendRewardId;

        uUserStatusData playerInfo = masterDataManager.Instance.UserStatus.playerInfo;
        // Same cap as for AP, applied to BP. For example, bpMax 5, bp 3 and assetNum 1 give a
        // target of 4.
        int recovery_num = Mathf.Min(playerInfo.bpMax - playerInfo.bp, assetNum);
        int afterBp = playerInfo.bp + recovery_num;

        RsUtil.StartCoroutineSafe(this, CoWaitMiddleResultAPI(false));
        yield return RsUtil.StartCoroutineSafe(this, uiQuest.PlayBpToPlayer());
        RsUtil.StartCoroutineSafe(this, MyCharacter.PlayBpRecovery());
        yield return RsUtil.StartCoroutineSafe(this, uiQuest.PlayBpRecovery(afterBp, false));
        uiQuest.StopLoopSe();

        uiQuest.PostProcBpPlayer();

        RsUtil.StartCoroutineSafe(this, PostProcMiddleResult());
    }

    /// <summary>
    /// カード選択UI生成など
    /// </summary>
    /// <returns></returns>
    private IEnumerator co_CreateCardSelectUI()
    {
        // Checks once per frame until _cardSelect has been assigned.
        while (_cardSelect == null)
        {
            yield return null;
        }

        QuestDebugLog(">@>@>@>@> co_CreateCardSelectUI");
        // New-API quests pass OnSelectCard and the quest actions. Older quests pass neither and
        // instead hide the tutorial card pop when the selection closes.
        _cardSelect.gameObject.SetActive(true);

        AddLogForIlligalTurn("co_CreateCardSelectUI");
        // ダイアログボタンコールバックをセットする
        if (IsNewAPI() == true)
        {
            _cardSelect.Boot(CardObject.EventAction, OnSelectCard, CardObject.QuestAction, OnCloseGetItemDialog, null);
        }
        else
        {
            _cardSelect.Boot(CardObject.EventAction, null, null, OnCloseGetItemDialog, OnTutorialCardPopHide);
        }
    }

    /// <summary>
    /// カードを2枚選ぶUIを閉じる
    /// </summary>
    private void OnTutorialCardPopHide()
    {
        // ここでチュートリアルカードを非表示にする
        uiQuest.cardPop.SetActive(false);
    }

    private void OnSelectCard()
    {
        // After a card is chosen, the middle-result API is awaited with true, where the AP and BP
        // recovery paths pass false.
        RsUtil.StartCoroutineSafe(this, CoWaitMiddleResultAPI(true));
    }

    #endregion
}
