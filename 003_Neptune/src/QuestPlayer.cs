/*
 * Drives the player avatar in quest battles. It loads the avatar and its attack effects, plays
 * idle, run, attack, win and level-up animations, and moves the avatar with a frame-driven linear
 * tween. SetStartAttack and SetHitAttack advance a combo counter and choose the effect and sound
 * for each step. Spine animation events and completion callbacks then trigger hit effects, enemy
 * damage and the end-of-attack handshake in co_SetNextMotion and EndMoveBack. Each battle call is
 * sent to either TutorialBattleManager or BattleManager, depending on TutorialManager.IsTutorial.
 * Init must run before any attack method, because the attack methods read m_jobAvatarData and
 * m_ptclAttackEffect.
 */
using Spine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestPlayer : QuestAvatarBase
{
	/// <summary>
	/// Enumerator of the current co_SetNextMotion run. OnEnable restarts it if the object is
	/// re-enabled before the run clears it at its end.
	/// </summary>
	private IEnumerator nowActiveCoroutineMethod;

	[SerializeField]
	private QuestPlayer.STATE playerState;

	/// <summary>
	/// Target local X of the near attack move in SetHitAttack. MiddleAttackPointX replaces it when
	/// BattleManager reports a middle-range character.
	/// </summary>
	[HeaderAttribute("近接系"), SerializeField]
	public float NearAttackPointX = 5f;

	[SerializeField]
	private float MiddleAttackPointX = 4f;

	[SerializeField]
	public float NearEnemyAdjustPopX;

	[SerializeField]
	public float FarEnemyAdjustPopX;

	/// <summary>
	/// Frame counts in this class are divided by 30 to give seconds, so 15 frames is a 0.5 second
	/// move.
	/// </summary>
	[SerializeField]
	public int NearAttackFrame = 15;

	[SerializeField]
	public int NearMovePositionFrame = 30;

	[SerializeField]
	public float NearAutoBackPointX = 2f;

	[SerializeField]
	public int NearAutoBackFrame = 5;

	/// <summary>
	/// Counts of Update frames that CoSetIdle waits before and after switching to the idle loop.
	/// The counters are integers, so a value of 4.5 waits 5 frames.
	/// </summary>
	[SerializeField]
	private float IdlingFrameBefore = 4f;

	[SerializeField]
	private float IdlingFrameAfter = 4f;

	[HeaderAttribute("遠距離系"), SerializeField]
	public float FarAttackPointX = 5f;

	[SerializeField]
	public int FarAttackFrame = 15;

	[SerializeField]
	public int FarBackFrame = 15;

	[SerializeField]
	private ParticleSystem particleApRecovery;

	[SerializeField]
	private ParticleSystem particleBpRecovery;

	/// <summary>
	/// Combo step of the previous attack, from 1 to 3, or -1 when no attack has run since Init or
	/// Reset.
	/// </summary>
	private int m_befAtkId = -1;

	public List<QuestAttackEffect> m_ptclAttackEffect = new List<QuestAttackEffect>();

	/// <summary>
	/// Set by Kill before deactivating the object, so that OnDisable can tell a deliberate kill
	/// from any other disable.
	/// </summary>
	private bool m_kill;

	private JobAvatarData m_jobAvatarData;

	private RsRelativeRotation m_relativeRotation;

	public QuestAttackEffect CurrentEffect;

	public GameObject effectGuyAwaking;

	/// <summary>
	/// Job ID that makes Init load and attach the awaking aura effect.
	/// </summary>
	public static readonly int JOB_ID_NEO_GUY = 20026;

	private ParticleActivation particleChangeEnd;

	private ParticleActivation particleFootSmoke;

	/// <summary>
	/// Pool of hit effect clones built by CreateHitEffect under an outside parent, which is why
	/// Reset destroys them separately from the children.
	/// </summary>
	private List<QuestAttackEffect> HitEffectList = new List<QuestAttackEffect>();

	private static readonly string NAME_QUEST_RUN = "attack_quest_run_lp";

	/// <summary>
	/// Velocity per second used by Update's isMove walk, scaled by speedValue. The negative X moves
	/// the avatar left.
	/// </summary>
	protected Vector3 MoveSpeed = new Vector3(-18f, 0f, 0f);

	private Vector3 targetLocalPosition = default(Vector3);

	public float GetIdlingFrameBefore()
	{
		return this.IdlingFrameBefore;
	}

	/// <summary>
	/// Shows the AP recovery particle for one particle lifetime, then hides it again. It does
	/// nothing when the particle is not assigned.
	/// </summary>
	public IEnumerator PlayApRecovery()
	{
		if ((UnityEngine.Object)this.particleApRecovery == (UnityEngine.Object)null)
		{
			yield break;
		}
		this.particleApRecovery.gameObject.SetActive(true);
		yield return new WaitForSeconds(this.particleApRecovery.startLifetime);
		this.particleApRecovery.gameObject.SetActive(false);
	}

	public IEnumerator PlayBpRecovery()
	{
		if ((UnityEngine.Object)this.particleBpRecovery == (UnityEngine.Object)null)
		{
			yield break;
		}
		this.particleBpRecovery.gameObject.SetActive(true);
		yield return new WaitForSeconds(this.particleBpRecovery.startLifetime);
		this.particleBpRecovery.gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs two independent movers each frame. The isMove walk steps left until the current X is no
	/// longer greater than the target X. The doMoveCntx tween, started by DoMove, interpolates X
	/// only, then fires the move callback and clears the context.
	/// </summary>
	private void Update()
	{
		if (this.isMove)
		{
			Debug.LogWarning("Now = " + base.transform.localPosition.x + ", target = " + this.targetLocalPosition.x, false);
			if (this.targetLocalPosition.x < base.transform.localPosition.x)
			{
				// The step is not clamped, so the last frame can overshoot the target by up to one
				// step before the else branch stops the walk.
				base.transform.localPosition += this.MoveSpeed * Time.deltaTime * this.speedValue;
			}
			else
			{
				this.isMove = false;
			}
		}
		if (this.doMoveCntx.isActive)
		{
			this.doMoveCntx.counter += Time.deltaTime;
			// The tween writes only X; Y and Z keep whatever values the transform already has.
			float newX = this.GetXForRate(this.doMoveCntx.from.x, this.doMoveCntx.to.x, this.doMoveCntx.time, this.doMoveCntx.counter);
			if (this.doMoveCntx.isLocal)
			{
				RsUtil.SetLocalX(base.transform, newX);
			}
			else
			{
				RsUtil.SetX(base.transform, newX);
			}
			if (this.doMoveCntx.counter >= this.doMoveCntx.time)
			{
				// The callback fires before the context is cleared. A DoMove started from inside
				// the callback is therefore overwritten by the reset on the next line.
				this.OnCompleteMove();
				this.doMoveCntx = default(QuestPlayer.DoMoveCntx);
			}
		}
	}

	/// <summary>
	/// Linear interpolation from startPos to endPos, with the rate clamped at 1. For example, start
	/// 0, end 5, need 0.5 and now 0.25 give rate 0.5 and distance -5, so the result is 0 - (-5 ×
	/// 0.5) = 2.5.
	/// </summary>
	private float GetXForRate(float startPos, float endPos, float needTime, float nowTime)
	{
		float rate = nowTime / needTime;
		if (rate > 1f)
		{
			rate = 1f;
		}
		float distance = startPos - endPos;
		return startPos - distance * rate;
	}

	public JobAvatarData JobAvatar
	{
		get
		{
			return this.m_jobAvatarData;
		}
	}

	public bool IsFinishMotion
	{
		get
		{
			return this.m_isFinishMotion;
		}
	}

	public bool IsFirstAttack
	{
		get
		{
			return this.m_isFirstAttack;
		}
		set
		{
			this.m_isFirstAttack = value;
		}
	}

	public bool IsNeverRun
	{
		get
		{
			return this.m_isNeverRun;
		}
		set
		{
			this.m_isNeverRun = value;
		}
	}

	/// <summary>
	/// Reactivates the object and clears the kill flag, so a later disable notifies BattleManager
	/// again.
	/// </summary>
	public void Alive()
	{
		this.m_kill = false;
		base.gameObject.SetActive(true);
	}

	/// <summary>
	/// The flag is set before deactivation on purpose: OnDisable runs during SetActive(false) and
	/// must see m_kill as true to skip NoticeHideMyCharacter.
	/// </summary>
	public void Kill()
	{
		this.m_kill = true;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Prepares the avatar for a battle. The coroutine resets hidden state, binds billboarding to
	/// the camera, loads the avatar skeleton, reads the job data, caches sounds and loads the three
	/// attack effects. It then hooks the animation event handler, resets the combo state and loads
	/// job-specific or boss-specific extra effects. The optional callback runs only after every
	/// awaited load has finished.
	/// </summary>
	public IEnumerator Init(int jobAvatarId, Camera camera, Action callback = null)
	{
		MeshRenderer renderer = base.gameObject.GetComponent<MeshRenderer>();
		if (renderer)
		{
			renderer.enabled = true;
		}
		// Cancels any tween left over from a previous battle, so Update does not move the freshly
		// placed avatar.
		this.doMoveCntx.isActive = false;
		this.m_kill = false;
		if (this.particleApRecovery)
		{
			this.particleApRecovery.gameObject.SetActive(false);
		}
		if (this.particleBpRecovery)
		{
			this.particleBpRecovery.gameObject.SetActive(false);
		}
		// Billboarding runs before the attack effects are loaded, so it binds only the avatar's
		// own rotation here. Effects loaded later are not given the camera by this call.
		this.SetBillBoard(camera);
		yield return RsUtil.StartCoroutineSafe(this, base.SetAvatar(jobAvatarId, false, false, null));
		this.AvatarId = jobAvatarId;
		this.m_jobAvatarData = masterDataManager.Instance.GetJobAvatarData(jobAvatarId);
		this.AddSeCache();
		yield return RsUtil.StartCoroutineSafe(this, this.SetAttackEffect());
		// Reset removes this handler. Calling Init again without Reset adds the handler a second
		// time and doubles every animation event.
		this.skeletonAnim.state.Event += this.OnAnimationEvent;
		base.transform.localPosition = Vector3.zero;
		this.SetSkeletonAnimationTimeScale(1f);
		this.SetIdle();
		this.m_befAtkId = -1;
		this.IsFirstAttack = true;
		this.IsNeverRun = false;
		if (this.m_jobAvatarData.JobId == QuestPlayer.JOB_ID_NEO_GUY)
		{
			yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Effect_QuestAura_Guy_Awaking", delegate(GameObject x)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(x);
				gameObject.transform.SetParent(base.transform, true);
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localPosition = new Vector3(1f, 2f, 0f);
				this.effectGuyAwaking = gameObject;
			});
		}
		// With the boss flag set, both loads are started first and then awaited together, so they
		// run at the same time instead of one after the other.
		if (RsSingleton<BattleManager>.Instance.IsAppearBossIdo)
		{
			Coroutine co0 = RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Effect_ChangeEnd", delegate(GameObject x)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(x);
				gameObject.transform.SetParent(base.transform, true);
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localPosition = new Vector3(0f, 3f, 0f);
				gameObject.gameObject.SetActive(false);
				this.particleChangeEnd = gameObject.GetComponent<ParticleActivation>();
			});
			Coroutine co1 = RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>("Effect_FootSmoke", delegate(GameObject x)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(x);
				gameObject.transform.SetParent(base.transform, true);
				gameObject.transform.localScale = new Vector3(1.67f, 1.43f, 1.23f);
				gameObject.transform.localPosition = new Vector3(2f, 0f, 0f);
				gameObject.gameObject.SetActive(false);
				this.particleFootSmoke = gameObject.GetComponent<ParticleActivation>();
			});
			yield return co0;
			yield return co1;
		}
		// Reached only after all awaited loads have completed.
		RsUtil.Call(callback);
		yield break;
	}

	/// <summary>
	/// Deactivation that Kill did not cause, such as a parent being disabled, is reported to
	/// BattleManager as the character being hidden.
	/// </summary>
	private void OnDisable()
	{
		if (!this.m_kill)
		{
			RsSingleton<BattleManager>.Instance.NoticeHideMyCharacter();
		}
	}

	private void OnEnable()
	{
		if (this.nowActiveCoroutineMethod != null)
		{
			RsUtil.StartCoroutineSafe(this, this.nowActiveCoroutineMethod);
		}
	}

	/// <summary>
	/// Tears down what Init built. It destroys every child except the objects named AP_chr and
	/// BP_chr, which are kept across battles, destroys the pooled hit effects, clears the lists and
	/// references, unhooks the animation event and finally kills the object.
	/// </summary>
	public void Reset()
	{
		// The Destroy calls take effect at the end of the frame, so enumerating the children while
		// destroying them does not change the collection during the loop.
		foreach (Transform transform in base.transform)
		{
			if (!(transform.name == "AP_chr") && !(transform.name == "BP_chr"))
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
		}
		if (this.HitEffectList != null)
		{
			foreach (QuestAttackEffect questAttackEffect in this.HitEffectList)
			{
				UnityEngine.Object.Destroy(questAttackEffect.gameObject);
			}
		}
		this.m_ptclAttackEffect.Clear();
		this.HitEffectList.Clear();
		this.effectGuyAwaking = null;
		this.particleChangeEnd = null;
		this.particleFootSmoke = null;
		base.transform.localPosition = Vector3.zero;
		if (this.skeletonAnim.state != null)
		{
			this.skeletonAnim.state.Event -= this.OnAnimationEvent;
		}
		this.m_befAtkId = -1;
		this.IsFirstAttack = true;
		this.IsNeverRun = false;
		this.Kill();
	}

	/// <summary>
	/// Caches the voice and sound effect pairs for combo steps 1 to 3 (suffixes 00 to 02), which
	/// the attack methods later play by the same names.
	/// </summary>
	private void AddSeCache()
	{
		SoundManager.SeAvatarKindAddCache(this.AvatarId, "vo_attack_00");
		SoundManager.SeAvatarKindAddCache(this.AvatarId, "attack_00");
		SoundManager.SeAvatarKindAddCache(this.AvatarId, "vo_attack_01");
		SoundManager.SeAvatarKindAddCache(this.AvatarId, "attack_01");
		SoundManager.SeAvatarKindAddCache(this.AvatarId, "vo_attack_02");
		SoundManager.SeAvatarKindAddCache(this.AvatarId, "attack_02");
	}

	/// <summary>
	/// Loads three attack effect prefabs, indexed 1 to 3, whose names come from the tutorial or
	/// battle manager. Each is awaited in turn, so m_ptclAttackEffect holds them in order and index
	/// n-1 belongs to combo step n.
	/// </summary>
	private IEnumerator SetAttackEffect()
	{
		int i = 1;
		while (i <= 3)
		{
			string effectPostName = string.Empty;
			if (RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				effectPostName = RsSingleton<TutorialBattleManager>.Instance.GetEffectName(i);
			}
			else
			{
				effectPostName = RsSingleton<BattleManager>.Instance.GetEffectName(i);
			}
			string assetPath = "Prefab/Quest/" + effectPostName;
			yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>(assetPath, delegate(GameObject x)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(x);
				gameObject.transform.SetParent(base.transform, true);
				gameObject.transform.localScale = Vector3.one;
				Vector3 position = gameObject.transform.position;
				// Sets world Z, not local Z, to -1 after parenting.
				position.z = -1f;
				gameObject.transform.position = position;
				this.m_ptclAttackEffect.Add(gameObject.GetComponent<QuestAttackEffect>());
			});
			i++;
		}
		// Picks the first non-null effect among the three as the default current effect.
		this.CurrentEffect = (this.m_ptclAttackEffect[0] ?? this.m_ptclAttackEffect[1] ?? this.m_ptclAttackEffect[2]);
		yield break;
	}

	/// <summary>
	/// Adds the relative rotation component once and points it at the camera, then passes the
	/// camera to every non-null attack effect and pooled hit effect.
	/// </summary>
	public void SetBillBoard(Camera camera)
	{
		if (this.m_relativeRotation == (UnityEngine.Object)null)
		{
			this.m_relativeRotation = base.gameObject.AddComponent<RsRelativeRotation>();
		}
		this.m_relativeRotation.origin = camera;
		if (this.m_ptclAttackEffect != null)
		{
			foreach (QuestAttackEffect questAttackEffect in this.m_ptclAttackEffect)
			{
				if (!(questAttackEffect == null))
				{
					questAttackEffect.SetBillboard(camera);
				}
			}
		}
		if (this.HitEffectList != null)
		{
			foreach (QuestAttackEffect questAttackEffect2 in this.HitEffectList)
			{
				if (!(questAttackEffect2 == null))
				{
					questAttackEffect2.SetBillboard(camera);
				}
			}
		}
	}

	/// <summary>
	/// Plays the idle loop immediately. The delayed form is CoSetIdle.
	/// </summary>
	public void SetIdle()
	{
		this.m_kill = false;
		base.SetSkeletonAnimation("attack_quest_idle_lp", true, true, null, true);
		this.playerState = QuestPlayer.STATE.IDLE;
	}

	/// <summary>
	/// Waits IdlingFrameBefore frames, starts the idle loop, then waits IdlingFrameAfter frames
	/// before setting the state to IDLE. With the defaults of 4 and 4, the state becomes IDLE 8
	/// frames after the call while the animation already shows idle after 4.
	/// </summary>
	public IEnumerator CoSetIdle()
	{
		int i = 0;
		while ((float)i < this.IdlingFrameBefore)
		{
			yield return null;
			i++;
		}
		base.SetSkeletonAnimation("attack_quest_idle_lp", true, true, null, true);
		int j = 0;
		while ((float)j < this.IdlingFrameAfter)
		{
			yield return null;
			j++;
		}
		this.playerState = QuestPlayer.STATE.IDLE;
		yield break;
	}

	public void SetIdleBattle2()
	{
		base.SetSkeletonAnimation("idle_battle_lp2", true, true, null, true);
	}

	public void SetRun(bool isInner = true)
	{
		this.m_kill = false;
		base.SetSkeletonAnimation(QuestPlayer.NAME_QUEST_RUN, true, isInner, null, true);
		this.playerState = QuestPlayer.STATE.RUN;
	}

	/// <summary>
	/// Reports whether the avatar counts as running. IsNeverRun, a NONE state or a missing skeleton
	/// give false. The attack_quest_03 and attack_01 animations always give true. Idle-battle, win
	/// and level-up animations give false. Any other animation gives true unless the state is IDLE.
	/// </summary>
	public bool IsRun()
	{
		if (this.IsNeverRun)
		{
			return false;
		}
		if (this.playerState == QuestPlayer.STATE.NONE || null == this.skeletonAnim)
		{
			return false;
		}
		if (this.skeletonAnim.AnimationName == "attack_quest_03" || this.skeletonAnim.AnimationName == "attack_01")
		{
			if (this.JobAvatar.IsNear)
			{
				return true;
			}
			return true;
		}
		else
		{
			if (this.skeletonAnim.AnimationName == "idle_battle_lp" || this.skeletonAnim.AnimationName == "idle_battle_lp2" || this.skeletonAnim.AnimationName == "win_lp" || this.skeletonAnim.AnimationName == "win" || this.skeletonAnim.AnimationName == "levelup")
			{
				return false;
			}
			return this.playerState != QuestPlayer.STATE.IDLE;
		}
	}

	/// <summary>
	/// Starts one combo step. For the four listed job types, a far job (IsNear false) plays the
	/// attack animation, glides to FarAttackPointX and waits in co_SetNextMotion. A near job, and
	/// any other type, switches to the run loop and launches the current effect at the current
	/// enemy. Both branches advance the combo first: a finish forces step 3, and otherwise -1
	/// becomes 1, 1 becomes 2, 2 becomes 1 and 3 becomes 1.
	/// </summary>
	public void SetStartAttack(bool isFinish = false)
	{
		this.m_kill = false;
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<TutorialBattleManager>.Instance.QuestDebugLog(">@>@>@>@> SetStartAttack playerState : " + this.playerState);
		}
		else
		{
			RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> SetStartAttack playerState : " + this.playerState);
		}
		this.playerState = QuestPlayer.STATE.ATTACK_START;
		this.m_isFinishMotion = isFinish;
		int attackId = this.m_befAtkId;
		bool isFarAttack = false;
		// Each of the four listed types reduces to isFarAttack = !IsNear. Any other type keeps
		// false and takes the run branch.
		JobAvatarData.eJobAvatarType ejobAvatarType = this.m_jobAvatarData.EJobAvatarType;
		if (ejobAvatarType != JobAvatarData.eJobAvatarType.FIGHTER)
		{
			if (ejobAvatarType != JobAvatarData.eJobAvatarType.MAGIC)
			{
				if (ejobAvatarType != JobAvatarData.eJobAvatarType.SPEED)
				{
					if (ejobAvatarType == JobAvatarData.eJobAvatarType.MACHINE)
					{
						if (this.m_jobAvatarData.IsNear)
						{
							isFarAttack = false;
						}
						else
						{
							isFarAttack = true;
						}
					}
				}
				else if (this.m_jobAvatarData.IsNear)
				{
					isFarAttack = false;
				}
				else
				{
					isFarAttack = true;
				}
			}
			else if (this.m_jobAvatarData.IsNear)
			{
				isFarAttack = false;
			}
			else
			{
				isFarAttack = true;
			}
		}
		else if (this.m_jobAvatarData.IsNear)
		{
			isFarAttack = false;
		}
		else
		{
			isFarAttack = true;
		}
		if (isFarAttack)
		{
			if (isFinish)
			{
				this.m_befAtkId = 3;
				attackId = 3;
			}
			else if (attackId == -1)
			{
				this.m_befAtkId = 1;
				attackId = 1;
			}
			else if (attackId == 1)
			{
				this.m_befAtkId = 2;
				attackId = 2;
			}
			else if (attackId == 2)
			{
				this.m_befAtkId = 1;
				attackId = 1;
			}
			else if (attackId == 3)
			{
				this.m_befAtkId = 1;
				attackId = 1;
			}
			// Step n uses effect index n-1, clamped to 0 through 2. For example, the first attack
			// after Init turns m_befAtkId from -1 to 1, which gives index 0.
			int effectIndex = Mathf.Clamp(this.m_befAtkId - 1, 0, 2);
			if (!RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> SetStartAttack - id : " + effectIndex);
			}
			this.CurrentEffect = this.m_ptclAttackEffect[effectIndex];
			// Falls back to the first non-null effect when the chosen slot is null.
			if (this.CurrentEffect == null)
			{
				this.CurrentEffect = (this.m_ptclAttackEffect[0] ?? this.m_ptclAttackEffect[1] ?? this.m_ptclAttackEffect[2]);
			}
			switch (attackId)
			{
			case 1:
				SoundManager.SeAvatarKindPlay(this.AvatarId, "vo_attack_00", 1f);
				SoundManager.SeAvatarKindPlay(this.AvatarId, "attack_00", 1f);
				break;
			case 2:
				SoundManager.SeAvatarKindPlay(this.AvatarId, "vo_attack_01", 1f);
				SoundManager.SeAvatarKindPlay(this.AvatarId, "attack_01", 1f);
				break;
			case 3:
				SoundManager.SeAvatarKindPlay(this.AvatarId, "vo_attack_02", 1f);
				SoundManager.SeAvatarKindPlay(this.AvatarId, "attack_02", 1f);
				break;
			}
			this.SetAnimAttack(attackId, false);
			this.m_isEndAttack = false;
			if (RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				RsSingleton<TutorialBattleManager>.Instance.QuestDebugLog(">@>@>@>@> SetStartAttack co_SetNextMotion Before 1");
			}
			else
			{
				RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> SetStartAttack co_SetNextMotion Before 1");
			}
			RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
			// The started enumerator and the stored one are separate instances; the stored one is
			// only run again by OnEnable.
			RsUtil.StartCoroutineSafe(this, this.co_SetNextMotion());
			this.nowActiveCoroutineMethod = this.co_SetNextMotion();
			// FarAttackFrame of 15 gives a 0.5 second glide to local X of FarAttackPointX. No
			// callback is passed, so co_SetNextMotion waits for m_isEndAttack to be set elsewhere.
			this.DoMove(new Vector3(this.FarAttackPointX, 0f, 0f), (float)this.FarAttackFrame / 30f, 0f, true, null, iTween.EaseType.linear);
			// EndAttack restores the time scale and removes itself when the attack animation
			// completes.
			this.skeletonAnim.state.Complete += this.EndAttack;
		}
		else
		{
			base.SetSkeletonAnimation(QuestPlayer.NAME_QUEST_RUN, true, true, null, true);
			// Called directly to reset the time scale and remove any EndAttack subscription still
			// attached, before the run branch continues.
			this.EndAttack(null, 0, 0);
			if (isFinish)
			{
				this.m_befAtkId = 3;
				attackId = 3;
			}
			else if (attackId == -1)
			{
				this.m_befAtkId = 1;
				attackId = 1;
			}
			else if (attackId == 1)
			{
				this.m_befAtkId = 2;
				attackId = 2;
			}
			else if (attackId == 2)
			{
				this.m_befAtkId = 1;
				attackId = 1;
			}
			else if (attackId == 3)
			{
				this.m_befAtkId = 1;
				attackId = 1;
			}
			int effectIndex = Mathf.Clamp(this.m_befAtkId - 1, 0, 2);
			if (!RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> SetStartAttack - id : " + effectIndex);
			}
			this.CurrentEffect = this.m_ptclAttackEffect[effectIndex];
			if (this.CurrentEffect == null)
			{
				this.CurrentEffect = (this.m_ptclAttackEffect[0] ?? this.m_ptclAttackEffect[1] ?? this.m_ptclAttackEffect[2]);
			}
			if (RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				this.EffectStartMove(RsSingleton<TutorialBattleManager>.Instance.GetEnemyCurrent());
			}
			else
			{
				this.EffectStartMove(RsSingleton<BattleManager>.Instance.GetEnemyCurrent());
			}
		}
	}

	public void SetSkeletonAnimationTimeScale(float scale)
	{
		if (this.skeletonAnim == null)
		{
			return;
		}
		this.skeletonAnim.timeScale = scale;
	}

	/// <summary>
	/// Fills the hit effect pool one frame after the call with 10 clones of the first attack
	/// effect, parented under the given transform. The boss and normal hit child objects are
	/// switched on in each clone. Clones that fail to instantiate are skipped.
	/// </summary>
	public IEnumerator CreateHitEffect(Transform parent)
	{
		yield return null;
		for (int i = 0; i < 10; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_ptclAttackEffect[0].gameObject);
			if (!(gameObject == null))
			{
				gameObject.transform.SetParent(parent, true);
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
				QuestAttackEffect questAttackEffect = gameObject.GetComponent<QuestAttackEffect>();
				if (questAttackEffect.AttackBossHitEffect != null)
				{
					questAttackEffect.AttackBossHitEffect.gameObject.SetActive(true);
				}
				if (questAttackEffect.AttackHitEffect != null)
				{
					questAttackEffect.AttackHitEffect.gameObject.SetActive(true);
				}
				this.HitEffectList.Add(questAttackEffect);
			}
		}
		yield break;
	}

	/// <summary>
	/// Plays the first pooled hit effect that is not active, at the given local position. When all
	/// 10 are busy, nothing plays.
	/// </summary>
	public void PlayHitEffect(Vector3 pos)
	{
		foreach (QuestAttackEffect questAttackEffect in this.HitEffectList)
		{
			if (questAttackEffect.IsActive == false)
			{
				questAttackEffect.gameObject.SetActive(true);
				questAttackEffect.transform.localPosition = pos;
				if (questAttackEffect.AttackBossHitEffect != null)
				{
					questAttackEffect.AttackBossHitEffect.transform.localPosition = Vector3.zero;
				}
				else if (questAttackEffect.AttackHitEffect != null)
				{
					questAttackEffect.AttackHitEffect.transform.localPosition = Vector3.zero;
				}
				if (questAttackEffect.PositionObj != null)
				{
					questAttackEffect.PositionObj.transform.localPosition = Vector3.zero;
				}
				questAttackEffect.PlayBossHitEffect(this._attackId);
				break;
			}
		}
	}

	/// <summary>
	/// Chooses the attack animation name. The default attack_quest_03 is kept by far FIGHTER and
	/// far SPEED jobs and by any other type. The remaining cases use attack_quest_0 followed by the
	/// ID, where ID 3 gives the same attack_quest_03 name. In boss battles a far job maps
	/// attack_quest_01 to attack_01 and attack_quest_02 to attack_00; for example, boss ID 2 for a
	/// far MAGIC job plays attack_00.
	/// </summary>
	private void SetAnimAttack(int attackId, bool isBossBattle = false)
	{
		string name = "attack_quest_03";
		JobAvatarData.eJobAvatarType ejobAvatarType = this.m_jobAvatarData.EJobAvatarType;
		if (ejobAvatarType != JobAvatarData.eJobAvatarType.FIGHTER)
		{
			if (ejobAvatarType != JobAvatarData.eJobAvatarType.MAGIC)
			{
				if (ejobAvatarType != JobAvatarData.eJobAvatarType.SPEED)
				{
					if (ejobAvatarType == JobAvatarData.eJobAvatarType.MACHINE)
					{
						if (this.m_jobAvatarData.IsNear)
						{
							if (attackId == 3)
							{
								name = "attack_quest_03";
							}
							else
							{
								name = "attack_quest_0" + attackId;
							}
						}
						else
						{
							name = "attack_quest_0" + attackId;
						}
					}
				}
				else if (this.m_jobAvatarData.IsNear)
				{
					if (attackId == 3)
					{
						name = "attack_quest_03";
					}
					else
					{
						name = "attack_quest_0" + attackId;
					}
				}
			}
			else if (this.m_jobAvatarData.IsNear)
			{
				if (attackId == 3)
				{
					name = "attack_quest_03";
				}
				else
				{
					name = "attack_quest_0" + attackId;
				}
			}
			else
			{
				name = "attack_quest_0" + attackId;
			}
		}
		else if (this.m_jobAvatarData.IsNear)
		{
			if (attackId == 3)
			{
				name = "attack_quest_03";
			}
			else
			{
				name = "attack_quest_0" + attackId;
			}
		}
		if (isBossBattle && this.m_jobAvatarData.IsFar)
		{
			if (name != null)
			{
				if (!(name == "attack_quest_01"))
				{
					if (name == "attack_quest_02")
					{
						name = "attack_00";
					}
				}
				else
				{
					name = "attack_01";
				}
			}
		}
		base.SetSkeletonAnimation(name, false, true, null, true);
	}

	/// <summary>
	/// Performs the hit phase of a combo step, which SetStartAttack has already numbered. For the
	/// four listed types, a near job plays the step's sound and animation, glides to the near or
	/// middle attack point and waits in co_SetNextMotion. A far job starts the hit effect, damages
	/// the enemy at once and ends the attack. Any other type damages the enemy without starting the
	/// hit effect.
	/// </summary>
	public void SetHitAttack(bool isFinish = false)
	{
		this.m_kill = false;
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<TutorialBattleManager>.Instance.QuestDebugLog(">@>@>@>@> SetHitAttack playerState : " + this.playerState);
		}
		else
		{
			RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> SetHitAttack playerState : " + this.playerState);
		}
		this.playerState = QuestPlayer.STATE.ATTACK_HIT;
		this.m_isFinishMotion = isFinish;
		bool isNearAttack = false;
		JobAvatarData.eJobAvatarType ejobAvatarType = this.m_jobAvatarData.EJobAvatarType;
		if (ejobAvatarType != JobAvatarData.eJobAvatarType.FIGHTER)
		{
			if (ejobAvatarType != JobAvatarData.eJobAvatarType.MAGIC)
			{
				if (ejobAvatarType != JobAvatarData.eJobAvatarType.SPEED)
				{
					if (ejobAvatarType == JobAvatarData.eJobAvatarType.MACHINE)
					{
						if (this.m_jobAvatarData.IsNear)
						{
							isNearAttack = true;
						}
						else
						{
							this.StartHitEffect();
							isNearAttack = false;
						}
					}
				}
				else if (this.m_jobAvatarData.IsNear)
				{
					isNearAttack = true;
				}
				else
				{
					this.StartHitEffect();
					isNearAttack = false;
				}
			}
			else if (this.m_jobAvatarData.IsNear)
			{
				isNearAttack = true;
			}
			else
			{
				this.StartHitEffect();
				isNearAttack = false;
			}
		}
		else if (this.m_jobAvatarData.IsNear)
		{
			isNearAttack = true;
		}
		else
		{
			this.StartHitEffect();
			isNearAttack = false;
		}
		if (isNearAttack)
		{
			// Uses the step SetStartAttack stored. If no start ran since Init or Reset, -1 matches
			// no case, so no sound plays.
			int attackId = this.m_befAtkId;
			switch (attackId)
			{
			case 1:
				SoundManager.SeAvatarKindPlay(this.AvatarId, "vo_attack_00", 1f);
				SoundManager.SeAvatarKindPlay(this.AvatarId, "attack_00", 1f);
				break;
			case 2:
				SoundManager.SeAvatarKindPlay(this.AvatarId, "vo_attack_01", 1f);
				SoundManager.SeAvatarKindPlay(this.AvatarId, "attack_01", 1f);
				break;
			case 3:
				SoundManager.SeAvatarKindPlay(this.AvatarId, "vo_attack_02", 1f);
				SoundManager.SeAvatarKindPlay(this.AvatarId, "attack_02", 1f);
				break;
			}
			this.SetAnimAttack(attackId, false);
			this.m_isEndAttack = false;
			float attackPointX = this.NearAttackPointX;
			if (RsSingleton<BattleManager>.Instance.IsMyCharacterMiddleRange())
			{
				attackPointX = this.MiddleAttackPointX;
			}
			// Ending the glide marks the attack as ended, which releases the wait loop in
			// co_SetNextMotion.
			Action callback = delegate()
			{
				this.m_isEndAttack = true;
			};
			// With NearAttackFrame of 15, the glide lasts 0.5 seconds.
			this.DoMove(new Vector3(attackPointX, 0f, 0f), (float)this.NearAttackFrame / 30f, 0f, true, callback, iTween.EaseType.linear);
			if (RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				RsSingleton<TutorialBattleManager>.Instance.QuestDebugLog(">@>@>@>@> SetHitAttack co_SetNextMotion Before 1");
			}
			else
			{
				RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> SetHitAttack co_SetNextMotion Before 1");
			}
			RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
			RsUtil.StartCoroutineSafe(this, this.co_SetNextMotion());
			this.nowActiveCoroutineMethod = this.co_SetNextMotion();
			this.skeletonAnim.state.Complete += this.EndAttack;
		}
		else
		{
			if (RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				RsSingleton<TutorialBattleManager>.Instance.EnemyDamage(this.CurrentEffect.m_EffectTarget, this.CurrentEffect.DamageMotion);
			}
			else
			{
				RsSingleton<BattleManager>.Instance.EnemyDamage(this.CurrentEffect.m_EffectTarget, this.CurrentEffect.DamageMotion);
			}
			this.m_isEndAttack = true;
			this.EndAttack(null, 0, 0);
		}
	}

	/// <summary>
	/// Waits for the attack to end and then completes the turn. It switches to the run loop unless
	/// the attack already ended. For near jobs it ends the attack after NearAttackFrame/30 seconds
	/// at the latest. In auto attack it finishes the turn early. When a boss has appeared it steps
	/// a near avatar back, and it sends a final EndMoveBack while enemy battle is still running.
	/// </summary>
	private IEnumerator co_SetNextMotion()
	{
		// Waits one frame so that the attack animation set by the caller is in place before
		// m_isEndAttack is checked.
		yield return null;
		if (!this.m_isEndAttack)
		{
			base.SetSkeletonAnimation(QuestPlayer.NAME_QUEST_RUN, true, false, null, false);
		}
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<TutorialBattleManager>.Instance.QuestDebugLog(">@>@>@>@> co_WaitBackTiming1");
		}
		else
		{
			RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> co_WaitBackTiming1");
		}
		if (this.JobAvatar.IsNear)
		{
			yield return new WaitForSeconds((float)this.NearAttackFrame / 30f);
			if (!this.m_isEndAttack)
			{
				this.m_isEndAttack = true;
			}
		}
		while (!this.m_isEndAttack)
		{
			yield return null;
		}
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<TutorialBattleManager>.Instance.QuestDebugLog(">@>@>@>@> co_WaitBackTiming2");
		}
		else
		{
			RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> co_WaitBackTiming2");
		}
		// Reopens the EndMoveBack guard for this turn, so the first EndMoveBack call below can
		// report the attack end.
		this.m_isEndMoveBack = false;
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			if (RsSingleton<TutorialBattleManager>.Instance.IsAutoAttack)
			{
				RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
				// EndMoveBack sets IsFirstAttack to true, and the next line sets it back to false,
				// so the order of these two lines matters.
				this.EndMoveBack();
				this.IsFirstAttack = false;
			}
		}
		else if (RsSingleton<BattleManager>.Instance.IsAutoAttack)
		{
			RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
			this.EndMoveBack();
			this.IsFirstAttack = false;
		}
		float time = 0f;
		bool isBack = false;
		if (this.m_jobAvatarData.IsNear && RsSingleton<BattleManager>.Instance.isQuestBossAppear)
		{
			isBack = true;
		}
		if (isBack)
		{
			int frm = this.NearAutoBackFrame;
			float posX = this.NearAutoBackPointX;
			Action callback = new Action(this.EndMoveBack);
			// NearAutoBackFrame of 5 gives about 0.167 seconds back to local X of
			// NearAutoBackPointX, and EndMoveBack runs as the move callback.
			this.DoMove(new Vector3(posX, 0f, 0f), (float)frm / 30f, 0f, true, callback, iTween.EaseType.linear);
			time = (float)frm / 30f;
		}
		else
		{
			time = 0f;
			this.EndMoveBack();
		}
		// Waits for the back move plus a 0.1 second margin, so a normal back move ends the turn
		// through its callback before this check.
		yield return new WaitForSeconds(time + 0.1f);
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			if (RsSingleton<TutorialBattleManager>.Instance.questState == TutorialBattleManager.QUEST_STATE.ENEMY_BATTLE)
			{
				RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
				// Only has an effect when no earlier EndMoveBack ended the turn, because
				// m_isEndMoveBack guards it.
				this.EndMoveBack();
			}
		}
		else if (RsSingleton<BattleManager>.Instance.questState == BattleManager.QUEST_STATE.ENEMY_BATTLE)
		{
			RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn(string.Empty);
			this.EndMoveBack();
		}
		this.nowActiveCoroutineMethod = null;
		yield break;
	}

	/// <summary>
	/// Ends the player's attack turn at most once for each reset of m_isEndMoveBack. It always
	/// resets IsFirstAttack. It sets the guard and notifies the manager's PlayerAttackEnd only when
	/// the state is ATTACK_HIT, so a call during any other state can be followed by a later one
	/// that does report.
	/// </summary>
	private void EndMoveBack()
	{
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<TutorialBattleManager>.Instance.QuestDebugLog(">@>@>@>@> EndMoveBack - playerState : " + this.playerState);
			RsSingleton<TutorialBattleManager>.Instance.QuestDebugLog(">@>@>@>@> EndMoveBack - m_isEndMoveBack : " + this.m_isEndMoveBack);
		}
		else
		{
			RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> EndMoveBack - playerState : " + this.playerState);
			RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> EndMoveBack - m_isEndMoveBack : " + this.m_isEndMoveBack);
		}
		if (this.m_isEndMoveBack)
		{
			return;
		}
		this.IsFirstAttack = true;
		if (this.playerState == QuestPlayer.STATE.ATTACK_HIT)
		{
			if (RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				RsSingleton<TutorialBattleManager>.Instance.QuestDebugLog(">@>@>@>@> EndMoveBack - 通過");
			}
			else
			{
				RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> EndMoveBack - 通過");
			}
			this.m_isEndMoveBack = true;
			if (RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				RsSingleton<TutorialBattleManager>.Instance.PlayerAttackEnd();
			}
			else
			{
				RsSingleton<BattleManager>.Instance.AddLogForIlligalTurn("EndMoveBack");
				RsSingleton<BattleManager>.Instance.PlayerAttackEnd();
			}
		}
	}

	/// <summary>
	/// Launches the current attack effect from the avatar's local position toward the target enemy.
	/// </summary>
	public void EffectStartMove(QuestEnemy target)
	{
		RsUtil.StartCoroutineSafe(this, this.CurrentEffect.StartMove(base.gameObject.transform.localPosition, target));
	}

	/// <summary>
	/// Spine completion handler that restores the normal time scale and unsubscribes itself, so it
	/// runs only once for each subscription.
	/// </summary>
	private void EndAttack(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		if (!RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<BattleManager>.Instance.QuestDebugLog("QuestPlayer - EndAttack : " + state);
		}
		this.SetSkeletonAnimationTimeScale(1f);
		this.skeletonAnim.state.Complete -= this.EndAttack;
	}

	/// <summary>
	/// Plays the level-up animation once and yields until its completion callback sets
	/// isFinishAnimation.
	/// </summary>
	public IEnumerator StartAnimatonLevelUp()
	{
		this.isFinishAnimation = false;
		this.skeletonAnim.state.Complete += this.EndLevelUp;
		base.SetSkeletonAnimation("levelup", false, true, null, false);
		while (!this.isFinishAnimation)
		{
			yield return null;
		}
		yield break;
	}

	private void EndLevelUp(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		this.skeletonAnim.state.Complete -= this.EndLevelUp;
		this.isFinishAnimation = true;
	}

	/// <summary>
	/// Plays win once, then win_lp, and returns after the first loop of win_lp completes. EndWin
	/// and EndWinLp hand the completion subscription from one to the other.
	/// </summary>
	public IEnumerator StartAnimationWin()
	{
		this.isFinishAnimation = false;
		this.skeletonAnim.state.Complete += this.EndWin;
		base.SetSkeletonAnimation("win", false, true, null, false);
		while (!this.isFinishAnimation)
		{
			yield return null;
		}
		this.isFinishAnimation = true;
		yield break;
	}

	private void EndWin(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		this.skeletonAnim.state.Complete -= this.EndWin;
		this.skeletonAnim.state.Complete += this.EndWinLp;
		base.SetSkeletonAnimation("win_lp", true, true, null, false);
	}

	private void EndWinLp(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		this.skeletonAnim.state.Complete -= this.EndWinLp;
		this.isFinishAnimation = true;
	}

	/// <summary>
	/// Starts a linear move of the whole position to _to over _time seconds, in local or world
	/// space. A time of zero or less snaps at once and invokes the callback immediately. A new call
	/// replaces any pending callback, so an earlier unfinished move never reports completion.
	/// </summary>
	public void DoMove(Vector3 _to, float _time = 0f, float _delay = 0f, bool _isLocal = true, Action _callback = null, iTween.EaseType _ease = iTween.EaseType.linear)
	{
		if (!RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<BattleManager>.Instance.QuestDebugLog(string.Concat(new object[]
			{
				">@>@>@>@> DoMove : _to - ",
				_to,
				" : _time - ",
				_time,
				" : _delay - ",
				_delay,
				" : _isLocal - ",
				_isLocal,
				" : _callback - ",
				_callback
			}));
		}
		this.m_moveCallback = _callback;
		if (_time <= 0f)
		{
			if (_isLocal)
			{
				base.transform.localPosition = _to;
			}
			else
			{
				base.transform.position = _to;
			}
			this.OnCompleteMove();
			return;
		}
		// Update performs the interpolation from here, reading the position at the moment of the
		// call as the start point.
		this.doMoveCntx.isActive = true;
		this.doMoveCntx.counter = 0f;
		this.doMoveCntx.to = _to;
		this.doMoveCntx.time = _time;
		this.doMoveCntx.delay = _delay;
		this.doMoveCntx.isLocal = _isLocal;
		this.doMoveCntx.from = ((!_isLocal) ? base.transform.position : base.transform.localPosition);
		this.doMoveCntx.callback = _callback;
	}

	/// <summary>
	/// Invokes the pending move callback once and clears it, so a second completion does nothing.
	/// </summary>
	private void OnCompleteMove()
	{
		if (this.m_moveCallback != null)
		{
			this.m_moveCallback.Invoke();
			this.m_moveCallback = null;
		}
	}

	/// <summary>
	/// Forces the boss attack gate open and starts a non-finishing boss attack.
	/// </summary>
	public void NextBossAttack()
	{
		this.m_isOpenNextAttack = true;
		this.SetBossAttack(false);
	}

	public void EndClearRun()
	{
		this.SetIdle();
	}

	public bool IsOpenNextAttack
	{
		get
		{
			return this.m_isOpenNextAttack;
		}
		set
		{
			this.m_isOpenNextAttack = value;
		}
	}

	/// <summary>
	/// Runs one boss attack when the gate is open, then closes the gate for 0.201 seconds through
	/// co_WaitNextAttack. Calls made within that window return without effect.
	/// </summary>
	public void SetBossAttack(bool isFinish)
	{
		if (!this.m_isOpenNextAttack)
		{
			return;
		}
		this.m_isOpenNextAttack = false;
		this.playerState = QuestPlayer.STATE.BOSS_ATTACK_START;
		int befAtkId;
		// Always draws at least once, and draws again until the result differs from the last step.
		// The draw gives 1 or 2, so a last step of 1 yields 2, a last step of 2 yields 1, and -1
		// or 3 yields either.
		for (befAtkId = this.m_befAtkId; befAtkId == this.m_befAtkId; befAtkId = UnityEngine.Random.Range(0, 2) + 1)
		{
		}
		this.m_befAtkId = befAtkId;
		// A finish that is not an IsBossIdo battle plays step 3 at normal speed. Every other boss
		// attack plays at 1.5 times speed.
		if (isFinish && !RsSingleton<BattleManager>.Instance.IsBossIdo)
		{
			befAtkId = 3;
			this.SetSkeletonAnimationTimeScale(1f);
		}
		else
		{
			this.SetSkeletonAnimationTimeScale(1.5f);
		}
		switch (befAtkId)
		{
		case 0:
			SoundManager.SeAvatarKindPlay(this.AvatarId, "vo_attack_00", 1f);
			SoundManager.SeAvatarKindPlay(this.AvatarId, "attack_00", 1f);
			break;
		case 1:
			SoundManager.SeAvatarKindPlay(this.AvatarId, "vo_attack_01", 1f);
			SoundManager.SeAvatarKindPlay(this.AvatarId, "attack_01", 1f);
			break;
		case 2:
			SoundManager.SeAvatarKindPlay(this.AvatarId, "vo_attack_02", 1f);
			SoundManager.SeAvatarKindPlay(this.AvatarId, "attack_02", 1f);
			break;
		case 3:
			SoundManager.SeAvatarKindPlay(this.AvatarId, "vo_attack_01", 1f);
			SoundManager.SeAvatarKindPlay(this.AvatarId, "attack_01", 1f);
			break;
		}
		this.SetAnimAttack(befAtkId, true);
		// EndBossAttack restores idle or the time scale when the animation completes, and removes
		// itself together with any EndAttack subscription.
		this.skeletonAnim.state.Complete += this.EndBossAttack;
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsUtil.StartCoroutineSafe(this, RsSingleton<TutorialBattleManager>.Instance.PlayerBossAttack(this, this._attackId));
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, RsSingleton<BattleManager>.Instance.PlayerBossAttack(this, this._attackId));
		}
		this.IsBossAttacking = true;
		// The coroutine is started by its method name, so renaming co_WaitNextAttack without
		// updating this string would leave the gate closed.
		RsUtil.StartCoroutineSafe(this, "co_WaitNextAttack", null);
	}

	private IEnumerator co_WaitNextAttack()
	{
		yield return new WaitForSeconds(0.201f);
		this.m_isOpenNextAttack = true;
		yield break;
	}

	/// <summary>
	/// After a boss attack, a dead boss only resets the time scale, so the avatar stays in its last
	/// pose. Otherwise the avatar returns to the idle loop.
	/// </summary>
	private void EndBossAttack(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		this.IsBossAttacking = false;
		if (RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			if (RsSingleton<TutorialBattleManager>.Instance.IsBossDeath)
			{
				this.SetSkeletonAnimationTimeScale(1f);
			}
			else
			{
				this.SetIdle();
			}
		}
		else if (RsSingleton<BattleManager>.Instance.IsBossDeath)
		{
			this.SetSkeletonAnimationTimeScale(1f);
		}
		else
		{
			this.SetIdle();
		}
		this.skeletonAnim.state.Complete -= this.EndAttack;
		this.skeletonAnim.state.Complete -= this.EndBossAttack;
	}

	/// <summary>
	/// Plays the current effect's hit sequence for this job type.
	/// </summary>
	public void StartHitEffect()
	{
		if (!RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<BattleManager>.Instance.QuestDebugLog("StartHitEffect");
		}
		RsUtil.StartCoroutineSafe(this, this.CurrentEffect.StartHit(this.m_jobAvatarData.EJobAvatarType));
	}

	/// <summary>
	/// Handles Spine keyframe events. It acts only when the event name matches the current state.
	/// ATTACK_HIT during ATTACK_HIT starts the hit effect and damages the enemy. ATTACK_START
	/// during ATTACK_START launches the effect at the current enemy.
	/// </summary>
	protected void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (!RsSingleton<TutorialManager>.Instance.IsTutorial)
		{
			RsSingleton<BattleManager>.Instance.QuestDebugLog(string.Concat(new object[]
			{
				"playerState = ",
				this.playerState,
				",state = ",
				state,
				", trackIndex = ",
				trackIndex,
				", e = ",
				e.Data.Name,
				", ",
				e.Data.Float,
				", ",
				e.Data.String
			}));
		}
		if (this.playerState == QuestPlayer.STATE.ATTACK_HIT && e.Data.Name == "ATTACK_HIT")
		{
			RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> AAAA");
			this.StartHitEffect();
			if (RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				RsSingleton<TutorialBattleManager>.Instance.EnemyDamage(this.CurrentEffect.m_EffectTarget, this.CurrentEffect.DamageMotion);
			}
			else
			{
				RsSingleton<BattleManager>.Instance.EnemyDamage(this.CurrentEffect.m_EffectTarget, this.CurrentEffect.DamageMotion);
			}
		}
		else if (this.playerState == QuestPlayer.STATE.ATTACK_START && e.Data.Name == "ATTACK_START")
		{
			RsSingleton<BattleManager>.Instance.QuestDebugLog(">@>@>@>@> BBBB");
			if (RsSingleton<TutorialManager>.Instance.IsTutorial)
			{
				this.EffectStartMove(RsSingleton<TutorialBattleManager>.Instance.GetEnemyCurrent());
			}
			else
			{
				this.EffectStartMove(RsSingleton<BattleManager>.Instance.GetEnemyCurrent());
			}
		}
	}

	public void SetLose()
	{
		base.SetSkeletonAnimation("lose_lp", true, true, null, true);
	}

	/// <summary>
	/// Stops emission on every particle system in the attack effects, including inactive children,
	/// then reactivates the avatar.
	/// </summary>
	public void Resume()
	{
		foreach (QuestAttackEffect effect in this.m_ptclAttackEffect)
		{
			if (!(effect == null))
			{
				ParticleSystem[] particles = effect.transform.GetComponentsInChildren<ParticleSystem>(true);
				for (int i = 0; i < particles.Length; i++)
				{
					particles[i].enableEmission = false;
				}
			}
		}
		this.Alive();
	}

	/// <summary>
	/// particleChangeEnd is loaded only by Init in boss battles (IsAppearBossIdo), so this call
	/// expects that setup.
	/// </summary>
	public void PlayEffectChangeEnd()
	{
		this.particleChangeEnd.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the avatar's mesh, attack effects and awaking aura without deactivating the object.
	/// Init turns the mesh back on, and OnDisable is not triggered.
	/// </summary>
	public void HidePlayer()
	{
		MeshRenderer renderer = base.gameObject.GetComponent<MeshRenderer>();
		if (renderer)
		{
			renderer.enabled = false;
		}
		foreach (QuestAttackEffect effect in this.m_ptclAttackEffect)
		{
			if (effect != null)
			{
				effect.gameObject.SetActive(false);
			}
		}
		if (this.effectGuyAwaking)
		{
			this.effectGuyAwaking.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// particleFootSmoke is loaded only by Init in boss battles (IsAppearBossIdo), so this call
	/// expects that setup.
	/// </summary>
	public void PlayEffectFootSmake()
	{
		this.particleFootSmoke.gameObject.SetActive(true);
	}

	/// <summary>
	/// Pending completion callback for the current DoMove, invoked and cleared by OnCompleteMove.
	/// </summary>
	private Action m_moveCallback;

	private bool m_isFinishMotion;

	/// <summary>
	/// Set when the current attack's motion has ended. co_SetNextMotion polls it every frame before
	/// finishing the turn.
	/// </summary>
	private bool m_isEndAttack;

	private bool m_isFirstAttack;

	private bool m_isNeverRun;

	/// <summary>
	/// Passed to PlayBossHitEffect and PlayerBossAttack.
	/// </summary>
	private int _attackId;

	/// <summary>
	/// Guard that allows EndMoveBack to report the attack end once for each turn. co_SetNextMotion
	/// resets it.
	/// </summary>
	private bool m_isEndMoveBack;

	private bool isFinishAnimation;

	private QuestPlayer.DoMoveCntx doMoveCntx;

	/// <summary>
	/// Gate for SetBossAttack. It is closed at the start of each boss attack and reopened by
	/// co_WaitNextAttack or NextBossAttack.
	/// </summary>
	private bool m_isOpenNextAttack;

	public bool IsBossAttacking;

	private float speedValue;

	private bool isMove;

	/// <summary>
	/// Tween state read by Update. isActive turns the tween on, and counter accumulates seconds
	/// until it reaches time. Assigning default switches the tween off.
	/// </summary>
	private struct DoMoveCntx
	{
		public bool isActive;

		public Vector3 from;

		public Vector3 to;

		public float counter;

		public float time;

		public float delay;

		public bool isLocal;

		public Action callback;
	}

	/// <summary>
	/// Phase of the player. OnAnimationEvent matches it against Spine event names, and EndMoveBack
	/// reports only from ATTACK_HIT.
	/// </summary>
	private enum STATE
	{
		NONE,
		IDLE,
		RUN,
		ATTACK_START,
		ATTACK_HIT,
		BOSS_ATTACK_START,
		WIN,
		IDLE_MOVING
	}
}
