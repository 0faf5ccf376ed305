/*
 * Each frame, turns the MeshRenderer off when the AnimatorSkeleton colour alpha is 0.01 or lower
 * and back on when it is above that, so a faded skeleton stops drawing. In Awake the component
 * disables itself if either component is missing.
 */
using UnityEngine;

/// <summary>
/// SpineKit Skeleton Animation レンダラー用のスクリプト
/// アニメーター処理後にある程度アルファが無くなるとﾚﾝﾀﾞﾗｰをOFFに
/// </summary>
public class UIFadeAlphaAnimatorSkeletonControll : MonoBehaviour
{
	private AnimatorSkeleton 	m_ASRenderer;
	private MeshRenderer		m_MeshRenderer;

	private void Awake()
	{
		m_ASRenderer = GetComponent< AnimatorSkeleton >();
		m_MeshRenderer = GetComponent<MeshRenderer>();

		if( m_ASRenderer == null || m_MeshRenderer == null )
		{
			enabled = false;
		}
	}

	private void Update()
	{
		if( m_MeshRenderer == null ){ return; }
		if( m_ASRenderer == null ){ return; }

		if( m_ASRenderer.skeletonAnim.skeleton == null ){ return; }

		//カオスのスプライトは完全に0でまったく透明にはならないので対処
		if (m_ASRenderer.color.a <= 0.01f)
		{
			if (m_MeshRenderer.enabled)
			{
				m_MeshRenderer.enabled = false;
			}

		}
		else if (m_ASRenderer.color.a > 0.01f )
		{
			if (!m_MeshRenderer.enabled)
			{
				m_MeshRenderer.enabled = true;
			}
		}
	}
}
