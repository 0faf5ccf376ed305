using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 画面割れ演出. The steps of the effect run one a frame, each telling its callback: start, break,
/// fall and end.
/// </summary>
public class ScreenBreak : RsSingleton<ScreenBreak>
{
	public void Play(bool full, Action onStart = null, Action onBreak = null, Action onFall = null, Action onEnd = null)
	{
		RsUtil.StartCoroutineSafe(this, PlaySteps(onStart, onBreak, onFall, onEnd));
	}

	private IEnumerator PlaySteps(params Action[] steps)
	{
		foreach (Action step in steps)
		{
			yield return null;
			if (step != null)
			{
				step();
			}
		}
	}
}
