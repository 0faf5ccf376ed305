/*
 * Shows the bonus granted at one step of a step-up gacha: a crystal icon, the step number and the
 * blue crystal count. The opener must set stepId and bonusBlueCrystalNum before the dialog is
 * shown, because SetView reads them in OnShown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogGachaStepUpBackToTop : UIDialog {
	public UIScreenGachaStepUp.StepUpGachaType _stepUpGachaType;
	public int	stepId;
	public int	bonusBlueCrystalNum;
	[SerializeField]
	private UILabel		labelTitle;
	[SerializeField]
	private UILabel		labelItemName;
	[SerializeField]
	private UITexture	textureItemIcon;
	[SerializeField]
	private UICanvasWidgetBase	Canvas;
	
	//---------------------------------------------------------------------------------------------
	protected override IEnumerator Init()
	{
		Canvas.CanvasIn();
		yield return null;
	}
	
	//---------------------------------------------------------------------------------------------
	protected override void OnShown()
	{
		base.OnShown();
		SetView();
		RsUtil.StartCoroutineSafe(this, Canvas.FadeIn(false));
	}
	
	private void SetView()
	{
		// The icon loads asynchronously and is assigned in the callback, so the texture may appear
		// after the labels.
		RsSingleton<RsAssetManager>.Instance.LoadCristalIconAsync(2, delegate(Texture2D x) {
			textureItemIcon.mainTexture = x;
		});
		// stepId is zero-based here, so stepId 0 is shown as step 1.
		labelTitle.text = string.Format("ステップ{0} 特典", stepId + 1);
		labelItemName.text = string.Format("ブルークリスタル×{0}",bonusBlueCrystalNum);
	}
	
	//---------------------------------------------------------------------------------------------
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}
	
	IEnumerator FadeOut()
	{
		base.OnClick_BackButton();
		yield return null;
	}
}
