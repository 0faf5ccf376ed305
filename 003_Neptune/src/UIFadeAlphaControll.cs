/*
 * In LateUpdate, which runs after Update and animation, hides the SpriteRenderer at alpha 0.01 or
 * below and shows it above that. It disables itself in Awake when no SpriteRenderer exists.
 */
using UnityEngine;

/// <summary>
/// スプライトレンダラー用のスクリプト
/// アニメーター処理後にある程度アルファが無くなるとﾚﾝﾀﾞﾗｰをOFFに
/// </summary>
public class UIFadeAlphaControll : MonoBehaviour
{
	private SpriteRenderer 	m_SprRenderer;

	private void Awake()
	{
		m_SprRenderer = GetComponent<SpriteRenderer>();
		
		if( m_SprRenderer == null )
		{
			enabled = false;
		}
	}

	private void LateUpdate()
	{
		//カオスのスプライトは完全に0でまったく透明にはならないので対処
		if( m_SprRenderer.color.a <= 0.01f )
		{
			if( m_SprRenderer.enabled )
				m_SprRenderer.enabled = false;

		}
		else if( m_SprRenderer.color.a > 0.01f )
		{
			if( !m_SprRenderer.enabled )
				m_SprRenderer.enabled = true;
		}
	}
}
