using System;
using UnityEngine;

/// <summary>
/// シェーダーを使って、クリップする処理
/// </summary>
public class ClipYForShader : MonoBehaviour
{
	public Transform transUpperLimit;
	public Transform transLowerLimit;

	private float worldUpperLimit = 999.0f;
	private float worldLowerLimit = -999.0f;
	/// <summary>
	/// Only y and w are written below, so x stays 0 and z stays 1000: horizontally centred at 0
	/// with half-width 1000.
	/// </summary>
	private Vector4 clipRange = new Vector4(0, 0, 1000, 1000);


	private Renderer mRenderer;

	private SkeletonAnimation 	mSkeletonAnimation;

	private bool mCached = false;

	/// <summary>
	/// Cache overwrites any shader set in the inspector.
	/// </summary>
	[SerializeField]
	private Shader	mClipShader;

	private static int ClipRangeId;

	private Material[] StoredMaterials;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		
	}
	
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable()
	{
		ResetSroredMaterials();
	}
	
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable()
	{
		// Resetting on enable makes the next render take fresh copies with the clip shader.
		ResetSroredMaterials();
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		ResetSroredMaterials();
	}
	/// <summary>
	/// Resets the srored materials.
	/// </summary>
	public void ResetSroredMaterials()
	{
		if (StoredMaterials != null) 
		{
			foreach (Material Mat in StoredMaterials) 
			{
				// These copies come from Renderer.materials and belong to this component, so they
				// are destroyed here.
				UnityEngine.Object.Destroy(Mat);
			}
			StoredMaterials = null;
		}
	}
	
	/// <summary>
	/// Raises the will render object event.
	/// </summary>
	void OnWillRenderObject ()
	{
		// Edit mode is skipped, so scene materials are only swapped while playing.
		if (!this.enabled || !Application.isPlaying)
			return;
		
		Cache();
		Clip();
	} // OnWillRenderObject
	
	/// <summary>
	/// キャッシュ.
	/// </summary>
	void Cache ()
	{
		if (mCached)
		{
			return;
		}
		
		mCached = true;
		ClipRangeId = Shader.PropertyToID("_ClipRange0");
		mRenderer = GetComponent<Renderer> ();

		mClipShader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.SpineEtcAlphaCip);
		
		mSkeletonAnimation = this.GetComponent<SkeletonAnimation> ();
	} // Cache
	
	
	/// <summary>
	/// Clip this instance.
	/// </summary>
	void Clip ()
	{
		if (!mRenderer)
		{
			return;
		}
		
		
		// hasChanged is not reset here, so once set the position is read again on every render.
		if ((transUpperLimit) && transUpperLimit.hasChanged)
		{
			worldUpperLimit = transUpperLimit.position.y;
		}
		
		// limit the vertical offset
		if ((transLowerLimit) && transLowerLimit.hasChanged)
		{
			worldLowerLimit = transLowerLimit.position.y;
		}

		// Upper 3 and lower -1 give a centre of y = 1 and a half-height of w = 2; crossed limits
		// give w = 0.
		clipRange.y = (worldUpperLimit + worldLowerLimit) / 2;
		clipRange.w = Mathf.Max(0, worldUpperLimit - worldLowerLimit) / 2;
		
		if (StoredMaterials == null)
		{
			StoredMaterials = mRenderer.materials;
			foreach (Material Mat in StoredMaterials) 
			{
				// Empty material slots are skipped in the swap and in the update below.
				if( Mat != null ){
					Mat.shader = mClipShader;
				}
			}
		}
		
		mRenderer.materials = StoredMaterials;
		
		foreach (Material Mat in StoredMaterials) 
		{
			if ( Mat != null && Mat.HasProperty(ClipRangeId))
				Mat.SetVector(ClipRangeId, clipRange);
		}
		
	} // Clip
	
	
} // class definition
