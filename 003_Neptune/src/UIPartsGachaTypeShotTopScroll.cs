/*
 * Banner carousel for the shot-type gacha top screen. SetView calls SetView on every slide that
 * has a list component, shows only slide 0, waits 6 s in total, and starts auto-advance. Each
 * transition slides the current banner 640 units aside while fading it, brings the next in from
 * the other side, then idles 5 s and advances again, so the loop continues until the object is
 * inactive or a click replaces it. ChangeCoroutine holds that loop so each move can stop it before
 * starting another. Moves are logged with the indices before and after the next index is computed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsGachaTypeShotTopScroll : UIParts
{
	[SerializeField]
	private List<UIWidget> ScrollContents;

	/// <summary>
	/// Visible slide index and the index the running transition moves to.
	/// </summary>
	private int m_CurrentSlideId = 0;
	private int m_NextSlideId = 0;
	
	private Coroutine ChangeCoroutine;

	/// <summary>
	/// Must be run as a coroutine; ScrollContents must contain at least one widget, since index 0
	/// is read.
	/// </summary>
	public IEnumerator SetView()
	{		
		m_CurrentSlideId = 0;
		
		for(int i = 0; i < ScrollContents.Count; i++)
		{
			UIPartsGachaTypeShotTopScrollList scrollList
				= ScrollContents[i].GetComponent<UIPartsGachaTypeShotTopScrollList>();
			
			// 何も入らない空枠はSetView()してあげない
			if(scrollList == null)
			{
				continue;
			}
			
			scrollList.SetView();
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
		
		// The two waits add up to a 6 s hold on the first slide before the first automatic move.
		yield return new WaitForSeconds(4.0f);
		
		UIPartsGachaTypeShotTopScrollList scrollListFirst
			= ScrollContents[0].GetComponent<UIPartsGachaTypeShotTopScrollList>();
		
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
	/// Moves the index downward, wrapping from 0 to the last slide; with 4 slides: 0, 3, 2, 1, 0.
	/// </summary>
	private void MoveToNextSlide()
	{
		LogHelper.Log("AvalonGacha : OnClick_ToRight : m_CurrentSlideId : " + m_CurrentSlideId);
		LogHelper.Log("AvalonGacha : OnClick_ToRight : m_NextSlideId : " + m_NextSlideId);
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
		
		LogHelper.Log("AvalonGacha : OnClick_ToRight : m_CurrentSlideId : " + m_CurrentSlideId);
		LogHelper.Log("AvalonGacha : OnClick_ToRight : m_NextSlideId : " + m_NextSlideId);
		// Nothing is started while the object is inactive, which ends the automatic cycle.
		if (gameObject.activeInHierarchy)
		{
			ChangeCoroutine = RsUtil.StartCoroutineSafe(this, MemberChangeCoroutine(true));
		}
	}
	
	
	/// <summary>
	/// Moves the index upward and wraps from the last slide to 0; it starts the transition without
	/// an active-state check.
	/// </summary>
	private void MoveToPrevSlide()
	{
		LogHelper.Log("AvalonGacha : OnClick_ToLeft : m_CurrentSlideId : " + m_CurrentSlideId);
		LogHelper.Log("AvalonGacha : OnClick_ToLeft : m_NextSlideId : " + m_NextSlideId);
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
		
		LogHelper.Log("AvalonGacha : OnClick_ToLeft : m_CurrentSlideId : " + m_CurrentSlideId);
		LogHelper.Log("AvalonGacha : OnClick_ToLeft : m_NextSlideId : " + m_NextSlideId);
		ChangeCoroutine = RsUtil.StartCoroutineSafe(this, MemberChangeCoroutine(false));
	}
	
	private IEnumerator MemberChangeCoroutine(bool next)
	{
		float _vx = 0;
		
		// A direction of next sends the current slide to -640; the incoming slide enters from
		// +640, mirrored for previous.
		if(next)
		{
			_vx = -640.0f;
		}
		else
		{
			_vx = 640.0f;
		}
		
		// Every slide except the current one is made fully transparent first, which also hides
		// slides left half-faded by an interrupted transition.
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
		
		RsUtil.SetLocalPosX(ScrollContents[m_CurrentSlideId].transform, 0.0f);
		
		TweenPosition.Begin(ScrollContents[m_CurrentSlideId].gameObject, 0.15f, new Vector3(_vx, ScrollContents[m_CurrentSlideId].transform.localPosition.y, 0.0f));
		
		TweenAlpha.Begin(ScrollContents[m_CurrentSlideId].gameObject, 0.15f, 0.0f);
		
		// The 0.2 s pause outlasts the 0.15 s exit tween before the incoming slide starts.
		yield return new WaitForSeconds(0.2f);
		
		// The incoming slide is placed on the side opposite to where the current one left.
		RsUtil.SetLocalX(ScrollContents[m_NextSlideId].transform, -_vx);
		
		TweenPosition.Begin(ScrollContents[m_NextSlideId].gameObject, 0.15f, new Vector3(0.0f, ScrollContents[m_NextSlideId].transform.localPosition.y, 0.0f));
		
		TweenAlpha.Begin(ScrollContents[m_NextSlideId].gameObject, 0.15f, 1.0f);
		
		// The index changes before the idle waits, so a click during the pause counts from the
		// slide now shown.
		m_CurrentSlideId = m_NextSlideId;

		// 0.3 + 4.0 + 0.7 s: the pause between the end of one transition and the next automatic
		// move.
		yield return new WaitForSeconds(0.3f);

		yield return new WaitForSeconds(4.0f);

		yield return new WaitForSeconds(0.7f);
		MoveToNextSlide();
	}
}
