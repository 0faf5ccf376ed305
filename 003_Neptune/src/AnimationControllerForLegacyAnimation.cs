/*
 * Holds a list of SkeletonAnimation entries and applies an animation name or a sorting order to
 * one of them, chosen by a stored index. Callers set the index with SetTargetCharacter first and
 * then call a setter. An index past the list end, or a null entry, makes the setter do nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Drag this script to the object having specific animation
/// </summary>
[ExecuteInEditMode]
public class AnimationControllerForLegacyAnimation : MonoBehaviour 
{
	[SerializeField] 
	public List<SkeletonAnimation> SkeletonAnimation;
	
	private int targetIndex;

	public void SetTargetCharacter(int index = 0)
	{
		targetIndex = index;
	}

	public void SetAnimationName(string animationName)
	{
		if(this.SkeletonAnimation.Count <= targetIndex)
			return;

		if(this.SkeletonAnimation[targetIndex] == null)
			return;

		try
		{
			this.SkeletonAnimation[targetIndex].AnimationName = animationName;
		}
		catch
		{
			// A failure while assigning the name is caught and logged as a warning, so the caller
			// never sees the exception.
			LogHelper.LogWarning("Animation name is invalid.");
		}
	}
	
	public void SetSortingOrder(int _order)
	{
		if(this.SkeletonAnimation.Count <= targetIndex)
			return;
		
		if(this.SkeletonAnimation[targetIndex] == null)
			return;

		SortingLayer sorter = this.SkeletonAnimation[targetIndex].GetComponent<SortingLayer>();
		if(sorter == null)
			return;
		
		sorter.OrderInLayer = _order;
	}
}
