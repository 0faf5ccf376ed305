using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rotating carousel of gacha banners. SetView prepares each slide's list component, shows only
/// slide 0, and after 4 s turns on the first card's shine. After 2 s more it starts auto-advance.
/// Each transition slides the current banner out by 640 units while fading it, brings the next in
/// from the opposite side, idles 5 s, then advances again, forming an endless loop held in
/// ChangeCoroutine. Button clicks stop that loop and restart it from the chosen direction.
/// </summary>
public class UIPartsGachaAvalonTopScroll : UIParts
{
	[SerializeField]
	private List<UIWidget> ScrollContents;
	[SerializeField]
	private AnimationTransformController EffectSwitch;

	/// <summary>
	/// Index of the visible slide and of the slide the running transition moves to; both index
	/// ScrollContents.
	/// </summary>
	private int m_CurrentSlideId = 0;
	private int m_NextSlideId = 0;

	/// <summary>
	/// The one running transition-and-advance loop; each move stops it before starting a new one,
	/// so two loops never drive the slides at once.
	/// </summary>
	private Coroutine ChangeCoroutine;

    /// <summary>
    /// Must run as a coroutine; ScrollContents needs at least one entry, since index 0 is used
    /// directly.
    /// </summary>
    public IEnumerator SetView()
	{		
		m_CurrentSlideId = 0;

		for(int i = 0; i < ScrollContents.Count; i++)
		{
			UIPartsGachaAvalonTopScrollList scrollList
				= ScrollContents[i].GetComponent<UIPartsGachaAvalonTopScrollList>();

			// 何も入らない空枠はSetView()してあげない
			if(scrollList == null)
			{
				continue;
			}

			// Each list is set up as a raid entry with avatar 0 and no new flag, and its shine
			// stays off until the intro wait ends.
			scrollList.AvatarId = 0;
			scrollList.IsNew = false;
			scrollList.IsRaid = true;
			scrollList.SetView();
			scrollList.CardShine.SetActive(false);
		}
		
		for(int i = 0; i < ScrollContents.Count; i++)
		{
			if(i == m_CurrentSlideId)
			{
				ScrollContents[m_CurrentSlideId].alpha = 1.0f;
				RsUtil.SetLocalPosX(ScrollContents[m_CurrentSlideId].transform, 0.0f);
				
			}
			else
			{
				ScrollContents[i].alpha = 0.0f;
			}
		}

		yield return new WaitForSeconds(4.0f);

		UIPartsGachaAvalonTopScrollList scrollListFirst
			= ScrollContents[0].GetComponent<UIPartsGachaAvalonTopScrollList>();
		if(scrollListFirst != null)
		{
			scrollListFirst.CardShine.SetActive(true);
		}

		yield return new WaitForSeconds(2.0f);

		MoveToNextSlide();
	}
	
	private void OnClick_ToRight()
	{
		MoveToPrevSlide();
	}
	
	private void OnClick_ToLeft()
	{
		MoveToNextSlide();
	}

	/// <summary>
	/// "Next" steps the index downward and wraps: with 3 slides the order is 0, 2, 1, 0.
	/// </summary>
	private void MoveToNextSlide()
	{
		if(0 < m_CurrentSlideId)
		{
			m_NextSlideId = m_CurrentSlideId - 1;
		}
		else
		{
			m_NextSlideId = ScrollContents.Count-1;
		}
		
		if (ChangeCoroutine != null)
			RsUtil.StopCoroutineSafe(this, ChangeCoroutine);
		
		// On an inactive object no coroutine is started, so the auto-advance loop stops here until
		// something calls a move again.
		if (gameObject.activeInHierarchy) {
			ChangeCoroutine = RsUtil.StartCoroutineSafe(this, MemberChangeCoroutine(true));
		}
	}


	/// <summary>
	/// Steps the index upward and wraps to 0 after the last slide; unlike MoveToNextSlide it does
	/// not check whether the object is active.
	/// </summary>
	private void MoveToPrevSlide()
	{
		if(m_CurrentSlideId < ScrollContents.Count-1)
		{
			m_NextSlideId = m_CurrentSlideId + 1;
		}
		else
		{
			m_NextSlideId = 0;
		}
		
		if (ChangeCoroutine != null)
			RsUtil.StopCoroutineSafe(this, ChangeCoroutine);
		
		ChangeCoroutine = RsUtil.StartCoroutineSafe(this, MemberChangeCoroutine(false));
	}

	private IEnumerator MemberChangeCoroutine(bool next)
	{
		if(EffectSwitch!=null)
		{
			EffectSwitch.AnimationSequence();
		}

		float _vx = 0;
		
		if(next)
		{
			// For next, the current slide leaves towards -640 and the incoming one starts at +640;
			// for previous, the reverse.
			_vx = -640.0f;
		}
		else
		{
			_vx = 640.0f;
		}
		
		for(int i = 0; i < ScrollContents.Count; i++)
		{
			if(i == m_CurrentSlideId)
			{
				ScrollContents[m_CurrentSlideId].alpha = 1.0f;
			}
			else
			{
				ScrollContents[i].alpha = 0.0f;
			}
		}
		
		// X is reset to 0 before tweening, so a slide interrupted mid-tween still leaves from the
		// centre.
		RsUtil.SetLocalPosX(ScrollContents[m_CurrentSlideId].transform, 0.0f);
		
		TweenPosition.Begin(ScrollContents[m_CurrentSlideId].gameObject, 0.15f, new Vector3(_vx, ScrollContents[m_CurrentSlideId].transform.localPosition.y, 0.0f));
		
		TweenAlpha.Begin(ScrollContents[m_CurrentSlideId].gameObject, 0.15f, 0.0f);
		
		yield return new WaitForSeconds(0.2f);
		
		RsUtil.SetLocalX(ScrollContents[m_NextSlideId].transform, -_vx);
		
		TweenPosition.Begin(ScrollContents[m_NextSlideId].gameObject, 0.15f, new Vector3(0.0f, ScrollContents[m_NextSlideId].transform.localPosition.y, 0.0f));
		
		TweenAlpha.Begin(ScrollContents[m_NextSlideId].gameObject, 0.15f, 1.0f);
		
		// The index is updated before the idle waits, so a click during them computes its
		// neighbour from the new slide.
		m_CurrentSlideId = m_NextSlideId;

		// 0.3 + 4.0 + 0.7 gives 5 s between the end of one transition and the start of the next.
		yield return new WaitForSeconds(0.3f);

		yield return new WaitForSeconds(4.0f);

		yield return new WaitForSeconds(0.7f);
		MoveToNextSlide();
	}
}
