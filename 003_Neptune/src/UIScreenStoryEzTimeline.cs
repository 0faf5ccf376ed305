/*
 * Plays a queue of story scenes one after another, then routes to the next screen according to how
 * it was started. One of the BootAs methods must be called before Init; each records a boot type,
 * the scene list and the ids the later step needs. Init opens UIScreenStory and starts the first
 * scene, and each scene's completion callback starts the next one until playList is empty.
 * NextScreen then tears down the stage and waits, either for a notice dialog or for a fixed delay.
 * After that it sends the requests or opens the screen for that boot type. Several paths destroy
 * this GameObject once the follow-up screen has been booted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenStoryEzTimeline : UIScreen
{
	private enum BOOT_TYPE
	{
		NPC = 0,
		STORY = 1,
		STORY_WITHOUT_QUEST = 2,
		EPILOGUE = 3
	}

	private BOOT_TYPE bootType;

	/// <summary>
	/// Scene ids still to play. SetupView removes the head of this same list object, so the
	/// caller's list is emptied as playback goes on.
	/// </summary>
	private List<int> playList;

	private int stageId;

	private int areaId;

	private masterDataManager.eAssetCategory assetCategoryId;

	private int assetValue;

	private int assetNum;

	private bool isAPIAccess;

	private bool isBackNumber;

	private int npcId;

	private int missionId;

	private int episodeMissionId;

	protected override IEnumerator Init()
	{
		RsGUIManager.ReqScreen("UIScreenStory", true, false, false);
		SetupView();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		UIDialogLoadingBarrier.HideDialog(0f);
	}

	public void BootAsNpc(List<int> playList, int npcId, int stageId)
	{
		Debug.LogWarning("@@@@ BootAsNpc : npcId = " + npcId);
		Boot(BOOT_TYPE.NPC, playList);
		this.npcId = npcId;
		this.stageId = stageId;
	}

	public void BootAsStory(List<int> playList, int missionId, int stageId, int areaId)
	{
		Debug.LogWarning("@@@@ BootAsStory : missionId = " + missionId);
		Boot(BOOT_TYPE.STORY, playList);
		// Story boots store the area id in npcId, because npcId is the field that the later
		// mission-info requests and the select screen read.
		this.npcId = areaId;
		this.missionId = missionId;
		this.stageId = stageId;
	}

	public void BootAsStoryWithoutQuest(List<int> playList, int npcId, int stageId, bool isAPIAccess = false, bool isBackNumber = false)
	{
		Debug.LogWarning("@@@@ BootAsStoryWithoutQuest : npcId = " + npcId);
		Boot(BOOT_TYPE.STORY_WITHOUT_QUEST, playList);
		this.npcId = npcId;
		this.stageId = stageId;
		this.isAPIAccess = isAPIAccess;
		this.isBackNumber = isBackNumber;
	}

	/// <summary>
	/// Uses the same boot type as BootAsStoryWithoutQuest but always sets back-number mode.
	/// NextScreen then skips the camera fade, and the top screen opens its back-number view.
	/// </summary>
	public void BootAsBackNumber(List<int> playList, int npcId, int stageId)
	{
		Boot(BOOT_TYPE.STORY_WITHOUT_QUEST, playList);
		this.npcId = npcId;
		this.stageId = stageId;
		isAPIAccess = false;
		isBackNumber = true;
	}

	public void BootAsEpilogue(List<int> playList, int areaId, int stageId, masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum, int episodeMissionId = 0)
	{
		Debug.LogWarning("@@@@ BootAsEpilogue : areaId = " + areaId);
		Boot(BOOT_TYPE.EPILOGUE, playList);
		this.stageId = stageId;
		this.areaId = areaId;
		this.assetCategoryId = assetCategoryId;
		this.assetValue = assetValue;
		this.assetNum = assetNum;
		this.episodeMissionId = episodeMissionId;
	}

	private void Boot(BOOT_TYPE bootType, List<int> playList)
	{
		Debug.LogWarning("@@@@ OKOKOKO");
		this.bootType = bootType;
		this.playList = playList;
	}

	private void SetupView()
	{
		UIDialogLoadingBarrier.HideDialog(0f);
		// Precondition: playList holds at least one id, since the head is read here without a
		// check.
		StorySceneData storySceneData = masterDataManager.Instance.GetStorySceneData(playList[0]);
		masterDataManager.AnimationStoryData.SceneId = playList[0];
		masterDataManager.AnimationStoryData.isCameraDisable = false;
		// A scene whose SceneType has the no-skip bit set plays unskippable; any other scene can
		// always be skipped.
		masterDataManager.AnimationStoryData.SkipType = (((storySceneData.SceneType & StorySceneData.SCENE_TYPE_BIT_NO_SKIP) > 0) ? AnimationStory.STSkipType.Non : AnimationStory.STSkipType.Always);
		masterDataManager.AnimationStoryData.PlayStartFadeType = AnimationStory.FadeType.BlackFadeIn;
		masterDataManager.AnimationStoryData.PlayEndFadeType = AnimationStory.FadeType.BlackFadeOut;
		masterDataManager.AnimationStoryData.StartFrame = 0;
		masterDataManager.AnimationOpeningData.SkipType = AnimationOpening.OPSkipType.Always;
		AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.STORY);
		AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.STORY, OnComplete);
		// The head is removed after the take starts, so when OnComplete runs, Count is the number
		// of scenes still to play. For example, [10, 11] plays 10 and leaves [11], then plays 11
		// and leaves [], and then goes to NextScreen.
		playList.RemoveAt(0);
	}

	private void OnComplete()
	{
		if (playList.Count > 0)
		{
			SetupView();
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, NextScreen(bootType));
		}
	}

	private void RemoveScreenStory()
	{
		RsGUIManager.RemoveScreen<UIScreenStory>();
	}

	private IEnumerator NextScreen(BOOT_TYPE bootType)
	{
		AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.STORY);
		RemoveScreenStory();
		// Story and epilogue boots wait until the finish notice reports completion; the other boot
		// types just wait two seconds.
		if (this.bootType == BOOT_TYPE.STORY || this.bootType == BOOT_TYPE.EPILOGUE)
		{
			bool isFinish = false;
			string message = masterDataManager.Instance.MessageForKey("TEXT_STORY_MOVIE_FINISH");
			UIDialogNotice dialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice", true);
			dialog.Boot(UIDialogNotice.TYPE.MESSAGE_AUTO, message, delegate
			{
				isFinish = true;
			});
			UIPanel panel = dialog.gameObject.GetComponent<UIPanel>();
			// Adds 10000 to the dialog panel's depth so NGUI draws it above the panels behind it.
			// A panel already at depth 10000 or more is left as it is.
			if (panel != null && panel.depth < 10000)
			{
				panel.depth += 10000;
			}
			while (!isFinish)
			{
				yield return null;
			}
		}
		else
		{
			yield return new WaitForSeconds(2f);
		}
		switch (bootType)
		{
		case BOOT_TYPE.NPC:
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			APIRequestStoryMissionInfo aPIRequestStoryMissionInfo = new APIRequestStoryMissionInfo();
			aPIRequestStoryMissionInfo.areaId = npcId;
			requestList.Add(aPIRequestStoryMissionInfo);
			requestList.Add(new APIRequestStoryTop());
			// NPC boots refresh mission info for the area in npcId and the story top, then move to
			// the NPC's select screen. A failure takes the OnError recovery path instead.
			yield return APIAgent.Instance.Access<APIResponseBase>(requestList, delegate
			{
				GotoNpcChapter();
			}, delegate
			{
				OnError();
			});
			break;
		}
		case BOOT_TYPE.STORY:
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			requestList.Add(new APIRequestRaidbossOccurrence());
			int missionPriority = UIStory.GetMissionPriority(missionId);
			// When the mission's priority is 1, an area-op-end request for the stage is placed
			// between the raid-boss check and the mission start.
			if (missionPriority == 1)
			{
				APIRequestStoryAreaOpEnd aPIRequestStoryAreaOpEnd = new APIRequestStoryAreaOpEnd();
				aPIRequestStoryAreaOpEnd.stageId = stageId;
				requestList.Add(aPIRequestStoryAreaOpEnd);
			}
			APIRequestStoryMissionStart aPIRequestStoryMissionStart = new APIRequestStoryMissionStart();
			aPIRequestStoryMissionStart.missionId = missionId;
			requestList.Add(aPIRequestStoryMissionStart);
			yield return APIAgent.Instance.AccessHidden<uUserRaidBossOccurrence>(requestList, delegate
			{
				OnSuccessStart();
			}, delegate
			{
				OnError();
			});
			break;
		}
		case BOOT_TYPE.STORY_WITHOUT_QUEST:
			if (!isBackNumber)
			{
				// Back-number mode goes straight to the top screen without the two-second camera
				// fade.
				RsGUIManager.CameraFadeBlackIn(2f, delegate
				{
					GotoStoryChapter();
				});
			}
			else
			{
				GotoStoryChapter();
			}
			break;
		case BOOT_TYPE.EPILOGUE:
		{
			// When episodeMissionId is above zero, that mission is started and the story top
			// refreshed first. Both callbacks are empty, so nothing extra happens on success or
			// failure.
			if (episodeMissionId > 0)
			{
				List<APIRequestBase> requestList2 = new List<APIRequestBase>();
				APIRequestStoryMissionStart aPIRequestStoryMissionStart2 = new APIRequestStoryMissionStart();
				aPIRequestStoryMissionStart2.missionId = episodeMissionId;
				requestList2.Add(aPIRequestStoryMissionStart2);
				requestList2.Add(new APIRequestStoryTop());
				yield return APIAgent.Instance.AccessHidden<uStoryQuestMissionStart>(requestList2, delegate
				{
				}, delegate
				{
				});
			}
			StoryQuestStageData storyQuestStageData = masterDataManager.Instance.GetStoryQuestStageData(stageId);
			int existRewardEffect = storyQuestStageData.ExistRewardEffect;
			// A stage with ExistRewardEffect 1 fades for 2 seconds and any other value fades for 1
			// second; for example, 2 gives 1 second.
			int fadeSeconds = ((existRewardEffect != 1) ? 1 : 2);
			float time = fadeSeconds;
			StoryQuestNpcData npcData = masterDataManager.Instance.GetStoryQuestNpcDataFromAreaId(areaId);
			StoryQuestStageData stageData = masterDataManager.Instance.GetStoryQuestStageData(stageId);
			StoryQuestMissionData missionData = masterDataManager.Instance.GetStoryQuestLastMissionData(stageId);
			// The latest stage and its last mission are saved before the fade starts, so progress
			// is stored before the next screen is requested.
			RsSingleton<SaveDataManager>.Instance.SetLatestStoryId(stageData.StoryQuestStageId);
			RsSingleton<SaveDataManager>.Instance.SetLatestMissionId(missionData.StoryQuestMissionId);
			RsSingleton<SaveDataManager>.Instance.Save();
			RsGUIManager.CameraFadeBlackIn(time, delegate
			{
				// A value of 2 opens the clear cut-in, which itself leads on to the reward screen.
				// A value of 1 opens the reward screen directly, and any other value returns to
				// the story top.
				switch (existRewardEffect)
				{
				case 2:
				{
					Action<UIScreenStoryClear> openScreenAction3 = delegate(UIScreenStoryClear screen)
					{
						screen.Boot(areaId, stageId, assetCategoryId, assetValue, assetNum);
					};
					RsGUIManager.ReqScreen("Story/UIScreenStoryClear", true, false, false, openScreenAction3);
					break;
				}
				case 1:
				{
					Action<UIScreenStoryClearReward> openScreenAction2 = delegate(UIScreenStoryClearReward screen)
					{
						screen.Boot(areaId, stageId, assetCategoryId, assetValue, assetNum);
					};
					RsGUIManager.ReqScreen("Story/UIScreenStoryClearReward", true, false, false, openScreenAction2);
					break;
				}
				default:
				{
					RsGUIManager.ReqScreen<UIScreenStoryTop>("Story/UIScreenStoryTop", true, false, false, null);
					break;
				}
				}
				UnityEngine.Object.Destroy(base.gameObject);
			});
			break;
		}
		default:
			LogHelper.LogError("illigal type = " + bootType);
			break;
		}
	}

	private void GotoStoryChapter()
	{
		// The top screen opens in back-number mode or stage-select mode. This screen is destroyed
		// only after that screen has been booted.
		RsGUIManager.ReqScreen("Story/UIScreenStoryTop", true, false, isBackNumber, delegate(UIScreenStoryTop screen)
		{
			if (isBackNumber)
			{
				screen.BootFromBackNumber();
			}
			else
			{
				screen.BootStageSelect();
			}
			UnityEngine.Object.Destroy(gameObject);
		});
	}

	private void GotoNpcChapter()
	{
		RsGUIManager.CameraFadeBlackIn(1.5f, delegate
		{
			uStoryQuestMissionInfo storyQuestMissionInfo = masterDataManager.Instance.StoryQuestMissionInfo;
			if (storyQuestMissionInfo == null)
			{
				LogHelper.LogWarning("StoryQuestMissionInfo is null");
			}
			// Picks the mission-info stage that matches stageId and takes its first mission as the
			// selection. That mission's progress is copied into questWork for the select screen.
			uStoryQuestMissionInfoStageInfo storyQuestStage = storyQuestMissionInfo.areaList.stageList.Find((uStoryQuestMissionInfoStageInfo x) => x.stageId == stageId);
			stageId = storyQuestStage.stageId;
			missionId = storyQuestStage.missionList[0].missionId;
			masterDataManager.questWork.SelectMissionProgress = storyQuestStage.missionList[0].progress;
			Action<UIScreenStorySelectTop> openScreenAction = delegate(UIScreenStorySelectTop screen)
			{
				screen.Boot(npcId, missionId, stageId);
				UnityEngine.Object.Destroy(gameObject);
			};
			RsGUIManager.ReqScreen("Story/UIScreenStorySelectTop", true, false, false, openScreenAction);
		});
	}

	private void OnSuccessStart()
	{
		RsGUIManager.CameraFadeBlackIn(1.5f, delegate
		{
			uStoryQuestMissionStart storyQuestMissionStart = masterDataManager.Instance.StoryQuestMissionStart;
			// Without a mission result no battle starts: mission info is fetched again and the
			// flow returns to stage select. With a result, questWork is filled from the area,
			// stage and mission ids and a story battle begins.
			if (storyQuestMissionStart.missionResult == null)
			{
				APIRequestStoryMissionInfo request = new APIRequestStoryMissionInfo
				{
					areaId = npcId
				};
				APIAgent.Instance.AccessHidden<uStoryQuestMissionInfo>(request, delegate
				{
					GotoNpcStory();
				}, delegate
				{
					OnError();
				});
			}
			else
			{
				masterDataManager.questWork.SelectAreaId = masterDataManager.Instance.GetStoryQuestAreaData(stageId).StoryQuestAreaId;
				masterDataManager.questWork.SelectStageId = masterDataManager.Instance.GetStoryQuestMissionData(missionId).StoryQuestStageId;
				masterDataManager.questWork.SelectMissionId = missionId;
				masterDataManager.questWork.SelectStoryMissionId = missionId;
				masterDataManager.questWork.SelectStoryMissionProgress = masterDataManager.Instance.StoryQuestTop.userStoryQuest.progress;
				RsSingleton<BattleManager>.Instance.StartQuest(BattleManager.QUEST_TYPE.STORY);
			}
		});
	}

	/// <summary>
	/// Recovery path for failed requests: reloads mission info for npcId and returns to stage
	/// select. If this reload fails it calls OnError again, so it keeps retrying until a request
	/// succeeds.
	/// </summary>
	private void OnError()
	{
		APIRequestStoryMissionInfo request = new APIRequestStoryMissionInfo
		{
			areaId = npcId
		};
		APIAgent.Instance.AccessHidden<uStoryQuestMissionInfo>(request, delegate
		{
			GotoNpcStory();
		}, delegate
		{
			OnError();
		});
	}

	private void GotoNpcStory()
	{
		RsGUIManager.ReqScreen("Story/UIScreenStoryTop", true, false, isBackNumber, delegate(UIScreenStoryTop screen)
		{
			screen.BootStageSelect(true);
			UnityEngine.Object.Destroy(gameObject);
		});
	}
}
