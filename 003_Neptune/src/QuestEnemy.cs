/*
 * Drives one enemy piece in a quest battle. The piece can be a regular enemy, a mine item, a door
 * object (both marked by reserved EnemyId values) or an egg. Init loads the Spine avatar for its
 * kind, sets the scale from master data, and sizes the BoxCollider by the player character's
 * range. It then calls callbackInit once. OnUpdate is a per-frame state machine: RUN_TO_PLAYER
 * walks to a stop x, DAMAGE fades and knocks the piece back before it dies, and ESCAPE waits for
 * an egg coroutine before fading out. SetDamage chooses between DAMAGE and ESCAPE, and Reset
 * reuses the collider and position stored by Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// <see cref="QuestEnemy"/>
/// </summary>
public class QuestEnemy : QuestTurnObject
{
	[SerializeField]
	private ParticleActivation m_effectObj = null;                  // エフェクト
	[SerializeField]
	private ParticleSystem breakOreEffectNear;                      // 採掘壊れる（ニア）
	[SerializeField]
	private ParticleSystem breakOreEffectFar;                      // 採掘壊れる（ファー）
	[SerializeField]
	private ParticleSystem breakOrpsEffectNear;                    // 納品壊れる（ニア）
	[SerializeField]
	private ParticleSystem breakOrpsEffectFar;                      // 納品壊れる（ファー）
	[SerializeField]
	private GameObject eggDamageEffect;
	[SerializeField]
	private GameObject eggBarrierEffect;

	public int Exp;
	public int Mana;
	public int Extra;
	public bool IsEgg;
	public bool IsEggWin;
	/// <summary>
	/// Set by the egg escape and lose coroutines after their wait; the ESCAPE branch of OnUpdate
	/// does nothing until it is true, and clears it when the egg dies.
	/// </summary>
	private bool isEggNext = false;
	public Action effectCallback;	// 演出終了時コールバック
	public float AdjustPopX;
	public bool IsFirst;			// 先制攻撃かどうか
	public bool IsProduction;		// 演出中かどうか（自分のコマの演出中に移動しないようにするための一時フラグ）

	public int EnemyId = -1;
	/// <summary>
	/// Chosen in SetDamage; it selects the knockback in the DAMAGE branch, and for eggs ESCAPE
	/// makes the fade-out instant.
	/// </summary>
	private DAMAGE_MOTION damageMotion;
	private BoxCollider m_collider = null;		//CLUB #25348 ロトリやハデキンにヒットしない問題修正
	/// <summary>
	/// PopPoint as stored by Init; Reset rebuilds PopPoint from it plus AdjustPopX, so each reset
	/// applies the offset once.
	/// </summary>
	private Vector3 m_basePopPos;
	public bool IsDamaged = false;
	/// <summary>
	/// <fiel>isSuperNear</fiel>
	/// 10/13 Ver0.24.0対応
	/// </summary>
	private bool isSuperNear = false;
	// CLUB #8981 初期化完了
	public Action callbackInit;

	/// <summary>
	/// Items and doors are told apart only by these reserved EnemyId values; any other id is a
	/// regular enemy.
	/// </summary>
	public bool IsItem { get { return (EnemyId == MINE_ENEMY_ID); } }
	private const string MINE_ITEM_PATH = "Spine/PlaneItem/PlaneItem_SkeletonData";		// Enemyでこんなやり方は良くないな・・・
	public bool IsOrps { get { return (EnemyId == DOOR_ENEMY_ID); } }
	private const string DOOR_ITEM_PATH = "Spine/PlaneItem_02/PlaneItem_02_SkeletonData";

	public const int MINE_ENEMY_ID = 9997;
	public const int DOOR_ENEMY_ID = 9998;

	public enum DAMAGE_MOTION
	{
		NORMAL = 0,
		CRITICAL_UP = 1,
		CRITICAL_SIDE = 2,
		CLEAN_HIT = 3,
		ESCAPE = 4,
	}

	/// <summary>
	/// 初期位置
	/// </summary>
	private void InitPosition()
	{
		transform.localPosition = PopPoint;
	}

    /// <summary>
    /// 初期化
    /// </summary>
    /// <returns></returns>
	public override IEnumerator Init()
	{
		InitPosition();
		IsDamaged = false;

		yield return null;

		// CLUB #8981
		if (IsEgg)
		{
			// The egg id comes from the first action of the current metal rush data, and its
			// JobAvatarId replaces EnemyId, so later EnemyId checks see the avatar id.
			int eggid = masterDataManager.Instance.MetalRushExecutionData.action[0].egg.eggId;
			MetalRushEggData eggData = masterDataManager.Instance.GetMetalRushEggData( eggid );
			// エネミー設定
			gameObject.SetActive( true );
			EnemyId = eggData.JobAvatarId;
			yield return RsUtil.StartCoroutineSafe( this, SetAvatar( eggData.JobAvatarId, false, false ) );
			SetSkeletonAnimation( "idle_lp" );
			// Eggs use a fixed 60, a local scale of 0.6, instead of the master-data scale.
			float scale = 60.0f;
			this.transform.localScale = new Vector3( scale / 100, scale / 100, scale / 100 );

			eggDamageEffect.SetActive( false );
			eggBarrierEffect.SetActive( false );
		}
		else
		{
			if (!IsItem && !IsOrps)
			{
				// Regular avatars are offset by 40000, e.g. enemy 123 loads avatar 40123.
				int jobAvatarId = EnemyId + 40000;
				// エネミー設定
				gameObject.SetActive( true );
				yield return RsUtil.StartCoroutineSafe( this, SetAvatar( jobAvatarId, false, false ) );
			}
			else if (IsItem)
			{
				gameObject.SetActive( true );
				yield return RsUtil.StartCoroutineSafe(this, SetAvatar( MINE_ENEMY_ID, true, false));
				SetSkeletonAnimation("idle_lp");
			}
			else
			{
				gameObject.SetActive(true);
				// Doors load the same MINE_ENEMY_ID avatar as items, differing only in the third
				// SetAvatar flag.
				yield return RsUtil.StartCoroutineSafe(this, SetAvatar(MINE_ENEMY_ID, false, true));
				SetSkeletonAnimation("idle_lp");
			}
			// Master-data scale is a percentage; zero or negative falls back to 60, and 80 gives a
			// local scale of 0.8.
			float scale = masterDataManager.Instance.GetEnemyScale( EnemyId );
			if( scale <= 0.0f )
			{
				scale = 60.0f;
			}

			this.transform.localScale = new Vector3( scale / 100, scale / 100, scale / 100 );
		}

		// Full opacity, because DAMAGE and ESCAPE fade the skeleton alpha toward zero.
		skeletonAnim.skeleton.A = 1;
		m_basePopPos = PopPoint;

		// behaviourの有効化
		m_collider = gameObject.GetComponent<BoxCollider>();	//CLUB #25348
		while( m_collider == null )
		{
			yield return null;
		}

		m_collider.enabled = true;

        /// <summary>
        /// <fiel>isSuperNear</fiel>
        /// 10/13 Ver0.24.0対応
        /// </summary>
       isSuperNear = BattleManager.Instance.IsMyCharacterSuperNear();

        // Collider sizing uses m_collider, so it must follow the lookup above.
        SetColliderSize();

		SetIdle();

		// Unless flagged as in production, the piece is put into the die state right after setup.
		if(!IsProduction)
		{
			SetDie();
		}

		// CLUB #8981
		if (null != callbackInit)
		{
			RsUtil.Call(callbackInit);
			callbackInit = null;
		}
	}

    /// <summary>
    /// コライダーサイズをセット
    /// </summary>
	private void SetColliderSize()
	{
		float scale;
		if (IsEgg)
		{
			scale = 60.0f;
		}
		else
		{
			scale = masterDataManager.Instance.GetEnemyScale(EnemyId);

			if (scale <= 0.0f)
			{
				scale = 60.0f;
			}
		}

		Vector3 defaultColSize = new Vector3(15.0f, 15.0f, 20.0f);
		// scaleBase undoes the transform's scale/100, so the collider's world size depends only on
		// the range factors below, not on the enemy's scale.
		float scaleBase = 100.0f / scale;
		float scaleBase_first = 1.0f;
		float scaleBase_spd = 1.0f;

		// Far range also gets the 1.3 factor when this is not a first strike.
		if (IsFirst || BattleManager.Instance.IsMyCharacterFarRange())
		{
			scaleBase_first = 1.3f;
		}
		
		// Only one range factor applies, checked middle, far, then near; if none matches it stays
		// 1.0.
		if (BattleManager.Instance.IsMyCharacterMiddleRange())
		{
			scaleBase_spd = 1.25f;
		}
		else if (BattleManager.Instance.IsMyCharacterFarRange())
		{
			scaleBase_spd = 2.5f;
		}
		else if (BattleManager.Instance.IsMyCharacterNearRange())
		{
			scaleBase_spd = 0.7f;
		}

		// Example, scale 60 at far range: 15 × 1.667 × 1.3 × 2.5 ≈ 81.25.
		float xScale = defaultColSize.x * scaleBase * scaleBase_first * scaleBase_spd;
		float rangeScale = scaleBase * scaleBase_first * scaleBase_spd;
	
		// 相手が自分よりも大きい時に先制攻撃無!のコライダバグ回避 #51284
		if (this.IsFirst && xScale < 60.0f && !BattleManager.Instance.IsMyCharacterSuperNear())
		{
			xScale = 60.0f;
		}
		
		// Only the width carries the range factors; height and depth just undo the scale.
		m_collider.size = new Vector3(xScale, defaultColSize.y * scaleBase, defaultColSize.z * scaleBase);

		/// <summary>
		/// 10/13 Ver0.24.0対応
		/// スーパーニアと通常ニアが困っていたので回避
		/// </summary>
		if (!IsFirst && BattleManager.Instance.IsMyCharacterSuperNear())
		{
			// Super-near without a first strike uses a fixed center instead of the range-based
			// one.
			m_collider.center = new Vector3(-10.0f, 0.0f, 0.0f);
		}
		else
		{
			float cx = defaultColSize.x * rangeScale / 3 * -1;		// 陰影等でタッチ判定が広くなってしまうため、拡大率は除外（3分割で良い目安に）＋優先順はキャラ＞エネミー
			// The center shifts left by a third of the range-scaled width, at least 10; e.g. near
			// range, scale 60, no first strike: 15 × 1.167 / 3 ≈ 5.8 is clamped to -10, while far
			// range gives about -27.
			if (cx > -10.0f) { cx = -10.0f; }
			m_collider.center = new Vector3(cx, 0.0f, 0.0f);
		}
	}

    /// <summary>
    /// リセット
    /// </summary>
	public new void Reset()
	{
		// Hides the base Reset and uses m_collider and m_basePopPos, so it needs a completed Init
		// first.
		state = STATE.NONE;

		if (skeletonAnim != null)
		{
			skeletonAnim.Reset();
		}

		IsDamaged = false;

		PopPoint = m_basePopPos;
		PopPoint.x += AdjustPopX;
		base.transform.localPosition = PopPoint;

		skeletonAnim.skeleton.A = 1;
		m_collider.enabled = true;

		SetColliderSize();
		SetEffect( true );
		// Started as a coroutine so the shadow clip gets one frame before idle.
		RsUtil.StartCoroutineSafe(this, animationInit());
	}
	
	private IEnumerator animationInit()
	{
		// Regular enemies show opacity_shadow for one frame before SetIdle switches to idle_lp;
		// items and doors go straight to the base idle.
		if (!this.IsItem && !this.IsOrps)
		{
			this.skeletonAnim.state.ClearTrack(0);
			this.skeletonAnim.state.SetAnimation(0, "opacity_shadow", false);
		}

		yield return null;
		
		SetIdle();
	}
	
	public override void SetIdle()
	{
		LogHelper.Log(">@>@>@>@> ===== SetIdle");
		// Items and doors keep their current clip; only regular enemies switch to idle_lp.
		if (!this.IsItem && !this.IsOrps)
		{
			SetSkeletonAnimation("idle_lp");
		}
		base.SetIdle();
	}

    /// <summary>
    /// 歩く（画面外から敵が入ってくる）
    /// </summary>
	public override void SetRunIn()
	{
		// Eggs do not walk: they play their appear clip in state IDLE and jump to StopPointX one
		// frame later.
		if (IsEgg)
		{
			if (!this.gameObject.activeSelf)
			{
				this.gameObject.SetActive(true);
			}
			state = STATE.IDLE;
			RsUtil.StartCoroutineSafe(this, co_SetEggWalkIn());
		}
		else
		{
			base.SetRunIn();
			// Here AdjustPopX is added to the current PopPoint after the base run-in.
			PopPoint.x += AdjustPopX;
			base.transform.localPosition = PopPoint;
			if (!this.gameObject.activeSelf)
			{
				this.gameObject.SetActive(true);
			}
			RsUtil.StartCoroutineSafe(this, setRunIn());
		}
	}

	public virtual void SetRunInPlay()
	{
		_SetRunInPlay();		// CLUB #53304 右端辺りに来ると不死身になる問題の対処
		if(!this.gameObject.activeSelf)
		{
			this.gameObject.SetActive(true);
		}
		SetSkeletonAnimation("attack_01");
	}

    /// <summary>
    /// 歩きセット
    /// </summary>
    /// <returns></returns>
	private IEnumerator setRunIn()
	{
		LogHelper.Log(">@>@>@>@> ===== setRunIn");
		// Items and doors play no run animation; for them the coroutine ends at once.
		if (!this.IsItem && !this.IsOrps)
		{
			this.skeletonAnim.state.ClearTrack(0);
			this.skeletonAnim.state.SetAnimation(0, "opacity_shadow", false);

			// 1フレ遅らせる。
			// アニメーション不具合・・・。瞬間移動してしまう。
			yield return null;

			SetSkeletonAnimation("attack_01");
		}
	}

    /// <summary>
    /// たまごの歩きセット
    /// </summary>
    /// <returns></returns>
	private IEnumerator co_SetEggWalkIn()
	{
		skeletonAnim.state.ClearTrack(0);
		SetSkeletonAnimation("appear_1st",false);
		yield return null;

		//最初から進んでくるのではなく、出てきたらすぐに目的座標に移動させる。
		transform.localPosition = new Vector3(StopPointX, transform.localPosition.y, transform.localPosition.z);
		SetSkeletonAnimation("idle_lp", true, false);
	}

	//==========================================
	// 味方側に向かって歩く処理
	//==========================================
	private float timeRunToPlayer = 0.0f;
	/// <summary>
	/// <fiel>criticalPosValue</fiel>
	/// 10/13 Ver0.24.0対応
	/// </summary>
	float criticalPosValue;
	/// <summary>
	/// True after more than one second in RUN_TO_PLAYER, counted by OnUpdate since SetRunToPlayer.
	/// </summary>
	public bool IsTimeOverRunToPlayer() { return timeRunToPlayer > 1.0f; }
	public void SetRunToPlayer()
	{
		LogHelper.Log(">@>@>@>@> ===== SetRunToPlayer : " + gameObject.name);

		timeRunToPlayer = 0.0f;
		state = STATE.RUN_TO_PLAYER;

		// Eggs enter RUN_TO_PLAYER without a run animation.
		if (!IsEgg)
		{
			// 走る
			RsUtil.StartCoroutineSafe(this, setRunIn());
		}
	}

    /// <summary>
    /// Update
    /// </summary>
	protected override void OnUpdate()
	{
		switch (state)
		{
			case STATE.RUN_TO_PLAYER:
				// Stop x is 1.5 by default, -1.5 when super-near, and -5.0 on a first strike,
				// which overrides super-near.
				float StopPositionX = 1.5f;
				if (this.isSuperNear)
				{
					StopPositionX = -1.5f;
				}
				if (IsFirst)
				{
					StopPositionX = -5.0f;
				}

				timeRunToPlayer += Time.deltaTime;
				// The piece moves only while x is past the stop point; the timer runs regardless.
				if (transform.localPosition.x > StopPositionX)
				{
					transform.localPosition += MoveSpeed * Time.deltaTime * speedValue;
				}
				break;

			case STATE.DAMAGE:
				// Alpha drops 0.05 per frame, so a fully visible enemy fades in about 20 frames
				// before dying.
				if (skeletonAnim.skeleton.A <= 0.01f)
				{
					if (TutorialManager.Instance.IsTutorial)
					{
						TutorialBattleManager.Instance.EnemyDie(this);
					}
					else
					{
						// Outside the tutorial, death goes through SetDieCo, which dies only if
						// the state is still DAMAGE.
						RsUtil.StartCoroutineSafe(this, SetDieCo());
					}
				}
				else
				{
					skeletonAnim.skeleton.A -= 0.05f;

					// Per-frame knockback; critical motions scale it by criticalPosValue, which
					// SetDamage's tween moves from first to last speed. CLEAN_HIT and ESCAPE fade
					// without moving.
					switch (damageMotion)
					{
						case DAMAGE_MOTION.NORMAL:
							RsUtil.AddLocalPos( transform, 0.2f, 0.25f );
							break;

						case DAMAGE_MOTION.CRITICAL_SIDE:
							RsUtil.AddLocalPos( transform, 0.2f * criticalPosValue, 0.12f * criticalPosValue );
							break;

						case DAMAGE_MOTION.CRITICAL_UP:
							RsUtil.AddLocalPos( transform, 0.2f * criticalPosValue, 0.25f * criticalPosValue );
							break;
					}
				}
				break;

			case STATE.ESCAPE:
				// Nothing happens until an egg coroutine sets isEggNext, 3 seconds after
				// SetDamage.
				if (isEggNext)
				{
					// A winning egg vanishes at once; a losing egg fades at 0.05 per frame.
					if (damageMotion == DAMAGE_MOTION.ESCAPE)
					{
						skeletonAnim.skeleton.A = 0;
					}
					if (skeletonAnim.skeleton.A <= 0.01f)
					{
						skeletonAnim.skeleton.A = 0;
						isEggNext = false;
						SetDie();
					}
					else
					{
						skeletonAnim.skeleton.A -= 0.05f;
					}
				}
				break;
		}

		base.OnUpdate();
	}

    /// <summary>
    /// ダメージ
    /// </summary>
    /// <param name="motion"></param>
    public void SetDamage(DAMAGE_MOTION motion)
	{
		damageMotion = motion;
		// The collider goes off first so a dying piece cannot be hit again; Reset turns it back
		// on.
		m_collider.enabled = false;

		if (IsEgg)
		{
			state = STATE.ESCAPE;
			// For eggs the passed motion is replaced: ESCAPE when the egg wins, NORMAL when it
			// loses.
			if (IsEggWin)
			{
				damageMotion = DAMAGE_MOTION.ESCAPE;
				StartCoroutine_Auto(co_SetEggEscape());
			}
			else
			{
				damageMotion = DAMAGE_MOTION.NORMAL;
				StartCoroutine_Auto(co_SetEggDie());
			}
		}
		else
		{
			state = STATE.DAMAGE;
			if (!this.IsItem && !this.IsOrps)
			{
				SetSkeletonAnimation("damage_lp");
			}
			else if (this.IsItem)
			{
				SetSkeletonAnimation("damage_lp");
				if (BattleManager.Instance.questType == BattleManager.QUEST_TYPE.MINE)
				{
					// The break effect plays only when the quest type matches the piece kind, and
					// is started by coroutine name.
					RsUtil.StartCoroutineSafe(this, "PlayOreShotEffect", null);
				}
			}
			else
			{
				SetSkeletonAnimation("damage_lp");
				if (BattleManager.Instance.questType == BattleManager.QUEST_TYPE.DOOR)
				{
					RsUtil.StartCoroutineSafe(this, "PlayOrpsShotEffect", null);
				}
			}

			if (motion != DAMAGE_MOTION.NORMAL)
			{
				//ATK補正値
				float keisuFinishAttackFirstSpeed = BattleManager.Instance.KEISU_FINISH_ATTACK_FIRST_SPEED;//初速
				criticalPosValue = keisuFinishAttackFirstSpeed;
				float keisuFinishAttackLastSpeed = BattleManager.Instance.KEISU_FINISH_ATTACK_LAST_SPEED;	//終速
				float keisuFinishAttackTime = BattleManager.Instance.KEISU_FINISH_ATTACK_TIME;		//速度変化時間
				// Each tweened value reaches criticalPosValue through OnUpdateFinishAttack.
				RsiTween.ValueTo(gameObject, OnUpdateFinishAttack, keisuFinishAttackFirstSpeed, keisuFinishAttackLastSpeed, keisuFinishAttackTime, iTween.EaseType.easeInQuart, 0.0f);
			}
		}
	}

	private IEnumerator co_SetEggEscape()
	{
		eggBarrierEffect.SetActive(true);
		SetSkeletonAnimation("damage_lp");

		// Egg win: 1 s of damage with the barrier, then 2 s of escape before OnUpdate may remove
		// it.
		yield return new WaitForSeconds(1);

		SetSkeletonAnimation("escape_lp", false, false);

		yield return new WaitForSeconds(2);

		isEggNext = true;
	}

	private IEnumerator co_SetEggDie()
	{
		eggDamageEffect.SetActive(true);
		SetSkeletonAnimation("lose", false);

		yield return new WaitForSeconds(3);

		isEggNext = true;
	}

	private void OnUpdateFinishAttack(float value)
	{
		criticalPosValue = value;
	}

	private IEnumerator PlayOreShotEffect()
	{
		ParticleSystem effect = null;
		// Only near and far ranges have an effect; any other range plays nothing.
		if (BattleManager.Instance.IsMyCharacterNearRange())
		{
			effect = this.breakOreEffectNear;
		}
		else if (BattleManager.Instance.IsMyCharacterFarRange())
		{
			effect = this.breakOreEffectFar;
		}
		if (effect == null)
		{
			yield break;
		}
		effect.gameObject.SetActive(true);
		// The effect stays on for its start lifetime, then is hidden for the next hit.
		yield return new WaitForSeconds(effect.startLifetime);
		effect.gameObject.SetActive(false);
	}

	private IEnumerator PlayOrpsShotEffect()
	{
		ParticleSystem effect = null;
		if (BattleManager.Instance.IsMyCharacterNearRange())
		{
			effect = this.breakOrpsEffectNear;
		}
		else if (BattleManager.Instance.IsMyCharacterFarRange())
		{
			effect = this.breakOrpsEffectFar;
		}
		if (effect == null)
		{
			yield break;
		}
		effect.gameObject.SetActive(true);
		yield return new WaitForSeconds(effect.startLifetime);
		effect.gameObject.SetActive(false);
	}

	public void SetHitEffect()
	{
		state = STATE.HIT;
	}

	public void SetEffect( bool flag ) {
        // The effect object is optional; without one this does nothing.
        if (m_effectObj)
        {
            m_effectObj.SetActivate(flag);
		}
	}

	private IEnumerator SetDieCo()
	{
		// Position and run animation are reset, then after four frames the base death applies only
		// if the state is still DAMAGE.
		InitPosition();
		RsUtil.StartCoroutineSafe( this, setRunIn() );
		yield return null;
		yield return null;
		yield return null;
		yield return null;

		if( state == STATE.DAMAGE )
		{
			base.SetDie();
		}
	}

    /// <summary>
    /// 消えていれば死んでいる事にする
    /// </summary>
    /// <returns></returns>
	public bool IsDie()
	{
		// 静的状態で死んでいたら死んでいる事にする
		// ※ updateで消えると対戦での反撃があったときに反撃がすり抜けてしまう
		if( state == STATE.DIE )
		{
			return true;
		}
		// A deactivated piece also counts as dead, whatever its state.
		if( !gameObject.activeInHierarchy )
		{
			return true;
		}
		return false;
	}
}
