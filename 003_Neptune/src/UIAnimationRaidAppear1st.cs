/*
 * Plays a single-phase raid emblem staging. It shows the black panel at full alpha, plays the
 * normal or rare mark animation with the caller's callback, and after a 2 second delay fades the
 * panel to transparent over 0.2 seconds.
 */
using UnityEngine;

public class UIAnimationRaidAppear1st : AnimatorBase{

	[SerializeField]
	UIPanel FillBlack;

	[SerializeField]
	AnimationTransformController UIEffectRaidMarkNormal = null;
	[SerializeField]
	AnimationTransformController UIEffectRaidMarkRare = null;
	private int m_Debug_RaidbossId;
	
	private System.Action m_Callback;

	public void PlayAnimation(System.Action callback = null)
	{
		FillBlack.gameObject.SetActive(true);
		FillBlack.alpha = 1.0f;
		// Both marks are hidden before one is enabled, so a replay never leaves the other mark
		// visible.
		UIEffectRaidMarkNormal.gameObject.SetActive(false);
		UIEffectRaidMarkRare.gameObject.SetActive(false);
		// There are no null checks here, so UserRaidbossInfo and its userRaidbossData must both
		// exist before this call.
		if (masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.raidbossType == RaidbossData.eRaidbossType.Normal)
		{
			UIEffectRaidMarkNormal.animationProcessType = AnimationData.AnimationProcessType.StartAnimationIn;
			UIEffectRaidMarkNormal.gameObject.SetActive(true);
			UIEffectRaidMarkNormal.Callback = callback;
			UIEffectRaidMarkNormal.AnimationSequence();
		}
		else
		{
			UIEffectRaidMarkRare.animationProcessType = AnimationData.AnimationProcessType.StartAnimationIn;
			UIEffectRaidMarkRare.gameObject.SetActive(true);
			UIEffectRaidMarkRare.Callback = callback;
			UIEffectRaidMarkRare.AnimationSequence();
		}
		


		// ボスが出たよ！後、時間差で暗幕出す
		System.Reflection.PropertyInfo alphaProperty = FillBlack.GetType().GetProperty("alpha");
		// The 2 second delay keeps the panel opaque while the mark appears. The fade then uses an
		// ease-in quad curve.
		AMTween.PropertyTo(FillBlack, AMTween.Hash(new object[] { "delay", 2f, "time", 0.2f, "propertyinfo", alphaProperty, "from", 1, "to", 0, "easetype", "easeInQuad" }));
	}
	
	[ContextMenu("Debug Play Animation")]
	void DebugPlayAnimation()
	{
		m_Debug_RaidbossId = 1;
		PlayAnimation();
	}
}
