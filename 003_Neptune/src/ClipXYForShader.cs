/*
 * Clips a renderer to a world-space rectangle bounded by four limit transforms, by giving it
 * per-renderer material copies that use a clip shader and passing them the rectangle before each
 * render. OnWillRenderObject first runs Cache once to fetch the renderer and shader, then Clip,
 * which refreshes the limits, builds the centre and half-size vector, and creates the copies on
 * first use. Enable, disable and destroy each put the original shared materials back and destroy
 * the copies, so the next render builds them again.
 */
using System;
using UnityEngine;

/// <summary>
/// シェーダーを使って、クリップする処理
/// </summary>
public class ClipXYForShader : MonoBehaviour
{
	public Transform transUpperLimit;
	public Transform transLowerLimit;
	public Transform transLeftLimit;
	public Transform transRightLimit;

	/// <summary>
	/// Fallback limits for any side whose transform is unset or not flagged as changed; with all
	/// four defaults the rectangle is centred at 0 with half-extents of 999.
	/// </summary>
	private float worldUpperLimit = 999.0f;
	private float worldLowerLimit = -999.0f;
	private float worldLeftLimit = -999.0f; 
	private float worldRightLimit = 999.0f;
	private Vector4 clipRange = new Vector4(0, 0, 1000, 1000);

	
	private Renderer mRenderer;

	private SkeletonAnimation 	mSkeletonAnimation;

	private bool mCached = false;

	private Shader	mClipShader;

	private static int ClipRangeId;

	private Material[] StoredMaterials;

	private Material[] mOriginalMaterials;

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
	void ResetSroredMaterials()
	{
		if (StoredMaterials != null) 
		{
			if (mRenderer && mOriginalMaterials != null)
			{
				mRenderer.sharedMaterials = mOriginalMaterials;
			}
			foreach (Material Mat in StoredMaterials) 
			{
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
		mClipShader = Resources.Load ("Shaders/Rising - SpineSkeleton ETC(Clipped, Alpha, For NGUI)") as Shader;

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


		if ((transUpperLimit) && transUpperLimit.hasChanged)
		{
			worldUpperLimit = transUpperLimit.position.y;
		}

        // limit the vertical offset
		if ((transLowerLimit) && transLowerLimit.hasChanged)
		{
			worldLowerLimit = transLowerLimit.position.y;
		}

		if ((transLeftLimit) && transLeftLimit.hasChanged)
		{
			worldLeftLimit = transLeftLimit.position.x;
		}

		if ((transRightLimit) && transRightLimit.hasChanged)
		{
			worldRightLimit = transRightLimit.position.x;
		}

		// The centre goes in x,y and the half-size in z,w: left -2, right 4, lower 1, upper 5 give
		// (1, 3, 3, 2); inverted limits clamp the half-size to 0.
		clipRange.x = (worldRightLimit + worldLeftLimit) / 2;
		clipRange.y = (worldUpperLimit + worldLowerLimit) / 2;
		clipRange.z = Mathf.Max(0, worldRightLimit - worldLeftLimit) / 2;
		clipRange.w = Mathf.Max(0, worldUpperLimit - worldLowerLimit) / 2;

		if (StoredMaterials == null)
		{
			// The shared materials are saved before the materials getter makes per-renderer
			// copies, so ResetSroredMaterials can restore the originals.
			mOriginalMaterials = mRenderer.sharedMaterials;
			StoredMaterials = mRenderer.materials;
			foreach (Material Mat in StoredMaterials) 
			{
				Mat.shader = mClipShader;
			}
		}

		mRenderer.materials = StoredMaterials;

		foreach (Material Mat in StoredMaterials) 
		{
			if (Mat.HasProperty(ClipRangeId))
			Mat.SetVector(ClipRangeId, clipRange);
		}

	} // Clip


} // class definition
