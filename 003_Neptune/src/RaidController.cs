/*
 * Animates a raid boss through appear, idle, damage and death states, which Awake registers in a
 * state machine and Update steps each frame. The public Do methods switch the state. Each state's
 * init sets either a looping behavior or a one-shot action animation. Damage and death use
 * coroutines to time their next step.
 */
using UnityEngine;
using System.Collections;
using System;

public class RaidController : CharacterBase2 {

    #region Define

    private enum localState {
        DISABLE,
        APPEAR,
        IDLE,
        DAMAGE,
        DEATH,
    }
    [Serializable]
    private class localStateMachine : RsStateMachine<localState> {
        public localStateMachine() : base(false) { }
    }
    #endregion

    #region Accessor
    private int m_bossId;
    public int BossId {
        get { return m_bossId; }
        set { m_bossId = value; }
    }

    private bool m_isDead;
    public bool IsDead {
        get { return m_isDead; }
        set { m_isDead = value; }
    }

    private int m_avatarId;
    public int AvatarId
    {
        get { return m_avatarId; }
        set { m_avatarId = value; }
    }

    #endregion

    #region Members
    [SerializeField] private localStateMachine sm = new localStateMachine();
    #endregion

    #region Framework
    protected override void Awake() {
        base.Awake();

        // Awake needs an RsRelativeRotation on the same object, and sets its origin to the camera
        // found through ObjectManager.
        RsRelativeRotation rot = GetComponent<RsRelativeRotation>();
        rot.origin = ObjectManager.Cam.GetComponent<Camera>();

        sm.Add(localState.DISABLE, null, null, null);
        sm.Add(localState.APPEAR, OnInit_APPEAR, OnUpdate_APPEAR, OnExit_APPEAR);
        sm.Add(localState.IDLE, OnInit_IDLE, OnUpdate_IDLE, OnExit_IDLE);
        sm.Add(localState.DAMAGE, OnInit_DAMAGE, OnUpdate_DAMAGE, OnExit_DAMAGE);
        sm.Add(localState.DEATH, OnInit_DEATH, OnUpdate_DEATH, OnExit_DEATH);

        // Starts in DISABLE, which has no callbacks, so nothing plays until DoAppear is called.
        sm.SetState(localState.DISABLE);
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        sm.Update();
    }
    #endregion

    #region State:Appear
    void OnInit_APPEAR() {
        IsDead = false;
        behavior = string.Empty;
        action = "appear_1st";
        SoundManager.SeAvatarKindPlay(m_avatarId,"appear_1st");
        // The callback removes itself before moving to IDLE, so it fires only once, for this
        // appear action.
        actionEndCallback = delegate (Spine.AnimationState s, int i) {
            eventActionEndCallback -= actionEndCallback;
            sm.Next(localState.IDLE);
        };
        eventActionEndCallback += actionEndCallback;
    }
    void OnUpdate_APPEAR() { }
    void OnExit_APPEAR() { }

    public void DoAppear() {
        sm.SetState( localState.APPEAR);
    }
    #endregion

    #region State:Idle
    void OnInit_IDLE() {
        behavior = "idle_lp";
        action = string.Empty;
    }
    void OnUpdate_IDLE() {}
    void OnExit_IDLE() {}

    public void DoIdle() {
        sm.SetState( localState.IDLE);
    }
    #endregion

    #region State:Damage
    void OnInit_DAMAGE() {
        behavior = "damage_lp";
        action = string.Empty;

        RsUtil.StartCoroutineSafe(this, "co_WaitDamage");
    }
    void OnUpdate_DAMAGE() { }
    void OnExit_DAMAGE() { }

    IEnumerator co_WaitDamage() {
        yield return new WaitForSeconds(0.5f);
        // IsDead must be set before the 0.5 s wait ends for the hit to lead to DEATH instead of
        // IDLE.
        if (IsDead) {
            sm.Next(localState.DEATH);
        } else {
            sm.Next(localState.IDLE);
        }
    }

    public void DoDamage() {
        // A hit that arrives while the boss is already in DAMAGE is ignored, so the 0.5 s timer is
        // neither restarted nor run twice.
        if (sm.CurrentState != localState.DAMAGE) {
            sm.SetState(localState.DAMAGE);
        }
    }
    #endregion

    #region State Death
    void OnInit_DEATH() {
        SoundManager.SeAvatarKindPlay(m_avatarId, "lose");
        ChangeSkeletonTimeScale(2.0f);
        behavior = string.Empty;
        action = "lose";
        RsUtil.StartCoroutineSafe(this,"co_WaitDeathMotion");
    }
    void OnUpdate_DEATH() { }
    void OnExit_DEATH() { }

    IEnumerator co_WaitDeathMotion() {
        yield return new WaitForSeconds(0.5f);
        // Fades to fully transparent white over 0.5 s with no delay. The next wait is slightly
        // longer than the fade, so the fade finishes before the object is deactivated.
        ColorTo(new Color(1.0f,1.0f,1.0f,0.0f), 0.5f, 0.0f, iTween.EaseType.linear);
        yield return new WaitForSeconds(0.5001f);
        gameObject.SetActive(false);
    }

    public void DoDeath() {
        sm.SetState(localState.DEATH);
    }
    #endregion
}
