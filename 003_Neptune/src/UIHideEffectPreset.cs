/*
 * Applies named preset settings to a UIHideEffectObject. Auto is first resolved by checking the
 * object's components in a fixed order, and the first match wins. Each case then sets the effect
 * flags, OnShown/OnHidden callbacks or cleared callbacks, the slide offset, and sometimes timing.
 * Settings a case does not touch keep their inspector values. Custom, and an Auto that finds no
 * matching component, change nothing.
 */
using UnityEngine;

/// <summary>
/// UIHideEffect preset.You can add more effects here.
/// </summary>
public static class UIHideEffectPreset
{
	public enum PRESET
	{
		None,
		Auto,
		Screen,
		Dialog,
		ScreenBarrier,
		BackGround,
		OverlayPanel,
		BackButton,
		FaceHeader,
		FaceFooter,
		RightToLeft,
		LeftToRight,
		TopToBottom,
		BottomToTop,
		Custom
	}
	public static void SetToPreset(UIHideEffectObject _obj, ref UIHideEffectPreset.PRESET _preset)
	{
		// The checks run in order Screen, Dialog, Barrier, Face, Background; an object with both
		// UIScreen and UIDialog becomes Screen.
		if (_preset == UIHideEffectPreset.PRESET.Auto)
		{
			if (_obj.GetComponent<UIScreen>())
			{
				_preset = UIHideEffectPreset.PRESET.Screen;
			}
			else if (_obj.GetComponent<UIDialog>())
			{
				_preset = UIHideEffectPreset.PRESET.Dialog;
			}
			else if (_obj.GetComponent<UIBarrier>())
			{
				_preset = UIHideEffectPreset.PRESET.ScreenBarrier;
			}
			else if(_obj.GetComponent<UIFace>())
			{
				// A UIFace always resolves to FaceHeader, never FaceFooter.
				_preset = UIHideEffectPreset.PRESET.FaceHeader;
			}
			else if(_obj.GetComponent<UIBackground>())
			{
				_preset = UIHideEffectPreset.PRESET.BackGround;
			}
		}
		// There is no Auto or Custom case, so those leave every setting as it is.
		switch (_preset)
		{
		// UIHideEffectObject.Awake skips the call for None, so this case does not run from there.
		case UIHideEffectPreset.PRESET.None:
		{
			_obj.effectCulling = UIHideEffectObject.EFFECT_CULLING.None;
			_obj.showAtStart = false;
			_obj.slideValue = Vector3.zero;
			_obj.time = 0f;
			_obj.delay = 0f;
			break;
		}
		case UIHideEffectPreset.PRESET.Screen:
		{
			// With a zero slide the position part keeps x and y in place, so the visible effect is
			// the fade.
			_obj.effectCulling = UIHideEffectObject.EFFECT_CULLING.Position | UIHideEffectObject.EFFECT_CULLING.Alpha;
			// Registers the OnShown and OnHidden names with this object as the target.
			_obj.showEffect.SetCallback(_obj.gameObject, "OnShown");
			_obj.hideEffect.SetCallback(_obj.gameObject, "OnHidden");
			_obj.showAtStart = false;
			_obj.slideValue = Vector3.zero;
			_obj.time = 0.16f;
			_obj.delay = 0f;
			break;
		}
		case UIHideEffectPreset.PRESET.BackGround:
		{
			// Time and delay are not set, so the inspector values apply.
			_obj.effectCulling = UIHideEffectObject.EFFECT_CULLING.Alpha;
			_obj.showEffect.SetCallback(_obj.gameObject, "OnShown");
			_obj.hideEffect.SetCallback(_obj.gameObject, "OnHidden");
			_obj.showAtStart = false;
			_obj.slideValue = Vector3.zero;
			break;
		}
		case UIHideEffectPreset.PRESET.OverlayPanel:
		{
			_obj.effectCulling = UIHideEffectObject.EFFECT_CULLING.Alpha;
			// The callbacks are cleared, so showing and hiding send no notifications.
			_obj.showEffect.ClearCallback();
			_obj.hideEffect.ClearCallback();			
			_obj.showAtStart = false;
			_obj.slideValue = Vector3.zero;
			break;
		}
		case UIHideEffectPreset.PRESET.Dialog:
		{
			_obj.effectCulling = UIHideEffectObject.EFFECT_CULLING.Position | UIHideEffectObject.EFFECT_CULLING.Alpha;
			_obj.showEffect.SetCallback(_obj.gameObject, "OnShown");
			_obj.hideEffect.SetCallback(_obj.gameObject, "OnHidden");
			_obj.showAtStart = false;
			_obj.slideValue = Vector3.zero;
			_obj.time = 0.16f;
			_obj.delay = 0f;
			break;
		}
		case UIHideEffectPreset.PRESET.ScreenBarrier:
		{
			// With no flags, each update only pins the object to its original position. The slide
			// and timing keep their inspector values.
			_obj.effectCulling = UIHideEffectObject.EFFECT_CULLING.None;
			_obj.showEffect.SetCallback(_obj.gameObject, "OnShown");
			_obj.hideEffect.SetCallback(_obj.gameObject, "OnHidden");
			_obj.showAtStart = false;
			break;
		}
		case UIHideEffectPreset.PRESET.BackButton:
		{
			_obj.effectCulling = UIHideEffectObject.EFFECT_CULLING.Position;
			_obj.showEffect.ClearCallback();
			_obj.hideEffect.ClearCallback();
			_obj.showAtStart = false;
			// Hides 300 units to the left: from (200,0) the hidden position is (-100,0,0). Showing
			// waits 1 s and then slides in over 0.5 s.
			_obj.slideValue = new Vector3(-300f, 0f);
			_obj.time = 0.5f;
			_obj.delay = 1f;
			break;
		}
		case UIHideEffectPreset.PRESET.FaceHeader:
		{
			// showAtStart, time and delay keep their inspector values for both Face presets.
			_obj.effectCulling = UIHideEffectObject.EFFECT_CULLING.Position;
			_obj.showEffect.SetCallback(_obj.gameObject, "OnShown");
			_obj.hideEffect.SetCallback(_obj.gameObject, "OnHidden");
			// Hides 480 units up, where FaceFooter uses 480 down.
			_obj.slideValue = new Vector3(0f, 480f);
			break;
		}
		case UIHideEffectPreset.PRESET.FaceFooter:
		{
			_obj.effectCulling = UIHideEffectObject.EFFECT_CULLING.Position;
			_obj.showEffect.SetCallback(_obj.gameObject, "OnShown");
			_obj.hideEffect.SetCallback(_obj.gameObject, "OnHidden");
			_obj.slideValue = new Vector3(0f, -480f);
			break;
		}
		case UIHideEffectPreset.PRESET.RightToLeft:
		{
			_obj.effectCulling = UIHideEffectObject.EFFECT_CULLING.Position;
			_obj.showEffect.ClearCallback();
			_obj.hideEffect.ClearCallback();
			// The hidden position is 640 units to the right, so showing moves the object leftward
			// into place.
			_obj.slideValue = new Vector3(640f, 0f);
			break;
		}
		case UIHideEffectPreset.PRESET.LeftToRight:
		{
			_obj.effectCulling = UIHideEffectObject.EFFECT_CULLING.Position;
			_obj.showEffect.ClearCallback();
			_obj.hideEffect.ClearCallback();
			// Mirrors RightToLeft: the object hides 640 units to the left and shows moving
			// rightward.
			_obj.slideValue = new Vector3(-640f, 0f);
			break;
		}
		case UIHideEffectPreset.PRESET.TopToBottom:
		{
			_obj.effectCulling = UIHideEffectObject.EFFECT_CULLING.Position;
			_obj.showEffect.ClearCallback();
			_obj.hideEffect.ClearCallback();
			// Hides 480 units above, so showing moves the object down into place.
			_obj.slideValue = new Vector3(0f, 480f);
			break;
		}
		case UIHideEffectPreset.PRESET.BottomToTop:
		{
			_obj.effectCulling = UIHideEffectObject.EFFECT_CULLING.Position;
			_obj.showEffect.ClearCallback();
			_obj.hideEffect.ClearCallback();
			// Hides 480 units below, so showing moves the object up into place.
			_obj.slideValue = new Vector3(0f, -480f);
			break;
		}
		}
	}
}
