/*
 * Runs one pop-up target as a per-frame state machine. SetMole arms it from idle, and once the
 * avatar is set, the start state shows the renderer and plays the rise animation. Each frame, work
 * first reads the Animator's current state name and advances Condition when a rise or fall clip is
 * left, then acts on Condition. A coroutine waits the computed time at the top before firing the
 * Next trigger. A lethal touch cancels that wait and routes through hit and hitwait back to idle.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;

public class MoleUnitControl : MonoBehaviour
{
	/// <summary>
	/// Normal cycle: idle, startWait, start, upMove, headOut, downMove, downFinish, idle; a lethal
	/// touch diverts to hit, then hitwait, then idle.
	/// </summary>
	public enum eState {
		idle,
		startWait,
		start,
		upMove,
		headOut,
		downMove,
		downFinish,
		hit,
		hitwait,

	}

	[SerializeField]
	private Vector3 EnemyScale;
	[SerializeField]
	private Vector3 BossEnemyScale;

	[SerializeField]
	public GameObject monster;
	[SerializeField]
	private SkeletonAnimation skeltonAnimation;

	[SerializeField]
	private ParticleActivation HitEffect;
	[SerializeField]
	private ParticleActivation AppearEffect;

	bool active;
	Animator animator;

	/// <summary>
	/// Shared by every instance; while true, On_TouchStart ignores all touches.
	/// </summary>
	public static bool CloseTouch { get; set; }

	/// <summary>
	/// Handle of the pending wait coroutine, kept so a lethal hit can stop it before it fires the
	/// Next trigger.
	/// </summary>
	Coroutine top = null;

	float speed = 0.0f;
	float time = 0.0f;

	public Action hitCallback = null;

	[SerializeField]
	eState _condition = eState.idle;
	public eState Condition {
		get {
			return _condition;
		}
		set {
			_condition = value;
		}
	}

	NGUIForSpine ngui;
	Renderer _renderer;

	string oldCurrentName = string.Empty;
	/// <summary>
	/// Maps each watched Animator state name to its short-name hash, so work can turn the current
	/// hash back into a name.
	/// </summary>
	System.Collections.Generic.Dictionary<string,int> dicAnimatorHash;
	string currentStateName = string.Empty;

	void Awake(){
		Condition = eState.idle;
		
		animator = GetComponent<Animator>();
		ngui = skeltonAnimation.gameObject.GetComponent<NGUIForSpine>();
		_renderer = skeltonAnimation.gameObject.GetComponent<Renderer>();
		
		animator.Stop();
		_renderer.enabled = false;

		dicAnimatorHash = new System.Collections.Generic.Dictionary<string, int>();
		dicAnimatorHash.Add("moleUp0", Animator.StringToHash("moleUp0"));
		dicAnimatorHash.Add("moleUp1", Animator.StringToHash("moleUp1"));
		dicAnimatorHash.Add("moleUp2", Animator.StringToHash("moleUp2"));
		dicAnimatorHash.Add("moleUp_trick", Animator.StringToHash("moleUp_trick"));
		dicAnimatorHash.Add("moleWait", Animator.StringToHash("moleWait"));
		dicAnimatorHash.Add("moleDown", Animator.StringToHash("moleDown"));
		dicAnimatorHash.Add("moleidle", Animator.StringToHash("moleidle"));
	}

    void Update()
    {
		work();
    }

	void OnEnable()
	{
	}

	void OnDisable(){

	}
	void OnDestroy()
	{
	}

	int hp = 1;

	void work()
	{
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

		this.currentStateName = string.Empty;
		// States not in the dictionary leave the name empty, so leaving them never advances
		// Condition.
		if( dicAnimatorHash.ContainsValue(stateInfo.shortNameHash) )
		{
			this.currentStateName = dicAnimatorHash.First(x => x.Value == stateInfo.shortNameHash).Key;
		}

		if(this.oldCurrentName != this.currentStateName )
		{
			// Leaving a rise clip means the head is out; this is checked only in upMove so that a
			// hit state is not overwritten.
			if( this.oldCurrentName.CompareTo("moleUp0") == 0 ||
				this.oldCurrentName.CompareTo("moleUp1") == 0 ||
				this.oldCurrentName.CompareTo("moleUp2") == 0 
				)
			{
				if( this.Condition == eState.upMove )
				{
					this.Condition = eState.headOut;
				}
			}else
				if( this.oldCurrentName.CompareTo("moleDown") == 0 ||
					this.oldCurrentName.CompareTo("moleUp_trick") == 0
				)
			{
				// Leaving the fall clip or moleUp_trick ends the cycle.
				this.Condition = eState.downFinish;
			}

			this.oldCurrentName = this.currentStateName;
		}

		switch( Condition )
		{
		case eState.idle:
			break;

		case eState.startWait:
			// ここでは何もしない
			break;

		case eState.start:
			if (_renderer != null) {
				_renderer.enabled = true;
			}
			if (animator != null) {
				animator.ResetTrigger("Next");
				animator.speed = speed;
				// Disabling and re-enabling the Animator before Play restarts it, so moleUp0 plays
				// from normalized time 0 at the new speed.
				animator.enabled = false;
				animator.enabled = true;
				animator.Play("moleUp0",0,0);
			}
			Condition = eState.upMove;


			if ((bool)AppearEffect) {
				AppearEffect.PlayOneShot(true);
			}
			break;

		case eState.upMove:
			// アニメ再生中のため何もしない
			break;

		case eState.headOut:
			// Condition changes at once so the wait coroutine is started on this frame only.
			Condition = eState.downMove;
			top = StartCoroutine(co_wait(time, () => {
				if (animator != null) {
					animator.SetTrigger("Next");
				}
				top = null;
			}));
			break;

		case eState.downMove:
			// 終わりのアニメ再生中のため何もしない
			break;

		case eState.downFinish:
			if (animator != null) {
				animator.Stop();
			}
			if (_renderer != null) {
				_renderer.enabled = false;
			}
			Condition = eState.idle;
			break;

		case eState.hit:
			Condition = eState.hitwait;
			// The 0.2 s delay lets the damage animation show before the unit is moved down, hidden
			// and reset to moleidle.
			top = StartCoroutine(co_wait(0.2f, () => {
				monster.transform.localPosition = new Vector3(0,-50,0);
				if (_renderer != null) {
					_renderer.enabled = false;
				}

				if (skeltonAnimation != null) {
					skeltonAnimation.state.SetAnimation(0, "idle_lp", true);
				}
				top = null;

				// Reset
				animator.enabled = false;
				animator.enabled = true;
				animator.Play("moleidle");
				Condition = eState.idle;

			}));
			break;

		case eState.hitwait:
			break;
		}
	}

	IEnumerator co_wait(float time, Action act)
	{
		yield return new WaitForSeconds(time);
		act();
	}

	public void On_TouchStart()
	{
		// Only start, upMove, headOut and downMove accept touches.
		if( CloseTouch == false && Condition != eState.hit && Condition != eState.hitwait && Condition != eState.idle && Condition != eState.downFinish && Condition != eState.startWait )
		{
			skeltonAnimation.state.SetAnimation(0, "damage_lp", true);

			SoundManager.SeStagingPlay("fist_f_attack_01",1.0f,false);

			if ((bool)HitEffect)
			{
				HitEffect.PlayOneShot(true);
			}

			if (hitCallback != null)
			{
				hitCallback();
			}

			hp--;
			if (hp <= 0)
			{
				if (top != null)
				{
					StopCoroutine(top);
					top = null;
				}
				animator.Stop();
				Condition = eState.hit;

				// Clearing the old name keeps the next detected state change from matching a rise
				// or fall clip and overwriting hit.
				oldCurrentName = string.Empty;
			}
			else
			{
				RsUtil.StartCoroutineSafe(this, co_wait(0.1f, () => {
					skeltonAnimation.state.SetAnimation(0, "idle_lp", true);
				}));
			}
		}
	}

	public void SetMole( int level, int index )
	{
		if (Condition == eState.idle) {
			oldCurrentName = string.Empty;
			
			Condition = eState.startWait;

			speed = 1.0f;
			// Example: level 3 gives 0.7 s at the top; level 6 gives 0.4, which is clamped to 0.5.
			time = 1.0f - level * 0.1f;
			if( time < 0.5f )
			{
				time = 0.5f;
			}

			// Index 49001 gets the boss scale, 10 hp and eight times the wait, so 0.7 s becomes
			// 5.6 s.
			if (index == 49001 ) {
				monster.transform.localScale = BossEnemyScale;
				hp = 10;
				time *= 8.0f;
			}
			else
			{
				monster.transform.localScale = EnemyScale;
				hp = 1;
			}
			
			
			// Condition moves to start only when SetAvatarId invokes its callback; until then the
			// unit stays in startWait.
			if (ngui != null) {
				ngui.SetAvatarId(index, () => {
					Condition = eState.start;
				});
			}
		}
	}

	// アニメイベント用
	private void Event_up()
	{
		Condition = eState.headOut;
	}

	// アニメイベント用
	private void Event_down()
	{
		Condition = eState.downFinish;
	}
}
