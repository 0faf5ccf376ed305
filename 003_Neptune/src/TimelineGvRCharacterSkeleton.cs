/*
 * Lets timeline events drive Spine animations on a scene object found by _objectName rather than
 * on this component's own object. The go getter returns null for an empty name, caches the first
 * non-null lookup while playing, and searches again on every call in edit mode; skeletonAnim
 * caches that object's SkeletonAnimation on first use. Public methods check go before touching it,
 * and the end of a damage animation is forwarded by message to Take_Battle.
 */
using UnityEngine;

[RequireComponent(typeof(SkeletonAnimation))]
[ExecuteInEditMode]
public class TimelineGvRCharacterSkeleton : MonoBehaviour {
	public string _objectName;
	private GameObject _go;
	private SkeletonAnimation _skeletonAnim;

	private GameObject go { get {
			if(_objectName.Length <= 0) { return null; }
			// A null result is not cached, so later calls keep searching until the object appears.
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
	public void SetAnimationForChildren(string _animName) {
		if(go) {
			SkeletonAnimation[] skeletonAnims = go.GetComponentsInChildren<SkeletonAnimation>();
			for(int i=0; i<skeletonAnims.Length; i++){
				skeletonAnims[i].AnimationName = _animName;
			}
		}
	}
	public void StartDamageAnimationForChildren() {
		if(go) {
			SkeletonAnimation[] skeletonAnims = go.GetComponentsInChildren<SkeletonAnimation>();
			for(int i=0; i<skeletonAnims.Length; i++){
				// Random.Range with int bounds excludes the maximum, so rand is 0 or 1 and each
				// child picks its damage loop independently.
				int rand = Random.Range(0, 2);
				string animationName = (rand == 1) ? "damage_00_lp" : "damage_01_lp";
				skeletonAnims[i].AnimationName = animationName;
			}
		}
	}
	public void EndDamageAnimationForChildren()
	{
		GameObject player = GameObject.Find("Take_Battle");
		if(player != null) {
			player.SendMessage("EndPlayerDamageAnimation");
		}
	}
	public void SetDefaultMix(float _value) {
		if(go && skeletonAnim.skeletonDataAsset != null) {
			skeletonAnim.skeletonDataAsset.defaultMix = _value;
		}
	}
	public void ResetDefaultMix() {
		if(go && skeletonAnim.skeletonDataAsset != null) {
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
