/*
 * Shows a short stage-clear cut-in and then hands off to the clear-reward screen. Boot must run
 * first: it stores the area, stage and reward values and fills both labels, and Init later uses
 * the stored ids to load the NPC material and the background. When the screen is shown it plays a
 * cut-in sound and runs FadeIn. FadeIn fades the canvas in and out, blacks out the camera and
 * sends a batch of tutorial-event and card-list requests. On success it opens
 * UIScreenStoryClearReward with the same five values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIScreenStoryClear : UIScreen
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UITexture bgTexture;

	[SerializeField]
	private UITexture npcTexture;

	[SerializeField]
	private TextMeshPro npcLabel;

	[SerializeField]
	private TextMeshPro stageLabel;

	private int stageId;

	private int areaId;

	private masterDataManager.eAssetCategory assetCategoryId;

	private int assetValue;

	private int assetNum;

	protected override IEnumerator Init()
	{
		// The stage's Priority selects which material variant LoadStoryClear returns, alongside
		// the area's asset symbol.
		StoryQuestStageData currentStage = masterDataManager.Instance.MasterStoryQuestStageList.Find((StoryQuestStageData x) => x.StoryQuestStageId == stageId);
		int priority = currentStage.Priority;
		yield return RsSingleton<RsAssetManager>.Instance.LoadStoryClear(UIStory.GetAssetSymbol(areaId), priority, delegate(Material x)
		{
			npcTexture.material = x;
		});
		yield return RsSingleton<RsAssetManager>.Instance.LoadStoryClearBg(UIStory.GetAssetSymbol(areaId), delegate(Texture2D x)
		{
			bgTexture.mainTexture = x;
		});
		canvas.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();
		SoundManager.SeStagingPlay("ui_cutin");
		RsUtil.StartCoroutineSafe(this, FadeIn());
	}

	public void Boot(int areaId, int stageId, masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum)
	{
		this.areaId = areaId;
		this.stageId = stageId;
		this.assetCategoryId = assetCategoryId;
		this.assetValue = assetValue;
		this.assetNum = assetNum;
		StoryQuestStageData storyQuestStageData = masterDataManager.Instance.MasterStoryQuestStageList.Find((StoryQuestStageData x) => x.StoryQuestStageId == stageId);
		// The stage label is the Priority number after an opening italic tag; for example,
		// Priority 3 gives "<i>3".
		stageLabel.text = "<i>" + storyQuestStageData.Priority;
		npcLabel.text = UIStory.GetLocalNpcData(areaId).Name;
	}

	private IEnumerator FadeIn()
	{
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		yield return new WaitForSeconds(1.5f);
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		// eventId stays 0, so the request sends talkEventId 1 << 0 = 1, and on success the local
		// status for event 0 is set to 2.
		int eventId = 0;
		RsGUIManager.CameraFadeBlackOut(1f, delegate
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			APIRequestTutorialTalkEventEnd aPIRequestTutorialTalkEventEnd = new APIRequestTutorialTalkEventEnd();
			aPIRequestTutorialTalkEventEnd.talkEventId = 1 << eventId;
			requestList.Add(aPIRequestTutorialTalkEventEnd);
			requestList.Add(new APIRequestTutorialTalkEventStatus());
			requestList.Add(new APIRequestCardList());
			APIAgent.Instance.Access<APIResponseTutorialTalkEventEnd>(requestList, delegate(APIResponseTutorialTalkEventEnd res)
			{
				masterDataManager.Instance.SetTalkEventStatus(eventId, 2);
				Action<UIScreenStoryClearReward> openScreenAction = delegate(UIScreenStoryClearReward screen)
				{
					screen.Boot(areaId, stageId, assetCategoryId, assetValue, assetNum);
				};
				RsGUIManager.ReqScreen("Story/UIScreenStoryClearReward", true, false, false, openScreenAction);
			}, delegate
			{
			});
		});
	}
}
