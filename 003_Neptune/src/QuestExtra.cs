using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 *	@brief	퀘스트 에네미
**/
public class QuestExtra : QuestTurnObject
{
	/// <summary>
	/// Enum values are indexes into ptclAttackEffect, so their order must match the load order of
	/// the effect names in SetAttackEffectForAvatarWar.
	/// </summary>
	private enum AVALON_WAR_BALL
	{
		PAY_SUCCESS_OR_FAULT,
		PAY_PERFECT,
		FREE_SUCCESS_OR_FAULT,
		FREE_PERFECT,
	}

	public bool IsAvalonWar = false;

	//	드랍 아이템 데이터
	public uQuestRewardData DropItem = null;
	public int ActionId = 0;
	public uQuestMissionEventAction EventAction = null;

    public int JobAvatarId = -1;	//	다른 직업의 아바타 Id (이벤트에서만 사용)
	public List<QuestAttackEffect> ptclAttackEffect = new List<QuestAttackEffect>();

	private System.Action m_moveCallback = null;

	public override IEnumerator Init()
	{
        yield return RsUtil.StartCoroutineSafe(this, base.Init());

		// Reads the avatar id once before the first yield, so SetAvatar receives the value that
		// was set when Init began.
		int jobAvatarId = JobAvatarId;

		yield return RsUtil.StartCoroutineSafe(this, SetAvatar(jobAvatarId, false, false));
		
		// Holy-water effects are loaded only for Avalon War extras; otherwise ptclAttackEffect
		// stays empty and the PlayEffectHolyWater methods would index past its end.
		if (IsAvalonWar)
		{
			yield return RsUtil.StartCoroutineSafe(this, SetAttackEffectForAvatarWar());
		}

        SetIdle();        
	}

	/// <summary>
	/// Destroys every loaded attack effect and empties the list, so a later Avalon War load starts
	/// again from index 0.
	/// </summary>
	private void EffectClear()
	{
		foreach (QuestAttackEffect pe in ptclAttackEffect)
		{
			if (pe != null)
			{
				DestroyImmediate(pe.gameObject);
			}
		}

		ptclAttackEffect.Clear();
	}

    public void Reset()
    {
        transform.localPosition = PopPoint;
        SetIdle();
		EffectClear();
    }
	
	public override void SetDie()
	{
		EffectClear();
		base.SetDie();
	}

    public override void SetRunIn()
    {
        SetSkeletonAnimation("run_lp", true, true);
        base.SetRunIn();
    }

    public void SetCharge()
    {
        // The same log call is made again when the charge ends in a normal battle, so the charge
        // start and end are both recorded.
        BattleManager.Instance.AddLogForIlligalTurn(string.Empty);
        RsUtil.StartCoroutineSafe(this, co_SetCharge());
    }
    IEnumerator co_SetCharge()
    {
        SetSkeletonAnimation("charge_lp", true, true);
        yield return new WaitForSeconds(1f);
        // After the one-second charge loop, the tutorial flow takes the report in place of the
        // battle manager.
        if (RsSingleton<TutorialManager>.Instance.IsTutorial)
        {
            TutorialBattleManager.Instance.ExtraChaged(this);
        }
        else
        {
            BattleManager.Instance.AddLogForIlligalTurn(string.Empty);
            BattleManager.Instance.ExtraChaged(this);
        }
    }


    public void SetJokerWalkIn()
    {
        SetSkeletonAnimation("q_appear_1st", false, true);
    }

    public void SetThrow()
    {
        RsUtil.StartCoroutineSafe(this, co_SetThrow());
    }
    IEnumerator co_SetThrow()
    {
        SetSkeletonAnimation("q_attack_00", false, true);

        // Waits one frame so the first attack clip starts before the loop clip is queued behind
        // it.
        yield return null;

        SetSkeletonAnimation("q_attack_lp", true, false);

        yield return new WaitForSeconds(0.4f);

        // Reports the end of the throw to the battle 0.4 seconds after the loop is queued, without
        // waiting for the loop to finish.
        BattleManager.Instance.JokerMotionEnd(this);
    }



    public void SetEggWalkIn()
    {
        StartCoroutine_Auto(co_SetEggWalkIn());
    }
    IEnumerator co_SetEggWalkIn()
    {
		// Clears track 0 so the appear clip is not queued behind whatever clip was playing before.
		skeletonAnim.state.ClearTrack(0);

		SetSkeletonAnimation("appear_1st", false, true);
        
		yield return null;
        // Snaps to StopPointX after one frame, keeps y and z, and marks the extra as stopped.
        transform.localPosition = new Vector3(StopPointX, transform.localPosition.y, transform.localPosition.z);
        state = STATE.STOP_POSITION;

        SetSkeletonAnimation("threat", false, false);

        yield return null;

        SetSkeletonAnimation("idle_lp", true, false);

        yield return null;
    }





