/*
 * Runs the staged reveal animation of the status canvas. CanvasIn puts every widget group in its
 * starting state before the base class runs: the fade-in groups are at alpha 0, fadeOut2nd is at
 * alpha 1, and slideInRight is moved to x -1440. CanvasOut puts the groups in the state a finished
 * fade-in leaves them in. FadeIn hands its work to FadeInCore, which fades the groups in three
 * overlapping stages and then slides the right widget in. FadeOut fades all of that out again and
 * brings fadeOut2nd back to full alpha, so fadeOut2nd always moves opposite to the other groups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class UICanvasMyStatus : UICanvasBase {
	//<!-- 1st
	[SerializeField]
	private List<UIWidget> fadeIn1stTop;
	[SerializeField]
	private List<UIWidget> fadeIn1stBottom;
	
	//2nd
	[SerializeField]
	private List<UIWidget> fadeOut2nd;
	[SerializeField]
	private UIWidget slideInRight;
	
	//3rd
	[SerializeField]
	private List<UIWidget> fadeInLeft;
	[SerializeField]
	private List<UIWidget> fadeIn3rdLeft;
	[SerializeField]
	private List<UIWidget> fadeIn3rdMiddle;
	[SerializeField]
	private List<UIWidget> fadeIn3rdRight;
	[SerializeField]
	private List<UIWidget> fadeInLast;
	//-->
	[SerializeField]
	public List<UIPanel> panelFooterList;
	
	/// <summary>
	/// Sets the alphas FadeInCore expects to fade from, and moves slideInRight off its rest
	/// position, before base.CanvasIn runs.
	/// </summary>
	public override void CanvasIn () {
		SetAlpha(fadeIn1stTop,0f);
		SetAlpha(fadeIn1stBottom,0f);

		SetAlpha(fadeOut2nd,1f);

		SetAlpha(fadeInLeft,0f);
		SetAlpha(fadeIn3rdLeft,0f);
		SetAlpha(fadeIn3rdMiddle,0f);
		SetAlpha(fadeIn3rdRight,0f);
		SetAlpha(fadeInLast,0f);
		slideInRight.gameObject.transform.localPosition = new Vector2(-1440,0f);

		base.CanvasIn();
	}
	
	/// <summary>
	/// Mirrors a completed fade-in, with fadeOut2nd hidden and the other groups opaque;
	/// slideInRight keeps whatever position it has.
	/// </summary>
	public override void CanvasOut () {
		SetAlpha(fadeIn1stTop,1f);
		SetAlpha(fadeIn1stBottom,1f);

		SetAlpha(fadeOut2nd,0f);

		SetAlpha(fadeInLeft,1f);
		SetAlpha(fadeIn3rdLeft,1f);
		SetAlpha(fadeIn3rdMiddle,1f);
		SetAlpha(fadeIn3rdRight,1f);
		SetAlpha(fadeInLast,1f);

		base.CanvasOut();
	}

	/// <summary>
	/// Stages overlap: stage 1 waits its full fade time, stage 2 waits only 0.1 seconds, and stage
	/// 3 does not wait before the slide. The footer panels fade in only when isFooter is true.
	/// </summary>
	public IEnumerator FadeInCore(bool isFooter=false)
	{
		//<!---- 1st
		{
			// Every stage fades for FadeTimeBase minus 0.1 seconds; with a base of 0.5 each fade
			// lasts 0.4 seconds.
			float fadeTime = base.FadeTimeBase - 0.1f;

			// The three fadeIn3rd groups are added to stage 1 here, so they appear together with
			// the top and bottom groups; only fadeInLeft and fadeInLast are held for later.
			List<UIWidget> widgetList = new List<UIWidget>();
			widgetList.AddRange(fadeIn1stTop);
			widgetList.AddRange(fadeIn1stBottom);
			widgetList.AddRange(fadeIn3rdLeft);
			widgetList.AddRange(fadeIn3rdMiddle);
			widgetList.AddRange(fadeIn3rdRight);

			RsUtil.StartCoroutineSafe(this, Fade(widgetList,0f,1f,fadeTime,0f,iTween.EaseType.spring,0f));

			if( isFooter ){
				RsUtil.StartCoroutineSafe(this, FadePanel(panelFooterList,0f,1f,fadeTime));
			}

			// This is the only full wait, so stage 2 starts once the stage 1 fades have ended.
			yield return new WaitForSeconds(fadeTime);
		}
		//----> 1st
		
		//<!---- 2nd
		{
			float fadeTime = base.FadeTimeBase - 0.1f;

			RsUtil.StartCoroutineSafe(this, Fade(fadeOut2nd,1f,0f,fadeTime,0f,iTween.EaseType.spring,0f));
			RsUtil.StartCoroutineSafe(this, Fade(fadeInLeft,0f,1f,fadeTime,0f,iTween.EaseType.spring,0f));
		}
		//----> 2nd
		yield return new WaitForSeconds (0.1f);
		//<!---- 3rd
		{
			float fadeTime = base.FadeTimeBase- 0.1f;

			// fadeInLast starts from 0.5, not from the 0 that CanvasIn set, so it jumps to half
			// alpha and then fades up.
			RsUtil.StartCoroutineSafe(this, Fade(fadeInLast,0.5f,1f,fadeTime,0f,iTween.EaseType.spring,0f));

		}
		//----> 3rd
		slideInRight.gameObject.transform.localPosition = new Vector2(0f,0f);
		List<GameObject> goList = new List<GameObject> ();
		goList.Add (slideInRight.gameObject);
		yield return RsUtil.StartCoroutineSafe(this, SlideIn (goList, true, false, SlideTime * 2f));

	}

	public override IEnumerator FadeIn (bool toRight = false)
	{
		// toRight is passed on as isFooter, so the footer panels fade in only when FadeIn is
		// called with true.
		yield return RsUtil.StartCoroutineSafe(this, FadeInCore(toRight));
	}

	public override IEnumerator FadeOut (bool toRight = false, bool isLastWait = false)
	{
		float fadeTime = base.FadeTimeBase;
		float delay = base.FadeTimeWait;

		List<UIWidget> widgetList = new List<UIWidget>();
		widgetList.AddRange(fadeIn1stTop);
		widgetList.AddRange(fadeIn1stBottom);
		widgetList.AddRange(fadeIn3rdLeft);
		widgetList.AddRange(fadeIn3rdMiddle);
		widgetList.AddRange(fadeIn3rdRight);
		widgetList.AddRange(fadeInLeft);
		widgetList.AddRange(fadeInLast);

		RsUtil.StartCoroutineSafe(this, Fade(widgetList,1f,0f,fadeTime,0f,iTween.EaseType.spring,0f));
		// The footer panels fade out on every call, whatever was passed for toRight.
		RsUtil.StartCoroutineSafe(this, FadePanel(panelFooterList,1f,0f,fadeTime));

		// fadeOut2nd fades back in after FadeTimeWait, which overlaps the other fades, and the
		// coroutine returns fadeTime later, taking FadeTimeWait plus FadeTimeBase in all.
		yield return new WaitForSeconds(delay);
		RsUtil.StartCoroutineSafe(this, Fade(fadeOut2nd,0f,1f,fadeTime,0f,iTween.EaseType.spring,0f));
		yield return new WaitForSeconds(fadeTime);
	}
}
