/*
 * Runs a boss avatar through appear, idle, damage and death animations and reports the ends of
 * appearing and dying to the battle manager. Init places it at PopPosY, turns it toward the
 * camera, and loads its Spine data; for the Ido boss it also loads two particle effects as
 * children. The end-of-animation handlers are attached to the Spine state's Complete event, and
 * each detaches itself when it runs. SetDeath also fades the skeleton to transparent through
 * iTween.
 */
using UnityEngine;
using Spine;
using System.Collections;
using System.Collections.Generic;

public class QuestBoss : QuestAvatarBase {
	private enum STATE
	{
		NONE,
		IDLE,
		APPEAR,
		DAMAGE,
		DEATH,
	}

	[SerializeField]
	private STATE	bossState = STATE.NONE;

	[SerializeField]
	private float PopPosY = 16;
	[SerializeField]
	private float StopPosY;

	private RsRelativeRotation m_relativeRotation;

	private int		m_avatarId;

	public int HP = 10;

	private ParticleActivation	particleImpact;
	private ParticleActivation	particleIdoAura;

	public IEnumerator Init(int jobAvatarId, Camera camera) {
		m_avatarId = jobAvatarId;
		RsUtil.SetLocalPosY (transform, PopPosY);
		SetBillboard (camera);
		yield return RsUtil.StartCoroutineSafe(this, SetAvatar(jobAvatarId, false, false));

		if (RsSingleton<BattleManager>.Instance.IsBossIdo) {
			// Both loads start before either is awaited, so they run together; the impact effect
			// starts hidden at the boss's origin and the aura starts visible, offset by (-2, -2).
			Coroutine impactLoad = RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>(
				"Effect_Ido_impact", (x) => {
					GameObject Obj = Instantiate(x);
					Obj.transform.SetParent(transform, true);
					Obj.transform.localScale = Vector3.one;
					Obj.transform.localPosition = new Vector3(0f, 0f, 0);
					Obj.gameObject.SetActive(false);
					particleImpact = Obj.GetComponent<ParticleActivation>();
				});

			Coroutine auraLoad = RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>(
				"Effect_Ido_Aura", (x) => {
					GameObject Obj = Instantiate(x);
					Obj.transform.SetParent(transform, true);
					Obj.transform.localScale = Vector3.one;
					Obj.transform.localPosition = new Vector3(-2f, -2f, 0);
					Obj.gameObject.SetActive(true);
					particleIdoAura = Obj.GetComponent<ParticleActivation>();
				});

			yield return impactLoad;
			yield return auraLoad;
		}
	}

	public void SetBillboard(Camera camera)
	{
		if(m_relativeRotation == null)
		{
			m_relativeRotation = this.gameObject.AddComponent<RsRelativeRotation>();
		}
		m_relativeRotation.origin = camera;
	}

	public void SetSkeletonAnimationTimeScale(float scale)
	{
		if (skeletonAnim == null) {
			return;
		}
		skeletonAnim.timeScale = scale;
	}

	public void Reset()
	{
		// Destroys every child, including the loaded effects, and makes the skeleton fully
		// transparent.
		foreach(Transform _obj in transform)
		{
			GameObject.Destroy (_obj.gameObject);
		}

		particleImpact = null;
		particleIdoAura = null;

		OnUpdateColor (Color.clear);
	}

	public void SetAppear() {
		bossState = STATE.APPEAR;
		SoundManager.SeAvatarKindPlay (m_avatarId, "appear_1st");

		SetSkeletonAnimation ("appear_1st", false, true);
		// EndAppear runs on the next Complete event, switches to the idle loop and hands control
		// back through BossAppearEnd.
		skeletonAnim.state.Complete += EndAppear;
	}

	private void EndAppear(AnimationState state, int trackIndex, int loopCount) {
		skeletonAnim.state.Complete -= EndAppear;

		SetSkeletonAnimation ("idle_lp", true, true);
		bossState = STATE.IDLE;
		// The help dialog is shown until a save records that it was closed once; the flag is
		// written only after the dialog's callback.
		if (!RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstBoss) {
			StartCoroutine (BossExplain ());
		}

		RsSingleton<BattleManager>.Instance.BossAppearEnd (this);
	}

