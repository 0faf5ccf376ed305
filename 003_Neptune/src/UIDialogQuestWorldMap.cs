/*
 * Shows the quest world map dialog. One icon per world is built from master data in
 * display-priority order, and each icon's widgets are appended to parallel lists that share that
 * order. Raid boss progress is requested before the job, material and raid counts are written. One
 * of the Boot methods runs before Init to set clearWorldId, nextWorldId and the play flags. Init
 * scrolls the icon strip to the focused world, OnShown starts the clear or open animation when
 * there is one, and drag events move the strip within a clamped horizontal range while the arrow
 * sprites are shown or hidden at its ends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MasterDataTable;
using UnityEngine;

public class UIDialogQuestWorldMap : UIDialog
{
	/// <summary>
	/// Worlds with an id above this threshold get the "Ikai" icon name, are tracked in
	/// anotherDimIconList and appear without the particle effect.
	/// </summary>
	private const int ANOTHER_DIM_BORDER_ID = 500;
	/// <summary>
	/// Strip X offset that Init uses when the focused world, or the world about to be revealed, has
	/// display priority 5.
	/// </summary>
	private const float ANOTHER_DIM_ICON_SCROOL_POSX = -314f;
	/// <summary>
	/// Strip X offset that Init uses for display priority 6 and above; the right arrow is hidden
	/// there.
	/// </summary>
	private const float LATTER_HALF_SCROOL_POSX = -618.2f;
	/// <summary>
	/// SetWorldIcon appends to this list and the per-world lists below in display-priority order,
	/// so index i refers to the same world in all of them.
	/// </summary>
	[SerializeField]
	private List<UICompositeToggle> worldCountToggle;

	[SerializeField]
	private List<UILabel> jobNumLabelList_NonMaterial;

	[SerializeField]
	private List<UILabel> jobNumLabelList;

	[SerializeField]
	private List<UILabel> raidKillNumLabelList_NonMaterial;

	[SerializeField]
	private List<UILabel> raidKillNumLabelList;

	[SerializeField]
	private List<UILabel> materialNumLabelList;

	[SerializeField]
	private List<UISprite> clearSpriteList;

	[SerializeField]
	private List<UITexture> textureWorldList;

	[SerializeField]
	private UICompositeToggle toggleWorld;

	[SerializeField]
	private UICompositeToggle toggleAnimationWorld;

	[SerializeField]
	private List<AnimationTransformController> controllerList;

	[SerializeField]
	private UICanvasWidgetBase canvasClear;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICompositeToggle toggleCloseButton;

	[SerializeField]
	private List<UISprite> worldClearSpriteList;

	[SerializeField]
	private List<UISprite> newIconList;

	[SerializeField]
	private AnimationTransformController appearAnimationController;

	[SerializeField]
	private AnimationTransform appearParticleTransform;

	[SerializeField]
	private AnimationTransform newIconTransform;

	[SerializeField]
	private AnimationTransform worldIconTransform;

	[SerializeField]
	private AnimationTransformController appearParticleController;

	[SerializeField]
	private GameObject openRoot;

	[SerializeField]
	private AnimationTransformController controllerOpenStart,controllerOpenEnd;

	/// <summary>
	/// World that Init focuses and PlayClear animates; whichever Boot method is called sets it.
	/// </summary>
	private int clearWorldId;

	/// <summary>
	/// World that PlayAppear reveals; a value above zero makes OnShown start Play.
	/// </summary>
	private int nextWorldId;

	private bool isPlayClear;

	private bool isPlayOpen;

	/// <summary>
	/// Loaded in Init; both of its arrays are indexed by display order, when icons are placed and
	/// again in PlayAppear.
	/// </summary>
	private APISimpleWorldIconPosition worldIconPosition;

	/// <summary>
	/// Textures of worlds with ids above 500, hidden before the dialog leaves the map.
	/// </summary>
	private List<UITexture> anotherDimIconList = new List<UITexture>();

	/// <summary>
	/// Set by Boot when UISupporter reports that the world count is stopped; PlayClear then shows
	/// the all-clear dialog instead of revealing a next world.
	/// </summary>
	private bool isWorldCountStop;

	/// <summary>
	/// Makes Init skip enabling the clear animation controllers; Init clears it again at its end.
	/// </summary>
	private bool isBootNormal;

	/// <summary>
	/// Signed drag range measured from the strip's starting position; Update orders the two bounds,
	/// so either sign works.
	/// </summary>
	[SerializeField]
	private float m_MovementDistance;

	[SerializeField]
	private float m_MovementTime = 0.5f;

	[SerializeField]
	private GameObject ScrollObj;

	[SerializeField]
	private UISprite spriteLeftArrow;

	[SerializeField]
	private UISprite spriteRightArrow;

	private bool m_IsChanged;

	private Vector3 m_DefaultPos;

	private bool m_IsMoving;

	/// <summary>
	/// Drag delta in UIRoot units; the next Update consumes it and sets it back to zero.
	/// </summary>
	private Vector2 m_DragMovementDelta;

	private iTween m_Tween;

	private UIRoot m_UIRoot;

	/// <summary>
	/// Records only the cleared world. nextWorldId and isWorldCountStop keep their current values,
	/// so on a new dialog OnShown starts no animation.
	/// </summary>
	public void BootAsClear(int clearWorldId)
	{
		this.clearWorldId = clearWorldId;
	}

	/// <summary>
	/// When the count is stopped or a next world exists, the close button stays disabled until
	/// PlayClear or PlayOpen enables it after the animation. With no next world (id 0 or below) it
	/// is enabled at once.
	/// </summary>
	private void Boot(int clearWorldId, int nextWorldId)
	{
		this.clearWorldId = clearWorldId;
		this.nextWorldId = nextWorldId;
		if (UISupporter.IsWorldCountStop())
		{
			isWorldCountStop = true;
			toggleCloseButton.booleanValue = false;
		}
		else
		{
			toggleCloseButton.booleanValue = this.nextWorldId <= 0;
		}
	}

	public void BootAsClear(int clearWorldId, int nextWorldId)
	{
		isPlayClear = true;
		Boot(clearWorldId, nextWorldId);
	}

	/// <summary>
	/// Asks UISupporter for the world after nowWorldId so that PlayOpen can reveal it.
	/// </summary>
	public void BootAsOpen(int nowWorldId)
	{
		isPlayOpen = true;
		int nextWorldId = UISupporter.GetNextWorldId(nowWorldId);
		Boot(nowWorldId, nextWorldId);
	}

	/// <summary>
	/// Focuses whichever of the requested world and the latest world has the higher
	/// displayPriority, and ties go to the latest world. For example, a requested world at priority
	/// 3 and a latest world at priority 5 focus the latest world.
	/// </summary>
	public void BootNormal(int worldId)
	{
		uWorldListData worldListDataForWorldId = UISupporter.GetWorldListDataForWorldId(worldId);
		uWorldListData worldListDataForWorldId2 = UISupporter.GetWorldListDataForWorldId(UISupporter.GetLatestWorldId());
		int worldId2 = ((worldListDataForWorldId.displayPriority <= worldListDataForWorldId2.displayPriority) ? worldListDataForWorldId2.worldId : worldListDataForWorldId.worldId);
		clearWorldId = worldId2;
		isBootNormal = true;
	}

	/// <summary>
	/// Adds one RaidbossId per area across all worlds, in world and area order, keeping repeated
	/// ids and ids of zero as they are.
	/// </summary>
	private List<int> GetRaidbossIdList(List<uWorldListData> worldList)
	{
		List<int> raidbossIds = new List<int>();
		foreach (uWorldListData world in worldList)
		{
			foreach (uAreaListData area in world.areaList)
			{
				raidbossIds.Add(area.RaidbossId);
			}
		}
		return raidbossIds;
	}

	/// <summary>
	/// Creates one icon per world under ScrollObj and waits for each icon's setup coroutine before
	/// wiring it, so icons are registered strictly in list order.
	/// </summary>
	public IEnumerator SetWorldIcon(List<uWorldListData> worldList)
	{
		for (int i = 0; i < worldList.Count; i++)
		{
			UIPartsQuestWorldIcon worldIcon = RsGUIManager.CreateUI<UIPartsQuestWorldIcon>("Quest/UIPartsQuestWorldIcon", ScrollObj.gameObject, true);
			yield return StartCoroutine(worldIcon.SetUpWorldIcons(worldList[i].worldId > 500, worldList[i].worldId));
			worldIcon.callback = OnClick_World;
			string iconName = "World_";
			// Ids up to 500 are formatted with two digits, so id 7 gives World_07; every higher id
			// gives World_Ikai.
			iconName = ((worldList[i].worldId <= 500) ? (iconName + string.Empty + $"{worldList[i].worldId:D2}") : (iconName + "Ikai"));
			worldIcon.name = iconName;
			// The position arrays need at least worldList.Count entries, or this indexing throws.
			worldIcon.transform.localPosition = new Vector3(worldIconPosition.positionXArray[i], worldIconPosition.positionYArray[i], 0f);
			worldCountToggle.Add(worldIcon.toggleWorldCount);
			jobNumLabelList_NonMaterial.Add(worldIcon.labelJobCountNonMat);
			jobNumLabelList.Add(worldIcon.labelJobCount);
			raidKillNumLabelList_NonMaterial.Add(worldIcon.labelRaidCountNonMat);
			raidKillNumLabelList.Add(worldIcon.labelRaidCount);
			materialNumLabelList.Add(worldIcon.labelMaterialCount);
			clearSpriteList.Add(worldIcon.worldClearIconSprite);
			textureWorldList.Add(worldIcon.textureWorldIcon);
			controllerList.Add(worldIcon.clearAnimationController);
			// The same clear sprite goes into both clearSpriteList and worldClearSpriteList.
			worldClearSpriteList.Add(worldIcon.worldClearIconSprite);
			newIconList.Add(worldIcon.newWorldIconSprite);
			if (worldList[i].worldId > 500)
			{
				anotherDimIconList.Add(worldIcon.textureWorldIcon);
			}
            // Registers the world texture as the next entry of toggleWorld, in the same order as
            // the lists above.
            UICompositeToggle.ToggleData togData = new UICompositeToggle.ToggleData();
            togData.gameObject = worldIcon.textureWorldIcon.gameObject;
            toggleWorld.AddToggleList(togData);
		}
		// Resets the toggle to 0 once every entry exists; Init then sets it to the focused world's
		// displayPriority.
		toggleWorld.SetCountValue(0);
	}

	/// <summary>
	/// The icons must exist before counts are written, and the raid progress request is awaited
	/// before UpdateJobMaterial reads raid boss progress from masterDataManager.
	/// </summary>
	protected override IEnumerator Init()
	{
		// Sorted copy, so list index i matches the display order that the rest of this dialog
		// uses.
		List<uWorldListData> worldList = masterDataManager.Instance.UserWorldQuestList.worldList.ToArray().OrderBy((uWorldListData x) => x.displayPriority).ToList();
		worldIconPosition = UISupporter.GetSimpleJson<APISimpleWorldIconPosition>("WORLD_ICON_POSITION");
		yield return StartCoroutine(SetWorldIcon(worldList));
		List<int> raidIdList = GetRaidbossIdList(worldList);
		APIRequestRaidbossProgress request = new APIRequestRaidbossProgress();
		request.raidbossIds = new List<object>();
		foreach (int id in raidIdList)
		{
			request.raidbossIds.Add(id);
		}
		// Both callbacks are empty; the coroutine only waits for the request to finish.
		yield return APIAgent.Instance.AccessHidden<uUserRaidbossProgress>(request, delegate
		{
		}, delegate
		{
		});
		canvas.CanvasIn();
		openRoot.SetActive(false);
		// Arrows for the strip at its start position, with left hidden and right shown; the
		// priority checks below can override them.
		if ((bool)spriteLeftArrow)
		{
			spriteLeftArrow.gameObject.SetActive(false);
		}
		if ((bool)spriteRightArrow)
		{
			spriteRightArrow.gameObject.SetActive(true);
		}
		if (!isBootNormal)
		{
			for (int k = 0; k < controllerList.Count; k++)
			{
				// Enables at most the controller at index clearWorldId - 1, and only when that
				// world's achievementFlg is set; this index comes from the world id, not from the
				// display order.
				bool active = clearWorldId - 1 == k && UISupporter.GetWorldListDataForWorldId(clearWorldId) != null && UISupporter.GetWorldListDataForWorldId(clearWorldId).achievementFlg;
				controllerList[k].gameObject.SetActive(active);
			}
		}
		uWorldListData worldData = UISupporter.GetWorldListDataForWorldId(clearWorldId);
		// The lookup result is dereferenced without a check, so clearWorldId must name a world in
		// the user's list.
		toggleWorld.countValue = worldData.displayPriority;
		toggleAnimationWorld.countValue = worldData.displayPriority;
		Vector3 pos = Vector3.zero;
		// Priority 5 scrolls partway and shows both arrows. Priority 6 or above scrolls to the far
		// end and hides the right arrow. Lower priorities stay at the start unless a clear or open
		// animation will reveal a world at priority 5.
		if (worldData.displayPriority == 5)
		{
			pos.x = -314f;
			ScrollObj.transform.localPosition = pos;
			spriteLeftArrow.gameObject.SetActive(true);
			spriteRightArrow.gameObject.SetActive(true);
		}
		else if (worldData.displayPriority >= 6)
		{
			pos.x = -618.2f;
			ScrollObj.transform.localPosition = pos;
			spriteLeftArrow.gameObject.SetActive(true);
			spriteRightArrow.gameObject.SetActive(false);
		}
		else
		{
			if (isPlayClear || isPlayOpen)
			{
				if (UISupporter.GetWorldListDataForWorldId(nextWorldId).displayPriority == 5)
				{
					pos.x = -314f;
					ScrollObj.transform.localPosition = pos;
					spriteLeftArrow.gameObject.SetActive(true);
					spriteRightArrow.gameObject.SetActive(true);
				}
			}
		}
		UpdateJobMaterial();
		isBootNormal = false;
	}

	private bool IsExistRaidboss(uAreaListData uAreaData)
	{
		return uAreaData.RaidbossId > 0;
	}

	/// <summary>
	/// A boss counts as cleared once its win count reaches RaidbossMaxLevel; with a max level of 3,
	/// a winCount of 3 is cleared and 2 is not. A missing progress record or missing master data
	/// gives false.
	/// </summary>
	private bool IsRaidbossClear(uAreaListData uAreaData)
	{
		uRaidbossProgressData uRaidbossProgressData = masterDataManager.Instance.UserRaidbossProgress.raidbossProgressData.Find((uRaidbossProgressData x) => x.raidbossId == uAreaData.RaidbossId);
		if (uRaidbossProgressData != null)
		{
			RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(uAreaData.RaidbossId);
			if (raidbossData == null)
			{
				Debug.LogWarning("illigal no raidboss data, raidbossId = " + uAreaData.RaidbossId);
				return false;
			}
			return uRaidbossProgressData.winCount >= raidbossData.RaidbossMaxLevel;
		}
		return false;
	}

	/// <summary>
	/// Areas whose clear reward is a JOB or an ABILITY are counted toward the job or material
	/// totals, and achievementFlg adds to the cleared counts. Areas with other reward categories
	/// still count their raid boss, while areas with no reward are skipped entirely, raid boss
	/// included.
	/// </summary>
	private void UpdateJobMaterial()
	{
		List<uWorldListData> worlds = masterDataManager.Instance.UserWorldQuestList.worldList.ToArray().OrderBy((uWorldListData x) => x.displayPriority).ToList();
		for (int i = 0; i < worlds.Count; i++)
		{
			int jobClearNum = 0;
			int jobNum = 0;
			int materialClearNum = 0;
			int materialNum = 0;
			int raidKillNum = 0;
			int raidNum = 0;
			foreach (uAreaListData areaList in worlds[i].areaList)
			{
				ExtendRewardData worldAreaClearReward = UISupporter.GetWorldAreaClearReward(areaList.worldAreaId);
				if (worldAreaClearReward == null)
				{
					continue;
				}
				switch (worldAreaClearReward.AssetCategoryId)
				{
				case masterDataManager.eAssetCategory.JOB:
					jobNum++;
					if (areaList.achievementFlg)
					{
						jobClearNum++;
					}
					break;
				case masterDataManager.eAssetCategory.ABILITY:
					materialNum++;
					if (areaList.achievementFlg)
					{
						materialClearNum++;
					}
					break;
				}
				if (IsExistRaidboss(areaList))
				{
					raidNum++;
					if (IsRaidbossClear(areaList))
					{
						raidKillNum++;
					}
				}
			}
			// During a clear animation the just-cleared world's mark starts hidden so that
			// PlayClear can reveal it.
			if (isPlayClear && worlds[i].worldId == clearWorldId)
			{
				clearSpriteList[i].gameObject.SetActive(false);
			}
			else
			{
				clearSpriteList[i].gameObject.SetActive(UISupporter.IsWorldClear(worlds[i].worldId));
			}
			newIconList[i].gameObject.SetActive(UISupporter.IsNewWorld(worlds[i].worldId));
			// Worlds without material areas use the NonMaterial labels. For example, 2 of 3 job
			// areas cleared shows "2/3", with the cleared count wrapped in an NGUI colour tag.
			worldCountToggle[i].SetBooleanValue(materialNum == 0);
			if (materialNum == 0)
			{
				jobNumLabelList_NonMaterial[i].text = "[ffcc00]" + jobClearNum + "[-]/" + jobNum;
				raidKillNumLabelList_NonMaterial[i].text = "[ffcc00]" + raidKillNum + "[-]/" + raidNum;
			}
			else
			{
				jobNumLabelList[i].text = "[ffcc00]" + jobClearNum + "[-]/" + jobNum;
				materialNumLabelList[i].text = "[ffcc00]" + materialClearNum + "[-]/" + materialNum;
				raidKillNumLabelList[i].text = "[ffcc00]" + raidKillNum + "[-]/" + raidNum;
			}
		}
	}

	protected override void OnShown()
	{
		base.OnShown();
		// Particle effects under each clear sprite that is active at this point have emission
		// switched on.
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		Debug.LogWarning((object)("@@@@@ OK1 : " + nextWorldId + ", isWorldCountStop = " + isWorldCountStop));
		// A next world or a stopped world count means there is an animation to play. Otherwise any
		// auto play is finished here, because no animation will finish it.
		if (nextWorldId > 0 || isWorldCountStop)
		{
			Debug.LogWarning((object)"@@@@@ OK2");
			RsUtil.StartCoroutineSafe(this, Play());
		}
		else if (RsSingleton<UISupporter>.Instance.IsAutoPlay())
		{
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		}
		for (int i = 0; i < worldClearSpriteList.Count; i++)
		{
			if (worldClearSpriteList[i].gameObject.activeSelf)
			{
				ParticleActivation componentInChildren = worldClearSpriteList[i].gameObject.GetComponentInChildren<ParticleActivation>();
				if (!(componentInChildren == null))
				{
					componentInChildren.enableEmissionOnStart = true;
					ParticleSystem[] componentsInChildren = componentInChildren.gameObject.GetComponentsInChildren<ParticleSystem>();
					foreach (ParticleSystem particleSystem in componentsInChildren)
					{
						particleSystem.enableEmission = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts PlayOpen after BootAsOpen and PlayClear otherwise, and does not wait for the chosen
	/// coroutine.
	/// </summary>
	private IEnumerator Play()
	{
		int nowActiveNum = toggleWorld.countValue;
		Debug.LogWarning((object)"@@@@@ Play : OK1");
		if (!isPlayOpen)
		{
			Debug.LogWarning((object)"@@@@@ Play : OK2");
			RsUtil.StartCoroutineSafe(this, PlayClear(nextWorldId));
		}
		else
		{
			Debug.LogWarning((object)"@@@@@ Play : OK3");
			RsUtil.StartCoroutineSafe(this, PlayOpen(nextWorldId));
		}
		yield return null;
	}

	/// <summary>
	/// The slot comes from displayPriority minus one, so priority 4 uses slot 3. After the first
	/// controller's CallBackTime it either shows the all-clear dialog or plays the opening and the
	/// next world's appearance, and both paths enable the close button at the end.
	/// </summary>
	private IEnumerator PlayClear(int nextWorldId)
	{
		int clearIndex = UISupporter.GetWorldListDataForWorldId(clearWorldId).displayPriority - 1;
		clearSpriteList[clearIndex].gameObject.SetActive(true);
		if (!controllerList[clearIndex].gameObject.activeSelf)
		{
			controllerList[clearIndex].gameObject.SetActive(true);
		}
		controllerList[clearIndex].AnimationSequence();
		yield return new WaitForSeconds(controllerList[0].CallBackTime);
		if (isWorldCountStop)
		{
			RsGUIManager.ReqDialog<UIDialogQuestAllClear>("QuestUI/UIDialogQuestAllClear");
			toggleCloseButton.booleanValue = true;
		}
		else
		{
			yield return RsUtil.StartCoroutineSafe(this, PlayOp());
			yield return RsUtil.StartCoroutineSafe(this, PlayAppear(nextWorldId));
			if (RsSingleton<UISupporter>.Instance.IsAutoPlay())
			{
				RsSingleton<UISupporter>.Instance.FinishAutoPlay();
			}
			toggleCloseButton.booleanValue = true;
		}
	}

	/// <summary>
	/// Same ending as the normal path of PlayClear, without the clear animation.
	/// </summary>
	private IEnumerator PlayOpen(int nextWorldId)
	{
		yield return RsUtil.StartCoroutineSafe(this, PlayOp());
		yield return RsUtil.StartCoroutineSafe(this, PlayAppear(nextWorldId));
		if (RsSingleton<UISupporter>.Instance.IsAutoPlay())
		{
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		}
		toggleCloseButton.booleanValue = true;
	}

	/// <summary>
	/// Waits only for the start controller's callback time, but for the end controller's full Time,
	/// before hiding openRoot again.
	/// </summary>
	private IEnumerator PlayOp()
	{
		openRoot.SetActive(true);
		controllerOpenStart.AnimationSequence();
		yield return new WaitForSeconds(controllerOpenStart.CallBackTime);
		controllerOpenEnd.AnimationSequence();
		yield return new WaitForSeconds(controllerOpenEnd.Time);
		openRoot.SetActive(false);
	}

	/// <summary>
	/// Moves the appear particle to the next world's icon position and points the shared animation
	/// transforms at that world's new icon and texture, then starts the sequence, shows the texture
	/// and waits a fixed 3 seconds.
	/// </summary>
	private IEnumerator PlayAppear(int nextWorld)
	{
		uWorldListData world = UISupporter.GetWorldListDataForWorldId(nextWorldId);
		int index = world.displayPriority - 2;
		Vector3 vec = Vector3.zero;
		vec.x = worldIconPosition.positionXArray[world.displayPriority - 1];
		vec.y = worldIconPosition.positionYArray[world.displayPriority - 1];
		appearParticleController.transform.localPosition = vec;
		newIconTransform.data.ActiveGameObject = newIconList[world.displayPriority - 1].gameObject;
		worldIconTransform.data.AlphaGameObject = textureWorldList[world.displayPriority - 1].gameObject;
		if (world.worldId > 500)
		{
			appearParticleTransform.gameObject.SetActive(false);
		}
		appearAnimationController.AnimationSequence();
		textureWorldList[world.displayPriority - 1].gameObject.SetActive(true);
		yield return new WaitForSeconds(3f);
	}

	/// <summary>
	/// Records the chosen world in questWork, shows the loading dialog and then opens the world
	/// quest list screen. For a new world, the opening-movie and movie-list requests go first and
	/// the screen opens in their success callback; the failure callback is empty.
	/// </summary>
	private void OnClick_World(int val)
	{
		int target = val;
		// Find returns null for an unknown id and the next line dereferences the result, so val
		// must be a world id in the user's list.
		uWorldListData uWorldListData = masterDataManager.Instance.UserWorldQuestList.worldList.Find((uWorldListData x) => x.worldId == target);
		masterDataManager.questWork.SelectWorldType = (int)uWorldListData.displayData1;
		masterDataManager.questWork.SelectWorldId = uWorldListData.worldId;
		UIDialogLoadingConnect.ShowDialog();
		if (UISupporter.IsNewWorld(target))
		{
			List<APIRequestBase> requestList = new List<APIRequestBase>();
			APIRequestWorldQuestMovie aPIRequestWorldQuestMovie = new APIRequestWorldQuestMovie();
			aPIRequestWorldQuestMovie.worldMovieId = UISupporter.GetWorldOpMovieId(target);
			requestList.Add(aPIRequestWorldQuestMovie);
			requestList.Add(new APIRequestWorldQuestMovieList());
			APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, delegate
			{
				foreach (UITexture anotherDimIcon in anotherDimIconList)
				{
					anotherDimIcon.gameObject.SetActive(false);
				}
				RsGUIManager.ReqScreen<UIScreenResetWorldQuestList>("UIScreenResetWorldQuestList", true, false, true, delegate
				{
				});
			}, delegate
			{
			});
		}
		else
		{
			foreach (UITexture anotherDimIcon in anotherDimIconList)
			{
				anotherDimIcon.gameObject.SetActive(false);
			}
			RsGUIManager.ReqScreen<UIScreenResetWorldQuestList>("UIScreenResetWorldQuestList", true, false, true, delegate
			{
			});
		}
	}

	/// <summary>
	/// Hides the textures of worlds above id 500 before going back.
	/// </summary>
	private void OnClick_ReturnQuestList()
	{
		foreach (UITexture anotherDimIcon in anotherDimIconList)
		{
			anotherDimIcon.gameObject.SetActive(false);
		}
		OnClick_BackButton();
	}

	public float MovementDistance
	{
		get
		{
			return m_MovementDistance;
		}
		set
		{
			m_MovementDistance = value;
		}
	}

	public float MovementTime
	{
		get
		{
			return m_MovementTime;
		}
		set
		{
			m_MovementTime = value;
		}
	}

	/// <summary>
	/// Captures the strip position as the origin of the drag range and caches the UIRoot that is
	/// used to scale drag deltas.
	/// </summary>
	private void Start()
	{
		m_DefaultPos = ScrollObj.transform.localPosition;
		m_IsMoving = false;
		m_UIRoot = NGUITools.FindInParents<UIRoot>(base.gameObject.transform);
	}

	/// <summary>
	/// While dragging, applies the stored delta once per frame, clamped between the origin and the
	/// origin plus m_MovementDistance. With origin 0 and distance -618.2, the strip stays within
	/// -618.2 to 0: at -618.2 only the left arrow shows, at 0 only the right, and in between both
	/// show.
	/// </summary>
	private void Update()
	{
		if (!m_IsMoving)
		{
			return;
		}
		Vector3 localPosition = ScrollObj.transform.localPosition;
		float minX;
		float maxX;
		if (m_DefaultPos.x < m_DefaultPos.x + m_MovementDistance)
		{
			minX = m_DefaultPos.x;
			maxX = m_DefaultPos.x + m_MovementDistance;
		}
		else
		{
			minX = m_DefaultPos.x + m_MovementDistance;
			maxX = m_DefaultPos.x;
		}
		localPosition.x = Mathf.Clamp(localPosition.x + m_DragMovementDelta.x, minX, maxX);
		if (localPosition.x <= minX)
		{
			if ((bool)spriteLeftArrow && !spriteLeftArrow.gameObject.activeInHierarchy)
			{
				spriteLeftArrow.gameObject.SetActive(true);
			}
			if ((bool)spriteRightArrow && spriteRightArrow.gameObject.activeInHierarchy)
			{
				spriteRightArrow.gameObject.SetActive(false);
			}
		}
		else if (localPosition.x >= maxX)
		{
			if ((bool)spriteLeftArrow && spriteLeftArrow.gameObject.activeInHierarchy)
			{
				spriteLeftArrow.gameObject.SetActive(false);
			}
			if ((bool)spriteRightArrow && !spriteRightArrow.gameObject.activeInHierarchy)
			{
				spriteRightArrow.gameObject.SetActive(true);
			}
		}
		else
		{
			if ((bool)spriteLeftArrow && !spriteLeftArrow.gameObject.activeInHierarchy)
			{
				spriteLeftArrow.gameObject.SetActive(true);
			}
			if ((bool)spriteRightArrow && !spriteRightArrow.gameObject.activeInHierarchy)
			{
				spriteRightArrow.gameObject.SetActive(true);
			}
		}
		ScrollObj.transform.localPosition = localPosition;
		// Set back to zero so that a frame without a new drag event does not move the strip again.
		m_DragMovementDelta = Vector2.zero;
	}

	private void OnDrag(Vector2 Delta)
	{
		// Without a UIRoot, drags are ignored; otherwise the raw delta is scaled by
		// pixelSizeAdjustment.
		if (!(m_UIRoot == null))
		{
			m_DragMovementDelta = Delta * m_UIRoot.pixelSizeAdjustment;
			m_IsMoving = true;
			m_IsChanged = false;
		}
	}

	/// <summary>
	/// Stops Update from applying deltas, so the strip stays where the drag left it.
	/// </summary>
	private void OnDragEnd()
	{
		m_IsMoving = false;
		m_IsChanged = true;
	}
}
