/*
 * Plays the raid boss arrival staging in two phases, choosing the normal or rare effect objects
 * from the user's raid boss type. PlayAnimation resets the effects and starts the emblem phase: an
 * opaque black panel, the mark animation and delayed sound effects. It then waits 1.2 seconds and
 * runs PlayAppearAnimation, which shows the appear effect, hides the mark and calls back.
 * PlayEndAnimation later plays the out effects and fades the black panel away. m_IsNormalRaid, set
 * in InitializeAnimation, decides every branch.
 */
using UnityEngine;
using System.Collections;

public class UIAnimationRaidAppear  : AnimatorBase{

	[SerializeField]
	UIPanel FillBlack;

	[SerializeField]
	AnimationTransformController UIEffectRaidMarkNormal = null;
	[SerializeField]
	AnimationTransformController UIEffectRaidMarkRare = null;

	/// <summary>
	/// The animation transform controller root. アニメーション遷移を制御するルート
	/// </summary>
	[SerializeField]
	AnimationTransformController UIEffectRaidAppearNormal = null;
	
	
	
	/// <summary>
	/// The animation transform controller root. アニメーション遷移を制御するルート
	/// </summary>
	[SerializeField]
	AnimationTransformController UIEffectRaidAppearRare = null;


	/// <summary>
	/// The animation transform controller root. アニメーション遷移を制御するルート
	/// </summary>
	[SerializeField]
	AnimationTransformController UIEffectRaidAppearNormal_Out = null;
	
	
	
	/// <summary>
	/// The animation transform controller root. アニメーション遷移を制御するルート
	/// </summary>
	[SerializeField]
	AnimationTransformController UIEffectRaidAppearRare_Out = null;

	/// <summary>
	/// This defaults to normal and keeps its previous value when no raid boss data is present.
	/// </summary>
	private bool m_IsNormalRaid = true;


	public IEnumerator PlayAnimation(System.Action callback = null)
	{
		// PlayEmblemAnimation also initializes, so it works when called alone from the debug menu.
		InitializeAnimation();
		// No callback is passed here, so the mark's Callback is cleared.
		PlayEmblemAnimation();
		yield return new WaitForSeconds(1.2f);
		// The appear phase runs as its own coroutine and this enumerator ends right away. The
		// caller's callback therefore arrives only from PlayAppearAnimation, about 2.2 seconds
		// plus one frame after the start.
		RsUtil.StartCoroutineSafe(this, PlayAppearAnimation(callback));
	}

	private void InitializeAnimation()
	{
		// Both levels are checked for null before the type is read.
		if (masterDataManager.Instance.UserRaidbossInfo != null && masterDataManager.Instance.UserRaidbossInfo.userRaidbossData != null)
		{
			m_IsNormalRaid = masterDataManager.Instance.UserRaidbossInfo.userRaidbossData.raidbossType == RaidbossData.eRaidbossType.Normal;
		}
		// All four in and appear objects are hidden, but the _Out controllers are not touched.
		UIEffectRaidMarkNormal.gameObject.SetActive(false);
		UIEffectRaidMarkRare.gameObject.SetActive(false);
		UIEffectRaidAppearNormal.gameObject.SetActive(false);
		UIEffectRaidAppearRare.gameObject.SetActive(false);
	}

	public void PlayEmblemAnimation(System.Action callback = null)
	{
		InitializeAnimation();
		
		// The panel is left fully opaque here, and PlayEndAnimation is what fades it.
		FillBlack.gameObject.SetActive(true);
		FillBlack.alpha = 1.0f;
		if (m_IsNormalRaid)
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

        // The sound effects are scheduled with delays of 0.6 and 1.4 seconds. The second one falls
        // after the 1.2 second wait, during the appear phase.
        AMInvoke(PlaySeFocus, 0.6f);
        AMInvoke(PlaySeSpark, 1.4f);
	}


	public IEnumerator PlayAppearAnimation(System.Action callback = null)
	{
		if (m_IsNormalRaid)
		{
			UIEffectRaidAppearNormal.animationProcessType = AnimationData.AnimationProcessType.StartAnimationIn;
			UIEffectRaidAppearNormal.gameObject.SetActive(true);
			UIEffectRaidAppearNormal.AnimationSequence();
			// The method waits one frame after starting the appear effect before it hides the
			// mark, so the two overlap for that frame.
			yield return null;
			UIEffectRaidMarkNormal.gameObject.SetActive(false);
		}
		else
		{
			UIEffectRaidAppearRare.animationProcessType = AnimationData.AnimationProcessType.StartAnimationIn;
			UIEffectRaidAppearRare.gameObject.SetActive(true);
			UIEffectRaidAppearRare.AnimationSequence();
			yield return null;
			UIEffectRaidMarkRare.gameObject.SetActive(false);
		}
		// The callback fires one second after the mark is hidden.
		yield return new WaitForSeconds(1.0f);

		if (callback != null)
		{
			callback();
		}
	}

    /// <summary>
    /// This method does not re-read the boss data. It relies on m_IsNormalRaid as set by an earlier
    /// InitializeAnimation.
    /// </summary>
    public void PlayEndAnimation(System.Action callback = null)
    {
        // SE再生
        AMInvoke(PlaySeSymbolCloseUp, 0f);

		if (m_IsNormalRaid)
		{
			UIEffectRaidAppearNormal_Out.animationProcessType = AnimationData.AnimationProcessType.StartAnimationOut;
			UIEffectRaidAppearNormal_Out.Callback = callback;
			UIEffectRaidAppearNormal_Out.AnimationSequence();
		}
		else
		{
			UIEffectRaidAppearRare_Out.animationProcessType = AnimationData.AnimationProcessType.StartAnimationOut;
			UIEffectRaidAppearRare_Out.Callback = callback;
			UIEffectRaidAppearRare_Out.AnimationSequence();
		}

		// The property is fetched through reflection so AMTween can drive UIPanel.alpha from 1 to
		// 0 over 0.3 seconds with no delay. The callback is attached to the out controller, not to
		// this fade.
		System.Reflection.PropertyInfo alphaProperty = FillBlack.GetType().GetProperty("alpha");
		AMTween.PropertyTo(FillBlack, AMTween.Hash(new object[] { "delay", 0f, "time", 0.3f, "propertyinfo", alphaProperty, "from", 1, "to", 0, "easetype", "easeInQuad" }));
	}


	/// <summary>
	/// Exposes the full staging in the component's context menu for testing in the editor.
	/// </summary>
	[ContextMenu("Debug Play Animation")]
	void DebugPlayAnimation()
	{
		RsUtil.StartCoroutineSafe(this, PlayAnimation());
	}

	[ContextMenu("Debug Play Emblem Animation")]
	void DebugPlayEmblemAnimation()
	{
		PlayEmblemAnimation();
	}

    void PlaySeFocus()
    {
        SoundManager.SeStagingPlay("raid_attack", 1f, false);
    }

    void PlaySeSpark()
    {
        SoundManager.SeStagingPlay("spark_noise03", 1f, false);
    }

    void PlaySeSymbolCloseUp()
    {
        SoundManager.SeStagingPlay("raid_awake", 1f, false);
    }
}
