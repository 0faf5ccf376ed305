/*
 * Runs a mine in a quest battle: its appear effect is hidden on start and on Reset, and SetOpen
 * reports the mine to BattleManager.MineFind after 0.3 seconds. Reset puts it back at PopPoint and
 * deactivates the object. DoMove either places it at once or tweens it with iTween, and both paths
 * end in OnCompleteMove, which runs the stored callback once.
 */
using UnityEngine;
using System.Collections;

/**
 *	@brief	퀘스트 에네미 폭탄
**/
public class QuestMine : QuestTurnObject
{    
    [SerializeField]
    public ParticleActivation   effectAppear;

    public bool isInit = false;

    private System.Action m_moveCallback = null;

    IEnumerator Start()
    {
        yield return null;

        effectAppear.SetActivate(false);
    }

    IEnumerator Init()
    {
		yield return base.Init();

        yield return null;

        // isInit turns true only after the base Init and one extra frame have passed.
        isInit = true;
    }

    public void Reset()
    {
        transform.localPosition = PopPoint;
        // Reset leaves the mine inactive, so it must be activated again before it can show.
        gameObject.SetActive(false);

        effectAppear.SetActivate(false);
        SetIdle();
    }

    public override void SetIdle()
    {
        base.SetIdle();        
    }

    public void SetOpen()
    {        
        RsUtil.StartCoroutineSafe(this, co_SetOpen());        
    }
    IEnumerator co_SetOpen()
    {
        yield return new WaitForSeconds(0.3f);
        createDialogMineFind();      
    }

    void createDialogMineFind()
    {        
        BattleManager.Instance.MineFind(this);
    }

    //! 지정된 위치로 이동
    public void DoMove(Vector3 _to, float _time = 0f, float _delay = 0f, bool _isLocal = true, System.Action _callback = null, iTween.EaseType _ease = iTween.EaseType.linear)
    {
        LogHelper.Log(">@>@>@>@> DoMove : _to - " + _to + " : _time - " + _time + " : _delay - " + _delay + " : _isLocal - " + _isLocal + " : _callback - " + _callback);

        // Stored before either branch so that the instant path and the tweened path both finish
        // with this callback.
        m_moveCallback = _callback;

        // A time of zero or less skips iTween. For example, _time 0 sets the position and calls
        // the callback in the same call.
        if (_time <= 0)
        {
            {
                if (_isLocal)
                    transform.localPosition = _to;
                else
                    transform.position = _to;
            }
            OnCompleteMove();
            return;
        }

        // Stopping the tween with the same name lets a new DoMove replace a running one. The old
        // callback has already been overwritten above.
        iTween.StopByName(gameObject, "QuestPlayer_DoMove");

        iTween.MoveTo(gameObject
            , iTween.Hash(
                "name", "QuestPlayer_DoMove",
                "position", _to,
                "isLocal", _isLocal,
                "time", _time,
                "delay", _delay
                , "oncomplete", "OnCompleteMove"
                , "easetype", _ease)
        );
    }

    /// <summary>
    /// Clears the stored callback, then runs it once from iTween's "oncomplete".
    /// </summary>
    void OnCompleteMove()
    {
        if (m_moveCallback != null)
        {
            System.Action callback = m_moveCallback;
            // Cleared before the call so that a callback which starts another DoMove keeps its new
            // callback.
            m_moveCallback = null;
            callback();
        }
    }
}
