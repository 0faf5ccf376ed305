/*
 * Tells the player they lack red crystals and shows how many they own, formatted with digit
 * grouping. It fades the canvas in when shown and fades it out before closing. The buy button
 * opens the shop and sets the shop's Callback to this dialog's close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogCrystalNotEnough : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;
	[SerializeField]
	private UILabel Label_HaveRedCrystal;

	protected override IEnumerator Init()
	{
		int redOwn = masterDataManager.Instance.UserStatus.playerInfo.crystal;

		if (this.Label_HaveRedCrystal != null)
		{
			// For example, 12345 is shown as "12,345".
			this.Label_HaveRedCrystal.text = redOwn.ToString("#,0");
		}

		this.canvas.CanvasIn();

		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
	}

	// ダイアログが閉じる時の処理
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
		// The base close runs only after the fade-out coroutine finishes.
		base.OnClick_BackButton();
	}

	/// <summary>
	/// 購入ボタンイベント
	/// </summary>
	private void OnClick_CrystalBuyButton()
	{
		UIDialogShop dialog = RsGUIManager.ReqDialog<UIDialogShop>("Others/UIDialogShop", false, er=> { }, null);
		dialog.Callback = this.OnClick_BackButton;
	}
}
