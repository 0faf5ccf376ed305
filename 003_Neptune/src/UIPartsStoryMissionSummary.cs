/*
 * Shows the state of one story mission pair inside a stage summary. UpdateSummary looks up the
 * current, story and quest missions in the master mission list, loads the boss icon and sets the
 * episode label. It then picks an index for either the boss toggle or the normal mission toggle.
 * When that index marks a mission as just cleared, it records a pending action that a later
 * Extecute call turns into the matching clear animation. OnDisable reads the same recorded action
 * and the isCleared flag to move just-cleared toggles to their settled index.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPartsStoryMissionSummary : MonoBehaviour {

    [SerializeField]
    UICompositeToggle storyToggle;

    [SerializeField]
    UICompositeToggle normalMissionToggle;

    [SerializeField]
    UICompositeToggle bossMissionToggle;

    [SerializeField]
    UICompositeToggle stageToggle;

    [SerializeField]
    UICompositeToggle storyIconToggle;

    [SerializeField]
    UILabel stageIdLabel;

    [SerializeField]
    UILabel stageIdLabel2;
    [SerializeField]
    private List<UITexture> bossTextureList;


    //ボス末尾のオーラエフェクト
    [SerializeField]
    private ParticleActivation effectCurrentAuraNormal;
    //ボス末尾のオーラエフェクト
    [SerializeField]
    private ParticleActivation effectCurrentAuraJob;

    [SerializeField]
    private AnimationTransformController normalClearAnim;

    [SerializeField]
    private AnimationTransformController jobClearAnim;

    [SerializeField]
    List<AnimationTransform> listAnimClear;

    int nowMissionId;
    public bool isAlwaysClear = false;

    /// <summary>
    /// Pending clear animation chosen by UpdateSummary and consumed by Extecute; NONE means there
    /// is nothing to play.
    /// </summary>
    ACTION_TYPE actionType = ACTION_TYPE.NONE;

	/// <summary>
	/// Copy of the last isNowCleared value, read by OnDisable after the update has finished.
	/// </summary>
	bool isCleared;

    enum ACTION_TYPE
    {
        NONE,
        NORMAL,
        BOSS,
    }


    /// <summary>
    /// Entry point used after creation; it forwards unchanged to UpdateSummary, so a later refresh
    /// can go through either method.
    /// </summary>
    public void Boot(int missionIdStory, int missionIdQuest, int nowMissionId, bool isNowCleared)
    {
        UpdateSummary(missionIdStory, missionIdQuest, nowMissionId, isNowCleared);
    }

    public void UpdateSummary(int missionIdStory,int missionIdQuest,int nowMissionId, bool isNowCleared)
    {
		isCleared = isNowCleared;

		// Both aura effects and the pending action are reset first, so a second update never keeps
		// state from the previous one.
		OffCurrentAura ();

        actionType = ACTION_TYPE.NONE;
		var storyData = masterDataManager.Instance.MasterStoryQuestMissionList;
		// Each of the three ids is read straight off its Find result, so all of them must exist in
		// MasterStoryQuestMissionList.
		var missionPriorityNow = storyData.Find (x=>x.StoryQuestMissionId == nowMissionId).Priority;
		var missionPriotrityStory = storyData.Find (x => x.StoryQuestMissionId == missionIdStory).Priority;
		var missionPriotrityQuest = storyData.Find (x => x.StoryQuestMissionId == missionIdQuest).Priority;

		var stageId = storyData.Find (x => x.StoryQuestMissionId == nowMissionId).StoryQuestStageId;

		var missionMax = storyData.FindAll (x => x.StoryQuestStageId == stageId && x.ClearTextType > 0).Count;
        
		var areaId = UIStory.GetAreaId(stageId);
		// The story icon stays on while the current mission has not gone past missionIdStory.
		storyIconToggle.booleanValue = (nowMissionId <= missionIdStory);
		Debug.LogWarning ("@@@@ missionId1 = " + missionIdStory + ", missionId2 = " + missionIdQuest +
			",nowMissionNumber = " + missionPriorityNow + ", missionNumber = " + missionPriotrityQuest + ", stageId = " +
			stageId + ", missionMax = " + missionMax + ", areaId = " + areaId);

		// The loader callback gives the same material to every texture in bossTextureList.
		RsSingleton<RsAssetManager>.Instance.LoadStoryQuestBossIcon (UIStory.GetAssetSymbol(areaId), UIStory.GetStagePriority(stageId), (material) => 
        {
			foreach (var tex in bossTextureList) 
			{
				tex.material = material;
			}
			
			return;
			
		});

		// The label is built from the story mission's Priority, so priority 3 gives 第3話, and both
		// labels show the same string.
		string priorityStr = "第" + missionPriotrityStory.ToString () + "話";
        stageIdLabel.text = priorityStr;

        stageIdLabel2.text = priorityStr;

        // When the current mission is the story mission itself, every clear animation object is
        // hidden.
        if (missionIdStory == nowMissionId) {
			foreach (var anim in listAnimClear) 
			{
				anim.gameObject.SetActive (false);
			}
		}



		var maxPriority = UIStory.GetMaxMissionPriority (missionIdQuest);
		var myPriority = UIStory.GetMissionPriority (missionIdQuest);
		// True when this quest mission's priority has reached the maximum priority, which routes
		// the index to the boss toggle; otherwise the index goes to the normal toggle.
		bool isStory = maxPriority <= myPriority;

		storyToggle.booleanValue = isStory;

        if (isStory) 
		{
			LogHelper.Log ("======is not Mat");
			int index = 0;
			// Index rules, with quest 10 and story 12: current 9 gives 0; 11 or 12 gives 2; 13
			// just cleared gives 1, because 13 minus one is not past 12; 13 not cleared, or 14
			// either way, gives 3.
			if (nowMissionId < missionIdQuest) 
			{
				index = 0;
			} 
			else if (nowMissionId <= missionIdStory) 
			{
				index = 2;
			} 
			else 
			{
				int tempMissionID = nowMissionId;
				if (isNowCleared) 
				{
					tempMissionID--;
				}
				
				if (missionIdStory < tempMissionID) 
				{
					index = 3;
				}
				else 
				{
					index = 1;
				}
			}
			bossMissionToggle.indexValue = index;
		

			// Only index 1, the mission right after the story mission when it has just been
			// cleared, queues an animation.
			if (index == 1) {
				actionType = ACTION_TYPE.BOSS;
			}
		} 
		else 
		{
			LogHelper.Log ("======isMat");
			int index = 0;
			// Same index rules as the boss branch, applied to the normal mission toggle instead.
			if (nowMissionId < missionIdQuest) 
			{
				index = 0;
			} 
			else if (nowMissionId <= missionIdStory) 
			{
				index = 2;
			} 
			else 
			{
				int tempMissionID = nowMissionId;
				if (isNowCleared) 
				{
					tempMissionID--;
				}
				
				if (missionIdStory < tempMissionID) 
				{
					index = 3;
				}
				else 
				{
					index = 1;
				}
			}
			normalMissionToggle.indexValue = index;


			if (index == 1) {
				actionType = ACTION_TYPE.NORMAL;
			}
		}

    }

    /// <summary>
    /// Plays the animation queued by the last UpdateSummary: normalClearAnim for NORMAL and
    /// jobClearAnim for BOSS. NONE, or an unassigned controller, plays nothing.
    /// </summary>
    public void Extecute()
    {
        switch (actionType) {
            case ACTION_TYPE.NONE:
                break;
			case ACTION_TYPE.NORMAL: 
			{
				if (normalClearAnim != null) 
				{
					normalClearAnim.AnimationSequence(); 
				}
                }
                break;
			case ACTION_TYPE.BOSS: 
			{
				if (jobClearAnim != null) 
				{
					jobClearAnim.AnimationSequence();
				}
                }
                break;
        }
    }

	void OnDisable()
	{
		// Only for a cleared NORMAL action, any toggle still at the just-cleared index 1 is moved
		// to 3, the index used for missions already passed.
		if (actionType == ACTION_TYPE.NORMAL && isCleared) {

			if (bossMissionToggle.indexValue == 1) {
				bossMissionToggle.indexValue = 3;
			}
			

			if (normalMissionToggle.indexValue == 1) {
				normalMissionToggle.indexValue = 3;
			}
		}
	}

    /// <summary>
    /// Turns off both the particle activation and the game object of each aura effect, so both
    /// fields must be assigned.
    /// </summary>
    public void OffCurrentAura()
    {
		effectCurrentAuraJob.SetActivate (false);
		effectCurrentAuraNormal.SetActivate (false);
		effectCurrentAuraJob.gameObject.SetActive (false);
		effectCurrentAuraNormal.gameObject.SetActive (false);
    }

    public void OnCurrentAura()
    {
    }
}
