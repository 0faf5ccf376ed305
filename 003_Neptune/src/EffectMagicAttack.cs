/*
 * Fires the projectiles in effectBall one after another toward given positions with iTween, using
 * ShootCnt to pick the next one. When a projectile arrives, it runs the stored callback and is
 * deactivated. Initialized resets the counter so the list is reused from the first projectile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectMagicAttack : MonoBehaviour {
	
	[SerializeField]
	private List<GameObject> effectBall;				// エフェクトで使用する魔法弾
	
	private int			m_shootCnt;						// 射出数のカウンタ
	public int ShootCnt{
		set{ m_shootCnt = value; }
		get{ return m_shootCnt; }
	}
	
	private bool m_isInitialized = false;				// 初期化判定
	public bool IsInitialized{
		set{ m_isInitialized = value; }
		get{ return m_isInitialized; }
	}
	
	private System.Action m_callback;					// コールバック
	
	private string m_tweenId;
	private Hashtable m_hash;
	
	// 初期化
	public void Initialized()
	{
		ShootCnt = 0;
		IsInitialized = true;
	}
	
	//====================================
	// 魔法弾発射
	//====================================
	public void ShootBall(Vector3 _pos, float _time, float _delay = 0f, System.Action _callback = null)
	{
		m_tweenId = "MoveTo__EffectBall" + ShootCnt;
		// Each projectile has its own tween name, so restarting one stops no others; ShootCnt must
		// be below the list's count.
		iTween.StopByName(effectBall[ShootCnt].gameObject, m_tweenId);
		
		// The index goes along as oncompleteparams so the completion handler knows which
		// projectile to hide.
		m_hash = iTween.Hash (
			"name", m_tweenId,
			"position", _pos,
			"time", _time,
			"delay", _delay,
			"easeType", iTween.EaseType.spring,
			"oncomplete", "OnCompleteShootBall",
			"oncompletetarget", gameObject,
			"oncompleteparams", ShootCnt
			);
		
		iTween.MoveTo(effectBall[ShootCnt].gameObject, m_hash);
		// Only the latest shot's callback is kept, and every projectile arriving afterward runs
		// it.
		m_callback = _callback;
		
		ShootCnt ++;
	}
	
	//====================================
	// 魔法弾発射完了時のコールバック
	//====================================
	void OnCompleteShootBall(int _cnt)
	{
		LogHelper.Log("EffectMagicAttack - OnCompleteShootBall : " + _cnt);
		
		if(m_callback != null){
			m_callback();
		}
		effectBall[_cnt].gameObject.SetActive(false);
	}
}
