using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays, from one start and on its own clock, the AnimationTransforms on the objects of objList
/// that belong to animationProcessType. It starts by itself when enabled unless playAnimationType
/// is Non. Callback is called CallBackTime seconds after the start, or at the end when
/// CallBackTime is 0, at the earliest on the next frame, so a caller that starts the sequence
/// and then sets Callback gets it.
/// </summary>
public class AnimationTransformController : MonoBehaviour
{
	public enum PlayAnimationType
	{
		OnEnable,
		Non,
	}

	public PlayAnimationType playAnimationType = PlayAnimationType.OnEnable;

	public AnimationData.AnimationProcessType animationProcessType = AnimationData.AnimationProcessType.StartAnimationIn;

	public GameObject[] objList = new GameObject[0];

	public float CallBackTime;

	public Action Callback;

	private float elapsed;
	private bool isPlaying;
	private bool isPaused;
	private bool isCalledBack;

	/// <summary>
	/// The length of the sequence: the latest end of its steps.
	/// </summary>
	public float Time
	{
		get
		{
			float time = 0f;
			foreach (AnimationTransform step in Steps())
			{
				time = Mathf.Max(time, step.data.dalay + step.data.time);
			}
			return time;
		}
	}

	private void OnEnable()
	{
		if (playAnimationType != PlayAnimationType.Non)
		{
			AnimationSequence();
		}
	}

	private void Update()
	{
		if (isPlaying && !isPaused)
		{
			Advance(UnityEngine.Time.deltaTime);
		}
	}

	/// <summary>
	/// Plays the sequence from its start.
	/// </summary>
	public void AnimationSequence()
	{
		elapsed = 0f;
		isPaused = false;
		isCalledBack = false;
		isPlaying = true;
		foreach (AnimationTransform step in Steps())
		{
			step.ResetStep();
			step.Step(0f);
		}
	}

	public void PauseAnimationSequence()
	{
		isPaused = true;
	}

	public void ResumeAnimationSequence()
	{
		isPaused = false;
	}

	/// <summary>
	/// Brings every step to its end at once, starting the sequence first if it is not playing, and
	/// calls Callback if it is still due.
	/// </summary>
	public void Skip()
	{
		if (!isPlaying)
		{
			AnimationSequence();
		}
		isPaused = false;
		Advance(Mathf.Max(Time, CallBackTime) - elapsed);
	}

	private void Advance(float _delta)
	{
		elapsed += _delta;
		float end = Time;
		foreach (AnimationTransform step in Steps())
		{
			step.Step(elapsed);
		}
		if (!isCalledBack && ((0f < CallBackTime) ? CallBackTime : end) <= elapsed)
		{
			isCalledBack = true;
			if (Callback != null)
			{
				Callback();
			}
		}
		if (isCalledBack && end <= elapsed)
		{
			isPlaying = false;
		}
	}

	private IEnumerable<AnimationTransform> Steps()
	{
		foreach (GameObject obj in objList)
		{
			if (obj == null)
			{
				continue;
			}
			foreach (AnimationTransform step in obj.GetComponents<AnimationTransform>())
			{
				if (step.data.animationProcessType == animationProcessType)
				{
					yield return step;
				}
			}
		}
	}
}
