/*
 * Presents the reward for a cleared story stage in one of two ways: a character-card view for
 * legend cards, or a common reward dialog for anything else. Boot makes that choice through
 * UIStory.IsLegendCard and stores the reward values. Init runs the base presentation only for
 * legend cards, while OnShown opens the dialog for the rest, with OnClick_Ok as its callback.
 * OnClick_Ok sends a hidden request batch, runs a sub-tutorial and then reopens the story top
 * screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenStoryClearReward : UIScreenRewardCharacterBase
{
	[SerializeField]
	private List<ParticleSystem> effectList;

	[SerializeField]
	private UICompositeToggle toggleLegend;

	[SerializeField]
	private List<GameObject> BGList;

	private bool isFadeIn;

	private int areaId;

	private bool isLegendCard;

	private masterDataManager.eAssetCategory assetCategoryId;

	private int assetValue;

	private int assetNum;

	protected override IEnumerator Init()
	{
		// For non-legend rewards the base initialisation is skipped, because the reward is shown
		// by the dialog opened in OnShown.
		isNoAnim = true;
		if (isLegendCard)
		{
			yield return RsUtil.StartCoroutineSafe(this, base.Init());
		}
	}

	public void Boot(int areaId, int stageId, masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum)
	{
		StoryQuestNpcData storyQuestNpcDataFromAreaId = masterDataManager.Instance.GetStoryQuestNpcDataFromAreaId(areaId);
		StoryQuestStageData storyQuestStageData = masterDataManager.Instance.GetStoryQuestStageData(stageId);
		string npcName = storyQuestNpcDataFromAreaId.NpcName;
		string stageName = storyQuestStageData.Name;
		string title = npcName + " " + stageName + "クリア報酬";
		this.assetCategoryId = assetCategoryId;
		this.assetValue = assetValue;
		this.assetNum = assetNum;
		isLegendCard = UIStory.IsLegendCard(areaId, assetCategoryId, assetValue, assetNum);
		toggleLegend.booleanValue = isLegendCard;
		// The legend toggle stays hidden until SetupView activates it together with the matching
		// background.
		toggleLegend.gameObject.SetActive(false);
		if (isLegendCard)
		{
			this.areaId = areaId;
			Boot(assetCategoryId, assetValue, assetNum, title);
		}
	}

	protected override void OnShown()
	{
		base.OnShown();
		if (!isLegendCard)
		{
			UIDialogCommonReward uIDialogCommonReward = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true);
			uIDialogCommonReward.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
			uIDialogCommonReward.SetAssetValues(assetCategoryId, assetValue, assetNum);
			uIDialogCommonReward.Callback = OnClick_Ok;
		}
	}

	protected override void SetupView()
	{
		base.SetupView();
		for (int i = 0; i < BGList.Count; i++)
		{
			bool active = false;
			// Area n maps to BGList[n-1], so area 3 shows BGList[2]. An area with no matching
			// entry leaves every background and the toggle hidden.
			if (i == areaId - 1)
			{
				active = true;
				toggleLegend.gameObject.SetActive(true);
			}
			BGList[i].gameObject.SetActive(active);
		}
	}

	protected override void OnClick_Ok()
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		APIRequestTutorialTalkEventEnd item = new APIRequestTutorialTalkEventEnd();
		requestList.Add(item);
		requestList.Add(new APIRequestTutorialTalkEventStatus());
		requestList.Add(new APIRequestCardList());
		// The sub-tutorial id is the area id, except that area 5 uses 3; for example, area 2 gives
		// 2 and area 5 gives 3.
		int cmdID = areaId;
		if (areaId == 5)
		{
			cmdID = 3;
		}
		APIAgent.Instance.AccessHidden<APIResponseTutorialTalkEventEnd>(requestList, delegate
		{
			BootSubTutorial(delegate
			{
				co_OnClick_OK();
			}, cmdID);
		}, delegate
		{
		});
	}

	private void co_OnClick_OK()
	{
		Action<UIScreenStoryTop> screenAction = delegate(UIScreenStoryTop screen)
		{
			// A null user story quest counts as all stories read: the flag is saved as true and
			// the top screen shows its coming-soon state. Otherwise the flag is cleared and the
			// top screen opens at the user's current area and stage.
			uStoryQuestUserTopProgressInfo userStoryQuest = masterDataManager.Instance.StoryQuestTop.userStoryQuest;
			if (userStoryQuest == null)
			{
				RsSingleton<SaveDataManager>.Instance.SetStoryAllRead(true);
				screen.BootCommingSoon();
			}
			else
			{
				RsSingleton<SaveDataManager>.Instance.SetStoryAllRead(false);
				screen.BootOpen(userStoryQuest.storyQuestAreaId, userStoryQuest.storyQuestStageId);
			}
		};
		RsGUIManager.ReqScreen("Story/UIScreenStoryTop", true, false, false, screenAction);
	}
}
