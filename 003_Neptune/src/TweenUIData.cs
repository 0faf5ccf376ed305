/*
 * Serializable preset for a TweenUI target. Each transform channel, the color, the curve and the
 * style carry an RsPresetEnable flag, while duration and delay use plain override booleans.
 * ApplyTo and IsEqual pass every field, together with its flag, to the RsUtil helpers.
 * OverrideTweenTo pushes flags, timing and curve into another instance, and TweenUI calls it after
 * copying raw values. TweenUIDataAsset is the BasePresetAsset specialization for this data type.
 */
using UnityEngine;

[System.Serializable]
public class TweenUIData : BasePresetData<TweenUIData>
{
    public RsPresetEnable enableCurve;
	public RsPresetEnable enableColor;
	public RsPresetEnable enablePosition;
	public RsPresetEnable enableRotation;
	public RsPresetEnable enableScale;
	public RsPresetEnable enableStyle;
    public bool overrideDuration;
    public bool overrideDelay;

	public float duration;
    public float delay;
    public UITweener.Style style;
	/// <summary>
	/// These defaults describe an identity tween: white, origin, unit scale, no rotation and a
	/// linear curve.
	/// </summary>
	public Color color = Color.white;
	public Vector3 position = Vector3.zero;
	public Vector3 scale = Vector3.one;
	public Vector3 rotation = Vector3.zero;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));

	public override void ApplyTo(TweenUIData o, bool isCopy=false)
	{
		RsUtil.OverrideTo<Vector3>(position, ref o.position, enablePosition, ref o.enablePosition, isCopy);
		RsUtil.OverrideTo<Vector3>(rotation, ref o.rotation, enableRotation, ref o.enableRotation, isCopy);
		RsUtil.OverrideTo<Vector3>(scale, ref o.scale, enableScale, ref o.enableScale, isCopy);
		RsUtil.OverrideTo<Color>(color, ref o.color, enableColor, ref o.enableColor, isCopy);

        RsUtil.OverrideTo(animationCurve, ref o.animationCurve, enableCurve, ref o.enableCurve, isCopy);
		RsUtil.OverrideTo<UITweener.Style>(style, ref o.style, enableStyle, ref o.enableStyle, isCopy);
		// Duration and delay have no enable flag. Each one transfers when its override boolean is
		// set or when isCopy is true.
		RsUtil.OverrideTo<float>(duration, ref o.duration, (overrideDuration || isCopy));
		RsUtil.OverrideTo<float>(delay, ref o.delay, (overrideDelay || isCopy));
	}

	public override bool IsEqual(TweenUIData o)
	{
		// Duration and delay are compared using only this instance's override booleans, unlike the
		// other fields, which pass both sides' flags.
		return	(RsUtil.EqualsWith<Vector3>(position, o.position, enablePosition, o.enablePosition))	&&
				(RsUtil.EqualsWith<Vector3>(rotation, o.rotation, enableRotation, o.enableRotation))	&&
				(RsUtil.EqualsWith<Vector3>(scale, o.scale, enableScale, o.enableScale))				&&
				(RsUtil.EqualsWith<Color>(color, o.color, enableColor, o.enableColor))		&&
                (RsUtil.EqualsWith<UITweener.Style>(style, o.style, enableStyle, o.enableStyle))		&&
                (RsUtil.EqualsWith(animationCurve, o.animationCurve, enableCurve, o.enableCurve))		&&
				(RsUtil.EqualsWith<float>(duration, o.duration, overrideDuration))	&&
                (RsUtil.EqualsWith<float>(delay, o.delay, overrideDelay))
				;
	}

	public void OverrideTweenTo(TweenUIData o)
	{
		o.enableCurve = enableCurve;
		o.enablePosition = enablePosition;
		o.enableScale = enableScale;
		o.enableRotation = enableRotation;
		o.enableColor = enableColor;
		o.enableStyle = enableStyle;
		// Duration and delay are copied unconditionally here, whatever overrideDuration and
		// overrideDelay say.
		o.duration = duration;
        o.delay = delay;
		// The curve goes through RsUtil.OverrideTo with the copy argument true, after enableCurve
		// has already been made equal on both sides.
		RsUtil.OverrideTo(animationCurve, ref o.animationCurve, enableCurve, ref o.enableCurve, true);
	}
}

public class TweenUIDataAsset : BasePresetAsset<TweenUIData>
{
}
