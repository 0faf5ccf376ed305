/*
 * State machine keyed by T in which each state holds enter, update and exit actions. SetState
 * switches at once, Next queues a switch that Update applies after any wait, and Update then runs
 * the current state's update action. Every state must be added before SetState names it, and
 * Update does nothing until the first SetState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RsStateMachine<T> where T : IComparable
{
    [SerializeField] string stateMachineName;
    [SerializeField] private T m_CurrentStateName = default(T);
    private State m_CurrentState;
    [SerializeField] private float m_WaitTime;
    [SerializeField] private bool m_IsPaused;
    [SerializeField] private T m_nextState;
    [SerializeField] private bool m_EnableNext;
    private bool m_IsInitialized;
    [SerializeField] private List<string> StateLog = new List<string>();
    [SerializeField] private bool m_IsEnableLog;
    Dictionary<T, State> m_StateTable = new Dictionary<T, State>();
    Action<T> m_StateChangedCallback = null;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="_isEnableLog">ログを有効にするか</param>
    public RsStateMachine(bool _isEnableLog = false)
    {
        m_IsEnableLog = _isEnableLog;
    }


    void _print(params object[] _obj)
    {
    }

    string _name(Action _act)
    {
        return string.Empty;
    }

    /// <summary>
    /// 現在のステート
    /// </summary>
    public T CurrentState { get { return m_CurrentStateName; } }

    /// <summary>
    /// 一時停止しているか
    /// </summary>
    public bool IsPaused { get { return m_IsPaused; } }

    /// <summary>
    /// ステート変更時の処理
    /// </summary>
    public Action<T> StateChangedCallback { set { m_StateChangedCallback = value; } }

    #region "Public Metohds"

    /// <summary>
    /// 更新
    /// </summary>
    public void Update()
    {
        // With no current state, neither a pending Next nor a wait is processed, so SetState must
        // be called first.
        if (m_IsPaused || m_CurrentState == null)
        {
            return;
        }

        // With deltaTime 0.25, Wait(0.5) holds for three Updates (0.5, 0.25, 0) and the fourth
        // applies the switch; a zero wait still costs one Update.
        if (0f <= m_WaitTime)
        {
            m_WaitTime -= Time.deltaTime;
            return;
        }

        // The null test only filters reference-type keys; an enum key always passes it.
        if (m_EnableNext && m_nextState != null)
        {
            m_EnableNext = false;
            SetState(m_nextState);
        }

        m_CurrentState.Update();
    }

    /// <summary>
    /// ステートの追加
    /// </summary>
    /// <param name="_state"></param>
    public void Add(T _state, Action _enterAct = null, Action _updateAct = null, Action _exitAct = null)
    {
        // Dictionary.Add throws on a key added twice.
        m_StateTable.Add(_state, new State(_enterAct, _updateAct, _exitAct));
        // Records the key's type name, for example an enum type's name.
        stateMachineName = _state.GetType().Name;
        _print("Add : ", _name(_enterAct), _name(_updateAct), _name(_exitAct));
    }

    /// <summary>
    /// ステートのクリア
    /// </summary>
    public void Clear()
    {
        _print("Clear.");
        m_StateTable.Clear();
        // The current name and the initialized flag survive, so Update idles and a SetState to
        // that same name is ignored.
        m_CurrentState = null;
    }

    /// <summary>
    /// ステートの変更
    /// </summary>
    /// <param name="_state"></param>
    public void SetState(T _state)
    {
        // A repeat of the current state is ignored once initialized; the first call always runs,
        // even for default(T).
        if (_state.Equals(m_CurrentStateName) && m_IsInitialized)
        {
            _print("### Error: SetState = ", _state);
            return;
        }

        _print("SetState = ", _state);
        if (m_CurrentState != null)
        {
            _print("Exit : ");
            m_CurrentState.Exit();
        }

        if (m_EnableNext)
        {
            _print("Canceled Next : ", m_nextState);
            m_EnableNext = false;
        }

        // The callback runs after the old Exit and before the new Enter, while CurrentState still
        // reports the old state.
        if (m_StateChangedCallback != null)
        {
            m_StateChangedCallback(_state);
        }

        m_CurrentStateName = _state;
        // Throws KeyNotFoundException for a state never added, after Exit, the callback and the
        // name change have already happened.
        m_CurrentState = m_StateTable[_state];

        _print("Enter : ");
        m_CurrentState.Enter();

        m_IsInitialized = true;
    }

    /// <summary>
    /// 次のステートに変更
    /// </summary>
    /// <param name="_state"></param>
    /// <param name="_wait"></param>
    public void Next(T _state, float _wait = 0f)
    {
        // Requesting the current state while a switch is pending cancels that switch.
        if (_state.Equals(m_CurrentStateName) && m_EnableNext)
        {
            m_EnableNext = false;
            _print("### Cancel Next: overwrite next state to current state. ", m_nextState);
            return;
        }

        // After the first SetState, requesting the current state with nothing pending is ignored.
        if (_state.Equals(m_CurrentStateName) && m_IsInitialized)
        {
            _print("### Error: Same state between current state & next state. ", _state);
            return;
        }

        _print("Next = ", _state);
        m_nextState = _state;
        m_EnableNext = true;

        // A zero wait leaves any running wait unchanged.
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
        _print("Wait : ", _time);
        m_WaitTime = _time;
    }

    /// <summary>
    /// 一時停止
    /// </summary>
    public void Pause()
    {
        _print("Pause : ");
        m_IsPaused = true;
    }

    /// <summary>
    /// Updateを再開
    /// </summary>
    public void Resume()
    {
        _print("Resume : ");
        m_IsPaused = false;
    }

    #endregion "Public Methods"

    #region "private Methods"

    /// <summary>
    /// ステートデータ
    /// </summary>
    class State
    {
        private readonly Action m_EnterAct;
        private readonly Action m_UpdateAct;
        private readonly Action m_ExitAct;

        public State(Action enterAct = null, Action updateAct = null, Action exitAct = null)
        {
            // Missing actions become empty delegates, so Enter, Update and Exit can always be
            // called.
            m_EnterAct = enterAct ?? delegate () { };
            m_UpdateAct = updateAct ?? delegate () { };
            m_ExitAct = exitAct ?? delegate () { };
        }

        public void Enter()
        {
            m_EnterAct();
        }

        public void Update()
        {
            m_UpdateAct();
        }

        public void Exit()
        {
            m_ExitAct();
        }
    }
    #endregion
}
