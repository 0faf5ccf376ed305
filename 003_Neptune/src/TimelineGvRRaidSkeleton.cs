/*
 * Drives the Spine animation name, default mix and skeleton colour on the scene object named
 * _objectName. It uses the same cached lookup as the character variant, but has no child or damage
 * helpers.
 */
using UnityEngine;

[RequireComponent(typeof(SkeletonAnimation))]
[ExecuteInEditMode]
public class TimelineGvRRaidSkeleton : MonoBehaviour {
	public string _objectName;
	private GameObject _go;
	private SkeletonAnimation _skeletonAnim;
	
	private GameObject go { get {
			if(_objectName.Length <= 0) { return null; }
			if(Application.isPlaying) { _go = _go ?? GameObject.Find(_objectName); return _go; }
			else { return GameObject.Find(_objectName); }
		} }
	private SkeletonAnimation skeletonAnim { get {
			if(_skeletonAnim == null) { _skeletonAnim = go.GetComponent<SkeletonAnimation>(); }
			return _skeletonAnim;
		} }
	public void SetAnimation(string _animName) {
		if(go) { skeletonAnim.AnimationName = _animName; }
	}
	public void SetDefaultMix(float _value) {
		if(go && skeletonAnim.skeletonDataAsset != null) {
			skeletonAnim.skeletonDataAsset.defaultMix = _value;
		}
	}
	public void ResetDefaultMix() {
		if(go && skeletonAnim.skeletonDataAsset != null) {
			// ResetDefaultMix writes a fixed 0.2, replacing whatever SetDefaultMix last stored.
			skeletonAnim.skeletonDataAsset.defaultMix = 0.2f;
		}
	}
	public Color color {
		get {
			// With no object found, the colour reads as white and writes are dropped.
			if(!go) { return Color.white; }
			var skeleton = skeletonAnim.skeleton;
			return new Color(skeleton.R, skeleton.G, skeleton.B, skeleton.A);
		}
		set {
			var skeleton = go ? skeletonAnim.skeleton : null;
			if(skeleton == null) { return; }
			skeleton.R = value.r;
			skeleton.G = value.g;
			skeleton.B = value.b;
			skeleton.A = value.a;
		}
	}
}
