/*
 * Particle effect whose sub-emitter rate rises by one per AddEmissionRate call, up to 8, and
 * decays once the calls stop. After more than one second without an add, Update switches to a
 * decrease of 8 per second. When the rate is back at 1, ParticleActivation deactivates the effect
 * one frame later.
 */
using UnityEngine;
using System.Collections;

public class EffectBBMagicDamage : MonoBehaviour {
	
	[SerializeField]
	private ParticleSystem subPtclSys;
	public int EffectType;

	private ParticleActivation m_ptclAct;
	private float m_emissionRate;				// 排出量
	private float m_timeRelease;				// 排出量解放までを管理するタイマー
	private const float RATE_MIN = 1.0f;		// 排出量の最小
	private const float RATE_MAX = 8.0f;		// 排出量の最大

	private bool m_isDecRate;					// 減少フラグ
	public bool IsDecRate{ 						
		set{ m_isDecRate = value;}
		get{ return m_isDecRate;}
	}

	private void Start()
	{
		m_ptclAct = this.gameObject.GetComponent<ParticleActivation>();
		m_emissionRate = RATE_MIN;
		IsDecRate = false;

		m_timeRelease = 0f;
	}

	private void Update()
	{
		if (IsDecRate)
		{
			this.DecEmissionRate();
		}
		else
		{
			if (m_emissionRate > RATE_MIN)
			{
				m_timeRelease += Time.deltaTime;
				// The idle timer is compared with RATE_MIN, so the pause threshold is 1 second.
				if (m_timeRelease > RATE_MIN)
				{
					IsDecRate = true;
				}
			}
		}
	}
	
	// 開始
	public void StartPtcl()
	{
		if (m_ptclAct != null)
			m_ptclAct.PlayOneShot(true);
	}
	
	// 終了
	public void EndPtcl()
	{
        RsUtil.StartCoroutineSafe(this, co_WaitDestroy());
	}
	
	// 排出量加算
	public void AddEmissionRate()
	{
		m_emissionRate += 1.0f;
		if (m_emissionRate >= RATE_MAX)
		{
			m_emissionRate = RATE_MAX;
		}
		if (subPtclSys != null)
			subPtclSys.emissionRate = m_emissionRate;
		
		m_timeRelease = 0f;
	}
	
	// 排出量減少
	private void DecEmissionRate()
	{
		// Example: from 8, the rate reaches the minimum of 1 after about 0.875 s.
		m_emissionRate -= (8.0f * Time.deltaTime);
		if (m_emissionRate < RATE_MIN)
		{
			m_emissionRate = RATE_MIN;
			IsDecRate = false;
            RsUtil.StartCoroutineSafe(this, co_WaitDestroy());
		}

		if (subPtclSys != null)
			subPtclSys.emissionRate = m_emissionRate;
	}

    System.Collections.IEnumerator co_WaitDestroy()
    {
        yield return null;
        m_ptclAct.SetActivate(false);
    }
}
