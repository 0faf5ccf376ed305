/*
 * Generic state machine keyed by T. Add stores each state's action array, and SetState runs the
 * old state's Exit and the new one's Enter at once. Next queues a switch that Update applies after
 * any wait, and Update then runs the current state's Update action. CallAction reaches the extra
 * slots Extra_1 to Extra_4 by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RsMonoFSM2<T> where T : IComparable
{
    #region "Attributes"

    // ステート情報
    private State m_CurrentState;

    // 現在のステート名
    [SerializeField] private T mCurrentState;

    // 待ち時間
    [SerializeField] private float mWaitTime;

    // 一時停止フラグ
    [SerializeField] private bool mIsPaused;

    // 次のステート名
    [SerializeField] private T mNextState;

    // 次のステートへの移行フラグ
    [SerializeField] private bool mEnableNext;

    // 初期化済みか
    private bool mIsInitialized;

    [SerializeField] private bool mIsEnableLog;

    private Dictionary<T, State> mStateTable = new Dictionary<T, State>();

    /// <summary>
    /// 外部アクセス用変数
    /// Inspectorに表示ために public 宣言
    /// </summary>
    public UnityEngine.Object bindObject;
    #endregion

    /// <summary>
    /// ステート管理用
    /// ステートマシンが監視するステートを定義
    /// </summary>
    public enum ActionId
    {
        Enter,
        Update,
        Exit,
        Extra_1,
        Extra_2,
        Extra_3,
        Extra_4,
    };

    /// <summary>
    /// ステート情報
    /// </summary>
    private class State
    {
        public readonly System.Action[] actions;
        public readonly System.Action Enter;
        public readonly System.Action Update;
        public readonly System.Action Exit;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="acts"></param>
        public State(params System.Action[] acts)
        {
            actions = acts;
            // Slots follow ActionId order, and missing trailing slots become empty lambdas; for
            // example, Add(s, enter) gives no-op Update and Exit.
            Enter = (0 < acts.Length) ? acts[(int)ActionId.Enter] : (() => { });
            Update = (1 < acts.Length) ? acts[(int)ActionId.Update] : (() => { });
            Exit = (2 < acts.Length) ? acts[(int)ActionId.Exit] : (() => { });
        }

        public void Call(ActionId _actionId)
        {
            int actionIndex = (int)_actionId;
            // Guards the extra slots: an index past the array or a null entry is skipped silently.
            if (0 <= actionIndex && actionIndex < actions.Length && actions[actionIndex] != null)
            {
                actions[actionIndex]();
            }
        }
    }

    /// <summary>
    /// 現在のステート名
    /// </summary>
    public T CurrentState
    {
        get { return mCurrentState; }
        private set { mCurrentState = value; }
    }

    /// <summary>
    /// 一時停止フラグ
    /// </summary>
    public bool IsPaused
    {
        get { return mIsPaused; }
        set { mIsPaused = value; }
    }

    #region "Public Metohds"
    /// <summary>
    /// ステートマシンの中で実行しているステートを呼び出し
    /// </summary>
    /// <param name="_actionId"></param>
    public void CallAction(ActionId _actionId)
    {
        // Enter, Update and Exit are driven only by SetState and Update, so requesting them here
        // does nothing.
        switch (_actionId)
        {
            case ActionId.Enter:
            case ActionId.Update:
            case ActionId.Exit:
                // Notハンドル
                return;
        }

        if (m_CurrentState != null)
        {
            m_CurrentState.Call(_actionId);
        }
    }
    /// <summary>
    /// 更新
    /// </summary>
    public void Update()
    {
        if (mIsPaused)
        {
            return;
        }

        // The wait counts down before any switch or Update action. With deltaTime 0.25, Wait(0.5)
        // spends three Updates (0.5, 0.25, 0) and the fourth one switches. A wait of 0, including
        // the initial one, still costs one Update.
        if (0f <= mWaitTime)
        {
            mWaitTime -= Time.deltaTime;
            return;
        }

        // The null test only filters reference-type keys; an enum key always passes it.
        if (mEnableNext && mNextState != null)
        {
            mEnableNext = false;
            SetState(mNextState);
        }

        if (m_CurrentState != null)
        {
            m_CurrentState.Update();
        }
    }

    /// <summary>
    /// ステートの追加
    /// </summary>
    /// <param name="_state"></param>
    public void Add(T _state, params System.Action[] _acts)
    {
        mStateTable.Add(_state, new State(_acts));
    }

    /// <summary>
    /// ステートのクリア
    /// </summary>
    public void Clear()
    {
        // Clear keeps CurrentState and the initialized flag, so a later SetState to that same key
        // is ignored.
        m_CurrentState = null;
        mStateTable.Clear();
    }

    /// <summary>
    /// ステートの変更
    /// </summary>
    /// <param name="_state"></param>
    public void SetState(T _state)
    {
        // Re-entering the current state is ignored once initialized, but the first call always
        // runs, even for default(T).
        if (_state.Equals(CurrentState) && mIsInitialized)
        {
            return;
        }

        if (m_CurrentState != null)
        {
            m_CurrentState.Exit();
        }

        // A direct switch cancels any pending Next.
        if (mEnableNext)
        {
            mEnableNext = false;
        }

        CurrentState = _state;

        // An unregistered key still becomes CurrentState but has no actions, so Update does
        // nothing until another switch.
        if (mStateTable.ContainsKey(_state))
        {
            m_CurrentState = mStateTable[_state];
            m_CurrentState.Enter();
        }
        else
        {
            m_CurrentState = null;
        }

        mIsInitialized = true;
    }

    /// <summary>
    /// 次のステートに変更
    /// </summary>
    /// <param name="_state"></param>
    /// <param name="_wait"></param>
    public void Next(T _state, float _wait = 0f)
    {
        // Asking for the current state cancels a pending switch instead of scheduling one.
        if (_state.Equals(CurrentState) && mIsInitialized)
        {
            mEnableNext = false;
            return;
        }

        mNextState = _state;
        mEnableNext = true;

        // A zero wait leaves any wait already counting untouched.
        if (0f < _wait)
        {
            Wait(_wait);
        }
    }

    /// <summary>
    /// 「次のステート」に変更するまで待機
    /// </summary>
    /// <param name="_time"></param>
    public void Wait(float _time = 0f)
    {
        mWaitTime = _time;
    }
    #endregion

}
