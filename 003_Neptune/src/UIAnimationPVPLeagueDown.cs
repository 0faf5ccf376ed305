/*
 * Plays a timed scene animation on objects found by name. Each step looks up a component by type
 * name, sets its start value through reflection, and then schedules AMTween property tweens or
 * delayed method calls. All delays count from the moment StartAnimation is called, so every step
 * begins together and only the delays order them. Old elements shrink or fade around 1.1–1.23 s,
 * and new ones appear from 1.3 s. GameObject.Find only returns active objects, so every named
 * object must exist and be active when this runs.
 */
using UnityEngine;
using System.Reflection;

public class UIAnimationPVPLeagueDown : AnimatorBase
{
	
	//********************************************************
	// フィールド定義.
	//********************************************************
	
	/// <summary>
	/// リーグ名(変化前)
	/// </summary>
	[SerializeField] public TMPro.TextMeshPro TMPro_LeagueNameBefore;
	
	/// <summary>
	/// リーグ名(変化後)
	/// </summary>
	[SerializeField] public TMPro.TextMeshPro TMPro_LeagueNameAfter;
	
	/// <summary>
	/// リーグ背景(変化前)
	/// </summary>
	[SerializeField] public UITexture Texture_LeagueImageBefore;
	
	/// <summary>
	/// リーグ背景(変化前)
	/// </summary>
	[SerializeField] public Material Material_LeagueImageBeforeParticle;
	
	/// <summary>
	/// リーグ背景(変化後)
	/// </summary>
	[SerializeField] public UITexture Texture_LeagueImageAfter;
	