    public void SetEggEscape()
    {
        StartCoroutine_Auto(co_SetEggEscape());
    }
    IEnumerator co_SetEggEscape()
    {
        SetSkeletonAnimation("damage_lp", true, true);
        yield return new WaitForSeconds(1f);
        SetSkeletonAnimation("escape_lp", false, false);
        yield return null;
    }



    public void SetEggDie()
    {
        StartCoroutine_Auto(co_SetEggDie());
    }
    IEnumerator co_SetEggDie()
    {
        SetSkeletonAnimation("damage_lp", true, true);
        yield return new WaitForSeconds(1f);
        SetSkeletonAnimation("down", false, false);
        yield return null;
    }

	IEnumerator SetAttackEffectForAvatarWar()
	{
		string[] effectNames =
		{
			 "Effect_AvalonWarBall_00_00", "Effect_AvalonWarBall_00_01"		//	<- 페이결제.	PAY_SUCCESS_OR_FAULT(0), PAY_PERFECT(1)
			,"Effect_AvalonWarBall_01_00", "Effect_AvalonWarBall_01_01"		//	<- FREE결제.	FREE_SUCCESS_OR_FAULT(2), FREE_PERFECT(3)	
		};

        float posX = UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_OFFSET_EFFECT_POS_X");
        float posY = UISupporter.GetSimpleNumberFloat("AVALON_WAR_EXTRA_OFFSET_EFFECT_POS_Y");

        // Loads one at a time, so each effect is added at the index that matches its place in
        // effectNames and in AVALON_WAR_BALL.
        for (int i = 0; i < effectNames.Length; ++i)
		{
			yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>(effectNames[i],
				(x) =>
				{
					GameObject objTemp = Instantiate(x);
					objTemp.transform.SetParent(transform, true);
					objTemp.transform.localScale = Vector3.one;
					objTemp.transform.localPosition = new Vector3(posX, posY, 0f);

					QuestAttackEffect effectScript = objTemp.GetComponent<QuestAttackEffect>();
					effectScript.SetForceFrontHitEffect();

					ptclAttackEffect.Add(effectScript);
				});
		}
	}

	/// <summary>
	///	@brief	페이 결제 완료 Perfect (컨틴뉴는 캔슬되는거라 Success 나올수 없다)
	///	@param	IN	delay	: 연출적으로 딜레이 시킬때사용. 보통 첨부터 켜놓지는 않는다.
	///	@return	Coroutine	: 연출 기다려 주기 위해
	///	@note	밤새 고민했지만 이렇게 개별적으로 선언하는 것 외에 
	///			결제 방식에 따른 만족 인터페이스를 만드는 방법 찾지 못함. 끝 (2016.07.05)
	/// </summary>
	public Coroutine PlayEffectHolyWaterPay(float delay)
	{
		// Only the perfect pay effect is played; PAY_SUCCESS_OR_FAULT is loaded but never chosen
		// here.
		int index = (int)AVALON_WAR_BALL.PAY_PERFECT;

		return ptclAttackEffect[index].PlayEffect(delay);
	}

    /// <summary>
    ///	@brief	Free 결제 완료 Success/Perfect
    ///	@param	IN	delay	: 연출적으로 딜레이 시킬때사용. 보통 첨부터 켜놓지는 않는다.
    ///			IN	isPerfect : true-퍼펙트 Space Bar / false-성공 Tap
    ///	@return	Coroutine	: 연출 기다려 주기 위해
    ///	@note	밤새 고민했지만 이렇게 개별적으로 선언하는 것 외에 
    ///			결제 방식에 따른 만족 인터페이스를 만드는 방법 찾지 못함. 끝 (2016.07.05)
    /// </summary>
    public Coroutine PlayEffectHolyWaterFree(float delay, bool isPerfect)
    {
        int index = isPerfect ? (int)AVALON_WAR_BALL.FREE_PERFECT : (int)AVALON_WAR_BALL.FREE_SUCCESS_OR_FAULT;

        return ptclAttackEffect[index].PlayEffect(delay);
    }

	//! 연출 지정된 위치로 이동
	public void DoMove(Vector3 _to, float _time = 0f, float _delay = 0f, bool _isLocal = true, System.Action _callback = null, iTween.EaseType _ease = iTween.EaseType.linear)
	{
		LogHelper.Log(">@>@>@>@> DoMove : _to - " + _to + " : _time - " + _time + " : _delay - " + _delay + " : _isLocal - " + _isLocal + " : _callback - " + _callback);

		// Stores the callback before either branch runs, so an instant move and a tweened move
		// both end in OnCompleteMove.
		m_moveCallback = _callback;

        // A time of zero or less places the object at once and runs the callback right away.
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

        // Stops an earlier tween of the same name so only one move runs at a time.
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
    /// Called by iTween through its "oncomplete" name; the callback is cleared before it runs so it
    /// fires only once.
    /// </summary>
    void OnCompleteMove()
    {
        if (m_moveCallback != null)
        {
            System.Action callback = m_moveCallback;
            m_moveCallback = null;
            callback();
        }
    }
}
