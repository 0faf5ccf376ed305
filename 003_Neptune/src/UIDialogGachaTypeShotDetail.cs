/*
 * Shows the details of one card. OnShown starts SetView, which passes cardId to the card summary
 * view, and fades the canvas in. cardId must be set before the dialog is shown.
 */
using UnityEngine;
using System.Collections;
public class UIDialogGachaTypeShotDetail : UIDialog {
	public int	cardId;
	[SerializeField]
	private UICanvasWidgetBase	Canvas;
	[SerializeField]
	private UIViewCardSummary	cardSummary;
	
	[SerializeField]
	private UISprite	icon;
	
	private bool isOnShown = false;
	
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
		RsUtil.StartCoroutineSafe(this, SetView());
		isOnShown = true;
		RsUtil.StartCoroutineSafe(this, Canvas.FadeIn(false));
	}
	
	/// <summary>
	/// Written as a coroutine, but it has no waiting yield and finishes in its first step.
	/// </summary>
	private IEnumerator SetView()
	{
		cardSummary.CardId = cardId;
		yield break;
		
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
