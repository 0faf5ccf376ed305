/*
 * Shows rookie friend-application progress as count/limit, taken from masterDataManager, and
 * enables the friend-list button only while the limit has not been reached. Back refreshes banners
 * and fades out before closing; opening the friend list requests the recommend dialog and closes
 * this one without a fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIDialogSocialRookieFriendCrystalBonus : UIDialog
{
	// アニメ用
	[SerializeField]
	private UICanvasWidgetBase Canvas;
	// 表示用
	[SerializeField]
	private UILabel LabelCrystalNum;
	[SerializeField]
	private UICompositeToggle ToggleOpenFriendListBtn;

	// Use this for initialization
	protected override IEnumerator Init()
	{

		var clearNum = masterDataManager.Instance.UserFriendCampaignApplicationCount.applicationCnt;
		var totalNum = masterDataManager.Instance.UserFriendCampaignApplicationLimit.applicationLimit;

		LabelCrystalNum.text = clearNum + "/" + totalNum;
		// Example: 2 of 5 shows "2/5" with the toggle on; 5 of 5 turns it off.
		ToggleOpenFriendListBtn.booleanValue = clearNum < totalNum ? true : false;

		Canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, Canvas.FadeIn(false));
	}

    public override void OnClick_BackButton()
    {
		UIBannerSetting.Reflesh();
		RsUtil.StartCoroutineSafe(this, FadeOut());
    }

	private IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, Canvas.FadeOut(false, false));
		base.OnClick_BackButton();
	}

	private void OnClick_OpenFriendList()
	{
		RsGUIManager.ReqDialog<UIDialogSocialRecommendFriendCrystal>("UIDialogSocialRecommendFriendCrystal", true, null);
		base.OnClick_BackButton();
	}
}
