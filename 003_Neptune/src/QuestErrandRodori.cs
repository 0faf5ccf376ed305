using UnityEngine;
using System.Collections;

/// <summary>
/// <see cref="QuestErrandRodori"/>
/// (フィールドクエストのコマオブジェクト管理)
/// (アルドの敵コマ
/// </summary>
public class QuestErrandRodori : QuestTurnObject
{
	[SerializeField]
	public ParticleActivation effectAppear = null;	// 出現時のエフェクト＆サウンド発生

	public bool isInit = false;

	private IEnumerator Start()
	{
		yield return null;
		
		effectAppear.SetActivate(false);
	}

	private IEnumerator Init()
	{
		// Base Init is an IEnumerator, so it is yielded to run its body.
		yield return base.Init();

		yield return null;

		isInit = true;
	}

	public void Reset()
	{
		base.transform.localPosition = PopPoint;
		base.gameObject.SetActive(false);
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

	private IEnumerator co_SetOpen()
	{
		yield return new WaitForSeconds(0.3f);
	}

	private System.Action	m_moveCallback = null;

    /// <summary>
    /// 移動
    /// </summary>
    /// <param name="_to"></param>
    /// <param name="_time"></param>
    /// <param name="_delay"></param>
    /// <param name="_isLocal"></param>
    /// <param name="_callback"></param>
    /// <param name="_ease"></param>
	public void DoMove(Vector3 _to, float _time = 0.0f, float _delay = 0.0f, bool _isLocal = true, System.Action _callback = null, iTween.EaseType _ease = iTween.EaseType.spring)
	{
		LogHelper.Log(">@>@>@>@> DoMove : _to - " + _to + " : _time - " + _time + " : _delay - " + _delay + " : _isLocal - " + _isLocal + " : _callback - " + _callback);

		// A new call replaces any pending callback, so only the latest move's callback runs.
		m_moveCallback = _callback;

		// A zero or negative time jumps straight to the target and calls the callback
		// synchronously.
		if (_time <= 0.0f)
		{
			if (_isLocal)
			{
				transform.localPosition = _to;
			}
			else
			{
				transform.position = _to;
			}

			OnCompleteMove();
		}
		else
		{
			// Stop the previous named tween so two moves do not fight over the position.
			iTween.StopByName(gameObject, "QuestPlayer_DoMove");
			iTween.MoveTo(gameObject, iTween.Hash(
															"name", "QuestPlayer_DoMove",
															"position", _to,
															"isLocal", _isLocal,
															"time", _time,
															"delay", _delay,
															"oncomplete", "OnCompleteMove",
															"easetype", _ease
				));
		}
	}

	private void OnCompleteMove()
	{
		// The callback is cleared before it runs, so a repeated completion does not call it twice.
		if (null != m_moveCallback)
		{
			System.Action callback = m_moveCallback;
			m_moveCallback = null;
			callback.Invoke();
		}
	}
}
