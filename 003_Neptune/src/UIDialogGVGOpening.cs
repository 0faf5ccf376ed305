/*
 * Plays an opening animation. Each child of the left grid fades in while sliding from 50 units to
 * its left, and each child of the right grid does the same from 50 units to its right, with a
 * small stagger. After a fixed 2 seconds, OnAnimFinishCallback receives 0. Init starts the
 * animation without waiting for it.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogGVGOpening : UIDialog
{
	[SerializeField]
	private UIGrid GridL;

	[SerializeField]
	private UIGrid GridR;

	public Action<int> OnAnimFinishCallback;

	protected override IEnumerator Init()
	{
		RsUtil.StartCoroutineSafe(this, UIAnim());
		yield return null;
	}

	protected override void OnShown()
	{
		// Once the dialog is shown, the barrier behind the current dialog is hidden.
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
	}

	protected override void OnTerminate()
	{
	}

	private IEnumerator UIAnim()
	{
		int idx = 0;
		foreach (Transform t in GridL.GetChildList())
		{
			// Delay is 0.5 times log base 20 of idx+1. Index 0 starts at once, index 1 after about
			// 0.12 s, and index 19 after 0.5 s.
			float delay = 0.5f * Mathf.Log(idx + 1, 20f);
			((Component)t).GetComponent<UISprite>().alpha = 0f;
			// Alpha is zeroed first so that each item stays hidden through its delay; the tween
			// then fades it in over 0.28 s.
			AMTween.PropertyTo(((Component)t).GetComponent<UISprite>(), AMTween.Hash("delay", delay, "time", 0.28f, "propertyinfo", typeof(UISprite).GetProperty("color"), "from", new Color(1f, 1f, 1f, 0f), "to", new Color(1f, 1f, 1f, 1f), "easetype", "easeOutSine"));
			// MoveFrom starts the item 50 units to the left of its current local x and returns it
			// to that x.
			iTween.MoveFrom(((Component)t).gameObject, iTween.Hash("x", t.localPosition.x - 50f, "islocal", true, "time", 0.28f, "delay", delay, "easetype", iTween.EaseType.easeInOutExpo));
			idx++;
		}
		idx = 0;
		foreach (Transform t2 in GridR.GetChildList())
		{
			float delay = 0.5f * Mathf.Log(idx + 1, 20f);
			((Component)t2).GetComponent<UISprite>().alpha = 0f;
			AMTween.PropertyTo(((Component)t2).GetComponent<UISprite>(), AMTween.Hash("delay", delay, "time", 0.28f, "propertyinfo", typeof(UISprite).GetProperty("color"), "from", new Color(1f, 1f, 1f, 0f), "to", new Color(1f, 1f, 1f, 1f), "easetype", "easeOutSine"));
			iTween.MoveFrom(((Component)t2).gameObject, iTween.Hash("x", t2.localPosition.x + 50f, "islocal", true, "time", 0.28f, "delay", delay, "easetype", iTween.EaseType.easeInOutExpo));
			idx++;
		}
		// The wait is a fixed 2 s whatever the item count, so the callback does not track the
		// actual end of the tweens.
		yield return new WaitForSeconds(2f);
		if (OnAnimFinishCallback != null)
		{
			OnAnimFinishCallback(0);
		}
	}
}
