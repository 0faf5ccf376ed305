/*
 * Fills the story page of the back-number dialog for one stage. Boot looks up the stage's master
 * data and starts Init. Init finds the server-side mission list for that stage, then SetupView
 * sorts those missions by status. Fully cleared missions (progress 100) are passed to the quest
 * view, and the chosen playable story mission is kept in questMissionId. ClearCustomTarget undoes
 * the target registration when the dialog returns to the chapter list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UICanvasStorySelectStory : UICanvasWidgetBase
{
	#region Virtual Override
	#endregion

	#region Access
	#endregion



	IEnumerator Init (System.Action callback)
	{
		// Runs first because SetupView iterates the missionList that SetupAPI assigns.
		SetupAPI();

		string chapterMainTitle = stageData.Name;
		string chapterSubTitle = stageData.Description;
		string outline = string.Empty;

			// The outline always comes from the stage's MovieOutline; the empty string only seeds
			// the variable.
			outline = stageData.MovieOutline;

		SetupView(chapterMainTitle, chapterSubTitle, outline);

		if (callback != null) {
			callback ();
		}
		// The callback has already run when this one-frame wait starts.
		yield return null;

	}



	[SerializeField] UIDialogStoryBackNumber rootObj;

	int storyNpcId;
	StoryQuestStageData stageData;

	List<uStoryQuestMissionInfoStageMissionInfo> missionList;

	public void Boot(int npcId, int stageId,  System.Action callback = null)
	{
        storyNpcId = npcId;

		stageData = masterDataManager.Instance.GetStoryQuestStageData (stageId);

		if (stageData == null) {
			// Only logs the missing stage; Init is still started below.
			LogHelper.LogError ("no exist stageId[" + stageId + "] at story_quest_stage_m");
		}

		RsUtil.StartCoroutineSafe (this, Init (callback));
	}


	void SetupAPI() {
		// Looks up the stage in the server mission info, not the master tables. When the stage is
		// missing, the full info is dumped to the log before the error.
		var es = masterDataManager.Instance.StoryQuestMissionInfo.areaList.stageList.Find (x => x.stageId == stageData.StoryQuestStageId);

		if (es == null) {
			masterDataManager.Instance.StoryQuestMissionInfo.DumpLog ();
			LogHelper.LogError("no exist stageId = " + stageData.StoryQuestStageId + " at SQ0002");
		}

		missionList = es.missionList;
	}

	[SerializeField] UIViewStorySelectStoryNoExistQuest noExistQuestObject;

	void SetupView(string chapterMainTitle, string chapterSubTitle, string outline) {

		int missionInfoMaxPriority = 0;

		int storyMissionId = 0;

		bool isHasStory = false;

		var tMy_MissionList = masterDataManager.Instance.MasterStoryQuestMissionList.FindAll (x=>x.StoryQuestStageId == stageData.StoryQuestStageId);

		foreach (var stageInfo in tMy_MissionList) {
			if (missionInfoMaxPriority < stageInfo.Priority) {
				missionInfoMaxPriority = stageInfo.Priority;
			}
		}

		List<int> bossMission = new List<int>();
		// Descending order matters: every NEW, UNLOCK or partly cleared mission overwrites
		// storyMissionId, so the lowest such id wins. With 12 UNLOCK, 11 CLEAR at 50 and 10 CLEAR
		// at 100, the result is 11 and bossMission is [10].
		missionList = missionList.OrderByDescending (x => x.missionId).ToList ();
		foreach (var mission in missionList) {
			var missionId = mission.missionId;
			var progress = mission.progress;

			var status = mission.missionStatus;



			switch (status) {
			case uStoryQuestMissionInfoStageMissionInfo.MISSION_STATUS.LOCK:
				break;
			case uStoryQuestMissionInfoStageMissionInfo.MISSION_STATUS.CLEAR:
				// A cleared mission at progress 100 or above counts as finished and goes to the
				// boss list instead of becoming the story mission.
				if (mission.progress >= 100) {
					bossMission.Add (missionId);
				} else {
					storyMissionId = missionId;
				}
				break;
			case uStoryQuestMissionInfoStageMissionInfo.MISSION_STATUS.NEW:
			case uStoryQuestMissionInfoStageMissionInfo.MISSION_STATUS.UNLOCK:
				storyMissionId = missionId;
				break;
			}
		}




		noExistQuestObject.gameObject.SetActive(true);
		noExistQuestObject.Boot (storyNpcId, bossMission);
		// Registers the quest view's widgets as target list 0; ClearCustomTarget removes them
		// again.
		AddTargetList(0, noExistQuestObject.GetWidgetList());

		questMissionId = storyMissionId;
	}




	int questMissionId;

	#region debug
	void OnClick_RewardWebView()
	{
		UIStory.OnClick_RewardWebView (stageData.StoryQuestStageId);
	}
	#endregion

	/// <summary>
	/// UIDialogStoryBackNumber calls this when switching back to the chapter list, so list 0 and
	/// the quest grid are emptied before the story page is booted again.
	/// </summary>
	public void ClearCustomTarget() {
		ClearTargetList (0, true);
		noExistQuestObject.ClearGrid ();
	}

	void OnClick_BootChapter()
	{
		RsUtil.StartCoroutineSafe(this, rootObj.BootChapter());
	}
}
