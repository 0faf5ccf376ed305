/*
 * Shows a reward detail card. BootAsNow writes the day number into every day label, hides the
 * touch button and returns the coroutine that loads the detail material onto every texture. FadeIn
 * waits for the first texture to load before fading in and showing the button, whose tap forwards
 * to the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UICanvasLoginBonusPickup : UICanvasWidgetBase
{
	[SerializeField]
	UIDialogLoginBonus rootObj;
	[SerializeField]
	List<UILabel> listLabelDays;
	[SerializeField]
	List<UITexture> listDetailTexture;
	[SerializeField]
	UIButtonTween buttonTouch;

	public Coroutine BootAsNow(int dayLabel, masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum)
	{
		UISupporter.SetEnableButtonTweenShowHide(buttonTouch, false);

		foreach (var day in listLabelDays)
		{
			day.text = dayLabel.ToString();
		}

		return RsSingleton<RsAssetManager>.Instance.LoadLoginRewardDetailTexture((int)assetCategoryId, assetValue, assetNum, (material) =>
		 {
			foreach (var texture in listDetailTexture)
			{
				 texture.material = material;
			 }
		 });
	}

	public override IEnumerator FadeIn(bool toRight = false)
	{
		// listDetailTexture must not be empty; the loop waits one frame at a time with no time
		// limit.
		while (!listDetailTexture[0].IsAssetBundleLoaded)
		{
			yield return null;
		}

		yield return RsUtil.StartCoroutineSafe(this, base.FadeIn(toRight));

		UISupporter.SetEnableButtonTweenShowHide(buttonTouch, true);
	}

	void OnClick()
	{
		rootObj.OnClick_FinishPickupNow();
	}
}
