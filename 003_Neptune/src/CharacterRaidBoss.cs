/*
 * Raid boss character run by a small state machine whose registered states each have init,
 * per-frame update and exit handlers, ticked from Update. Appearance and attack run in steps. Each
 * step sets a behavior loop and a one-shot action and subscribes a one-shot End handler that sets
 * m_bIsAnimEnd. The update handler then waits m_fWaitTime before the next step. Outside callers
 * trigger transitions through DoAppear, DoAttack, DoHit and DoDeath, each with an optional delay.
 */
using UnityEngine;
using Spine;
using System;



public class CharacterRaidBoss : CharacterBase2
{


	private bool m_bIsUIOpen;
	
	[System.Serializable]
	private class localStateMachine : RsStateMachine<localState> { public localStateMachine() : base(false) { } }

	[SerializeField]
	private localStateMachine sm = new localStateMachine();


	/// <summary>
	/// Step index into SetNextAction's sequence; it only counts up.
	/// </summary>
	private int m_sActStep;
	/// <summary>
	/// Seconds to wait after an animation ends before the next step; m_fWaitCnt counts toward it.
	/// </summary>
	private float m_fWaitTime;
	private float m_fWaitCnt;

	/// <summary>
	/// Step index into SetNextAnim, cycling between 0 and 1.
	/// </summary>
	private int m_sAnimStep;
	/// <summary>
	/// Set by the one-shot End handler; update handlers count m_fWaitCnt only while it is true.
	/// </summary>
	private bool m_bIsAnimEnd;

	/// <summary>
	/// Raised while the attack_A_01 loop plays; cleared by the next attack step, a hit or a new
	/// attack.
	/// </summary>
	private bool m_bIsWeakPoint;




	private Vector3	originalpos;
	private localState _normalState;
    private attackState _attackState;

    private CharacterBase2 chara;

	private enum localState
	{
		IDLE,
		MOVE,
		APPEAR,
		ATTACK,
		HIT,
		DEATH,
	}
	private enum attackState
	{
		PRE,
		HIT,
		POST,
	}

	protected override void Awake()
	{
		base.Awake();
	
		// Takes the camera from ObjectManager.Cam as the rotation origin, so the object must carry
		// RsRelativeRotation.
		RsRelativeRotation rr = this.GetComponent<RsRelativeRotation>();
		rr.origin = ObjectManager.Cam.GetComponent<Camera>();
		
		#region StateMachine

		// setup action state method
		#region IDLE
		this.sm.Add(localState.IDLE, 
		            this.OnInit_IDLE,
		            this.OnUpdate_IDLE,    
		            this.OnExit_IDLE     
		            );
		#endregion
		#region APPEAR
		this.sm.Add(localState.APPEAR, 
		            this.OnInit_APPEAR,
		            this.OnUpdate_APPEAR,    
		            this.OnExit_APPEAR     
		            );
		#endregion
		#region ATTACK
		this.sm.Add(localState.ATTACK,
		            this.OnInit_ATTACK,
		            this.OnUpdate_ATTACK,    
		            this.OnExit_ATTACK     
		            );
		#endregion
		#region HIT
		this.sm.Add(localState.HIT, 
		            this.OnInit_HIT,    
		            this.OnUpdate_HIT,    
		            this.OnExit_HIT 
		            );
		#endregion
		#region DEATH
		this.sm.Add(localState.DEATH, 
		            this.OnInit_DEATH,    
		            this.OnUpdate_DEATH,    
		            this.OnExit_DEATH 
		            );
		#endregion
		
		// Init state
		this.sm.SetState(localState.IDLE);
		
		#endregion
	}
	
	private void Start()
	{
		this.m_bIsUIOpen = false;
	}

	private void Update()
	{
		this.sm.Update();
	}
	
	
	#region IDLE
	
	private void OnInit_IDLE()
	{
        behavior = "idle";
        // The action setter ignores an empty name, so only the idle loop changes here.
        action = string.Empty;
	}
	
	private void OnUpdate_IDLE()
	{
	}
	
	private void OnExit_IDLE()
	{
	}
	
	
	#endregion
	
	#region APPEAR
	
	private void OnInit_APPEAR()
	{
		LogHelper.Log("OnInit_APPEAR");
		// Restarts the appearance at step 0; SetNextAction moves the counter to 1 at once.
		this.m_sActStep = 0;
		SetNextAction();
		this.m_fWaitCnt = 0.0f;
		this.m_bIsAnimEnd = false;
	}
	
	private void OnUpdate_APPEAR()
	{
		// Example: appear_00 ends, the flag turns on, and about 2 seconds later step 1 starts.
		if(this.m_bIsAnimEnd) 
		{
			this.m_fWaitCnt += Time.deltaTime;
			if(this.m_fWaitCnt > this.m_fWaitTime) 
			{
				this.m_fWaitCnt = 0.0f;

				this.m_bIsAnimEnd = false;

				SetNextAction();
			}
		}
	}
	
	private void OnExit_APPEAR()
	{
	}
	
	private void SetNextAction()
	{
		LogHelper.Log("m_sActStep : " + this.m_sActStep);
		// Step 0 plays appear_00 then loops appear_01. Step 1 plays appear_02 then loops idle and
		// marks the UI open. Step 2 moves to ATTACK, and later steps change no animation.
		switch(this.m_sActStep)
		{
		case 0:				// 出現
			// behavior is set before action so the action setter queues this loop after the
			// one-shot.
			behavior = "appear_01";
			action = "appear_00";
            m_fWaitTime = 2.0f;
			break;
		case 1:				// 足元タップ待ち受け
			behavior = "idle";
			action = "appear_02";
            m_fWaitTime = 2.0f;
			this.m_bIsUIOpen = true;
			break;
		case 2:				// 攻撃
			this.sm.Next(localState.ATTACK);
			break;
		case 3:
			break;
		}

        // The handler removes itself on the first End event, so each step waits for one animation
        // end only.
        actionEndCallback = (s, i) =>
        {
            eventActionEndCallback -= actionEndCallback;//このアニメーションの事は忘れる
            //アニメーションが終了したら実行する
            m_bIsAnimEnd = true;
        };
        eventActionEndCallback += actionEndCallback;
		this.m_sActStep ++;
	}

