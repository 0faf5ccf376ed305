/*
 * Drives a Spine SkeletonAnimation on the same object. Start can run every animation once, sets
 * the asset's default mix, subscribes to Spine events and picks a camera object to follow by
 * CameraType. Each Update pushes a changed colour to the skeleton tint. Unless CameraType is Non
 * or origin is missing, it then copies the origin's world or local rotation and multiplies in the
 * FrontFace offset.
 */
using UnityEngine;

using SP = Spine;
[RequireComponent(typeof(SkeletonAnimation))]
[ExecuteInEditMode]
public class AnimatorSkeleton : MonoBehaviour {
	/// <summary>
	/// Static, so it holds the most recent Spine event name raised on any AnimatorSkeleton
	/// instance, overwritten by each new event.
	/// </summary>
	private static string _SkillEventName;
	[SerializeField]
	private bool initAllAnimation;
	// SkeletonAnimation.
	private SkeletonAnimation _skeletonAnim;

	public enum CAMERA_TYPE {
		CameraMAIN,
		CameraMainSP,
		Camera2D ,
		Original , 
		Non,
	}
	public CAMERA_TYPE CameraType;

	[SerializeField]
	public GameObject origin;
	/// <summary>
	/// ON WorldSpace.
	/// </summary>
	[SerializeField]
	public bool WorldSpace;

  	[SerializeField]
	private float defaultMixTime = 0.2f;
	[SerializeField]
	private Color _color = Color.white;
	private Color _beforeColor = Color.white;

	[SerializeField]
	public Vector3 FrontFace = new Vector3(0f, 0f, 0f);
	private Vector3 _FrontFaceOrigin = Vector3.zero;
	private Quaternion _AdjustEuler = Quaternion.Euler(0f, 0f, 0f);
	private static Vector3 tmpVec3;

	public static string SkillEventName
	{
		get
		{
			return _SkillEventName;
		}
		set
		{
			_SkillEventName = value;
		}
	}
	/// <summary>
	///  SkeletonAnimation.
	/// </summary>
	public SkeletonAnimation skeletonAnim
	{
		get
		{
			if (_skeletonAnim == null)
			{
				_skeletonAnim = GetComponent<SkeletonAnimation>();
			}
			return _skeletonAnim;
		}
	}

	protected virtual void Awake()
	{
		_FrontFaceOrigin = Vector3.zero;
	}

	private void Start()
	{
		// Both start equal, so Update pushes no colour until _color changes afterwards; an
		// inspector value for _color is replaced by white here.
		_color = Color.white;
		_beforeColor = Color.white;

		if (skeletonAnim.skeletonDataAsset != null && skeletonAnim.state != null)
		{
			if (this.initAllAnimation)
			{
				var beforeAnimName = skeletonAnim.AnimationName;

				var skelData = skeletonAnim.skeletonDataAsset.GetSkeletonData(true);
				if (skelData != null)
				{
					var animList = skelData.animations;
					// Each animation is set and advanced by a tiny step. Afterwards the previous
					// name is restored and the bones go back to setup pose, so no pose from this
					// loop stays visible.
					foreach (var anim in animList)
					{
						skeletonAnim.AnimationName = anim.name;
						skeletonAnim.Update(0.0001f);
					}

					skeletonAnim.AnimationName = beforeAnimName;

					skeletonAnim.skeleton.SetToSetupPose();
				}
			}

			// defaultMix is written on the data asset, so it applies to every component using that
			// same asset, not only this one.
			skeletonAnim.skeletonDataAsset.defaultMix = defaultMixTime;
			// AnimationEvent.
			skeletonAnim.state.Event += OnAnimationEvent;
		}

		if (CameraType == CAMERA_TYPE.CameraMAIN)
		{
			origin = GameObject.Find("CameraMAIN");
		}else if (CameraType == CAMERA_TYPE.CameraMainSP){
			origin = GameObject.Find("CameraMainSP");
		}else  if (CameraType == CAMERA_TYPE.Camera2D)
		{
			origin = GameObject.Find("NotBlurCamera");
		}
		else if (CameraType == CAMERA_TYPE.Original) 
		{
			// Original keeps whatever origin the inspector assigned and skips the _AdjustEuler
			// line below, leaving it at the identity from its initializer.
			return;
		}else {
			origin = null;
		}

		_AdjustEuler = Quaternion.Euler(_FrontFaceOrigin.x, _FrontFaceOrigin.y, _FrontFaceOrigin.z);
	}

	/// <summary>
	///  defaultMix.
	/// </summary>
	/// <param name="_value">defaultMix.</param>
	public void SetDefaultMix(float _value)
	{
		if (skeletonAnim.skeletonDataAsset != null)
		{
			skeletonAnim.skeletonDataAsset.defaultMix = _value;
		}
	}

	/// <summary>
	///  defaultMix.
	/// </summary>
	public void ResetDefaultMix()
	{
		if (skeletonAnim.skeletonDataAsset != null)
		{
			skeletonAnim.skeletonDataAsset.defaultMix = 0.2f;
		}
	}
		

	/// <summary>
	/// AnimatorSkin finds this method by name through reflection, so renaming it or making it
	/// non-public stops its blink skin changes.
	/// </summary>
	public void set_SkinName(string _value)
	{
		skeletonAnim.skeleton.SetSkin(_value);
	}

	public void set_Skin(AnimatorEnum.eSkin _value)
	{
		skeletonAnim.skeleton.SetSkin(_value.GetAlias());
	}
		
	private void set_Skin(string _value)
	{
		skeletonAnim.skeleton.SetSkin(_value);
	}


	protected virtual void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		SkillEventName = e.Data.Name;
	}


	public Color color {
		get{
			SP.Skeleton skeleton = skeletonAnim.skeleton;
			return new Color(skeleton.R,skeleton.G,skeleton.B,skeleton.A);
		}
		set{
			SP.Skeleton skeleton = skeletonAnim.skeleton;
			if(skeleton == null)
				return;

			skeleton.R = value.r;
			skeleton.G = value.g;
			skeleton.B = value.b;
			skeleton.A = value.a;
		}
	}

	public void SetAnimation(string animName)
	{
		LogHelper.Log("animatorSkeleton SetAnimation :"+animName);
		if (!skeletonAnim.hasAnimation(animName)) {
			LogHelper.LogWarning("animation not found :"+animName);
			return;
		}
		skeletonAnim.AnimationName = animName;
	}



	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		if (_color != _beforeColor)
		{
			_beforeColor = _color;
			color = _color;
		}

		if (CameraType == CAMERA_TYPE.Non)
			return;

		if (origin == null)
		{
			return;
		}

		// Example: FrontFace (0,180,0) differs from the stored zero, so _AdjustEuler becomes a
		// 180° turn about Y and the object faces opposite to the origin.
		if (_FrontFaceOrigin != FrontFace)
		{
			_FrontFaceOrigin = FrontFace;
			_AdjustEuler = Quaternion.Euler(_FrontFaceOrigin.x, _FrontFaceOrigin.y, _FrontFaceOrigin.z);
		}

		if (WorldSpace)
		{
			transform.rotation = origin.transform.rotation;
		}
		else
		{
			transform.localRotation = origin.transform.localRotation;

		}

		// Multiplying on the right applies the offset in this object's own local frame after the
		// copied rotation, in both world and local mode.
		transform.localRotation *= _AdjustEuler;
	}
}
