/*
 * Plays a timed area-opening presentation: StartAnimation finds scene objects by name, resolves
 * the Transform, UITexture and ParticleActivation members it drives by reflection, snaps each to
 * its start value, then schedules AMTween tweens, method calls and a sound effect. Each tween has
 * its own delay and time, so a chain stays continuous only because each step's delay equals the
 * previous delay plus time and its from value equals the previous to value. The exits of both text
 * lines, the icon alpha and bg all run from 2.0 to 2.3.
 */
using System.Reflection;
using UnityEngine;

public class UIAnimationAreaOpening : AnimatorBase
{
	[SerializeField]
	public TMPro.TextMeshPro TMProLine1;
	[SerializeField]
	public TMPro.TextMeshPro TMProLine2;
	[SerializeField]
	public UITexture TextureAreaIcon;

	[ContextMenu("StartAnimation")]
	public void StartAnimation()
	{
		// offset delays the icon, particle and bg intros by 0.1 and shortens their durations by
		// the same amount, so their end times stay put: the first icon step runs from 0.1 to 0.1 +
		// 0.5 = 0.6, where the next one begins.
		float offset = 0.1f;

		// TMProLine1
		Component comTransformTMProLine1 = GameObject.Find("TMProLine1").GetComponent("Transform");
		PropertyInfo propTransformTMProLine1 = comTransformTMProLine1.GetType().GetProperty("localPosition");

		// Setting the start position now keeps the line at x = -600 through the 0.5 s before its
		// first tween begins.
		propTransformTMProLine1.SetValue(comTransformTMProLine1, new Vector3(-600f, 120f, 0f), null);

		// x goes from -600 to -10 over 0.5–0.8, creeps to 0 by 2.0, then exits to 600 by 2.3, with
		// y held at 120.
		AMTween.PropertyTo(comTransformTMProLine1, AMTween.Hash(
			"delay", 0.5f,
			"time", 0.3f,
			"propertyinfo", propTransformTMProLine1,
			"from", new Vector3(-600f, 120f, 0f),
			"to", new Vector3(-10f, 120f, 0f),
			"easetype", "easeOutExpo"
		));

		AMTween.PropertyTo(comTransformTMProLine1, AMTween.Hash(
			"delay", 0.8f,
			"time", 1.2f,
			"propertyinfo", propTransformTMProLine1,
			"from", new Vector3(-10f, 120f, 0f),
			"to", new Vector3(0f, 120f, 0f),
			"easetype", "linear"
		));

		AMTween.PropertyTo(comTransformTMProLine1, AMTween.Hash(
			"delay", 2f,
			"time", 0.3f,
			"propertyinfo", propTransformTMProLine1,
			"from", new Vector3(0f, 120f, 0f),
			"to", new Vector3(600f, 120f, 0f),
			"easetype", "easeInExpo"
		));

		// TMProLine2
		Component comTransformTMProLine2 = GameObject.Find("TMProLine2").GetComponent("Transform");
		PropertyInfo propTransformTMProLine2 = comTransformTMProLine2.GetType().GetProperty("localPosition");

		propTransformTMProLine2.SetValue(comTransformTMProLine2, new Vector3(600f, 77f, 0f), null);

		AMTween.PropertyTo(comTransformTMProLine2, AMTween.Hash(
			"delay", 0.5f,
			"time", 0.3f,
			"propertyinfo", propTransformTMProLine2,
			"from", new Vector3(600f, 77f, 0f),
			"to", new Vector3(10f, 77f, 0f),
			"easetype", "easeOutExpo"
		));

		AMTween.PropertyTo(comTransformTMProLine2, AMTween.Hash(
			"delay", 0.8f,
			"time", 1.2f,
			"propertyinfo", propTransformTMProLine2,
			"from", new Vector3(10f, 77f, 0f),
			"to", new Vector3(0f, 77f, 0f),
			"easetype", "linear"
		));

		AMTween.PropertyTo(comTransformTMProLine2, AMTween.Hash(
			"delay", 2f,
			"time", 0.3f,
			"propertyinfo", propTransformTMProLine2,
			"from", new Vector3(0f, 77f, 0f),
			"to", new Vector3(-600f, 77f, 0f),
			"easetype", "easeInExpo"
		));

		// TextureIconScale
		Component comTransformTextureIcon = GameObject.Find("TextureIcon").GetComponent("Transform");
		PropertyInfo propTransformTextureIcon = comTransformTextureIcon.GetType().GetProperty("localScale");

		// The scale steps 5 → 1.5 → 0.9 → 1.2 → 1 give a shrink, undershoot and rebound that
		// settles at normal size at 0.8 + 1.5 = 2.3, with z kept at 1.
		propTransformTextureIcon.SetValue(comTransformTextureIcon, new Vector3(5f, 5f, 1f), null);

		AMTween.PropertyTo(comTransformTextureIcon, AMTween.Hash(
			"delay", 0f + offset,
			"time", 0.6f - offset,
			"propertyinfo", propTransformTextureIcon,
			"from", new Vector3(5f, 5f, 1f),
			"to", new Vector3(1.5f, 1.5f, 1f),
			"easetype", "easeInExpo"
		));

		AMTween.PropertyTo(comTransformTextureIcon, AMTween.Hash(
			"delay", 0.6f,
			"time", 0.1f,
			"propertyinfo", propTransformTextureIcon,
			"from", new Vector3(1.5f, 1.5f, 1f),
			"to", new Vector3(0.9f, 0.9f, 1f),
			"easetype", "easeOutQuad"
		));

		AMTween.PropertyTo(comTransformTextureIcon, AMTween.Hash(
			"delay", 0.7f,
			"time", 0.1f,
			"propertyinfo", propTransformTextureIcon,
			"from", new Vector3(0.9f, 0.9f, 1f),
			"to", new Vector3(1.2f, 1.2f, 1f),
			"easetype", "linear"
		));

		AMTween.PropertyTo(comTransformTextureIcon, AMTween.Hash(
			"delay", 0.8f,
			"time", 1.5f,
			"propertyinfo", propTransformTextureIcon,
			"from", new Vector3(1.2f, 1.2f, 1f),
			"to", new Vector3(1f, 1f, 1f),
			"easetype", "linear"
		));

		// TextureIconAlpha
		Component comTextureIcon = GameObject.Find("TextureIcon").GetComponent("UITexture");
		PropertyInfo propTextureIcon = comTextureIcon.GetType().GetProperty("color");

		// The oversized icon starts transparent and fades in over 0.1–0.6, alongside the first
		// scale step.
		propTextureIcon.SetValue(comTextureIcon, new Color(1f, 1f, 1f, 0f), null);

		AMTween.PropertyTo(comTextureIcon, AMTween.Hash(
			"delay", 0f + offset,
			"time", 0.6f - offset,
			"propertyinfo", propTextureIcon,
			"from", new Color(1f, 1f, 1f, 0f),
			"to", new Color(1f, 1f, 1f, 1f),
			"easetype", "easeOutSine"
		));

		AMTween.PropertyTo(comTextureIcon, AMTween.Hash(
			"delay", 2f,
			"time", 0.3f,
			"propertyinfo", propTextureIcon,
			"from", new Color(1f, 1f, 1f, 1f),
			"to", new Color(1f, 1f, 1f, 0f),
			"easetype", "easeInExpo"
		));

		// ParticleActivation
		GameObject gameObjectParticleInjection = GameObject.Find("ParticleInjection");
		Component comParticleActivation = gameObjectParticleInjection.GetComponent("ParticleActivation");
		MethodInfo methodParticleActivationPlayOneShot = comParticleActivation.GetType().GetMethod("PlayOneShot");
		MethodInfo methodParticleActivationSetEnableEmittion = comParticleActivation.GetType().GetMethod("SetEnableEmittion");

		// Scheduled calls: PlayOneShot(false) at 0.1, PlayOneShot(true) at 0.5, and
		// SetEnableEmittion(false) at 2.0 together with the exits.
		AMTween.InvokeMethod(comParticleActivation, AMTween.Hash(
			"delay", 0f + offset,
			"methodinfo", methodParticleActivationPlayOneShot,
			"parameters", new object[] { false }
		));

		AMTween.InvokeMethod(comParticleActivation, AMTween.Hash(
			"delay", 0.5f,
			"methodinfo", methodParticleActivationPlayOneShot,
			"parameters", new object[] { true }
		));

		AMTween.InvokeMethod(comParticleActivation, AMTween.Hash(
			"delay", 2f,
			"methodinfo", methodParticleActivationSetEnableEmittion,
			"parameters", new object[] { false }
		));

		// bg
		Component comBg = GameObject.Find("bg").GetComponent("UITexture");
		PropertyInfo propBg = comBg.GetType().GetProperty("alpha");

		// bg alpha starts at 0, rises to 0.8 over 0.1–0.3 (time 0.3 - 0.1 = 0.2) and returns to 0
		// over 2.0–2.3.
		propBg.SetValue(comBg, 0f, null);

		AMTween.PropertyTo(comBg, AMTween.Hash(
			"delay", 0f + offset,
			"time", 0.3f - offset,
			"propertyinfo", propBg,
			"from", 0f,
			"to", 0.8f,
			"easetype", "linear"
		));

		AMTween.PropertyTo(comBg, AMTween.Hash(
			"delay", 2f,
			"time", 0.3f,
			"propertyinfo", propBg,
			"from", 0.8f,
			"to", 0f,
			"easetype", "linear"
		));

		// Se
		AMInvoke(PlayStagingSE, 0.5f, "gacha_item");
	}
}