	#endregion
	
	#region ATTACK

	private void OnInit_ATTACK()
	{
		// The attack cycle restarts at its first step.
		this.m_sAnimStep = 0;
		SetNextAnim();
		this.m_fWaitCnt = 0.0f;
		this.m_bIsAnimEnd = false;

		this.m_bIsWeakPoint = false;
	}
	
	private void OnUpdate_ATTACK()
	{
		if(this.m_bIsAnimEnd) 
		{
			this.m_fWaitCnt += Time.deltaTime;
			if(this.m_fWaitCnt > this.m_fWaitTime) 
			{
				this.m_fWaitCnt = 0.0f;

				this.m_bIsAnimEnd = false;

				SetNextAnim();
			}
		}

		// The flag turns on once the current animation is attack_A_01, the loop that follows
		// attack_A_00.
		if(this.m_bIsWeakPoint == false) {
			if(skeletonAnim.AnimationName == "attack_A_01") {
				LogHelper.Log("Now AnimationName : " + skeletonAnim.AnimationName);
				this.m_bIsWeakPoint = true;
			}
		}
	}
	
	private void OnExit_ATTACK()
	{
	}

	private void SetNextAnim()
	{
		LogHelper.Log("m_sAnimStep : " + this.m_sAnimStep);
		// Step 0 plays attack_A_00 then loops attack_A_01; step 1 plays attack_A_02 then loops
		// idle. The counter wraps after 1, so the two alternate while the state stays ATTACK.
		switch(this.m_sAnimStep)
		{
		case 0: // PRE
			behavior = "attack_A_01";
			action = "attack_A_00";
            m_fWaitTime = 2.0f;
			break;
		case 1: // HIT
			behavior = "idle";
			action = "attack_A_02";
            m_fWaitTime = 2.0f;
			this.m_bIsWeakPoint = false;
			break;
		case 2:
			break;
		case 3:
			break;
		}

        actionEndCallback = (s, i) =>
        {
            eventActionEndCallback -= actionEndCallback;//このアニメーションの事は忘れる
            //アニメーションが終了したら実行する
            m_bIsAnimEnd = true;
        };
		eventActionEndCallback += actionEndCallback;
		this.m_sAnimStep ++;
		if(this.m_sAnimStep > 1) 
		{
			this.m_sAnimStep = 0;
		}
	}

	#endregion

	#region HIT

	private void OnInit_HIT()
	{
		// Only the damage loop is set, and the flag is true at once, so the 0.5 s wait starts
		// immediately instead of waiting for an animation end.
		behavior = "damage_00";

		this.m_fWaitCnt = 0;
		this.m_fWaitTime = 0.5f;
		this.m_bIsAnimEnd = true;

        this.m_bIsWeakPoint = false;
	}
	
	private void OnUpdate_HIT()
	{
		if(this.m_bIsAnimEnd) 
		{
			this.m_fWaitCnt += Time.deltaTime;
			if(this.m_fWaitCnt > this.m_fWaitTime) 
			{
				this.m_fWaitCnt = 0.0f;
				
				this.m_bIsAnimEnd = false;

				this.sm.Next(localState.IDLE);
			}
		}
	}
	
	private void OnExit_HIT()
	{
	}
	
	#endregion

	#region DEATH
	
	private void OnInit_DEATH()
	{
		// Fades toward transparent red over 0.25 s, queues IDLE after the same 0.25 s, and
		// destroys the object after 1 s.
		ColorTo(new Color(1, 0, 0, 0), 0.25f, 0, iTween.EaseType.spring);
        this.sm.Next(localState.IDLE, 0.25f);

        Destroy(this.gameObject, 1.0f);
	}
	
	private void OnUpdate_DEATH()
	{
	}
	
	private void OnExit_DEATH()
	{
    }

    #endregion

    protected override void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        base.OnAnimationEvent(state, trackIndex, e);

        LogHelper.Log("Raid End Animation Event Name : " + e.Data.Name);
    }

    public void DoAppear(float _wait = 0)
    {
        // _wait is passed to the state machine as the transition delay; the same holds for the
        // other Do methods.
        this.sm.Next(localState.APPEAR, _wait);
    }

    public void DoAttack(float _wait = 0)
    {
        this.sm.Next(localState.ATTACK, _wait);
    }

    public void DoHit(CharacterBase2 _chara, float _wait = 0)
    {
        LogHelper.Log("Do Hit => Damage");

        // Clears the weak-point flag at once, before the delayed HIT state begins.
        this.m_bIsWeakPoint = false;

        this.chara = _chara;
        this.sm.Next(localState.HIT, _wait);
    }
    public void DoDeath(float _wait = 0)
    {
        this.sm.Next(localState.DEATH, _wait);
    }

    public bool IsHiting()
    {
        // True while the boss is taking damage or dying.
        return (this.sm.CurrentState == localState.HIT || this.sm.CurrentState == localState.DEATH);
    }
    
	public bool IsUIOpen
	{
		get
		{
			return m_bIsUIOpen;
		}
		set
		{
			m_bIsUIOpen = value;
		}
	}
}
