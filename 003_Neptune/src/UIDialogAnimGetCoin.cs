/*
 * Plays the coin-get animation inside a dialog. Boot stores the texts, the texture and the close
 * callback; Init then creates the UIAnimationGetCoin child, copies those values into it, starts
 * it, and disables the touch button. When the dialog is shown, the forefront barrier is hidden and
 * the touch button is enabled again 2.5 seconds later. OK disables the button, closes the dialog
 * through the base back button, and then calls the callback.
 */
using UnityEngine;
using System.Collections;
using System;

//アニメーションのみをダイアログで行いたいとき用
public class UIDialogAnimGetCoin : UIDialog {

	//取得物アイテム名
	private string itemName;
	//取得物テクスチャ
	public Texture2D itemTexture;
	//タイトルラベル
	private string titleText;
	//閉じた時のコールバック
	private Action callback;

	private string itemDescription;

	[SerializeField]
	private UIButtonTween buttonTouch;

	//情報をボットする。生成されたダイアログを親のUIに登録してから以下の事が必須
	public void Boot( string itemName, Texture2D itemTexture, string titleText, string itemDescription, Action callback ){
		this.itemName = itemName;
		this.itemTexture = itemTexture;
		this.titleText = titleText;
		this.callback = callback;
		this.itemDescription = itemDescription;
	}

	/// <summary>
	/// Reads the values stored by Boot, so Boot has to run before Init.
	/// </summary>
	protected override IEnumerator Init() {
		//アニメーション実行
		UIAnimationGetCoin anim = RsGUIManager.CreateUI<UIAnimationGetCoin> ("Animation/UIAnimationGetCoin", this.gameObject,true);
		//各種情報を設定する
		anim.ItemText = itemName;
		anim.TextureImage = itemTexture;
		anim.TitleText = titleText;
		anim.DescriptionText = itemDescription;
		anim.StartAnimation();
		UISupporter.SetEnableButtonTween (buttonTouch, false);

		yield break;
	}

	protected override void OnShown ()
	{
		base.OnShown ();
		RsGUIManager.HideBarrier (false, UIBarrier.BarrierType.Forefront);
		RsUtil.StartCoroutineSafe (this, PlayTouch ());
	}

	/// <summary>
	/// Keeps buttonTouch disabled for the first 2.5 seconds after the dialog is shown.
	/// </summary>
	IEnumerator PlayTouch(){
		
		yield return new WaitForSeconds(2.5f);
		UISupporter.SetEnableButtonTween (buttonTouch, true);
	}

	/// <summary>
	/// The button is disabled and the dialog closed before the callback runs; a null callback is
	/// skipped.
	/// </summary>
	private void OnClick_Ok(){
		UISupporter.SetEnableButtonTween (buttonTouch, false);
		base.OnClick_BackButton ();

		//コールバックがあれば呼ぶ
		if (callback != null) {
			callback();
		}
	}

}
