/*
 * Rare gacha screen. Init sets the theme id, scene, default marquee and BGM, prepares the gacha
 * ball textures through UISupporter, then runs ApiAccess and SetView in that order. SetView starts
 * the base SetView without waiting, refreshes the crystal text and pull buttons, and loads
 * whichever of the main, background and lever skeletons are assigned. OnClick opens the common
 * confirm dialog, whose DoGacha callback performs the pull.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Master;

public class UIScreenGachaRare : UIScreenGachaBase {

#region UIパーツ

	[SerializeField]
	private SkeletonAnimation SkelGachaGacha_main;
	[SerializeField]
	private SkeletonAnimation SkelGachaGacha_bg;
	[SerializeField]
	private SkeletonAnimation SkelGachaGacha_lever;

	[SerializeField]
	private List<UITexture> ballFrontList;
	[SerializeField]
	private List<UITexture> ballBackList;
	[SerializeField]
	private List<UITexture> cacheList;

#endregion

	/// <summary>
	/// 初期化
	/// </summary>
	protected override IEnumerator Init ()
	{
		LogHelper.Log ("RareGacha : Init");
		m_gachaThemeId = gachaTheme.gachaThemeId;
		sceneId = 1;
		DefaultMarquee = "レアガチャはクリスタルを使用して[ffff00]R・RR・SR・SSRの武具[-]を獲得することができます！";
		marqueeId = APIRequestUserMarquee.CATEGORY.GACHA_RARE;
		SetInitScreen (SoundManager.BGM_ID._BGM017);

		// Ball textures are set up before the API calls, using the cache list and the front and
		// back texture lists.
		yield return RsUtil.StartCoroutineSafe (this, RsSingleton<UISupporter>.Instance.SetupGachaBall (1, m_gachaThemeId, cacheList, ballFrontList, ballBackList));

		yield return ApiAccess ();
		yield return RsUtil.StartCoroutineSafe (this, SetView (true));
	}

	/// <summary>
	/// After an API error the marquee is still filled from marqueeTextList.
	/// </summary>
	protected override void CallbackErrorForApi()
	{
		SetMarquee(marqueeTextList);
	}

	/// <summary>
	/// 画面表示
	/// </summary>
	protected override System.Collections.IEnumerator SetView (bool _anim = true)
	{
		// 親クラスの共通処理を呼んでおく
		RsUtil.StartCoroutineSafe (this, base.SetView (_anim));

		// クリスタルテキスト
		SetViewCristal ();
		// Buttons are configured with multiCount for the multi pull.
		SetCommonGachaBtn(multiCount);

		#region ガチャの共通演出の表示

		// Each skeleton is optional. Main and lever share the same skeleton data but play
		// different animation names.
		if( SkelGachaGacha_main != null ){
			string path = "Spine/Gacha/Guilty/GACHA_01/Gacha_01_SkeletonData";
			RsUtil.StartCoroutineSafe(this, UIScreenGachaBase.SetSkeleton(SkelGachaGacha_main, path, "A_00"));
		}

		if( SkelGachaGacha_bg != null ){
			string path = "Spine/Gacha/Pedestal/GACHA_Base_01/Gacha_base_01_SkeletonData";
			RsUtil.StartCoroutineSafe(this, UIScreenGachaBase.SetSkeleton(SkelGachaGacha_bg, path, "A_00_bg"));
		}

		if( SkelGachaGacha_lever != null ){
			string path = "Spine/Gacha/Guilty/GACHA_01/Gacha_01_SkeletonData";
			RsUtil.StartCoroutineSafe(this, UIScreenGachaBase.SetSkeleton(SkelGachaGacha_lever, path, "B_00_lp"));
		}
		#endregion
		yield break;
	}

	/// <summary>
	/// 1 or 10回ボタンのコールバック
	/// </summary>
	/// <param name="count">Count.</param>
	protected override void OnClick (int count)
	{
		// API送信中に連打の可能性がある場合は、ここでチェックする。

		if (IsCalledButton())
		{
			return;
		}

		// Logs the paid and free crystal values next to the player's status values before the
		// dialog opens.
		LogHelper.Log ("RareGacha : m_CrystalNum : " + m_CrystalNum);
		LogHelper.Log ("RareGacha : multiCount : " + multiCount);
		LogHelper.Log ("RareGacha : masterDataManager.Instance.UserStatus.playerInfo.crystal : " + masterDataManager.Instance.UserStatus.playerInfo.crystal);

		LogHelper.Log ("RareGacha : m_CrystalFreeNum : " + m_CrystalFreeNum);
		LogHelper.Log ("RareGacha : multiCount : " + multiCount);
		LogHelper.Log ("RareGacha : masterDataManager.Instance.UserStatus.playerInfo.crystalFree : " + masterDataManager.Instance.UserStatus.playerInfo.crystalFree);

		// 共通ダイアログの表示
		UIDialogGachaCommonConfirm dialog = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, 
			(int x) => { button_called = false; SetViewCristal();});
		if (dialog == null) {
			button_called = false;
			SetViewCristal();
		} else {
			dialog.gachaThemeId = m_gachaThemeId;          //ダイアログ消滅判定の為,ここでは元のガチャIDが入る
			// Unlike Omega72, every count other than 1 counts as multi.
			dialog.m_IsMulti = (count == 1) ? false : true; //シングル or マルチの場合分け設定
			
			dialog.callback = DoGacha;
			dialog.closeCallback = CloseDialogGacha;
		}
		// Assigned even when the dialog request returned null.
		showDialog = dialog;
		isShowDialog = true;
        
		
	}

    /// <summary>
    /// 詳細説明ボタンコールバック
    /// </summary>
    protected override void OnClick_News()
	{
		OpenDialogDetail("詳細", "RareGachaDetail", gachaThemeId);
	}
}