	/// <summary>
	/// テスト用
	/// </summary>
	[ContextMenu("StartAnimation")]
	public void StartAnimation()
	{
		// Offset added to the first particle calls, so they fire at 0.01 s instead of 0.
		float effectTiming = 0.01f;
		
		// [M_League] :開始位置.
		Component eff0000100OBJ =  GameObject.Find("TextM_League").GetComponent("Transform");
		// The same PropertyInfo sets the start value now and is handed to AMTween, which writes
		// the property on each frame.
		PropertyInfo eff0000100OBJProperty = eff0000100OBJ.GetType().GetProperty("localPosition");
		// The start value is written at once because the tween waits 1.5 s, and it keeps the text
		// at y 630 for that time instead of at its scene position.
		eff0000100OBJProperty.SetValue(eff0000100OBJ, new Vector3(0.0f, 630.0f, 0.0f), null);
		// Bounces from y 630 down to 293 between 1.5 and 2.5 s.
		AMTween.PropertyTo(eff0000100OBJ, AMTween.Hash("delay", 1.5f, "time", 1.0f, "propertyinfo", eff0000100OBJProperty, "from", new Vector3(0.0f, 630.0f, 0.0f), "to", new Vector3(0.0f, 293.0f, 0.0f), "easetype", "easeOutBounce"));
		
		// [M_League] :変化アニメーション.
		Component eff0000100OBJ2 =  GameObject.Find("TextM_League").GetComponent("Transform");
		PropertyInfo eff0000100OBJProperty2 = eff0000100OBJ2.GetType().GetProperty("localScale");
		// Scale 0 keeps the text invisible until 1.4 s. It then reaches full size at 1.5 s, just
		// as the drop starts.
		eff0000100OBJProperty2.SetValue(eff0000100OBJ2, new Vector3(0.0f, 0.0f, 1.0f), null);
		AMTween.PropertyTo(eff0000100OBJ2, AMTween.Hash("delay", 1.4f, "time", 0.1f, "propertyinfo", eff0000100OBJProperty2, "from", new Vector3(0.0f, 0.0f, 1.0f), "to", new Vector3(1.0f, 1.0f, 1.0f), "easetype", "linear"));
		
		// [M_League] :色変化.
		Component eff0000100OBJ3 =  GameObject.Find("TextM_League").GetComponent("TextMeshPro");
		PropertyInfo eff0000100OBJProperty3 = eff0000100OBJ3.GetType().GetProperty("FaceColor");
		// Face alpha fades from 0 to 1 between 1.4 and 2.1 s, overlapping both the grow and the
		// drop.
		eff0000100OBJProperty3.SetValue(eff0000100OBJ3, new Color(1f,1f,1f,0f), null);
		AMTween.PropertyTo(eff0000100OBJ3, AMTween.Hash("delay", 1.4f, "time", 0.7f, "propertyinfo", eff0000100OBJProperty3, "from", new Color(1f,1f,1f,0f), "to", new Color(1f,1f,1f,1f), "easetype", "easeOutExpo"));
		
		// [RibbonAfter] :開始位置.
		Component eff0000110OBJ =  GameObject.Find("RibbonAfter").GetComponent("Transform");
		PropertyInfo eff0000110OBJProperty = eff0000110OBJ.GetType().GetProperty("localScale");
		eff0000110OBJProperty.SetValue(eff0000110OBJ, new Vector3(0.0f, 0.0f, 1.0f), null);
		// Two chained tweens. The first goes from 0 to half scale in one 30 fps frame (1.3 to
		// 1.333 s). The second starts where the first ends and reaches full scale with easeOutBack
		// at 1.9 s, so the scale never jumps.
		AMTween.PropertyTo(eff0000110OBJ, AMTween.Hash("delay", 1.3f, "time", 0.03333334f, "propertyinfo", eff0000110OBJProperty, "from", new Vector3(0.0f, 0.0f, 1.0f), "to", new Vector3(0.5f, 0.5f, 1.0f), "easetype", "linear"));
		AMTween.PropertyTo(eff0000110OBJ, AMTween.Hash("delay", 1.333333f, "time", 0.5666667f, "propertyinfo", eff0000110OBJProperty, "from", new Vector3(0.5f, 0.5f, 1.0f), "to", new Vector3(1.0f, 1.0f, 1.0f), "easetype", "easeOutBack"));
		
		// [RibbonBefore] :開始位置.
		Component eff0000120OBJ =  GameObject.Find("RibbonBefore").GetComponent("Transform");
		PropertyInfo eff0000120OBJProperty = eff0000120OBJ.GetType().GetProperty("localScale");
		// The old ribbon grows slowly from 0.9 to 1.0 (0.1–1.1 s), shrinks to 0.5 by 1.2 s, then
		// to 0 by about 1.233 s. That empties the spot just before the new ribbon appears at 1.3
		// s.
		eff0000120OBJProperty.SetValue(eff0000120OBJ, new Vector3(0.9f, 0.9f, 1.0f), null);
		AMTween.PropertyTo(eff0000120OBJ, AMTween.Hash("delay", 0.1f, "time", 1.0f, "propertyinfo", eff0000120OBJProperty, "from", new Vector3(0.9f, 0.9f, 1.0f), "to", new Vector3(1.0f, 1.0f, 1.0f), "easetype", "linear"));
		AMTween.PropertyTo(eff0000120OBJ, AMTween.Hash("delay", 1.1f, "time", 0.1f, "propertyinfo", eff0000120OBJProperty, "from", new Vector3(1.0f, 1.0f, 1.0f), "to", new Vector3(0.5f, 0.5f, 1.0f), "easetype", "linear"));
		AMTween.PropertyTo(eff0000120OBJ, AMTween.Hash("delay", 1.2f, "time", 0.03333334f, "propertyinfo", eff0000120OBJProperty, "from", new Vector3(0.5f, 0.5f, 1.0f), "to", new Vector3(0.0f, 0.0f, 1.0f), "easetype", "linear"));
		
		// [League_Icon01] :フェードアウト.
		Component eff0000130OBJ =  GameObject.Find("League_Icon01").GetComponent("UITexture");
		PropertyInfo eff0000130OBJProperty = eff0000130OBJ.GetType().GetProperty("color");
		// Colour fades from opaque to transparent between 1.1 and 1.2 s, the same window as the
		// old ribbon's shrink.
		eff0000130OBJProperty.SetValue(eff0000130OBJ, new Color(1f,1f,1f,1f), null);
		AMTween.PropertyTo(eff0000130OBJ, AMTween.Hash("delay", 1.1f, "time", 0.1f, "propertyinfo", eff0000130OBJProperty, "from", new Color(1f,1f,1f,1f), "to", new Color(1f,1f,1f,0f), "easetype", "linear"));
		
		// [League_Icon01] :拡大縮小.
		Component eff0000130OBJ2 =  GameObject.Find("League_Icon01").GetComponent("Transform");
		PropertyInfo eff0000130OBJProperty2 = eff0000130OBJ2.GetType().GetProperty("localScale");
		// The icon swells to 1.3 over the first second, then returns to 1.0 between 1.1 and 1.3 s
		// while it fades.
		eff0000130OBJProperty2.SetValue(eff0000130OBJ2, new Vector3(1.0f, 1.0f, 1.0f), null);
		AMTween.PropertyTo(eff0000130OBJ2, AMTween.Hash("delay", 0.1f, "time", 1.0f, "propertyinfo", eff0000130OBJProperty2, "from", new Vector3(1.0f, 1.0f, 1.0f), "to", new Vector3(1.3f, 1.3f, 1.0f), "easetype", "linear"));
		AMTween.PropertyTo(eff0000130OBJ2, AMTween.Hash("delay", 1.1f, "time", 0.2f, "propertyinfo", eff0000130OBJProperty2, "from", new Vector3(1.3f, 1.3f, 1.0f), "to", new Vector3(1.0f, 1.0f, 1.0f), "easetype", "linear"));
		
		// [League_Icon02] :開始位置.
		Component eff0000140OBJ =  GameObject.Find("League_Icon02").GetComponent("Transform");
		PropertyInfo eff0000140OBJProperty = eff0000140OBJ.GetType().GetProperty("localPosition");
		// The new icon drops from y 250 to -5 between 1.3 and 2.0 s. Its fade-in below finishes at
		// 1.7 s, partway through the fall.
		eff0000140OBJProperty.SetValue(eff0000140OBJ, new Vector3(0.0f, 250.0f, 0.0f), null);
		AMTween.PropertyTo(eff0000140OBJ, AMTween.Hash("delay", 1.3f, "time", 0.7f, "propertyinfo", eff0000140OBJProperty, "from", new Vector3(0.0f, 250.0f, 0.0f), "to", new Vector3(0.0f, -5.0f, 0.0f), "easetype", "easeOutCubic"));
		
		// [League_Icon02] :フェードイン.
		Component eff0000140OBJ2 =  GameObject.Find("League_Icon02").GetComponent("UITexture");
		PropertyInfo eff0000140OBJProperty2 = eff0000140OBJ2.GetType().GetProperty("color");
		eff0000140OBJProperty2.SetValue(eff0000140OBJ2, new Color(1f,1f,1f,0f), null);
		AMTween.PropertyTo(eff0000140OBJ2, AMTween.Hash("delay", 1.3f, "time", 0.4f, "propertyinfo", eff0000140OBJProperty2, "from", new Color(1f,1f,1f,0f), "to", new Color(1f,1f,1f,1f), "easetype", "easeOutSine"));
		
		// [FX_End] :パーティクル再生.
		GameObject eff0000160 = GameObject.Find("FX_End"); 
		// The component and method are found by name strings, so renaming either type or
		// PlayOneShot breaks this only at run time. PlayOneShot is called with false at 0.01 s and
		// with true at 1.3 s.
		Component eff0000161Cmp = eff0000160.GetComponent("ParticleActivation");
		MethodInfo eff0000161Fun = eff0000161Cmp.GetType().GetMethod("PlayOneShot");
		AMTween.InvokeMethod(eff0000161Cmp, AMTween.Hash("delay",0.0f + effectTiming, "methodinfo", eff0000161Fun, "parameters", new object[]{false}));
		AMTween.InvokeMethod(eff0000161Cmp, AMTween.Hash("delay",1.3f, "methodinfo", eff0000161Fun, "parameters", new object[]{true}));
		
		// [FX_Fragment] :パーティクル再生.
		GameObject eff0000170 = GameObject.Find("FX_Fragment"); 
		Component eff0000171Cmp = eff0000170.GetComponent("ParticleActivation");
		MethodInfo eff0000171Fun = eff0000171Cmp.GetType().GetMethod("PlayOneShot");
		// Both MethodInfo values resolve the same method. The true call here comes at 1.2 s, 0.1 s
		// before the other particle objects.
		MethodInfo eff0000172Fun = eff0000171Cmp.GetType().GetMethod("PlayOneShot");
		AMTween.InvokeMethod(eff0000171Cmp, AMTween.Hash("delay",0.0f + effectTiming, "methodinfo", eff0000171Fun, "parameters", new object[]{false}));
		AMTween.InvokeMethod(eff0000171Cmp, AMTween.Hash("delay",1.2f, "methodinfo", eff0000172Fun, "parameters", new object[]{true}));
		
		// [back] :背景(変化前).
		Component eff0000180 =  GameObject.Find("back").GetComponent("UITexture");
		PropertyInfo eff0000180Property = eff0000180.GetType().GetProperty("alpha");
		// Alpha starts at 0, flashes to 1 between 1.2 and 1.3 s, then settles at 0.4 by 1.7 s.
		eff0000180Property.SetValue(eff0000180, 0.0f, null);
		AMTween.PropertyTo(eff0000180, AMTween.Hash("delay", 1.2f, "time", 0.1f, "propertyinfo", eff0000180Property, "from", 0.0f, "to", 1.0f, "easetype", "linear"));
		AMTween.PropertyTo(eff0000180, AMTween.Hash("delay", 1.3f, "time", 0.4f, "propertyinfo", eff0000180Property, "from", 1.0f, "to", 0.4f, "easetype", "linear"));
		
		// [UIPVPLose] :パーティクル再生.
		GameObject eff0000190 = GameObject.Find("UIPVPLose"); 
		Component eff0000191Cmp = eff0000190.GetComponent("ParticleActivation");
		MethodInfo eff0000191Fun = eff0000191Cmp.GetType().GetMethod("PlayOneShot");
		// Same false-then-true pattern and timing as FX_End.
		AMTween.InvokeMethod(eff0000191Cmp, AMTween.Hash("delay",0.0f + effectTiming, "methodinfo", eff0000191Fun, "parameters", new object[]{false}));
		AMTween.InvokeMethod(eff0000191Cmp, AMTween.Hash("delay",1.3f, "methodinfo", eff0000191Fun, "parameters", new object[]{true}));
		
		// [PlayStagingSE] :【SE】エフェクト用SE発火
		GameObject eff0000200 = GameObject.Find("PlayStagingSE"); 
		Component eff0000201Cmp = eff0000200.GetComponent("TimelinePlayStagingSE");
		MethodInfo eff0000201Fun = eff0000201Cmp.GetType().GetMethod("PlayStagingSE");
		// Two sound labels are passed by name: the first at 0.1 s, the second at 1.3 s, the same
		// moment the new ribbon and icon appear.
		AMTween.InvokeMethod(eff0000201Cmp, AMTween.Hash("delay",0.1f, "methodinfo", eff0000201Fun, "parameters", new object[]{"aera_op_white01"}));
		AMTween.InvokeMethod(eff0000201Cmp, AMTween.Hash("delay",1.3f, "methodinfo", eff0000201Fun, "parameters", new object[]{"aera_gun_crash02"}));
	}
}
