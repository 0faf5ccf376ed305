/*
 * Drives a UITweener that, each update, interpolates local position, scale, rotation and a color
 * between tweenFrom and tweenTo. Only the channels whose enable flag is set on tweenTo are
 * touched. The color property finds one target lazily through Cache: the first match among a
 * UIPanel, a UIWidget, a SpriteRenderer, a Renderer's material or a Light, with a child UIWidget
 * as a last resort. SetEndToDataValue copies a preset into tweenTo and also takes its timing,
 * style and curve. The current-value setters snapshot the transform and color into one of the two
 * data objects.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

public class TweenUI : UITweener
{
	private bool mCached = false;
	private UIPanel mPanel;
	private UIWidget mWidget;
	private Material mMat;
	private Light mLight;
	private SpriteRenderer mSr;

	public TweenUIData tweenFrom = new TweenUIData();
	public TweenUIData tweenTo = new TweenUIData();

	/// <summary>
	/// Tween's current value.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished)
	{
		// Only tweenTo's flags are checked, so enabling a channel on tweenFrom alone has no
		// effect.
		if(tweenTo.enablePosition == RsPresetEnable.Enable) {
			var vec = Vector3.Lerp(tweenFrom.position, tweenTo.position, factor);
			// Z is kept from the live transform, so the Z of both stored positions is ignored.
			vec.z = transform.localPosition.z;	// 3D2Dの時なんかZの値に狂いが生じるようなので.
			transform.localPosition = vec;
		}
		
		if(tweenTo.enableScale == RsPresetEnable.Enable) {
			var vec = Vector3.Lerp(tweenFrom.scale, tweenTo.scale, factor);
			// X and Y are clamped to at least 0.001. For example, a lerp from scale 0 to 1 at
			// factor 0 gives 0.001 rather than 0, and negative results are raised the same way.
			if (vec.x < 0.001f)
			{
				vec.x = 0.001f;
			}
			if (vec.y < 0.001f)
			{
				vec.y = 0.001f;
			}
			// Z copies the clamped Y, so the Z in both stored scales is never used.
			vec.z = vec.y;
			transform.localScale = vec;
		}
		
		if(tweenTo.enableRotation == RsPresetEnable.Enable) {
			// Euler angles are lerped component by component, so a tween from 350 to 10 degrees
			// turns through 340 degrees rather than 20.
			transform.localRotation = Quaternion.Euler(Vector3.Lerp(tweenFrom.rotation, tweenTo.rotation, factor));
		}

		if(tweenTo.enableColor == RsPresetEnable.Enable) {
			// Goes through the color property, which routes the value to whatever component Cache
			// found.
			color = Color.Lerp(tweenFrom.color, tweenTo.color, factor);
		}
	}

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public Color color
	{
		get
		{
			// Cache runs once, on the first access from either accessor, so components added
			// afterwards are not picked up.
			if (!mCached)
			{
				Cache();
			}

			// A panel only exposes alpha, so it reads back as white with that alpha. With no
			// target found, the getter yields black.
			if (mPanel != null) return new Color(1f, 1f, 1f, mPanel.alpha);
			if (mWidget != null) return mWidget.color;
			if (mMat != null) return mMat.color;
			if (mSr != null) return mSr.color;
			if (mLight != null) return mLight.color;
			return Color.black;
		}
		set
		{
			if (!mCached)
			{
				Cache();
			}

			if (mPanel != null) mPanel.alpha = value.a;

			if (mWidget != null)
			{
				mWidget.color = value;
			}
			else if (mMat != null)
			{
				mMat.color = value;
			}
			else if (mSr != null)
			{
				mSr.color = value;
			}
			else if (mLight != null)
			{
				mLight.color = value;
				// The light is switched off when r+g+b is 0.01 or less, so fading a light to black
				// also disables it.
				mLight.enabled = (value.r + value.g + value.b) > 0.01f;
			}
		}
	}

	/// <summary>
	/// Cache existing components.
	/// </summary>

	void Cache ()
	{
		// Set before the lookups, so the search is not repeated even when nothing is found.
		mCached = true;
		mPanel = GetComponent<UIPanel>();
		if (mPanel != null) return;

		mWidget = GetComponent<UIWidget>();
		if (mWidget != null) return;

		mSr = GetComponent<SpriteRenderer>();
		if (mSr != null) return;

		Renderer ren = GetComponent<Renderer>();

		if (ren != null)
		{
			// Renderer.material gives this renderer its own material instance, so only this object
			// is recolored.
			mMat = ren.material;
		}
		else
		{
			mLight = GetComponent<Light>();

			if (mLight == null)
			{
				// Reached only when the object has no Renderer and no Light.
				mWidget = GetComponentInChildren<UIWidget>();
			}
		}
	}

	/// <summary>
	/// Set the 'from' value to the current one.
	/// </summary>

	public override void SetStartToCurrentValue () { SetTweenDataByCurrent(tweenFrom); }

	/// <summary>
	/// Set the 'to' value to the current one.
	/// </summary>

	public override void SetEndToCurrentValue () { SetTweenDataByCurrent(tweenTo); }

	/// <summary>
	/// Back to the start and played forward again, so the tween runs anew from its beginning.
	/// </summary>
	public void ResetToBeginning2 () { ResetToBeginning(); PlayForward(); }

	/// <summary>
	/// Flags, duration and delay reach tweenFrom only when _overrideTween is true, which is not the
	/// default here.
	/// </summary>
	public void SetStartToDataValue(TweenUIData _data, bool _overrideTween = false)
	{
		SetTweenData(tweenFrom, _data, _overrideTween);
	}

	/// <summary>
	/// Overriding is the default here, so tweenTo takes the preset's enable flags, and the tween
	/// animates only the preset's enabled channels.
	/// </summary>
	public void SetEndToDataValue(TweenUIData _data, bool _overrideTween = true)
	{
		SetTweenData(tweenTo, _data, _overrideTween);

		// 時間とイージングは共通で!
		duration = _data.duration;
		delay = _data.delay;
		if(_data.enableStyle == RsPresetEnable.Enable) {
			style = _data.style;
		} else {
			// Without an enabled style, the tween is forced to play once.
			style = Style.Once;
		}

		// カーブ.
		if(_data.enableCurve == RsPresetEnable.Enable) {
			animationCurve = _data.animationCurve;
		} else {
			// A linear 0-to-1 curve makes the factor follow normalized time unchanged.
			animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		}
	}

	public void SetTweenData(TweenUIData _dst, TweenUIData _src, bool _overrideTween)
	{
		// All four values are copied whatever the flags say. The flags decide later whether each
		// one is used.
		_dst.position = _src.position;
		_dst.scale = _src.scale;
		_dst.rotation = _src.rotation;
		_dst.color = _src.color;

		if(_overrideTween) {
			_src.OverrideTweenTo(_dst);
		}
	}

	public void SetTweenDataByCurrent(TweenUIData _dst)
	{
		_dst.position = this.transform.localPosition;
		_dst.scale = this.transform.localScale;
		// eulerAngles returns values in 0..360, so a rotation of -30 degrees is stored as 330.
		_dst.rotation = this.transform.localRotation.eulerAngles;
		// Reading the color property triggers Cache on first use.
		_dst.color = color;
	}
}
