using UnityEngine;
using System.Collections.Generic;

public class UIPartsStoryStory : MonoBehaviour {

	#region SerializeField
	[SerializeField]
	private UITexture storyTexture;
	[SerializeField]
	private UIPartsViewStoryComplete completeObject;
	[SerializeField]
	private UIPartsViewStoryNotComplete notCompleteObject;
	[SerializeField]
	private GameObject glowObject;
	#endregion

	#region private var
	private int storyNpcId;
	private StoryQuestMissionData missionData;
	private bool isNotComplete; // クリアしていないストーリーならtrue
    private bool isBackNumber;
    private bool m_isInput;

    #endregion

    public void Boot(int npcId, int missionId, bool isBackNumber=false)
    {
		storyNpcId = npcId;
        missionData = masterDataManager.Instance.GetStoryQuestMissionData(missionId);
        this.isBackNumber = isBackNumber;
        if(missionData==null)
        {
            LogHelper.LogError("no exist missionId = " + missionId + " at story_quest_mission_m");
        }
        m_isInput = false;

        masterDataManager.questWork.IsGoStory = false;
    }

    public void SetupComplete()
    {
		string mainTitleText = "第" + missionData.Priority + "話";
		string subTitleText = missionData.Description;
		string descriptionText = Misc.AdjustReturnKeyWord(missionData.MovieOutline);

		completeObject.gameObject.SetActive(true);
		completeObject.Setup(mainTitleText,subTitleText,descriptionText);

		notCompleteObject.gameObject.SetActive(false);

		if(glowObject != null) {
			glowObject.SetActive(false);
		}

		masterDataManager.questWork.SelectMissionProgress = 100;

		var symbol = UIStory.GetAssetSymbol(storyNpcId);
		RsSingleton<RsAssetManager>.Instance.LoadStoryStoryImageAsync(symbol, UIStory.GetStagePriority(missionData.StoryQuestStageId), missionData.Priority,
			false, texture => storyTexture.mainTexture = texture);

		isNotComplete = false;
	}

    public void SetupNotComplete(bool isIncludeMission=false)
    {
		string mainTitleText = "第" + missionData.Priority + "話";
		string subTitleText = missionData.Description;

        uStoryQuestMissionInfoStageInfo stage = masterDataManager.Instance.StoryQuestMissionInfo.areaList.stageList.Find(x=>x.stageId==missionData.StoryQuestStageId);
        uStoryQuestMissionInfoStageMissionInfo info = stage.missionList.Find(x=>x.missionId==missionData.StoryQuestMissionId);
        int progress = info.progress;
#if BUILD_TYPE_DEBUG
		LogHelper.Log(">>>>> SetupNotComplete >>>>> progress 1 >>>>> " + progress);
		LogHelper.Log(">>>>> SetupNotComplete >>>>> SelectStoryMissionProgress >>>>> " + masterDataManager.questWork.SelectStoryMissionProgress);
#endif
        if(masterDataManager.questWork.SelectStoryMissionProgress < 100 && masterDataManager.questWork.SelectStoryMissionProgress > progress) {
			progress = masterDataManager.questWork.SelectStoryMissionProgress;
		}

		masterDataManager.questWork.SelectMissionProgress = progress;
		masterDataManager.questWork.SelectStoryMissionProgress = progress;
#if BUILD_TYPE_DEBUG
		LogHelper.Log(">>>>> SetupNotComplete >>>>> progress 2 >>>>> " + progress);
#endif

		notCompleteObject.gameObject.SetActive(true);
		notCompleteObject.Setup(mainTitleText,subTitleText,progress);

		completeObject.gameObject.SetActive(false);

		if(glowObject != null) {
			glowObject.SetActive(false);
		}

		bool isEncounterBoss = false;
		if(isIncludeMission) {
			StoryQuestMissionData data = masterDataManager.Instance.MasterStoryQuestMissionList.Find(x=>x.StoryQuestMissionId == missionData.StoryQuestMissionId);
			if(data && data.EnemyStep > 0) {
				isEncounterBoss = true;
			}
		}

		var symbol = UIStory.GetAssetSymbol(storyNpcId);
		RsSingleton<RsAssetManager>.Instance.LoadStoryStoryImageAsync(symbol, UIStory.GetStagePriority(missionData.StoryQuestStageId), missionData.Priority,
			isEncounterBoss, texture => storyTexture.mainTexture = texture);

		isNotComplete = true;
	}

    public void EnableGlowObject() {
		if(glowObject != null) {
			glowObject.SetActive(true);
		}
	}

    // ２話プレイ用にIDを取得
    private List<int> GetStoryIdList(int missionId)
    {
        int stageId = UIStory.GetStageId(missionId);
        int priority = UIStory.GetMissionPriority(missionId);

        List<int> arry = new List<int>();

        if(priority==1)
        {
            // その章の最初のストーリーならフロアのストーリーを挿入
            List<StoryQuestMovieData> floorList = masterDataManager.Instance.MasterStoryQuestMovieList.FindAll(x=>x.StoryQuestStageId == stageId);

            foreach(StoryQuestMovieData info in floorList)
            {
                arry.Add(info.StoryId);
            }
        }

        // ミッション完了時のストーリー
        List<StoryQuestMovieData> talkList = masterDataManager.Instance.MasterStoryQuestMovieList.FindAll(x=>x.StoryQuestMissionId == missionId);

        foreach(StoryQuestMovieData info in talkList)
        {
            arry.Add(info.StoryId);
        }

        return arry;
    }

    #region Action
    private void OnClick_Story()
    {
        if(masterDataManager.questWork.IsGoStory)
        {
            return;
        }
        masterDataManager.questWork.IsGoStory = true;

        // 再生
        UIStory.prevAreaId = storyNpcId;
        UIStory.prevStageId = missionData.StoryQuestStageId;

        // カメラフェード
        RsGUIManager.CameraFadeBlackOut(UIStory.FADE_OUT_TIME, ()=> {
            RsGUIManager.RemoveScreen();

            List<int> playList = GetStoryIdList(missionData.StoryQuestMissionId);
            RsGUIManager.ReqScreen<UIScreenStoryEzTimeline>
            ("Story/UIScreenStoryEzTimeline", true, false, false, screen =>
            {
                screen.BootAsBackNumber(playList, UIStory.prevAreaId, UIStory.prevStageId);
            }
            );
            masterDataManager.questWork.IsGoStory = false;
        }, false);
    }
    #endregion
}
