/*
 * Plays one attack's travelling and impact particles and reports hits to the battle manager, or to
 * the tutorial one while a tutorial runs. The STATE field drives it. StartMove places the effect
 * beside the character and enters MOVE. In MOVE, LateUpdate or contact with a QuestEnemy-tagged
 * collider switches to TRIGGER and calls MoveEffectHit. StartHit or PlayBossHitEffect then enters
 * HIT, and LateUpdate counts the timer down and returns the effect to NONE. For a bomber,
 * StartMove plays the hit itself and StartHit only waits for that before dealing damage.
 */
using System.Collections;
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class QuestAttackEffect : MonoBehaviour
{
	private const float LIMIT_POS_X = 5006f;

	public enum STATE
	{
		NONE,
		MOVE,
		TRIGGER,
		HIT,
		END
	}

	[SerializeField]
	private QuestAttackEffect.STATE state;

	// アタックエフェクト再生までの座標
	[SerializeField]
	private Vector3 AdjustPos = new Vector3(11.6f, 2.0f, 0);

	[SerializeField]
	private ParticleActivation MoveEffect;

	[SerializeField]
	private ParticleActivation HitEffect;

	[SerializeField]
	private ParticleActivation BossHitEffect;

	/** 攻撃座標取得用座標情報 */
	public Transform PositionObj { get { return m_positionObj; } }

	public QuestEnemy.DAMAGE_MOTION DamageMotion; // 敵がダメージを喰らったときの挙動

	[SerializeField]
	private float moveEffectSpeed = 0.1f;

	[SerializeField]
	private float hitEffectTime = 0.5f; // ヒットエフェクトが残る時間

	[SerializeField]
	private float AutoAdjustX;

	/** 攻撃対象の敵 */
	public QuestEnemy m_EffectTarget;
	/** 攻撃座標取得用オブジェクト */
	private Transform m_positionObj;

	private float timer;
	private RsRelativeRotation m_relativeRotation;
	private BoxCollider m_collider;

	private bool isBomber;
	private bool isHitWaitForBomber;

	public QuestAttackEffect.STATE State
	{
		get{ return state; }
	}

	public bool IsActive
	{
		get
		{
			return state == STATE.HIT || state == STATE.MOVE || state == STATE.TRIGGER;
		}
	}

	public ParticleActivation AttackHitEffect
	{
		get { return HitEffect;}
	}

	public ParticleActivation AttackBossHitEffect
	{
		get { return BossHitEffect;}
	}

	void Awake()
	{
		// Looked up once; when the child is missing only a warning is logged and PositionObj stays
		// null.
		m_positionObj = transform.FindChild("position");
		if (m_positionObj == null) LogHelper.LogWarning("Effect \"position\" not found!");

		m_collider = GetComponent<BoxCollider>();
	}

	void Start()
	{
		// Read again whenever EndEffet calls Start; StartMove and StartHit branch on it.
		isBomber = RsSingleton<BattleManager>.Instance.IsMyCharacterBomber();

		// Start doubles as the reset used by EndEffet: it drops the state to NONE and hides all
		// three effects until they are played again.
		state = STATE.NONE;
		if(MoveEffect != null)
			MoveEffect.gameObject.SetActive(false);

		if(HitEffect != null)
			HitEffect.gameObject.SetActive(false);

		if (BossHitEffect != null)
			BossHitEffect.gameObject.SetActive (false);
	}

	void LateUpdate()
	{
		switch(state)
		{
		case STATE.MOVE:
			// Checks the manager's current enemy, not m_EffectTarget; with no current enemy the
			// effect stays in MOVE.
			var target = RsSingleton<TutorialManager>.Instance.IsTutorial ? RsSingleton<TutorialBattleManager>.Instance.GetEnemyCurrent() : RsSingleton<BattleManager>.Instance.GetEnemyCurrent();
			if (target == null) return;

			// Reached the end of the screen/end position
			if (target.transform.localPosition.x < -15.0f || target.IsDie() || target.IsTimeOverRunToPlayer())
			{
				// Any one of these ends the travel: the enemy's local x below -15, the enemy dead,
				// or its time-over run at the player. Switching state first lets only one of this
				// branch and the trigger callbacks report MoveEffectHit per move.
				state = STATE.TRIGGER;
				if (RsSingleton<TutorialManager>.Instance.IsTutorial)
				{
					RsSingleton<TutorialBattleManager>.Instance.MoveEffectHit(m_EffectTarget, DamageMotion);
				}else{
					RsSingleton<BattleManager>.Instance.MoveEffectHit(m_EffectTarget, DamageMotion);
				}
			}
			break;

		case STATE.HIT:
			// Count down to effect end
			timer -= Time.deltaTime;
			if(timer <= 0)
			{
				EndEffet();
			}
			break;
		}
	}

	public Coroutine PlayEffect(float delayForHit)
	{
		return RsUtil.StartCoroutineSafe(this, _PlayEffect(delayForHit));
	}
	private IEnumerator _PlayEffect(float delayForHit)
	{
		// Enable move effect, then wait a frame (for play effect) and play it.
		if(null != MoveEffect)
		{
			MoveEffect.gameObject.SetActive(true);
			// The object is activated one frame before PlayOneShot is called on it, as in each
			// play sequence in this class.
			yield return null;
			MoveEffect.PlayOneShot(true);
		}

		// Wait for time and play hit effect.
		yield return new WaitForSeconds(delayForHit);
		if(null != HitEffect)
		{
			HitEffect.gameObject.SetActive(true);
			yield return null;
			HitEffect.PlayOneShot(true);
		}
	}

	public void SetForceFrontHitEffect()
	{
		if(HitEffect == null) return;
		// Gives each direct child of the hit effect that has no SortingLayer component a new one
		// at order 9999; children that already have one keep their setting.
		for(int i = 0; i < HitEffect.transform.childCount; i++)
		{
			Transform _child = HitEffect.transform.GetChild(i);
			SortingLayer _sl = _child.GetComponent<SortingLayer>();
			if(_sl != null) continue;
			_sl = _child.gameObject.AddComponent<SortingLayer>();
			_sl.OrderInLayer = 9999;
		}
	}

	public void SetBillboard(Camera camera)
	{
		// The rotation component is added at most once; later calls only point it at the new
		// camera.
		if(m_relativeRotation == null)
		{
			m_relativeRotation = this.gameObject.AddComponent<RsRelativeRotation>();
		}
		m_relativeRotation.origin = camera;
	}

	public IEnumerator StartMove(Vector3 charaPos, QuestEnemy target)
	{
		LogHelper.Log(">@>@>@>@> QuestAttackEffect - StartMove | target : " + target.gameObject.name);
		m_EffectTarget = target;

		QuestPlayer _player = this.transform.parent.GetComponent<QuestPlayer> ();

		// Example: with the default AdjustPos (11.6, 2, 0) and a character at local x 0, the start
		// is x 11.6; a fighter's non-first attack moves it to 7.6 and a speed type's to 7.1.
		Vector3 _pos = charaPos + AdjustPos;

		if (_player.JobAvatar.EJobAvatarType == JobAvatarData.eJobAvatarType.FIGHTER) {
			if (!_player.IsFirstAttack) {
				_pos.x -= 4;
			}
		} else if (_player.JobAvatar.EJobAvatarType == JobAvatarData.eJobAvatarType.SPEED && !_player.IsFirstAttack) {
			_pos.x -= 4.5f;
		}

		transform.localPosition = _pos;

		if(null != MoveEffect)
		{
			MoveEffect.gameObject.SetActive(true);
			yield return null;
			MoveEffect.PlayOneShot(true);
		}

		// MOVE is entered only after the move effect has started, so LateUpdate and the trigger
		// callbacks ignore contacts until then.
		state = STATE.MOVE;

		// A bomber's hit plays 0.1 seconds into the move without waiting for contact;
		// isHitWaitForBomber then releases the damage in StartHit.
		if (isBomber) {
			yield return new WaitForSeconds(0.1f);
			if (HitEffect != null) {
				HitEffect.gameObject.SetActive(true);
				yield return null;
				HitEffect.PlayOneShot(true);
			}
			SoundManager.SeStagingPlay ("bom");

			isHitWaitForBomber = true;
		}

		LogHelper.Log(">@>@>@>@> QuestAttackEffect - StartMove | state : " + state);
	}

	public IEnumerator StartHit(JobAvatarData.eJobAvatarType _jobType)
	{
		// For a bomber, damage waits until StartMove has played its hit effect; state and timer
		// are left alone, and damage goes to the regular battle manager.
		if (isBomber) {
			while (!isHitWaitForBomber) {
				yield return null;
			}

			RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> QuestAttackEffect - StartHit | hitEffectTime : " + hitEffectTime);
			RsSingleton<BattleManager>.Instance.EnemyDamage(m_EffectTarget, DamageMotion);
			yield break;
		}

		// Entering HIT before the first yield starts the LateUpdate countdown at once; the timer
		// is set again once the hit effect is activated, so the full time runs from there.
		timer = hitEffectTime;
		state = STATE.HIT;
		m_EffectTarget.state = QuestTurnObject.STATE.NONE;

		yield return null;

		Vector3 _pos = transform.position;
		_pos.x = m_EffectTarget.transform.position.x;
		transform.position = _pos;

		if (_jobType == JobAvatarData.eJobAvatarType.MACHINE) {
			Vector3 _playerPos = transform.localPosition;
			_playerPos.x -= 9.0f;
			transform.localPosition = _playerPos;
		}

		if(null != HitEffect)
		{
			HitEffect.gameObject.SetActive(true);
			timer = hitEffectTime;
			yield return null;
			HitEffect.PlayOneShot(true);
		}
		else
		{
			timer = hitEffectTime;
		}

		if(RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<TutorialBattleManager>.Instance.QuestDebugLog(">@>@>@>@> QuestAttackEffect - StartHit | hitEffectTime : " + hitEffectTime);
			RsSingleton<TutorialBattleManager>.Instance.EnemyDamage(m_EffectTarget, DamageMotion);
		}else{
			RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> QuestAttackEffect - StartHit | hitEffectTime : " + hitEffectTime);
			RsSingleton<BattleManager>.Instance.EnemyDamage(m_EffectTarget, DamageMotion);
		}
	}

	public void PlayBossHitEffect(int attackId)
	{
		if(RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<TutorialBattleManager>.Instance.QuestDebugLog("--- PlayHitEffect ---");
		}
		else
		{
			RsSingleton<BattleManager>.Instance.QuestDebugLog("--- PlayHitEffect ---");
		}
		RsUtil.StartCoroutineSafe(this, StartHitBoss(attackId));
	}

	private IEnumerator StartHitBoss(int attackId)
	{
		state = STATE.HIT;

		// For a bomber, only attack id 1 waits 0.05 seconds first.
		if (RsSingleton<BattleManager>.Instance.IsMyCharacterBomber() && attackId == 1) {
			yield return new WaitForSeconds(0.05f);
		}

		// Falls back to the regular hit effect when no boss hit effect is assigned.
		ParticleActivation ptcl = BossHitEffect ?? HitEffect;
		if (null != ptcl) {
			ptcl.gameObject.SetActive(true);
			timer = hitEffectTime;
			yield return null;
			ptcl.PlayOneShot(true);
		} else {
			timer = hitEffectTime;
		}

		// A bomber's boss hit stays in HIT for 0.7 seconds instead of hitEffectTime.
		if (RsSingleton<BattleManager>.Instance.IsMyCharacterBomber()) {
			timer = 0.7f; // エフェクト再生時間
		}
	}

	private void EndEffet()
	{
		LogHelper.Log(">@>@>@>@> QuestAttackEffect - EndEffet | state : " + state);
		// END lasts only until Start, on the next line, puts the state back to NONE.
		state = STATE.END;

		Start();
	}

	void OnTriggerEnter(Collider other)
	{
		LogHelper.Log(">@>@>@>@> OnTriggerEnter Collider Name : " + other.gameObject.name);
		LogHelper.Log(">@>@>@>@> OnTriggerEnter Collider Tag : " + other.tag);
		LogHelper.Log(">@>@>@>@> OnTriggerEnter state : " + state);

		if(state != STATE.MOVE) return;

		if (other.CompareTag("QuestEnemy"))
		{
			state = STATE.TRIGGER;
			if(RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				RsSingleton<TutorialBattleManager>.Instance.MoveEffectHit(m_EffectTarget, DamageMotion);
			}else{
				RsSingleton<BattleManager>.Instance.MoveEffectHit(m_EffectTarget, DamageMotion);
			}
		}
	}

	void OnTriggerStay(Collider other)
	{
		// Catches an enemy collider that was already overlapping when MOVE began, since
		// OnTriggerEnter is reported only once per entry.
		if(state != STATE.MOVE) return;

		LogHelper.Log(">@>@>@>@> OnTriggerStay Collider Name : " + other.gameObject.name);
		LogHelper.Log(">@>@>@>@> OnTriggerStay Collider Tag : " + other.tag);
		LogHelper.Log(">@>@>@>@> OnTriggerStay state : " + state);

		if (state != STATE.TRIGGER && other.CompareTag("QuestEnemy"))
		{
			state = STATE.TRIGGER;
			if(RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				RsSingleton<TutorialBattleManager>.Instance.MoveEffectHit(m_EffectTarget, DamageMotion);
			}else{
				RsSingleton<BattleManager>.Instance.MoveEffectHit(m_EffectTarget, DamageMotion);
			}
		}
	}

}
