/*
 * Adds a BoneFollower to this object at start and points it at the named Spine object's
 * SkeletonAnimation and the given bone. From then on, the object tracks that bone.
 */
using UnityEngine;

//=====================================================================
//! SpineのBone名に、OnEnableエフェクトが追従するようにする
//
// AnimatorTimeline管理のため、BoneFollowerComponentから呼ばれるとまずい
// AnimatorTimeline.Disable時に正しく非Activeにならず、BoneFollowerFromが残ってしまう
//=====================================================================
public class TimelineBoneFollower : MonoBehaviour {

	public string				SpineGameObjectName;
	public string				BoneName;
	private SkeletonAnimation	_skeletonAnim;
	private SkeletonRenderer	_skeletonRenderer;

	public SkeletonAnimation skeletonAnim {
		get {
			// The Spine object is found by name on first access. The result is kept while it stays
			// non-null, so later reads skip the Find.
			if(_skeletonAnim == null) {
				// A SkeletonAnimation can be assigned below because Spine's SkeletonAnimation
				// derives from SkeletonRenderer, the type the follower expects.
				_skeletonAnim = GameObject.Find(SpineGameObjectName).GetComponent<SkeletonAnimation>();
			}
			return _skeletonAnim;
		}
	}

	//-----------------------------------------------------------------------------------
	// private メソッド
	//-----------------------------------------------------------------------------------

	private void Start() {
		// 追加
		BoneFollower boneFollower = 
			gameObject.AddComponent<BoneFollower>();

		// パラメータ設定
		boneFollower.skeletonRenderer = skeletonAnim;
		boneFollower.boneName = BoneName;
	}
}
