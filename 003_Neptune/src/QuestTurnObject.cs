/*
 * Drives a quest turn object that slides along local x from its pop point to a stop x, and can
 * slide back out again. It does this as a small state machine that Update steps through the
 * overridable OnUpdate. The setter methods choose the state and the starting position; OnUpdate
 * then moves the object each frame. On arrival from RUN_IN, OnUpdate notifies the tutorial or the
 * normal battle manager. Subclasses extend the object through the virtual setters and OnUpdate,
 * and speedValue scales every movement step.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(RsRelativeRotation))]
public class QuestTurnObject : QuestAvatarBase
{
    //==========================================================
    // プロパティ.
    //==========================================================
    //----------------------------------------------------------
    // 定義.
    //----------------------------------------------------------
    // シーンコントローラー設定値.
    public enum STATE
    {
        NONE = 0,           // 無し.
        IDLE,               // 待機中.
        RUN_IN,             // 出現.
        STOP_POSITION,      // 停止位置.
        RUN_TO_PLAYER,      // プレイヤーに向かう.
        HIT,                // ヒット.
        DAMAGE,             // ダメージ.
        ESCAPE,             // 逃げる
        DIE,                // 死亡.
        RUN_IN_PLAY,        // プレイで出現.
        RUN_OUT_PLAY,       // プレイでしまう
    }

    //----------------------------------------------------------
    [SerializeField] public STATE state;

    //----------------------------------------------------------
    // メンバ変数.
    public uQuestMissionTurnData.eEventType eventType;
    public uQuestExecutionDataBase.eQuestActionType actionType;

    public float Gauge;             // 討伐ゲージ.

    // 移動
    [SerializeField] protected Vector3 MoveSpeed = new Vector3(-1200.0f, 0.0f, 0.0f );
    [SerializeField] public float StopPointX;        // 停車位置.
    [SerializeField] protected Vector3 PopPoint;        // 出現位置.

    /// <summary>
    /// Multiplier on every movement step in OnUpdate; SetSpeed replaces it.
    /// </summary>
    protected float speedValue = 1.0f;

    public Vector3 _popPoint { get { return PopPoint; } }

    // リラティブ回転.
    private RsRelativeRotation m_relativeRotation;
    public virtual IEnumerator Init()
    {
        transform.localPosition = PopPoint;
        yield break;
    }

    //=================================================
    /// Billboard用カメラセット
    /// @param    camera RsRelativeRotation
    //=================================================
    public void SetBillboard( Camera camera )
    {
        // Adds the rotation component only when no reference is cached yet; every call then points
        // its origin at the given camera.
        if( m_relativeRotation == null )
        {
            m_relativeRotation = gameObject.AddComponent<RsRelativeRotation>();
        }
        m_relativeRotation.origin = camera;
    }

    public virtual void SetIdle()
    {
        // 待機状態.
        state = STATE.IDLE;
    }

    public virtual void SetRunIn()
    {
        LogHelper.Log(">@>@>@>@> ===== SetRunIn base");
        // 出現.
        transform.localPosition = PopPoint;
        state = STATE.RUN_IN;
    }
    protected void _SetRunInPlay()
    {
        transform.localPosition = PopPoint;
        state = STATE.RUN_IN_PLAY;
    }
    protected void SetRunOutPlay()
    {
        state = STATE.RUN_OUT_PLAY;
    }

    public virtual void SetSpeed(float speed)
    {
        speedValue = speed;
    }

    public virtual void SetDie()
    {
        if (skeletonAnim != null)
            skeletonAnim.Reset();

        // 休眠状態.
        state = STATE.DIE;

        // Deactivating the object also stops Update, so no movement runs until the object is
        // active again.
        gameObject.SetActive( false );
    }

    void Update()
    {
        OnUpdate();
    }

    public void SetStopPoint()
    {
        // Snaps straight to the stop x, keeping y and z, and reports arrival at once instead of
        // waiting for OnUpdate to reach it.
        transform.localPosition = new Vector3( StopPointX, transform.localPosition.y, transform.localPosition.z );
        state = STATE.STOP_POSITION;
        if (RsSingleton<TutorialManager>.Instance.IsTutorial)
        {
            RsSingleton<TutorialBattleManager>.Instance.TurnObjectStopPoint();
        }
        else
        {
            RsSingleton<BattleManager>.Instance.TurnObjectStopPoint();
        }
    }

    protected virtual void OnUpdate()
    {
        switch( state )
        {
        /** 滑り込み処理 **/
        case STATE.RUN_IN:
        case STATE.RUN_IN_PLAY:
            // 移動
            if( transform.localPosition.x > StopPointX )
            {
                // Each step is MoveSpeed times frame time times speedValue. With the default
                // speed, a 0.02 s frame and speedValue 1, x drops by 24 per frame, so going from x
                // 600 to a stop x of 0 takes 25 frames. The last step can pass StopPointX, because
                // the position is not clamped here.
                transform.localPosition += MoveSpeed * Time.deltaTime * speedValue;
            }
            else
            {
                STATE old_state = state;
                state = STATE.STOP_POSITION;
                // Only an arrival from plain RUN_IN notifies a battle manager; RUN_IN_PLAY stops
                // without notifying.
                if (old_state != STATE.RUN_IN_PLAY)
                {
                    if (RsSingleton<TutorialManager>.Instance.IsTutorial)
                    {
                        RsSingleton<TutorialBattleManager>.Instance.TurnObjectStopPoint();
                    }
                    else
                    {
                        RsSingleton<BattleManager>.Instance.TurnObjectStopPoint();
                    }
                }
            }
            break;
        /** 滑り出し処理 **/
        case STATE.RUN_OUT_PLAY:
            // Moves back toward higher x until it reaches the pop x, then parks in STOP_POSITION
            // rather than IDLE.
            if (transform.localPosition.x < PopPoint.x)
            {
                transform.localPosition -= MoveSpeed * Time.deltaTime * speedValue;
            }
            else
            {
                state = STATE.STOP_POSITION;
            }
            break;
        }
    }
};