	private IEnumerator BossExplain() {
		var dialog = RsGUIManager.ReqDialog<UIDialogHelpImage> ("UIDialogHelpImage");

		var images = new List<string> ();
		images.Add ("UIParts/Help/ST_Quest_boss");

		bool isFinish = false;
		dialog.Boot(() => { isFinish = true; }, images, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
		while (!isFinish) {
			yield return null;
		}

		RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstBoss = true;
		RsSingleton<SaveDataManager>.Instance.Save ();
	}

	public bool SetDamage()
	{
		if (bossState == STATE.DEATH) {
			return false;
		}
		// Detaching first keeps EndDamage attached only once when hits arrive during the damage
		// animation.
		if (bossState == STATE.DAMAGE) {
			skeletonAnim.state.Complete -= EndDamage;
		}
		bossState = STATE.DAMAGE;

		SetSkeletonAnimation ("damage_lp", false, true);
		skeletonAnim.state.Complete += EndDamage;

		// Returns true once HP reaches 0: from the default 10, the tenth hit returns true, and
		// later hits keep returning true until SetDeath, since HP is clamped at 0.
		HP--;

		if (HP < 0) {
			HP = 0;
		}

		return (HP == 0);
	}

	private void EndDamage(AnimationState state, int trackIndex, int loopCount) {
		skeletonAnim.state.Complete -= EndDamage;

		// idleへ戻る
		SetSkeletonAnimation ("idle_lp", true, true);
		bossState = STATE.IDLE;
	}

	public void SetDeath()
	{
		// The lose animation runs at double speed until EndDeath sets the time scale back to 1.
		skeletonAnim.state.Complete -= EndDamage;
		skeletonAnim.state.Complete += EndDeath;
		SetSkeletonAnimationTimeScale (2f);

		SetSkeletonAnimation ("lose", false, true);
		ColorTo (Color.clear, 0.5f);
		bossState = STATE.DEATH;
	}

	private void EndDeath(AnimationState start, int trackIndex, int loopCount) {
		skeletonAnim.state.Complete -= EndDeath;
		SetSkeletonAnimationTimeScale (1f);

		// 敵死亡後
		RsSingleton<BattleManager>.Instance.BossDeathEnd (this);
	}

	/// <summary>
	/// Fades from the skeleton's current color, or from opaque white without a skeleton, to the
	/// target with spring easing; iTween calls OnUpdateColor on each step and OnCompleteColor at
	/// the end, by name.
	/// </summary>
	protected void ColorTo (Color to, float time)
	{
		if (gameObject == null) {
			return;
		}

		Skeleton skeleton = skeletonAnim.skeleton;

		Color fromColor = new Color(1, 1, 1, 1);
		if(skeleton != null) fromColor = new Color(skeleton.R, skeleton.G, skeleton.B , skeleton.A);
		iTween.ValueTo (
			gameObject,
			iTween.Hash (
				"name",       "color",
				"from",       fromColor,
				"to",         to,
				"time",       time,
				"delay",      0.0f,
				"easetype",   iTween.EaseType.spring,
				"onupdate",   "OnUpdateColor",
				"oncomplete", "OnCompleteColor"
			)
		);
	}

	private void OnUpdateColor (Color x) {
        if (skeletonAnim != null)
        {
            if (skeletonAnim.skeleton != null)
            {
                skeletonAnim.skeleton.R = x.r;
                skeletonAnim.skeleton.G = x.g;
                skeletonAnim.skeleton.B = x.b;
                skeletonAnim.skeleton.A = x.a;
            }
        }
	}

	private void OnCompleteColor() {
		RsSingleton<BattleManager>.Instance.BossDeathEnd (this);
	}

	public void PlayEffectImpact() {
		// Does nothing unless the Ido impact effect was loaded in Init and not cleared by Reset.
		if (particleImpact) {
			particleImpact.gameObject.SetActive (true);
			particleImpact.PlayOneShot (true);
		}
	}
}
