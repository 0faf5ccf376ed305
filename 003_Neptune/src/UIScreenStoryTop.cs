/*
 * Runs the story top screen: four canvases (top, character list, memory, stage select) share one
 * screen, and exactly one of them is shown at a time through CanvasIn. The Boot methods record
 * fields that Init and OnShown read later. Init requests the story data, updates the memory talks,
 * and starts the NPC link setup, then waits until that setup finishes. On the first OnShown, the
 * boot module's entry routine runs. After that, click handlers move between canvases with FadeIn,
 * using the module field as the source canvas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jsonDataPath;
using Chopin;

public class UIScreenStoryTop : UIScreen
{
	[SerializeField] UICanvasStoryTop canvasTop;
	[SerializeField] UICanvasStoryCharacterList canvasCharacterList;
	[SerializeField] UICanvasStoryNoahsMemoryTop canvasNoahsMemoryTop;
	[SerializeField] UICanvasStoryStageSelect canvasStageSelect;
	[SerializeField] UIViewStoryTopStoryLink storyLink;
	[SerializeField] UIPartsTalkCharaEx NaviChara;
	[SerializeField] GameObject TalkStartObj;
	[SerializeField] Camera effectCamera = null;
	[SerializeField] UIPanel rootPanel = null;
	[SerializeField] UITexture rewardBannerTexture;
	[SerializeField] UISprite rewardFrameTexture;
	[SerializeField] UIMotionSupport motionSupport;
	[SerializeField] GameObject talkWindowObj;
	[SerializeField] UICompositeToggle footerToggle;
	[SerializeField] GameObject memoryBackButton;
	[SerializeField] UITexture nowNpcLink;
	[SerializeField] UIScrollStringFont marquee;
	[SerializeField] TMPro.TextMeshPro labelChapterNum;
	[SerializeField] UILabel labelChapterName;
	[SerializeField] UIButtonTween goToQuestBtn;

	/// <summary>
	/// The values 0 to 3 double as canvas indices that CanvasIn loops over. MAX is only the count;
	/// GetCanvas returns null for it.
	/// </summary>
	public enum MODULE
	{
		TOP,
		CHARACTER_LIST,
		NOAHS_MEMORY,
		STAGE_SELECT,
		MAX
	}
	/// <summary>
	/// Holds the module currently shown. CanvasIn sets it, and FadeIn uses it as the canvas to fade
	/// out.
	/// </summary>
	private MODULE module;
	[SerializeField] UICompositeToggle titleToggle;
	private uStoryQuestTop storyQuestTop;
	private int npcId;
	private bool isOpen;
	private int areaId;
	private int stageId;
	private masterDataManager.eAssetCategory assetCategoryId;
	private int assetValue;
	private int assetNum;

	/// <summary>
	/// Set near the end of Init and cleared by OnShown right after it starts OnShownProc, so the
	/// boot module's entry routine runs only once.
	/// </summary>
	private bool isFirst = false;
	private bool isCommingSoon = false;
	/// <summary>
	/// Init polls this flag until it turns true. SetupLink sets it on every exit path, so an exit
	/// without it would leave Init looping forever.
	/// </summary>
	private bool isFinishSetupLink = false;
	private bool isBootBackNumber = false;
	/// <summary>
	/// Starts as TOP. BootMemory, BootStageSelect and BootFromBackNumber can change it before Init
	/// reads it.
	/// </summary>
	private MODULE bootModule = MODULE.TOP;
	/// <summary>
	/// BootMemory sets this flag. Init then skips the API batch and the memory-data step and uses
	/// the cached StoryQuestTop. Init clears the flag again, so it affects one Init only.
	/// </summary>
	private bool isNoApi = false;
	private bool isNowCleared = false;

	/// <summary>
	/// Maps a module to its serialized canvas. Any value outside the four real modules returns
	/// null.
	/// </summary>
	private UICanvasBase GetCanvas(MODULE module)
	{

		switch (module)
		{
		case MODULE.TOP:
			return canvasTop;
		case MODULE.CHARACTER_LIST:
			return canvasCharacterList;
		case MODULE.NOAHS_MEMORY:
			return canvasNoahsMemoryTop;
		case MODULE.STAGE_SELECT:
			return canvasStageSelect;
		}
		return null;
	}
	/// <summary>
	/// Calls CanvasIn on the requested canvas and CanvasOut on the other three, then records it as
	/// the current module. The title toggle index equals the enum value (NOAHS_MEMORY gives 2). The
	/// footer toggle is on only for TOP.
	/// </summary>
	private void CanvasIn(MODULE bootModule)
	{
		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM034, 1f, true, 1f);

		for (int i = 0; i < (int)MODULE.MAX; i++)
		{
			UICanvasBase canvas = GetCanvas((MODULE)i);
			if (i == (int)bootModule)
			{
				canvas.CanvasIn();
			}
			else
			{
				canvas.CanvasOut();
			}
		}
		module = bootModule;

		// True for every module except STAGE_SELECT, so the title toggle is hidden only on stage
		// select.
		var isCanvasStageSelected = bootModule != MODULE.STAGE_SELECT;

		titleToggle.gameObject.SetActive( isCanvasStageSelected );
		if( isCanvasStageSelected ) {
			titleToggle.indexValue = (int)bootModule;
		}

		footerToggle.booleanValue = bootModule == MODULE.TOP;
	}
	/// <summary>
	/// Waits for the source canvas to fade out and toggles its GameObject off for one frame and
	/// back on. CanvasIn then switches every canvas, and the target fades in last.
	/// </summary>
	private IEnumerator FadeIn(MODULE from, MODULE to)
	{
		UICanvasBase canvasFrom = GetCanvas(from);
		yield return RsUtil.StartCoroutineSafe(this, canvasFrom.FadeOut(false, false));
		canvasFrom.gameObject.SetActive(false);
		yield return null;
		canvasFrom.gameObject.SetActive(true);
		CanvasIn(to);
		UICanvasBase canvasTo = GetCanvas(to);
		yield return RsUtil.StartCoroutineSafe(this, canvasTo.FadeIn(false));
	}
	protected override IEnumerator Init()
	{
		if (UISupporter.IsNewAddStory() == true)
		{
			// Clears the story detect bit when a new story has been added. Both callbacks are
			// empty, so a failure here does not stop Init.
			yield return APIAgent.Instance.AccessSystemDetectDelete(APIDetect.CATEGORY.STORY, APIDetectBit.Story.COUNTSTOP, (APIResponseBase res) => { }, (APIError e) => { });
		}

		// CanvasInは先頭に!
		CanvasIn(bootModule);
		effectCamera.gameObject.SetActive(false);

		// On the normal path, five requests go out in one batch. storyQuestTop is assigned only in
		// the success callback; the error callback does nothing.
		if (isNoApi == false)
		{
			// APIリクエスト
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			requestList.Add(new APIRequestStoryTop());
			requestList.Add(new APIRequestTutorialUseInfo());
			requestList.Add(new APIRequestStoryTalkGetInfo());
			requestList.Add(new APIRequestCardSpecialInfo());
			APIRequestUserMarquee request = new APIRequestUserMarquee();
			request.SetCategory(APIRequestUserMarquee.CATEGORY.STORY_TOP);
			requestList.Add(request);
			yield return APIAgent.Instance.Access< uStoryQuestTop >( requestList, (uStoryQuestTop res) => {
				storyQuestTop = masterDataManager.Instance.StoryQuestTop;
			}, (APIError e) => {
			} );

			// Runs only on the API path, after the batch has completed.
			yield return RsUtil.StartCoroutineSafe(this, SetupNoahsMemoryData());
		}
		else
		{
			storyQuestTop = masterDataManager.Instance.StoryQuestTop;
			isNoApi = false;
		}


		isFinishSetupLink = false;
		// Started without a yield, so the NPC icon pooling and character list setup below run
		// while the link loads. The flag is reset just before the start so Init cannot see a true
		// value left from an earlier run.
		RsUtil.StartCoroutineSafe(this, SetupLink());

		// Create Poco ////
		UIPartsPocoSystem.Create(this);

		if (canvasCharacterList)
			canvasCharacterList.gameObject.SetActive(true);
		// The pooled prefab under this path is released in OnDestroy.
		RsGUIManager.PoolPrefabUI<UIPartsStoryNpcIcon>("Story/UIPartsStoryNpcIcon");
		canvasCharacterList.Setup();

		isFirst = true;

		// Waits one frame at a time until SetupLink reports that it is done.
		while (isFinishSetupLink == false)
		{
			yield return null;
		}

		// Loads the same talk event data that SetupNavi later opens.
		yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_story_001"));

		APIAgent.Instance.HideConnectingIndicator();

		yield break;
	}

	/// <summary>
	/// Boots straight into the memory canvas on the given category and makes the next Init reuse
	/// cached data instead of calling the API.
	/// </summary>
	public void BootMemory(int categoryId)
	{
		bootModule = MODULE.NOAHS_MEMORY;
		canvasNoahsMemoryTop.BootItem(categoryId);
		isNoApi = true;
	}
	
	/// <summary>
	/// Clearing isBootBackNumber keeps the back-number dialog from opening. isNowCleared is passed
	/// to canvasStageSelect.Boot in SetupLink.
	/// </summary>
	public void BootStageSelect( bool isNowCleared = false )
	{
		bootModule = MODULE.STAGE_SELECT;
		isBootBackNumber = false;

		this.isNowCleared = isNowCleared;
	}

	/// <summary>
	/// Chooses the canvas from the previous back-number boot type. For any other type, bootModule
	/// keeps its value, but isBootBackNumber is still set.
	/// </summary>
	public void BootFromBackNumber()
	{
		switch (UIStory.prevBootType)
		{
		case UIStory.BACKNUMBER_BOOT.NPC:
			bootModule = MODULE.CHARACTER_LIST;
			break;
		case UIStory.BACKNUMBER_BOOT.QUEST:
			bootModule = MODULE.STAGE_SELECT;
			break;
		}
		isBootBackNumber = true;
	}

	/// <summary>
	/// The marquee text is reset and restarted on every show, not only the first.
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		if (isFirst == true)
		{
			RsUtil.StartCoroutineSafe(this, OnShownProc(bootModule));
			isFirst = false;
		}

		marquee.SetTextList(masterDataManager.Instance.UserMarquee.MarqueeTextList);
		marquee.ResetPosition();
		marquee.ReStart();
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();
		RsGUIManager.ReleasePrefabUI("Story/UIPartsStoryNpcIcon");
	}
	/// <summary>
	/// On stage select, reapplies the BGM for the current mission, provided user progress exists.
	/// </summary>
	protected override void OnFocusIn()
	{
		if (module == MODULE.STAGE_SELECT)
		{
			if (storyQuestTop.userStoryQuest != null)
			{
				UIStory.SetupBGM(storyQuestTop.userStoryQuest.storyQuestMissionId);
			}
		}
	}

	/// <summary>
	/// TOP runs Setup. The other modules show the memory back button and fade in their canvas. For
	/// a back-number boot, the dialog is requested before the fade and the camera fades in from
	/// black afterwards. The flag is then cleared so later shows skip both steps.
	/// </summary>
	private IEnumerator OnShownProc(MODULE module)
	{
		
		switch (module)
		{
		case MODULE.TOP:
			yield return RsUtil.StartCoroutineSafe(this, Setup());
			break;
		case MODULE.NOAHS_MEMORY:
			memoryBackButton.SetActive(true);
			yield return RsUtil.StartCoroutineSafe(this, canvasNoahsMemoryTop.FadeIn(false));
			break;
		case MODULE.STAGE_SELECT:
			memoryBackButton.SetActive(true);
			if (isBootBackNumber == true)
			{
				var dialog = RsGUIManager.ReqDialog<UIDialogStoryBackNumber>("Story/UIDialogStoryBackNumber", true);
				dialog.BootAsStory(UIStory.prevAreaId, UIStory.prevStageId, true);
			}
			yield return RsUtil.StartCoroutineSafe(this, canvasStageSelect.FadeIn(false));
			if (isBootBackNumber == true)
			{
				RsGUIManager.CameraFadeBlackIn(RsGUIManager.FADE_SPEED.NORMAL);
				isBootBackNumber = false;
			}
			break;
		case MODULE.CHARACTER_LIST:
			memoryBackButton.SetActive(true);
			if (isBootBackNumber == true)
			{
				var dialog = RsGUIManager.ReqDialog<UIDialogStoryBackNumber>("Story/UIDialogStoryBackNumber", true);
				dialog.BootAsStory(UIStory.prevAreaId, UIStory.prevStageId, false);
			}
			yield return RsUtil.StartCoroutineSafe(this, canvasCharacterList.FadeIn(false));
			// After the fade, the character list is refreshed for the area of the previous
			// back-number visit.
			yield return canvasCharacterList.UpdateFromArea(UIStory.prevAreaId);
			if (isBootBackNumber == true)
			{
				RsGUIManager.CameraFadeBlackIn(RsGUIManager.FADE_SPEED.NORMAL);
				isBootBackNumber = false;
			}
			break;
		}

		yield break;
	}

	/// <summary>
	/// Fades in the top canvas, then picks one intro in this order: a pending equip talk event, the
	/// CBT all-clear dialog, the coming-soon dialog, the open dialog, or the navigation talk alone.
	/// Every branch ends in SetupNavi, except a CBT build with neither isCommingSoon nor isOpen
	/// set, which shows nothing.
	/// </summary>
	private IEnumerator Setup()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasTop.FadeIn(false));
		// Talk event 0 with status 1 starts the equip talk. StartTalkCharaEventEquip later stores
		// status 2 for it, so this branch does not repeat.
		if( masterDataManager.Instance.GetTalkEventStatus( 0 ) == 1 )
		{
			int card_id = 3937;
			StartTalkCharaEventEquip( EventWork.TALK_EVENT.SAKURA, "SAKURA", "GET_EQUIP_SAKURA", card_id, SetupNavi );
		}
		else if (masterDataManager.Instance.IS_CBT == true)
		{
			// CBT終了後
			if (isCommingSoon == true || isOpen == true)
			{
				// クリアダイアログを表示して会話も開始する
				RsGUIManager.ReqDialog<UIDialogStoryQuestAllClear>("QuestUI/UIDialogStoryQuestAllClear", true, (int x) =>
				{
					SetupNavi();
				});
			}
		}
		else if (isCommingSoon == true)
		{
			// 開始時の会話演出を見た後
			var dialog = RsGUIManager.ReqDialog<UIDialogStoryCommingSoon>("Story/UIDialogStoryCommingSoon", true);
			StartCoroutine(dialog.SetDialogMaterial());
			dialog.Boot(SetupNavi);
		}
		else if (isOpen == true)
		{
			// 開始時の会話演出を見た後
			var dialog = RsGUIManager.ReqDialog<UIDialogStoryCharactorOpen>("Story/UIDialogStoryCharactorOpen", true);
			// Uses the area and stage ids stored by BootOpen or BootAsAsset.
			dialog.Boot(areaId, stageId, SetupNavi);
		}
		else
		{
			SetupNavi();
		}
	}

	/// <summary>
	/// Opens the same coming-soon dialog as Setup but with a null callback, so the navigation talk
	/// is not restarted.
	/// </summary>
	private void OnClick_CommingSoon()
	{

		var dialog = RsGUIManager.ReqDialog<UIDialogStoryCommingSoon>("Story/UIDialogStoryCommingSoon", true);
		StartCoroutine(dialog.SetDialogMaterial());
		dialog.Boot(null);
	}

	/// <summary>
	/// Ties the effect camera to the root panel: off while alpha is exactly 0, on for any other
	/// alpha. The activeSelf checks avoid calling SetActive every frame.
	/// </summary>
	protected override void OnUpdate()
	{
		base.OnUpdate();
		if (rootPanel.alpha == 0.0f)
		{
			if (effectCamera.gameObject.activeSelf)
				effectCamera.gameObject.SetActive(false);
		}
		else
		{
			if (effectCamera.gameObject.activeSelf != true)
				effectCamera.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// アセットのとこからくる
	/// </summary>
	public void BootAsAsset(int areaId, int stageId, masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum)
	{
		this.areaId = areaId;
		this.stageId = stageId;
		this.assetCategoryId = assetCategoryId;
		this.assetValue = assetValue;
		this.assetNum = assetNum;
	}
	public void BootCommingSoon()
	{
		isCommingSoon = true;
	}
	/// <summary>
	/// Besides recording the opened area and stage, clears the saved story-all-read flag if it is
	/// set.
	/// </summary>
	public void BootOpen(int areaId, int stageId)
	{
		isOpen = true;
		this.areaId = areaId;
		this.stageId = stageId;

		if (RsSingleton<SaveDataManager>.Instance.GetStoryAllRead() == true)
		{
			RsSingleton<SaveDataManager>.Instance.SetStoryAllRead(false);
		}
	}
	
	/// <summary>
	/// Without user progress, it looks for the next NPC to open. If there is none, it finishes with
	/// no link. Otherwise it finds the mission whose prerequisite is the latest saved mission,
	/// takes that mission's stage, and loads the coming-soon art for its area and priority. With
	/// progress, it boots the stage select and top canvases around loading the current NPC link.
	/// </summary>
	private IEnumerator SetupLink()
	{
		uStoryQuestUserTopProgressInfo info = storyQuestTop.userStoryQuest;

		if (info == null)
		{
			StoryLocalNpcListData localData = masterDataManager.Instance.MasterStoryLocalNpcListList.Find(x => x.IsNextOpenNpc == true);
			// 取れないということはemyの終了ストーリー、NPC数が埋まっていればこの処理は不要
			if (localData == null)
			{
				isFinishSetupLink = true;
				yield break;
			}
			// 最後に報酬をもらったストーリーの次のやつを表示したいので
			StoryQuestMissionData nextMissionData = masterDataManager.Instance.MasterStoryQuestMissionList.Find(x => x.PrerequisiteMissionId == RsSingleton<SaveDataManager>.Instance.GetLatestMissionId());
			if (nextMissionData != null)
			{
				StoryQuestStageData nextStageData = masterDataManager.Instance.MasterStoryQuestStageList.Find(x => x.StoryQuestStageId == nextMissionData.StoryQuestStageId);
				if (nextStageData != null)
				{
					yield return RsUtil.StartCoroutineSafe(this, SetupNpcLinkCommingSoon(nextStageData.StoryQuestAreaId, nextStageData.Priority));
				}
			}
			isFinishSetupLink = true;
			yield break;
		}
		bool isNew = info.progress == 0 ? true : false;
		canvasStageSelect.Boot(info.storyQuestMissionId, info.progress, isNowCleared);
		// The area id goes into SetupNpcLink's npcId parameter, and the stage id makes the chapter
		// labels appear.
		yield return RsUtil.StartCoroutineSafe(this, SetupNpcLink(info.storyQuestAreaId, true, info.storyQuestStageId));
		canvasTop.Boot(info.storyQuestAreaId, info.storyQuestStageId);
		isFinishSetupLink = true;
		yield break;
	}
	
	/// <summary>
	/// The chapter labels show only for a positive stageId. The stage's Priority then becomes both
	/// the chapter number and the priority passed to the loader. For example, Priority 3 sets the
	/// text "&lt;i&gt;3". When stageId is 0, priority stays 0. The loaded material replaces the
	/// link texture's material.
	/// </summary>
	IEnumerator SetupNpcLink(int npcId, bool isOpen, int stageId = 0)
	{
		int priority = 0;
		var isShowLabel = stageId > 0;
		labelChapterNum.gameObject.SetActive( isShowLabel );
		labelChapterName.gameObject.SetActive( isShowLabel );
		if (0 < stageId)
		{
			StoryQuestStageData data = masterDataManager.Instance.MasterStoryQuestStageList.Find(x => x.StoryQuestStageId == stageId);
			priority = data.Priority;
			labelChapterNum.text	= "<i>" + data.Priority;
			labelChapterName.text	= data.Description;
		}
		string npcName = UIStory.GetAssetSymbol(npcId);
		yield return RsSingleton<RsAssetManager>.Instance.LoadStoryNpcTop(npcName, priority, isOpen, (Material mat) =>
		{
			nowNpcLink.material = mat;
		});
	}
	/// <summary>
	/// Same loader as SetupNpcLink, but the labels are hidden and isOpen is always false.
	/// </summary>
	IEnumerator SetupNpcLinkCommingSoon(int npcId, int priority)
	{
		labelChapterNum.gameObject.SetActive( false );
		labelChapterName.gameObject.SetActive( false );
		string npcName = UIStory.GetAssetSymbol(npcId);
		yield return RsSingleton<RsAssetManager>.Instance.LoadStoryNpcTop(npcName, priority, false, (Material mat) =>
		{
			nowNpcLink.material = mat;
		});
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so breakRand is 0 to 3 and the talk is
	/// INIT_1 through INIT_4. The talk manager is reset and closed before the navigator is attached
	/// to the talk window.
	/// </summary>
	void SetupNavi()
	{
		
		int breakRand = UnityEngine.Random.Range(0, 4);
		string breakTalk = "INIT_" + (breakRand + 1);
		RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
		RsSingleton<TalkManager>.Instance.CloseTalk(false, false);
		RsSingleton<TalkManager>.Instance.SetEventData(talkWindowObj.transform, "evt_talk_story_001");
		RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "NOAH");
		RsSingleton<TalkManager>.Instance.SetTalkEndErase(true);
		RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);
		RsSingleton<TalkManager>.Instance.StartTalk(breakTalk, (int result) =>
		{
			
		}, TalkCommand.POSITION.STORY, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, false, true, 0.0f, false);
		RsSingleton<TalkManager>.Instance.DisableAllColisiton();
	}
	

	
	 /// <summary>
	 /// First, for each acquired story talk, the first comma field of TalkName is parsed as a scene
	 /// id; for example, "120,x" gives 120. Each non-zero id is matched to a local movie flagged
	 /// for memory. Next, each matched movie whose EdId is not among the acquired ids and whose
	 /// display end time has passed contributes its EdId. Finally, those ids are mapped through
	 /// GetStoryTalkId, marked read, and the talk info is fetched again. Both hidden calls ignore
	 /// their results.
	 /// </summary>
	 private IEnumerator SetupNoahsMemoryData()
	{
		List<EventLocalMovieData> noahsMemoryMovieList = new List<EventLocalMovieData>();
		// DateTime.Parse throws on a string it cannot read, which would stop this coroutine.
		DateTime nowTime = DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
		foreach (int storyTalkId in masterDataManager.Instance.StoryTalkGetInfo.storyTalkIdList)
		{
			StoryTalkData data = masterDataManager.Instance.GetStoryTalkData(storyTalkId);
			if (data != null)
			{
				string[] _talkNames = data.TalkName.Split(',');
				if (0 < _talkNames.Length)
				{
					Debug.Log("drararen_log ~~~~~ parse _scene[0] : " + _talkNames[0]);
					Int32 _sceneId = 0;
					if (Int32.TryParse(_talkNames[0], out _sceneId))
					{
						Debug.Log("drararen_log ~~~~~ parse _sceneId : " + _sceneId);
						if (_sceneId != 0)
						{
							EventLocalMovieData movieData = masterDataManager.Instance.MasterEventLocalMovieList.Find(x => x.OpId1st == _sceneId &&
																														x.Op1stMemoryFlg == (int)masterDataManager.eBIT_FLAG.TRUE);
							if (movieData != null)
							{
								noahsMemoryMovieList.Add(movieData);
							}
						}
					}
				}
			}
		}

		List<int> willReadTalkIdList = new List<int>();

		if (0 < noahsMemoryMovieList.Count && 0 < masterDataManager.Instance.StoryTalkGetInfo.storyTalkIdList.Count)
		{
			foreach (EventLocalMovieData data in noahsMemoryMovieList)
			{
				bool isArleadyGain = false;
				foreach (Int32 storyTalkId in masterDataManager.Instance.StoryTalkGetInfo.storyTalkIdList)
				{
					if (data.EdId == storyTalkId)
					{
						isArleadyGain = true;
						break;
					}
				}
				if (false == isArleadyGain)
				{
					ExtendStartEndTimeData endTimeData = masterDataManager.Instance.MasterExtendStartEndTimeList.Find(x => x.ExtendStartEndTimeId == data.ExtendStartEndTimeId);
					if (endTimeData != null)
					{
						DateTime endTime = DateTime.Parse(endTimeData.DisplayEndTime);
						// The comparison uses server-provided time rather than the device clock.
						if (nowTime >= endTime)
						{
							willReadTalkIdList.Add(data.EdId);
						}
					}
				}
			}
		}

		if (0 < willReadTalkIdList.Count)
		{
			APIRequestStoryTalkRead request = new APIRequestStoryTalkRead();
			request.storyTalkId = new List<int>();
			foreach (Int32 id in willReadTalkIdList)
			{
				Int32 storyTalkId = GetStoryTalkId(id);
				// GetStoryTalkId returns -1 for rows with no match or with AlwaysFlg set, and
				// those ids are left out.
				if (0 < storyTalkId)
				{
					request.storyTalkId.Add(storyTalkId);
				}
			}

			yield return APIAgent.Instance.AccessHidden<APIResponseBase>(request, (APIResponseBase res) =>
			{

			}, (APIError e) =>
			{

			});

			APIRequestStoryTalkGetInfo requestStoryTalkGetInfo = new APIRequestStoryTalkGetInfo();
			yield return APIAgent.Instance.AccessHidden<uStoryTalkGetInfo>(requestStoryTalkGetInfo, (uStoryTalkGetInfo res2) =>
			{

			}, (APIError e2) => 
			{

			});
		}
		else
		{
			yield break;
		}
	}
	
	/// <summary>
	/// Scans the master list linearly and returns the first row whose leading comma field, or whole
	/// TalkName, parses to id. For example, TalkName "57,a" matches id 57. A matching row with
	/// AlwaysFlg of 1 or more returns -1, and so does a scan with no match.
	/// </summary>
	Int32 GetStoryTalkId(int id)
	{
		List<StoryTalkData> list = masterDataManager.Instance.MasterStoryTalkDataList;
		
		foreach( StoryTalkData data in list ){
			var cols = data.TalkName.Split(',');
			int talkNo;
			int val = 0;
			
			int cnt = cols.Length;
			int colId = 0;
			if( 0 < cnt && Int32.TryParse(cols[ 0 ], out colId) && colId == id ){
				if (1 <= data.AlwaysFlg)
				{
					return -1;
				}
				return data.StoryTalkId;
			}
			else if( Int32.TryParse( data.TalkName, out talkNo) && talkNo == id) {
				if (1 <= data.AlwaysFlg)
				{
					return -1;
				}
				return data.StoryTalkId;
			}
		}
		
		
		return -1;
	}

	public override void OnClick_BackButton()
	{
		UISupporter.ReqScreenMyPage(null);
	}
	/// <summary>
	/// Without user progress, it opens the coming-soon dialog instead of switching to stage select.
	/// </summary>
	private void OnClick_StageList()
	{
		if (storyQuestTop.userStoryQuest == null)
		{
			// coming soonダイアログ
			var dialog = RsGUIManager.ReqDialog<UIDialogStoryCommingSoon>("Story/UIDialogStoryCommingSoon", true);
			StartCoroutine(dialog.SetDialogMaterial());
			dialog.Boot(null);
			return;
		}

		// とりあえずモジュールの移動
		RsUtil.StartCoroutineSafe(this, FadeIn(module, MODULE.STAGE_SELECT));
	}
	public void OnClick_Top()
	{
		// とりあえずモジュールの移動
		RsUtil.StartCoroutineSafe(this, FadeIn(module, MODULE.TOP));
	}
	private void OnClick_Npc()
	{
		// とりあえずモジュールの移動
		RsUtil.StartCoroutineSafe(this, FadeIn(module, MODULE.CHARACTER_LIST));
	}
	private void OnClick_Library()
	{
		// とりあえずモジュールの移動
		canvasNoahsMemoryTop.BootCategory();
		RsUtil.StartCoroutineSafe(this, FadeIn(module, MODULE.NOAHS_MEMORY));
	}
	/// <summary>
	/// Disables the quest button tween so repeated taps are blocked, and nothing here enables it
	/// again. The local npcId holds the area id and the local areaId holds the stage id. The
	/// mission starts directly if its priority is above 1 or the area's opening has been viewed.
	/// For example, priority 1 with openingFlg 0 plays the opening movie first.
	/// </summary>
	private void OnClick_Quest()
	{
		UISupporter.SetEnableButtonTween (goToQuestBtn, false);
		uStoryQuestUserTopProgressInfo info = storyQuestTop.userStoryQuest;
		int npcId = info.storyQuestAreaId;
		int areaId = info.storyQuestStageId;
		int missionId = info.storyQuestMissionId;
		int missionPriority = UIStory.GetMissionPriority (missionId);
		if (1 < missionPriority || true == IsOpeningViewed (npcId)) {
			UIStory.StartMission (missionId);
		}
		else {
			Debug.LogWarning("@@@@@ GotoNpcOpMovie : npcId = " + npcId + ", stageId = " + areaId);
			UIStory.GotoNpcOpMovie (npcId, areaId);
		}
	}
	/// <summary>
	/// Looks up the area's opening flag. A missing area logs an error and returns false, which
	/// sends OnClick_Quest to the movie route.
	/// </summary>
	bool IsOpeningViewed(int npcId)
	{
		int targetId = npcId;
		uStoryQuestTopAreaInfo data = storyQuestTop.areaList.Find(x => x.areaId == targetId);
		if (null == data)
		{
			LogHelper.LogError("no exist areaId = " + targetId + ", at SQ0001.areaList");
			return false;
		}
		return data.openingFlg > 0;
	}
	/// <summary>
	/// Fetches mission info for the current area and opens the back-number dialog only on success.
	/// On an error, no dialog opens.
	/// </summary>
	private void OnClick_BackNumber()
	{
		APIRequestStoryMissionInfo req = new APIRequestStoryMissionInfo();
		req.areaId = storyQuestTop.userStoryQuest.storyQuestAreaId;
		APIAgent.Instance.Access<uStoryQuestMissionInfo>(
			req,
			(res) =>
			{
				var dialog = RsGUIManager.ReqDialog<UIDialogStoryBackNumber>("Story/UIDialogStoryBackNumber", true);
				dialog.BootAsStory(storyQuestTop.userStoryQuest.storyQuestAreaId, storyQuestTop.userStoryQuest.storyQuestStageId, true);
			},
			(e) => { }
		);
	}

	private void OnClick_Reward()
	{
		// The stage id is what gets passed as the reward page's missionId.
		int missionId = storyQuestTop.userStoryQuest.storyQuestStageId;
		UIStory.OnClick_RewardWebView(missionId);
	}
	private void OnClick_Help()
	{
		UIDialogWebView.ShowDialog(
			"ヘルプ",
			"help/HelpView/?helpId=1&isWebViewLaunch=1&id=section10",
			UIDialog.CommandType.OK,
			null,
			UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,
			false,
			false
			);
	}

	/// <summary>
	/// Runs the talk, then fades to black over 1 second. It then sends, in one batch, the event
	/// end, a status refresh and the card list. On success it stores status 2 for the event and
	/// opens the clear-reward screen with the given card and a count of 1.
	/// </summary>
	private void StartTalkCharaEventEquip( 
		EventWork.TALK_EVENT EventId,
		string NaviCharaName, 
		string TalkId,
		int CardId,
		Action EndCallback = null )
	{
		int id = CardId;
		RsSingleton<TalkManager>.Instance.SetEventData( this.gameObject.transform, "evt_talk_chara_event_001" );
		RsSingleton<TalkManager>.Instance.StartTalk(
			TalkId, 
			(int x) => {
				RsGUIManager.CameraFadeBlackOut(1.0f, ()=>{
					List<APIRequestBase> requestList = new List<APIRequestBase>();
					APIRequestTutorialTalkEventEnd requestEnd = new APIRequestTutorialTalkEventEnd();
					// The event is sent as a single bit: an enum value of 3 becomes the mask 8.
					requestEnd.talkEventId = 1 << (int)EventId;
					requestList.Add(requestEnd);
					requestList.Add( new APIRequestTutorialTalkEventStatus() );
					requestList.Add( new APIRequestCardList() );
					APIAgent.Instance.Access<APIResponseTutorialTalkEventEnd>( requestList, (APIResponseTutorialTalkEventEnd res) => 
					{
						masterDataManager.Instance.SetTalkEventStatus( (int)EventId, 2 );
						
						Action<UIScreenStoryClearReward> OnActCallback = (screen) =>
						{
							// The clear-reward screen shows the talk's card with the story's area and stage.
							screen.Boot(storyQuestTop.userStoryQuest.storyQuestAreaId, storyQuestTop.userStoryQuest.storyQuestStageId, masterDataManager.eAssetCategory.CARD, id, 1);
							
						};
						RsGUIManager.ReqScreen<UIScreenStoryClearReward>("Story/UIScreenStoryClearReward", true, false, false, OnActCallback);
						
						
					}, (APIError error) =>
					{
						
					});
				}, false );
			},
			TalkCommand.POSITION.LOBBY,
			TalkManager.REMAIN_TYPE.RESET,
			true
		);
	}
}
