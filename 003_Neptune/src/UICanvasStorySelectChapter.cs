/*
 * Builds the chapter list of the story back-number dialog from the server's stage list for one
 * area. Boot stores the NPC id and starts Init. Init reads the area info, runs SetupChapter and
 * registers the created chapter widgets as target list 0, then runs the callback. SetupChapter
 * creates one UIPartsStoryChapter under the grid for each stage that qualifies. It also records
 * the highest listed stage id. Selecting a chapter, or the latest-stage button, forwards the stage
 * id to the owning UIDialogStoryBackNumber, which switches to the story page.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;

public class UICanvasStorySelectChapter : UICanvasWidgetBase
{

	[SerializeField] UIDialogStoryBackNumber rootObj;
	[SerializeField] UIGrid chapterGrid;
	uStoryQuestMissionAreaInfo storyQuestMissionAreaInfo;

	bool isReady = false;
	int storyNpcId;
	int latestStageId;

	/// <summary>
	/// Holds the widgets of the created chapter entries; Init hands it to AddTargetList after
	/// SetupChapter has filled it.
	/// </summary>
	List<UIWidget> stageList = new List<UIWidget>();


	#region Virtual Override
	public override void CanvasIn ()
	{
		base.CanvasIn ();
	}

	public override void CanvasOut ()
	{
		base.CanvasOut ();
	}

	public override IEnumerator FadeIn (bool toRight = false)
	{
		yield return RsUtil.StartCoroutineSafe(this, base.FadeIn (toRight));
	}

	public override IEnumerator FadeOut (bool toRight = false, bool isLastWait = false)
	{
		yield return RsUtil.StartCoroutineSafe(this, base.FadeOut (toRight, false));
	}
	#endregion

	#region Access



	#endregion

	IEnumerator Init (Action callback)
	{
		// Must be assigned before SetupChapter, which reads its areaId and stageList.
		storyQuestMissionAreaInfo = masterDataManager.Instance.StoryQuestMissionInfo.areaList;


		SetupChapter();

		// Target list 0 receives only the chapters that SetupChapter created, so this call must
		// follow it.
		AddTargetList (0, stageList);

		if (callback != null) {
			callback ();
		}

		yield break;
	}


	public void Boot(int npcId, System.Action callback = null) {
		storyNpcId = npcId;

		RsUtil.StartCoroutineSafe (this, Init (callback));
	}
	void SetupChapter() {
		// Sorting by descending stageId creates the chapter entries newest first: stage ids 1, 3,
		// 2 are added as 3, 2, 1.
		var stageList_Sorted = storyQuestMissionAreaInfo.stageList
			.Select(x=>x)
			.OrderByDescending(x=>x.stageId)
			.Select(x=>x)
			.ToList();

		// Stays 0 when StoryQuestTop or its userStoryQuest does not test true, so no stage is
		// skipped by the check below.
		int missionId = 0;
		if (masterDataManager.Instance.StoryQuestTop && masterDataManager.Instance.StoryQuestTop.userStoryQuest) {
			missionId = masterDataManager.Instance.StoryQuestTop.userStoryQuest.storyQuestMissionId;
		}

		foreach (var stageInfo in stageList_Sorted) {
			int areaId = storyQuestMissionAreaInfo.areaId;
			int stageId = stageInfo.stageId;
			var status = stageInfo.stageStatus;

			var stageData = masterDataManager.Instance.GetStoryQuestStageData (stageId);

			// Only the priority-1 mission of a stage is compared. A stage whose first mission is
			// the user's current story mission is left out of the list.
			var missionData = masterDataManager.Instance.MasterStoryQuestMissionList.Find (x => x.StoryQuestStageId == stageId && x.Priority == 1);
			if (missionData != null && missionData.StoryQuestMissionId == missionId) {
				continue;
			}

			switch(status) {
			case uStoryQuestMissionInfoStageInfo.STAGE_STATUS.NEW:
			case uStoryQuestMissionInfoStageInfo.STAGE_STATUS.UNLOCK:
			case uStoryQuestMissionInfoStageInfo.STAGE_STATUS.CLEAR:
				// An unlocked, new or cleared stage is listed only if one of its missions has
				// progress 100; otherwise the break skips it.
				var bossMission = stageInfo.missionList.Find (x => x.progress == 100);
				if (bossMission == null) {
                    break;
                }

				var chapter = RsGUIManager.CreateUI<UIPartsStoryChapter> ("Story/UIPartsStoryChapter", chapterGrid.gameObject);

				// The widget is added before SetConfig so that the entry lands in stageList even
				// though its setup follows.
				stageList.Add (chapter.gameObject.GetComponent<UIWidget> ());
				chapter.SetConfig (areaId, stageData.Priority, stageId, OnCallbackStage);

				string title = stageData.Name;
				string subTITLE = stageData.Description;
				chapter.SetupEnable (title, subTITLE);

				// Keeps the largest listed stage id; it stays 0 if nothing was listed.
				latestStageId = Math.Max (latestStageId, stageId);
				break;
			case uStoryQuestMissionInfoStageInfo.STAGE_STATUS.LOCK:
				break;
			}
		}

		// Called once after every entry is created, so the grid lays out the full list.
		chapterGrid.Reposition ();
	}
	void OnCallbackStage(int stageId) {
		RsUtil.StartCoroutineSafe (this, rootObj.BootStory (stageId));
	}

	/// <summary>
	/// Before SetupChapter has listed any stage, this opens stage 0.
	/// </summary>
	void OnClick_LatestStage() {
		OnCallbackStage (latestStageId);
	}
}
