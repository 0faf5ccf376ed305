/*
 * Shows the decomposition result, with an optional hammer animation first. StartAnim creates the
 * result panel hidden and, unless the decomposition skip option is on, plays the take, which ends
 * in OnClickNextScreen. With skip on, OnShown calls OnClickNextScreen directly, so StartAnim must
 * already have run for resultView to exist. Closing the panel clears the decomposition work,
 * leaves the stage and fades to the smith top screen.
 */
using Chopin;
using System;
using System.Collections;
using UnityEngine;

public class UIScreenSmithDecompoEffect : UIScreen
{
	private UIPartsSmithDecompoResult resultView;

	public UIScreenSmithDecompoEffect()
	{
	}

	protected override IEnumerator Init()
	{
		yield return null;
	}

	public void StartAnim()
	{
		resultView = RsGUIManager.CreateUI<UIPartsSmithDecompoResult>("UIPartsSmithDecompoResult", base.gameObject);
		resultView.SetResultItems();
		resultView.gameObject.SetActive(false);
		if (!IsSkip())
		{
			RsUtil.StartCoroutineSafe(this, AnimatorCoroutine());
		}
	}

	private IEnumerator AnimatorCoroutine()
	{
		AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.BLACKSMITH_HANMMER, 0);
		AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.BLACKSMITH_HANMMER, null);
		while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.BLACKSMITH_HANMMER))
		{
			yield return null;
		}
		AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.BLACKSMITH_HANMMER, new Action(OnClickNextScreen));
	}

	protected override void OnShown()
	{
		base.OnShown();
		if (IsSkip())
		{
			OnClickNextScreen();
		}
	}

	private bool IsSkip()
	{
		return RsSingleton<SaveDataManager>.Instance.GetSkipConfig().isDecompo;
	}

	private void OnClickNextScreen()
	{
		masterDataManager.AnimationBlacksmithData.CardId = 0;
		masterDataManager.Instance.IsChangedFaceHeader = true;
		resultView.gameObject.SetActive(true);
		resultView.delayReposition();
		// Bound by method name, so renaming OnClick_ResultViewBackButton detaches the OK button.
		EventDelegate.Add(resultView.buttonOk.CallbackOnClick, new EventDelegate(this, "OnClick_ResultViewBackButton"));
	}

	private void OnClick_ResultViewBackButton()
	{
		masterDataManager.smithWork.decompositionData.Clear();
		AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.BLACKSMITH_HANMMER);
		RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL, delegate
		{
			resultView.gameObject.SetActive(false);
			RsGUIManager.ReqScreen("UIScreenSmithTop");
		});
	}
}
