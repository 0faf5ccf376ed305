/*
 * Sets up the stage-select screen for one story mission. Boot looks up the mission in the master
 * list and counts the stage's missions that have ClearTextType <= 0 as the number of phases. From
 * the mission's priority, progress and movie-only flag it picks one of four display states. It
 * creates the reward info and the stage summary, and starts the header image load. FadeIn then
 * plays the mission's BGM, restarts the marquee and runs the summary before the base fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UICanvasStoryStageSelect : UICanvasWidgetBase
{
	/// <summary>
	/// The declaration order is the toggle index: EPISODE 0, QUEST 1, STORY 2, BOSS 3.
	/// </summary>
	private enum QUEST_STATUS
	{
		EPISODE,
		QUEST,
		STORY,
		BOSS,
	}

	[SerializeField] UIViewStoryQuestMission missionView;
	[SerializeField] UIScrollStringFont scroll;
	[SerializeField] Transform rewardRoot;
	[SerializeField] UISprite backNumberButton;
	[SerializeField] Transform bossMapRoot;
	[SerializeField] UITexture headerImage;
	[SerializeField] UICompositeToggle toggleQuest;
	[SerializeField] GameObject objectGauge;
	[SerializeField] UITable table;
	[SerializeField] UIWidget APFreeInfoWidget;

	[SerializeField] UICompositeToggle toggleStoryMissionBackground;

	/// <summary>
	/// The stage id is appended to this prefix to form the header image key, e.g. stage 5 gives
	/// "Story_HeaderImage_5".
	/// </summary>
	string headerImageFormat = "Story_HeaderImage_";
	private int missionId;
	private UIPartsStoryStageSummary stageSummary;

	public void Boot(int missionId, int progress, bool isNowCleared)
	{
		int needPhase = 0;


		StoryQuestMissionData storyQuestMissionData = null;

		storyQuestMissionData = masterDataManager.Instance.MasterStoryQuestMissionList.Find (x => x.StoryQuestMissionId == missionId);

		if (storyQuestMissionData == null) {
			LogHelper.LogWarning ("no eixst missionId = " + missionId + " @ story_quest_mission_m");
			// Returning here leaves the missionId and stageSummary fields as they were, which
			// FadeIn still reads.
			return;
		}

		var text_pharses = masterDataManager.Instance.MasterStoryQuestMissionList
			.FindAll (x => x.StoryQuestStageId == storyQuestMissionData.StoryQuestStageId && x.ClearTextType <= 0)
			.OrderBy (x => x.StoryQuestMissionId)
			.ToList ();

		// The phase count for the stage; a mission whose priority reaches it is treated as the
		// final phase.
		needPhase = text_pharses.Count;



		var UIPartsStoryRewardInfo = RsGUIManager.CreateUI<global::UIPartsStoryRewardInfo> ("Story/UIPartsStoryRewardInfo", rewardRoot);
		UIPartsStoryRewardInfo.Boot (storyQuestMissionData.StoryQuestStageId);

		// The texture is replaced only when the load yields one; otherwise the header keeps its
		// current texture.
		RsSingleton<RsAssetManager>.Instance.LoadImageAsync (headerImageFormat + storyQuestMissionData.StoryQuestStageId, x =>  {
			if (x != null) {
				headerImage.mainTexture = x;
			}
		});

		// The back-number button is shown only for missions past the first priority.
		backNumberButton.gameObject.SetActive(storyQuestMissionData.Priority > 1);

		// Repeats the lookup above, so it refers to the same mission data.
		var getMission = masterDataManager.Instance.MasterStoryQuestMissionList.Find (x => x.StoryQuestMissionId == missionId);

		QUEST_STATUS questStatus = QUEST_STATUS.QUEST;


		// A movie-only mission shows as EPISODE at priority 1 or below, otherwise as STORY.
		if (UIStory.IsMissionOnlyMovie (missionId)) {
			questStatus = storyQuestMissionData.Priority <= 1 ? QUEST_STATUS.EPISODE : QUEST_STATUS.STORY;
		}


		// Overrides any earlier state. With 3 phases, a priority-3 mission at progress 99 shows as
		// BOSS.
		if (getMission.Priority >= needPhase &&
			progress == 99) {
			questStatus = QUEST_STATUS.BOSS;
		}

		toggleQuest.indexValue = (int)questStatus;

		// On the final-phase story the mission view is booted at full progress 100 rather than the
		// real value.
		if (getMission.Priority >= needPhase 
			&& questStatus == QUEST_STATUS.STORY) {
			missionView.Boot(missionId, 100);
		} else {
			missionView.Boot(missionId, progress);
		}


		switch (questStatus) {

		case QUEST_STATUS.EPISODE:
			objectGauge.SetActive (false);
			APFreeInfoWidget.gameObject.SetActive (false);
			break;
		case QUEST_STATUS.STORY:
			// STORY keeps its gauge only on the final phase; EPISODE always hides it.
			if (getMission.Priority < needPhase) {
				objectGauge.SetActive (false);
			}
			APFreeInfoWidget.gameObject.SetActive (false);
			break;
		}

		// Runs after the gauge and AP widgets are toggled, so the table lays out only the active
		// rows.
		table.Reposition ();

		scroll.SetTextList (masterDataManager.Instance.UserMarquee.MarqueeTextList);

		UIPartsStoryStageSummary bossPopup = RsGUIManager.CreateUI<UIPartsStoryStageSummary> ("Quest/UIPartsStoryStageSummary", bossMapRoot);
		bossPopup.Boot (missionId, isNowCleared);
		// Kept so that FadeIn can run the summary when the screen appears.
		stageSummary = bossPopup;
		this.missionId = missionId;
	}

	public override IEnumerator FadeIn (bool toRight = false)
	{
		UIStory.SetupBGM (missionId);

		scroll.ReStart ();

		if (stageSummary != null) {
			// The summary runs before the base fade-in begins.
			stageSummary.Extecute ();
		}

		yield return RsUtil.StartCoroutineSafe (this, base.FadeIn (toRight));



	}
}
