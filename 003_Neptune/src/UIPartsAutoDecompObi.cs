/*
 * Shows a before/after mana banner. The labels get comma-grouped values, so 12345 becomes 12,345
 * under a comma-grouping culture. The canvas then fades in, holds for one second and fades out,
 * and only after that does the action run.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIPartsAutoDecompObi : MonoBehaviour {
	[SerializeField]	private UICanvasWidgetBase	canvas;
	[SerializeField]	private UILabel				Label_ManaBefore;
	[SerializeField]	private UILabel				Label_ManaAfter;
	[SerializeField]	private UILabel				Label_ManaAfterGlow;

	public void Boot(int _manaBefore, int _manaAfter, System.Action action) {
		SoundManager.SePlay(SoundManager.SE_ID._se_ui_green_click, 1f, false);
		
		Label_ManaBefore.text		= _manaBefore.ToString("#,0");
		Label_ManaAfter.text		= _manaAfter.ToString("#,0");
		Label_ManaAfterGlow.text	= _manaAfter.ToString("#,0");

		canvas.CanvasIn();
		RsUtil.StartCoroutineSafe(this, Play(action));
	}

	private IEnumerator Play(System.Action action) {
		yield return	RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		yield return new WaitForSeconds(1f);

		yield return	RsUtil.StartCoroutineSafe(this, canvas.FadeOut());
		// A null action is skipped, so the banner still plays.
		if(action != null) action();
	}
}
