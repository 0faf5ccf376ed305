/*
 * Prompts the player to review the app. The canvas comes in during Init and fades in once shown;
 * OK opens the store review page and closes, and back just closes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// レビューを促すダイアログ
/// </summary>
public class UIDialogReview : UIDialog
{
	[SerializeField]
	UICanvasWidgetBase Canvas;
	[SerializeField]public UILabel		msg;

	#region UIDialog
	/// <summary>
	/// 初期化
	/// </summary>
	protected override IEnumerator Init()
	{
		Canvas.CanvasIn();
		yield return null;
	}

	/// <summary>
	/// ダイアログ表示後の処理.
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, Canvas.FadeIn() );
	}
	#endregion
	public void SetView(){

	}

	void OnClick_OkButton()
	{
		//ストアのレビューページを表示する処理
		Neptune.OpenApp.NpURL.OpenReviewPageInAppStore(ConstantAddr.AppIdForAndroid());
		RsUtil.StartCoroutineSafe(this, FadeOut() );
	}
	
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut() );
		return;
	}
	
	/// <summary>
	/// Calls the base back handler, not the override, which would start this coroutine again
	/// without end.
	/// </summary>
	private IEnumerator FadeOut()
	{
		base.OnClick_BackButton();
		yield break;
	}
}
