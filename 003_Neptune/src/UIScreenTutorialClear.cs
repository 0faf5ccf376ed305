/*
 * Tutorial clear screen. Init hides the reward canvas, shows the navi canvas, and waits one frame.
 * It then calls OnClick_Next in the DOWNLOAD step, which fades the navi out and fires the next
 * scene event. In CBT builds it also builds the reward list from extend-reward master data and
 * lays out one item per reward in the grid. It finishes with a camera fade from black.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenTutorialClear : UIScreen
{
	protected override global::System.Collections.IEnumerator Init()
	{
		this.canvasReward.CanvasOut();
		this.m_Step = UIScreenTutorialClear.STEP.DOWNLOAD;
		this.canvasNavi.CanvasIn();
		yield return null;
		// With m_Step at DOWNLOAD, this starts FadeOutNavi straight away, without waiting for a
		// tap.
		this.OnClick_Next();
		if (masterDataManager.Instance.IS_CBT)
		{
			yield return RsUtil.StartCoroutineSafe(this, this.InitRewardItem());
		}
		RsGUIManager.CameraFadeBlackIn(0.5f, null, false);
		yield return null;
		yield break;
	}

	private IEnumerator InitRewardItem()
	{
		uTutorialComplete comp = new uTutorialComplete();
		comp.tutorialClearReward = new List<TutorialAssetInfo>();
		// Keeps only rows whose PrimaryKey is "tutorial_id" and whose PrimaryId is 1. With no
		// matches, TutorialComplete gets an empty reward list and the grid stays empty.
		List<ExtendRewardData> list = masterDataManager.Instance.MasterExtendRewardList.FindAll((ExtendRewardData x) => x.PrimaryKey == "tutorial_id" && x.PrimaryId == 1);
		int i = 0;
		while (i < list.Count)
		{
			TutorialAssetInfo info = new TutorialAssetInfo();
			info.assetCategoryId = list[i].AssetCategoryId;
			info.assetValue = list[i].AssetValue;
			info.assetNum = list[i].AssetNum;
			comp.tutorialClearReward.Add(info);
			i++;
		}
		masterDataManager.Instance.TutorialComplete = comp;
		foreach (TutorialAssetInfo reward in masterDataManager.Instance.TutorialComplete.tutorialClearReward)
		{
			UIPartsTutorialClearItem ui = RsGUIManager.CreateUI<UIPartsTutorialClearItem>("UIPartsTutorialClearItem", this.grid, true);
			ui.Boot(reward.assetCategoryId, reward.assetValue, reward.assetNum);
		}
		this.grid.Reposition();
		yield break;
	}

	/// <summary>
	/// IMAGE shows and fades in the navi, then moves to DOWNLOAD. DOWNLOAD starts the fade-out.
	/// DOWNLOAD_WAIT ignores the click. Any other step fires the next scene event directly.
	/// </summary>
	private void OnClick_Next()
	{
		switch (this.m_Step)
		{
		case UIScreenTutorialClear.STEP.IMAGE:
			this.canvasNavi.CanvasIn();
			RsUtil.StartCoroutineSafe(this, this.canvasNavi.FadeIn(false));
			this.m_Step++;
			return;
		case UIScreenTutorialClear.STEP.DOWNLOAD:
			RsUtil.StartCoroutineSafe(this, this.FadeOutNavi());
			return;
		case UIScreenTutorialClear.STEP.DOWNLOAD_WAIT:
			return;
		default:
			TutorialManager.NextSceneEvent(true, null, true);
			return;
		}
	}

	/// <summary>
	/// m_fading stops a second fade-out from starting while one is running.
	/// </summary>
	private IEnumerator FadeOutNavi()
	{
		if (this.m_fading)
		{
			yield break;
		}
		this.m_fading = true;
		yield return RsUtil.StartCoroutineSafe(this, this.canvasNavi.FadeOut(false, false));
		this.canvasNavi.CanvasOut();
		// Adding 100 moves the step past every enum value. After that, a click falls through to
		// the default case in OnClick_Next, which fires the next scene event again.
		this.m_Step += 100;
		TutorialManager.NextSceneEvent(true, null, true);
		this.m_fading = false;
		yield break;
	}

	private void PlaySoundImage()
	{
		SoundManager.SeStagingPlay("item01", 1f, false);
	}

	private void PlaySoundReward()
	{
		SoundManager.SeStagingPlay("gacha_item", 1f, false);
	}

	[SerializeField]
	private GameObject objTitle;

	[SerializeField]
	private GameObject[] objImage;

	[SerializeField]
	private UICanvasWidgetBase canvasNavi;

	[SerializeField]
	private UICanvasWidgetBase canvasReward;

	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private UITexture textureApple;

	private UIScreenTutorialClear.STEP m_Step;

	private bool m_fading;

	/// <summary>
	/// Values are 0, 1 and 2 in order; OnClick_Next relies on IMAGE + 1 being DOWNLOAD.
	/// </summary>
	public enum STEP
	{
		IMAGE,
		DOWNLOAD,
		DOWNLOAD_WAIT
	}
}
