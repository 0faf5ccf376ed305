/*
 * Plays the item-get animation inside a dialog. Init starts StartAnimation without waiting for it.
 * After 0.5 seconds, StartAnimation creates the UIAnimationGetItem child and copies over only the
 * properties that were given, meaning texts that are not null, a non-zero AvatarId and a non-empty
 * MotionName, so anything not given keeps the animation's own value. It then starts the animation
 * and shows Button_Close 1.6 seconds later. The properties have to be set before Init runs.
 * Closing calls Callback first and then BackDialog.
 */
using UnityEngine;
using System.Collections;
using System;

//アニメーションのみをダイアログで行いたいとき用
public class UIDialogAnimGetItem : UIDialog {

	[SerializeField]
	private UISprite Sprite_BG;
	[SerializeField]
	private UIButtonTween Button_Close;

	private UIAnimationGetItem anim;

	public int AvatarId = 0;

	public int ItemId=0;

	public string TopText { get; set; }
	public string CenterText { get; set; }
	public string UnderText { get; set; }
	public Texture2D ItemTexture { get; set; }

	public Material ItemMaterial { get; set; }

	public string MotionName = string.Empty;

	protected override IEnumerator Init() {
		// Not yielded, so Init returns at once while the animation goes on in its own coroutine.
		RsUtil.StartCoroutineSafe( this, StartAnimation() );
		yield break;
	}

	IEnumerator StartAnimation(){

		yield return new WaitForSeconds(0.5f);

		//アニメーション実行
		anim = RsGUIManager.CreateUI<UIAnimationGetItem> ("Animation/UIAnimationGetItem", this.gameObject,true);

		//各種情報を設定する
		if (TopText != null) {
			anim.TMPro_TopText.text = TopText;
		}
		if (CenterText != null) {
			anim.Label_CenterText.text = CenterText;
		}
		if (UnderText != null) {
			anim.Label_UnderText.text = UnderText;
		}
		if (ItemMaterial != null) {
			anim.TextureMaterial = ItemMaterial;
		}

		if (ItemTexture != null) {
			anim.Texture = ItemTexture;
		}
		// An AvatarId of 0 or an empty MotionName leaves the Spine settings of the animation
		// untouched.
		if (AvatarId != 0) {
			anim.SpineAvatarId = AvatarId;
		}
		if (MotionName != string.Empty) {
			anim.SpineAnimationName = MotionName;
		}
		anim.StartAnimation();

		yield return new WaitForSeconds(1.6f);

		Button_Close.gameObject.SetActive(true);

		yield break;
	}

	/// <summary>
	/// Callback runs before BackDialog closes the dialog; if Callback is null, the dialog only
	/// closes.
	/// </summary>
	public override void OnClick_BackButton(){
		//コールバックがあれば呼ぶ
		if (Callback != null) {
			Callback();
		}

		RsGUIManager.BackDialog (true, true);

	}
	public Action Callback;
}
