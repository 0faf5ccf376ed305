/*
 * Runs a combined position, scale and alpha tween on top of UITweener, which passes the eased
 * factor to OnUpdate. Each channel runs only when its enable flag is set, and alpha also needs a
 * UIRect on this object. BaseProp copies one set of settings into either end of a TweenComp, and
 * the static helpers build curves for it.
 */
using UnityEngine;

public class TweenComp : UITweener
{

	public GameObject followTweenObject;
	public bool enableAlpha;
	public bool enablePosition;
	public Vector3 fromPosition;
	public Vector3 toPosition;
	public bool enableRefPosition;
	public bool enableFlipPosition;
	public Vector3 refPosition;

	public bool enableScale;
	[Range (0f, 1f)]
	public float fromAlpha = 1f;
	[Range (0f, 1f)]
	public float toAlpha = 1f;
	public Vector3 fromScale = Vector3.one;
	public Vector3 toScale = Vector3.one;

	private UIRect mRect;
	private Material mMat;
	private bool mCached;

	/// <summary>
	/// Drops every onFinished handler.
	/// </summary>
	public void ClearOnFinished () { onFinished.Clear(); }



	/// <summary>
	/// Each enabled channel is blended linearly between its from and to values by factor. For
	/// position from (0,0,0) to (10,0,0) at factor 0.5 the result is (5,0,0). Flipping gives
	/// (-5,0,0), and a reference position of (1,2,0) then yields (-4,2,0).
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished)
	{
		if (enablePosition) {
			Vector3 targetPos = fromPosition * (1f - factor) + toPosition * factor;
			targetPos = enableFlipPosition ? -targetPos : targetPos;
			transform.localPosition = enableRefPosition ? refPosition + targetPos : targetPos;
		}
		if (enableScale) {
			Vector3 targetScale = fromScale * (1f - factor) + toScale * factor;
			// Depth scale always follows y, whatever z holds in fromScale and toScale.
			targetScale.z = targetScale.y;
			transform.localScale = targetScale;
			if (followTweenObject)
				followTweenObject.transform.localScale = transform.localScale;
		}
		if (rect && enableAlpha) {
			rect.alpha = fromAlpha * (1f - factor) + toAlpha * factor;
		}
	}

	public void UpdateImmidate (float factor, bool isFinished)
	{
		OnUpdate (factor, isFinished);
	}

	/// <summary>
	/// Looks up the UIRect once; mCached stops further GetComponent calls even when none was found.
	/// </summary>
	private UIRect rect {
		get {
			if (!mCached && !mRect) {
				mCached = true;
				mRect = GetComponent<UIRect> ();
			}
			return mRect;
		}
	}

	private Material mat {
		get {
			if (!mCached && !rect && !mMat) {
				mCached = true;
				Renderer ren = GetComponent<Renderer> ();
				if (ren != null)
					mMat = ren.material;
				if (mMat == null)
					mRect = GetComponentInChildren<UIRect> ();
			}
			return mMat;
		}
	}

	public void SetRefPosition (Vector3 _refPos)
	{
		enableRefPosition = true;
		refPosition = _refPos;
	}

	public void ResetRefPosition ()
	{
		enableRefPosition = false;
	}

	public void test ()
	{
	}

	/// <summary>
	/// Captures the current transform and alpha as the start values; fromAlpha is kept when there
	/// is no UIRect.
	/// </summary>
	public override void SetStartToCurrentValue ()
	{
		fromScale = transform.localScale;
		fromPosition = transform.localPosition;
		if (rect)
			fromAlpha = rect.alpha;
	}

	public override void SetEndToCurrentValue ()
	{
		toScale = transform.localScale;
		toPosition = transform.localPosition;
		if (rect)
			toAlpha = rect.alpha;
	}

	/// <summary>
	/// Both keys evaluate to 1, so the blend sits fully at the to values.
	/// </summary>
	public static AnimationCurve CreateStraightCurve ()
	{
		AnimationCurve animation = new AnimationCurve ();
		animation.AddKey (new Keyframe (0f, 1f));
		animation.AddKey (new Keyframe (1f, 1f));
		return animation;
	}

	public static AnimationCurve CreateLinearCurve ()
	{
		// tan(45°) is 1, so both keys get slope 1 and the curve is the straight line from (0,0) to
		// (1,1).
		float degree45OfTangent = Mathf.Tan (45 / 180f * Mathf.PI);
		AnimationCurve animation = new AnimationCurve ();
		animation.AddKey (new Keyframe (0f, 0f, degree45OfTangent, degree45OfTangent));
		animation.AddKey (new Keyframe (1f, 1f, degree45OfTangent, degree45OfTangent));
		return animation;
	}

	public static AnimationCurve CreateEaseInEaseOutCurve ()
	{
		AnimationCurve animation = new AnimationCurve ();
		animation.AddKey (new Keyframe (0f, 0f, 0f, 0f));
		animation.AddKey (new Keyframe (1f, 1f, 0f, 0f));
		return animation;
	}

	/// <summary>
	/// Settings for one tween; applying them fills one end of a TweenComp and leaves the other end
	/// as it was.
	/// </summary>
	[System.Serializable]
	public class BaseProp{
		/// <summary>
		/// Duration
		/// </summary>
		public float time;
		/// <summary>
		/// Delay
		/// </summary>
		public float delay;
		public bool enableAlpha = true;
		public bool enablePosition = true;
		public bool enableScale = true;
		public float alpha = 1f;
		public Vector3 position = Vector3.zero;
		public Vector3 scale = Vector3.one;
		/// <summary>
		/// The default curve rises from 0 to 1 at mid-time and falls back to 0, so the tween goes
		/// out and returns.
		/// </summary>
		public AnimationCurve anim = new AnimationCurve (new Keyframe (0f, 0f), new Keyframe (0.5f, 1f), new Keyframe (1f, 0f));

		public BaseProp(){

		}

		public virtual void ApplyToTweener(TweenComp tweener){
			tweener.delay = delay;
			tweener.duration = time;
			tweener.animationCurve = anim;
			tweener.toScale = scale;
			tweener.toPosition = position;
			tweener.toAlpha = alpha;
			tweener.enableAlpha = enableAlpha;
			tweener.enableScale = enableScale;
			tweener.enablePosition = enablePosition;
		}

		public virtual void ApplyToTweenerReverse(TweenComp tweener){
			tweener.delay = delay;
			tweener.duration = time;
			tweener.animationCurve = anim;
			tweener.fromScale = scale;
			tweener.fromPosition = position;
			tweener.fromAlpha = alpha;
			tweener.enableAlpha = enableAlpha;
			tweener.enableScale = enableScale;
			tweener.enablePosition = enablePosition;
		}

		/// <summary>
		/// Disables every channel and restores neutral values and a linear curve, so applying a
		/// cleared set animates nothing.
		/// </summary>
		public virtual void Clear(){
			enableAlpha = false;
			enablePosition = false;
			enableScale = false;
			scale = Vector3.one;
			position = Vector3.zero;
			alpha = 1f;
			time = 0f;
			delay = 0f;	
			anim = TweenComp.CreateLinearCurve();
		}
	}
}
