/*
 * Plays a rank-up effect. InitEffect resets the panel to full alpha, hides the rank-up sprite at
 * three times its size, hides the cost parts and parks the AP text at y 100, then fills the cost
 * labels. StartEffect calls InitEffect and then runs a coroutine that shrinks the sprite to normal
 * size, fades in the cost parts and slides the AP text down to y 36, each step taking 0.3 s.
 * EndEffect fades the whole panel to zero over 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class EffectRankUp : MonoBehaviour
{
    [SerializeField]
    private UISprite spriteRankup;
    
    [SerializeField]
    private UIWidget costParts;
    [SerializeField]
    private UILabel costBefore;
    [SerializeField]
    private UILabel costAfter;
    [SerializeField]
    private UILabel costPlus;
	[SerializeField]private TMPro.TextMeshPro									textAPMax;

	/// <summary>
	/// Fetched on first InitEffect; if the object has no UIPanel it stays null and the panel fades
	/// do nothing.
	/// </summary>
	private UIPanel	rankupPanel;

	private string	m_tweenId;
	private Hashtable	m_hash;

	private Vector3 m_beforePos;
	private Vector3 m_afterPos;

	void Start ()
	{
	
	}


	/**
	 * 初期化
	 */
	public void InitEffect()
	{
		if( rankupPanel == null )
		{
			rankupPanel = gameObject.GetComponent<UIPanel>();
		}
		// Stops an EndEffect fade still running, which would otherwise pull the panel back down
		// from the alpha of 1 set next.
		iTween.StopByName( gameObject, "ValueTo__all" );
		if( rankupPanel != null )
		{
			rankupPanel.alpha = 1f;
		}

		spriteRankup.alpha = 0f;
		spriteRankup.transform.localScale = new Vector3( 3f, 3f, 1f );
		spriteRankup.gameObject.SetActive( true );

		costParts.alpha = 0f;
		costParts.gameObject.SetActive( true );

		m_beforePos = new Vector3( 0f, 100, 0f );
		m_afterPos = new Vector3( 0f, 36, 0f );
		
		textAPMax.transform.localPosition = m_beforePos;
		textAPMax.gameObject.SetActive( false );

		SetCostInfo();
	}

	/**
	 * コスト情報をセットする
	 */
	public void SetCostInfo()
	{
		int cost = masterDataManager.Instance.UserStatus.playerInfo.attackDeckMaxCost;

		// D3 pads to at least three digits: a cost of 45 shows "045" before and "046" after, and
		// 999 shows "999" then "1000".
		costBefore.text = string.Format("{0:D3}", cost);
		costAfter.text = string.Format("{0:D3}", cost + 1);
		costPlus.text = "+1";
	}

	/**
	 * エフェクト開始
	 */
	public void StartEffect()
	{
		InitEffect();
		// InitEffect runs first so every restart begins from the hidden, enlarged state.
		RsUtil.StartCoroutineSafe(this, co_RankUpAnim());
	}

	/**
	 * エフェクトコルーチン
	 */
	private IEnumerator co_RankUpAnim()
	{
		yield return null;
		
		spriteRankup.alpha = 1f;
		m_tweenId = "ScaleTo__spriteRankup";
		iTween.StopByName( spriteRankup.gameObject, m_tweenId );
		
		m_hash = iTween.Hash
		(	
			"name",		m_tweenId,
			"scale",	new Vector3( 1f, 1f, 1f ),
			"time",		0.3f,
			"easeType",	iTween.EaseType.easeInOutQuad
		);
		iTween.ScaleTo( spriteRankup.gameObject, m_hash );
		yield return new WaitForSeconds( 0.3f );

		m_tweenId = "ValueTo__costParts";
		iTween.StopByName( gameObject, m_tweenId );
		m_hash = iTween.Hash
		(
			"name",			m_tweenId,
			"from",			0f,
			"to",			1f,
			"time",			0.3f,
			"onupdate",		"updateCostAlpha"
		);
		iTween.ValueTo( gameObject, m_hash );
		yield return new WaitForSeconds( 0.3f );

		textAPMax.gameObject.SetActive( true );
		m_tweenId = "MoveTo__spriteRankup";
		iTween.StopByName( textAPMax.gameObject, m_tweenId );
		// Only y is given, so the AP text keeps its x and z while moving from 100 to 36.
		m_hash = iTween.Hash
		(
			"name",			m_tweenId,
			"y",			m_afterPos.y,
			"islocal",		true,
			"time",			0.3f,
			"easeType",		iTween.EaseType.easeInOutQuad
		);
		iTween.MoveTo( textAPMax.gameObject, m_hash );
	}

	private void updateCostAlpha( float _a )
	{
		costParts.alpha = _a;
	}

	/**
	 * エフェクト終了
	 */
	public void EndEffect()
	{
		m_tweenId = "ValueTo__all";
		iTween.StopByName( gameObject, m_tweenId );
		
		// Uses the same name that InitEffect stops, so a restart cancels this fade.
		m_hash = iTween.Hash
		(
			"name",			m_tweenId,
			"from",			1f,
			"to",			0f,
			"time",			0.5f,
			"onupdate",		"updateAllAlpha"
		);
		iTween.ValueTo( gameObject, m_hash );
	}

	private void updateAllAlpha( float _a )
	{
		if( rankupPanel != null )
		{
			rankupPanel.alpha = _a;
		}
	}
}
