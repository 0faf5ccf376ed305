/*
 * Drives the show and hide animations of a UI object with one reusable TweenComp. Hide tweens from
 * the current values toward the origin recorded in Awake, modified by onHideProp: alpha is
 * multiplied, position is offset and scale is multiplied. Show applies the reversed prop and
 * tweens back to that origin. Unless the preset is Custom, Awake applies a preset that replaces
 * onHideProp and, except for None, connects the callback lists to the sibling UIBase's OnShown and
 * OnHidden. The recursive flag repeats the call once on each UIHideTween found below this one.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class UIHideTween : MonoBehaviour {
	public enum Preset {
		None,
		Custom,
		Auto,
		Screen,
		Dialog,
		Fade,
		RightToLeft,
		LeftToRight,
		TopToBottom,
		BottomToTop,
		DelayedRightToLeft,
		DelayedLeftToRight,
		ZoomIn,
		ZoomOut,
	}

	/// <summary>
	/// Adds show timing to the shared hide properties. Clear restores a show time of 0.5 seconds
	/// and no delay.
	/// </summary>
	[System.Serializable]
	public class TweenProp : TweenComp.BaseProp {
		public float showDelay = 0.0f;
		public float showTime = 0.5f;
		public override void Clear() {
			base.Clear ();
			showTime = 0.5f;
			showDelay = 0.0f;
		}
	}


	public Preset preset = Preset.Auto;
	public List<EventDelegate> CallbackOnShown = new List<EventDelegate>();
	public List<EventDelegate> CallbackOnHidden = new List<EventDelegate>();
	/// <summary>
	/// The origin values are the targets that Show returns to and the base that Hide modifies.
	/// orgAlpha is always reset to 1 rather than read from the object.
	/// </summary>
	public float orgAlpha = 1;
	public Vector3 orgPosition = Vector3.zero;
	public Vector3 orgScale = Vector3.one;
	public bool enableRefPosition = false;
	public bool enableFlipPosition = false;

	public TweenProp onHideProp = new TweenProp ();



	private TweenComp tw;
	/// <summary>
	/// Null until the first Show or Hide, true after Show and false after Hide. This lets an
	/// animated call be skipped as redundant once the object is already in that state.
	/// </summary>
	private bool? isShowActive;

	void Awake(){

		SetOriginByCurrent ();

		//Set props preset
		if (preset != Preset.Custom) {
			ApplyPreset ();
		}

	}

	public void SetOriginByCurrent(){
		orgAlpha = 1;
		orgPosition = this.transform.localPosition;
		orgScale = this.transform.localScale;
	}

	public void Show(bool _anim = false, bool _recursive = false){
		// _anim参照
		bool enableAnim = _anim && this.enabled;

		// Animation contained
		if (enableAnim && (isShowActive != true || ! this.gameObject.activeSelf)) {
				isShowActive = true;
				this.gameObject.SetActive (true);

				//Setup tween prop
				tw = tw ?? UITweener.Begin<TweenComp>( this.gameObject, onHideProp .showTime);
				onHideProp.ApplyToTweenerReverse( tw );
				tw.duration = onHideProp.showTime;
				tw.delay = onHideProp.showDelay;
				tw.toAlpha = orgAlpha;
				tw.toPosition = orgPosition;
				tw.toScale = orgScale;
				// With enableRefPosition the tween works in offsets around refPosition, running
				// from the hide offset to zero when showing and from zero to the offset when
				// hiding.
				tw.enableRefPosition = enableRefPosition; if(tw.enableRefPosition){ tw.refPosition = orgPosition; tw.fromPosition = onHideProp.position; tw.toPosition = Vector3.zero; }
				tw.enableFlipPosition = enableFlipPosition;
				tw.onFinished = CallbackOnShown;

				tw.ResetToBeginning();
				tw.PlayForward();
		}else{
			//Immediate skip tweening
			isShowActive = true;
			this.gameObject.SetActive (true);

			// The instant path still plays a 0.0001-second tween, so CallbackOnShown fires through
			// onFinished in the same way as the animated path.
			tw = tw ?? UITweener.Begin<TweenComp>( this.gameObject, 0.0001f);
			onHideProp.ApplyToTweenerReverse( tw );
			tw.duration = 0.0001f;
			tw.toAlpha = orgAlpha;
			tw.toPosition = orgPosition;
			tw.toScale = orgScale;
			tw.enableRefPosition = enableRefPosition; if(tw.enableRefPosition){ tw.refPosition = orgPosition; tw.fromPosition = onHideProp.position; tw.toPosition = Vector3.zero; }
			tw.onFinished = CallbackOnShown;

			tw.ResetToBeginning();
			tw.PlayForward();
		}


		// Children receive enableAnim rather than _anim, so disabling this component also makes
		// the children's transitions instant.
		if (_recursive) {
			UIHideTween[] children = GetComponentsInChildren<UIHideTween> ();
			foreach (UIHideTween child in children){
				if(child != this) child.Show(enableAnim, false);
			}
		}
	}
	public void Hide(bool _anim = false, bool _recursive = false){
		bool enableAnim = _anim && this.enabled;

		// Animation contained
		if (enableAnim && isShowActive != false) {
				isShowActive = false;

				tw = tw ?? UITweener.Begin<TweenComp> (this.gameObject, onHideProp .time);
				onHideProp.ApplyToTweener( tw );
				// Starting from the current values means that hiding in the middle of a show
				// begins where the show left off.
				tw.SetStartToCurrentValue ();
				// Override tween prop
				tw.toAlpha = orgAlpha * onHideProp.alpha;
				tw.toPosition = orgPosition + onHideProp.position;
				tw.toScale = Vector3.Scale(orgScale, onHideProp.scale);
				tw.enableRefPosition = enableRefPosition; if(tw.enableRefPosition){ tw.refPosition = orgPosition; tw.toPosition = onHideProp.position; tw.fromPosition = Vector3.zero; }
				tw.enableFlipPosition = false;
				tw.onFinished = CallbackOnHidden;

				tw.ResetToBeginning();
				tw.PlayForward();
		} else {
			// Pass animation
			isShowActive = false;

			//Setup tween prop
			tw = tw ?? UITweener.Begin<TweenComp>( this.gameObject, onHideProp .time);
			onHideProp.ApplyToTweener( tw );
			tw.SetStartToCurrentValue ();
			tw.toAlpha = orgAlpha * onHideProp.alpha;
			tw.toPosition = orgPosition + onHideProp.position;
			tw.toScale = Vector3.Scale(orgScale, onHideProp.scale);
			tw.enableRefPosition = enableRefPosition; if(tw.enableRefPosition){ tw.refPosition = orgPosition; tw.toPosition = onHideProp.position; tw.fromPosition = Vector3.zero; }
			tw.enableFlipPosition = false;

			// The instant hide samples the end state at factor 1, disables the tween and runs
			// CallbackOnHidden directly, because no tween plays to trigger onFinished.
			tw.UpdateImmidate( 1, true );
			tw.enabled = false;

			EventDelegate.Execute(CallbackOnHidden);
		}

		if (_recursive) {
			UIHideTween[] children = GetComponentsInChildren<UIHideTween> ();
			foreach (UIHideTween child in children){
				if(child != this) child.Hide(enableAnim, false);
			}
		}
	}


	/// <summary>
	/// Auto checks the sibling components in a fixed order and the first match wins. A UIFace gets
	/// TopToBottom for Header and BottomToTop for any other type. If nothing matches, the preset
	/// stays Auto, which has no case in the switch, so onHideProp is left cleared.
	/// </summary>
	public void ApplyPreset(){
		//Set dialog type from class element
		if (preset == Preset.Auto) {
			if( GetComponent<UIScreen>()  ) preset = Preset.Screen;
			else if( GetComponent<UIDialog>()  ) preset = Preset.Dialog;
			else if( GetComponent<UIBarrier>()  ) preset = Preset.Fade;
			else if( GetComponent<UIFace>()  ) preset = GetComponent<UIFace>().FaceType == UIFace.FACE_TYPE.Header ? Preset.TopToBottom : Preset.BottomToTop;
			else if( GetComponent<UIBackground>()  ) preset = Preset.Fade;
		}


		// Clear discards any serialized values before the preset sets its own. None also clears
		// the values but connects no callbacks.
		if (preset != Preset.Custom) {
			onHideProp = onHideProp ?? new TweenProp ();
			onHideProp.Clear();

			// Set callback
			if (preset != Preset.None) {
				SetCallbackForUI ();
			}
		}

		switch (preset) {
		case Preset.None:
			// Nothing to do
			break;
		case Preset.Custom:
			// Nothing to do
			break;

		case Preset.Screen:
			onHideProp.enableAlpha = true;
			onHideProp.alpha = 0;
			onHideProp.time = 0.16f;
			onHideProp.delay = 0;
			// Do not use scale!
			onHideProp.showTime = 0.16f;
			onHideProp.showDelay = 0.0f;
			break;

		case Preset.Dialog:
			onHideProp.enableScale = true;
			onHideProp.enableAlpha = true;
			onHideProp.scale = Vector3.one * 0.6f;
			onHideProp.alpha = 0;
			onHideProp.time = 0.16f;
			onHideProp.showTime = 0.2f;
			break;

		case Preset.Fade:
			onHideProp.enableAlpha = true;
			onHideProp.alpha = 0;
			onHideProp.time = 0.2f;
			break;

		case Preset.LeftToRight:
			onHideProp.enablePosition = true;
			// Hiding moves the object 640 units along x from its origin, and showing moves it back
			// over the same 0.5 seconds.
			onHideProp.position = new Vector3(640, 0);
			onHideProp.time = 0.5f;
			onHideProp.showTime = 0.5f;
			break;

		case Preset.RightToLeft:
			onHideProp.enablePosition = true;
			onHideProp.position = new Vector3(-640, 0);
			onHideProp.time = 0.5f;
			onHideProp.showTime = 0.5f;
			break;

		case Preset.TopToBottom:
			onHideProp.enablePosition = true;
			// Presets that set no showTime keep the 0.5-second default from Clear, so a
			// TopToBottom face hides in 0.2 seconds but shows in 0.5.
			onHideProp.position = new Vector3(0, 480);
			onHideProp.time = 0.2f;
			break;

		case Preset.BottomToTop:
			onHideProp.enablePosition = true;
			onHideProp.position = new Vector3(0, -480);
			onHideProp.time = 0.2f;
			break;

		case Preset.DelayedLeftToRight:
			onHideProp.enablePosition = true;
			onHideProp.position = new Vector3(-640, 0);
			onHideProp.time = 0.2f;
			onHideProp.delay = 0.5f;
			break;

		case Preset.DelayedRightToLeft:
			onHideProp.enablePosition = true;
			onHideProp.position = new Vector3(640, 0);
			onHideProp.time = 0.2f;
			onHideProp.delay = 0.5f;
			break;

		case Preset.ZoomIn:
			onHideProp.enableScale = true;
			onHideProp.enableAlpha = true;
			onHideProp.scale = Vector3.one * 0.01f;
			onHideProp.alpha = 0;
			onHideProp.time = 0.2f;
			break;

		case Preset.ZoomOut:
			onHideProp.enableScale = true;
			onHideProp.enableAlpha = true;
			onHideProp.scale = Vector3.one * 10;
			onHideProp.alpha = 0;
			onHideProp.time = 0.2f;
			break;
		}
	}

	/// <summary>
	/// Places one key per value at evenly spaced times from 0 to 1 with flat tangents. For example,
	/// {0, 1, 0.5} gives keys at 0, 0.5 and 1, and fewer than two values give an empty curve.
	/// </summary>
	AnimationCurve CreateAnimationCurve(float[] val){
		var ac = new AnimationCurve ();
		if( val.Length >= 2){
			for(int i = 0; i < val.Length; i++){
				ac.AddKey(new Keyframe( (float)i / (float)(val.Length-1), val[i], 0, 0) );
			}
		}
		return ac;
	}

	/// <summary>
	/// EventDelegate.Set replaces the whole contents of each list, so any callbacks set in the
	/// inspector are lost whenever a preset other than None or Custom is applied.
	/// </summary>
	private void SetCallbackForUI(){
		UIBase uibase = GetComponent<UIBase>();
		if ( uibase ) {
			EventDelegate.Set( CallbackOnShown, new EventDelegate(uibase, "OnShown") );
			EventDelegate.Set( CallbackOnHidden, new EventDelegate(uibase, "OnHidden") );
		}
	}
}
