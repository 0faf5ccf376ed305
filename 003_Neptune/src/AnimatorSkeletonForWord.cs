/*
 * Listens for Spine events on the sibling SkeletonAnimation and plays a staging sound for two
 * event names: "word_se_in" plays "se_landing" and "word_se_out" plays "se_landing_whoosh"; other
 * events are ignored.
 */
using UnityEngine;

using SP = Spine;

[ExecuteInEditMode]
[RequireComponent(typeof(SkeletonAnimation))]
public class AnimatorSkeletonForWord : MonoBehaviour {
	private static string _SkillEventName;
	// SkeletonAnimation.
	private SkeletonAnimation _skeletonAnim;

	public static string SkillEventName
	{
		get
		{
			return _SkillEventName;
		}
		set
		{
			_SkillEventName = value;
		}
	}
	/// <summary>
	///  SkeletonAnimation.
	/// </summary>
	public SkeletonAnimation skeletonAnim
	{
		get
		{
			if (_skeletonAnim == null)
			{
				_skeletonAnim = GetComponent<SkeletonAnimation>();
			}
			return _skeletonAnim;
		}
	}

	void Start()
	{
		// Without an animation state there is nothing to subscribe to, so this object plays no
		// sounds.
		if (skeletonAnim == null || skeletonAnim.state == null)
		{
			return;
		}
		// AnimationEvent.
		skeletonAnim.state.Event += OnAnimationEvent;
	}

	protected virtual void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (e.Data.name == "word_se_in") {
			this.PlayStagingSE("se_landing");
		}

		if (e.Data.name == "word_se_out") {
			this.PlayStagingSE("se_landing_whoosh");
		}
	}
		
	// サウンドを再生します.
	public uint PlayStagingSE( string id )
	{
		return SoundManager.SeStagingPlay( id );
	}
}
