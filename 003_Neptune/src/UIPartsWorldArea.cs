/*
 * Drives the area list page of the world quest screen. SetList finds the selected world in
 * rootObj's world list, caches the slide positions of the surrounding objects, runs the area setup
 * coroutine and then shows the tutorial talk. PlayAfterSetList then slides the rows in, scrolls to
 * a just-cleared area, plays its clear or unlock effects, and scrolls to the first area not yet
 * achieved. Click handlers write the chosen area into masterDataManager.questWork before they
 * switch to the stage page or open a dialog. m_areaList is shared by these steps: CenterOn,
 * PlayClearEffect and PlayAfterSetList only search it, so the setup must fill it before the
 * post-animation steps run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Chopin;

public partial class UIPartsWorldArea : UIPartsQuestBase {
	#region Properties
	[SerializeField] UIScrollView			scrollAreaList;							//@TUNE
	[SerializeField] UITable				tableAreaList;							//@TUNE
	/// <summary>
	/// Objects slid along with the table rows. SwitchOut moves these before-objects first, then the
	/// table rows, then the after-objects.
	/// </summary>
	[SerializeField] List<GameObject>		questSlideBefore;						//@TUNE
	[SerializeField] List<GameObject>		questSlideAfter;						//@TUNE
	[SerializeField] UIScreenWorldQuestList rootObj;								//@TUNE
	[SerializeField] RsUICenterOnChild		centerOnChild;							//@TUNE
	[SerializeField] private GameObject anchorBottom = null;						//@TUNE
	/// <summary>
	/// Filled only while null, on the first SetList call, and kept for all later calls. Only local
	/// x and y are stored.
	/// </summary>
	private List<Vector2> posSlideBefore = null;
	private List<Vector2> posSlideAfter = null;
	/// <summary>
	/// Replaced with an empty dictionary at the start of every SetList.
	/// </summary>
	private Dictionary<int, UIPartsWorldAreaListItem> dicAreaParts = null;
	private uWorldListData uWorldData = null;

	[HideInInspector]
	public UIScreenWorldQuestList worldQuestList;                                   //設定は外部 ( UIPartsWorldList or UIWindowQuestClear )
	#endregion Properties

	/// <summary>
	/// Cleared at the start of SetList. The shown code never sets it back to true.
	/// </summary>
	public bool IsCompSet = false;
	public bool IsNowClear = false;

	private List<UIPartsWorldAreaListItem>	m_areaList	= new List<UIPartsWorldAreaListItem>();		// エリアパーツリスト
	private List<int>						m_areaIdList= new List<int>();		// エリアIDリスト
	private float gridHeight = -160.0f;
	private GameObject m_goTalkMain;
	/// <summary>
	/// Height of anchorWidget as recorded at the end of CenterOn. Update treats a value of zero as
	/// "not watching".
	/// </summary>
	private float anchorWidgetSizeY;
	/// <summary>
	/// Set to true when a locked area is clicked. DelayReposition reads it to play the cursor
	/// sound.
	/// </summary>
	private bool IsLocked;
	private UIWidget anchorWidget;

	#region UI

	//---------------------------------------------------------------------
	// セットリスト
	//---------------------------------------------------------------------
	public override IEnumerator SetList(bool toRightPage, bool isNoTime)
	{
		// Restarts the shared stopwatch and zeroes the running total, so the timing of this page's
		// setup starts from zero.
		masterDataManager.Instance.stopwatch.Reset();
		masterDataManager.Instance.stopwatch.Start();
		masterDataManager.Instance.prevTotalTime = 0;

		Debug.Log(">@>@>@>@> UIPartsQuestArea - SetList");

		IsCompSet = false;

		// AreaListになるとIDが変わるためDictionaryに置き換え
		//変数の初期化
		dicAreaParts = new Dictionary<int, UIPartsWorldAreaListItem>();

		//ワールドのタップやコチラから、アニメーションようの座標
		if(posSlideBefore == null)
		{
			// Only x and y are copied, so any z offset of these objects is dropped.
			posSlideBefore = new List<Vector2>();
			foreach(GameObject x in questSlideBefore) {
				Vector2 vec2 = new Vector2();
				vec2.x = x.transform.localPosition.x;
				vec2.y = x.transform.localPosition.y;
				posSlideBefore.Add(vec2);
			}
		}

		if(posSlideAfter == null)
		{
			posSlideAfter = new List<Vector2>();
			foreach(GameObject x in questSlideAfter) {
				Vector2 vec2 = new Vector2();
				vec2.x = x.transform.localPosition.x;
				vec2.y = x.transform.localPosition.y;
				posSlideAfter.Add(vec2);
			}
		}

		//ワールドのデータを取得
		uWorldListData worldData = null;
		// Takes the first world whose worldId matches SelectWorldId. If none matches, the
		// coroutine logs a warning and ends before the area setup and the tutorial check.
		foreach (uWorldListData data in rootObj.UserWorldQuestList.worldList) {
			if (data.worldId == masterDataManager.questWork.SelectWorldId) {
				worldData = data;
				break;
			} 
		}
		if (worldData != null) {
			uWorldData = worldData;
		} else {
			//安全対策としてデータがとれなかったときに警告
			Debug.LogWarning ("@@@ worldData NullError!!! masterDataManager.questWork.SelectWorldId = " + masterDataManager.questWork.SelectWorldId);
			yield break;
		}

		//エリアのセットアップ
		yield return RsUtil.StartCoroutineSafe (this, co_SetAreaList (toRightPage, isNoTime));

		//チュートリアル表示確認
		DispTalkTutorial(true);
	}
	
	//---------------------------------------------------------------------
	// アニメーション後にセットリスト
	//---------------------------------------------------------------------
	public override IEnumerator PlayAfterSetList()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay ();

		// クリアモーション
		int timecnt = 0;
		// timecnt is increased before each call, so the rows get indexes 1, 2, 3 and so on. With 5
		// rows the wait is computed for index 6, one step after the last row.
		foreach(Transform questObj in tableAreaList.GetChildList())
		{
			SlideIn(questObj.gameObject, ++timecnt, false, false);
		}

		yield return new WaitForSeconds(GetWaitTime(timecnt + 1, false));			// ウェイト時間取得

		// Only area and world clears scroll to the cleared area first. Other clear types skip
		// straight to the effect check.
		switch(rootObj.clearType)
		{
			case UIScreenWorldQuestList.CLEAR_TYPE.AREA:
			case UIScreenWorldQuestList.CLEAR_TYPE.WORLD:
				yield return RsUtil.StartCoroutineSafe(this, CenterOn(rootObj.clearAreaId));
				break;
			default:
				break;
		}

		// A positive clearAreaId means a clear is pending and its effect is played. Otherwise the
		// clear state on rootObj is reset.
		if (rootObj.clearAreaId > 0) {
			yield return RsUtil.StartCoroutineSafe (this, PlayClearEffect(rootObj.clearType, rootObj.clearAreaId));
		} else {
			rootObj.ResetClear ();
		}

		//次のエリアへ誘導する
		UIPartsWorldAreaListItem nextParts = m_areaList.Find ((UIPartsWorldAreaListItem x) => {
			return !x.uAreaData.achievementFlg;
		});
		if (nextParts != null) {
			yield return RsUtil.StartCoroutineSafe (this, CenterOn (nextParts.GetAreaId ()));
		}

		// Turned off after the guided scrolls so the centring component stops pulling the list
		// while the player scrolls.
		centerOnChild.enabled = false;

		RsSingleton<UISupporter>.Instance.FinishAutoPlay ();
	}

	private IEnumerator CenterOn(int areaId) {
		// If the area is not found, index stays at 0 and is handled like the first row. Rows at
		// indexes 0 to 3 are never centred; for example index 3 returns at once, while index 4
		// scrolls.
		int index = 0;
		for (int i = 0; i < m_areaList.Count; i++) {
			if (m_areaList [i].uAreaData.worldAreaId == areaId) {
				index = i;
				break;
			}
		}
		if (index <= 3)yield break;

		var parts = m_areaList [index];
		centerOnChild.enabled = true;
		centerOnChild.CenterOn(parts.transform);
		// Gives the centring scroll one second before the anchors are attached to the row's moved
		// position.
		yield return new WaitForSeconds(1.0f);

		//アンカー設定（最終EventはAnchorなし）
		if(anchorWidget != null){
			anchorWidget.bottomAnchor.target = anchorBottom.transform;
			anchorWidget.topAnchor.target = m_areaList [index].transform;
			anchorWidget.ResetAnchors ();
			anchorWidget.UpdateAnchors ();

			yield return null;

			anchorWidgetSizeY = anchorWidget.height;
		}
	}


	private void Update()
	{
		//Eventロック成功時のBay消し
		if (anchorWidget != null && anchorWidgetSizeY > 0 && anchorWidget.height != anchorWidgetSizeY) {
			anchorWidget.gameObject.SetActive (false);
			anchorWidgetSizeY = 0;
		}
	}

	//---------------------------------------------------------------------
	// スライドイン
	//---------------------------------------------------------------------
	public override IEnumerator SwitchIn(bool toRightPage, bool isNoTime)
	{
		// The isNoTime argument is ignored here, and the base slide always runs with false.
		yield return RsUtil.StartCoroutineSafe (this, base.SwitchIn (toRightPage, false));
	}

	//---------------------------------------------------------------------
	// スライドアウト
	//---------------------------------------------------------------------
	public override IEnumerator SwitchOut(bool toRightPage, bool isNoTime)
	{
		List<GameObject> objList = new List<GameObject>();
		objList.AddRange(questSlideBefore);

		foreach (Transform obj in tableAreaList.GetChildList())
		{
			objList.Add(obj.gameObject);
		}

		objList.AddRange(questSlideAfter);
		
		yield return RsUtil.StartCoroutineSafe(this, SwitchOut(objList, toRightPage, isNoTime));
	}
	#endregion UI

	#region Public

	///<summary>
	///リストを取得
	///</summary>
	public List<GameObject> GetAreaList()
	{
		List<GameObject> objList = new List<GameObject>();
		foreach (Transform questObj in tableAreaList.GetChildList())
		{
			objList.Add(questObj.gameObject);
		}
		return objList;
	}

	///<summary>
	///リストのY座標を取得
	///</summary>
	public List<float> GetAreaYList()
	{
		List<float> posList = new List<float>();
		foreach (Transform questObj in tableAreaList.GetChildList())
		{
			posList.Add(questObj.localPosition.y);
		}
		return posList;
	}

	#endregion Public
	
	#region データ作成用コルーチン
	/// <summary>
	/// Sorts the table children by name in descending order, then moves each one to the last
	/// sibling slot in that order. The siblings therefore end up in the sorted order: B, A, C
	/// becomes C, B, A.
	/// </summary>
	private IEnumerator DelayReposition(bool toRightPage, bool isNoTime)
	{
		List<Transform> objList = new List<Transform>();
		int childCount = tableAreaList.transform.childCount;
		for (int i = 0; i < childCount; ++i)
			objList.Add(tableAreaList.transform.transform.GetChild(i));

		objList.Sort((Transform obj1, Transform obj2) => {
			return string.Compare(obj2.name, obj1.name);
		});

		foreach (Transform obj in objList) {
			obj.SetSiblingIndex(childCount - 1);
		}

		LogHelper.Log("drararen_log @@@@@ Reposition");
		// The table is flagged and then repositioned one frame later, after the scroll view has
		// been reset, and the page is marked initialized in between.
		tableAreaList.repositionNow = true;
		yield return null;
		scrollAreaList.ResetPosition();
		IsInitialized = true;
		tableAreaList.Reposition();
		if (IsLocked) {
			SoundManager.SePlay(SoundManager.SE_ID._ui_armor_cursor); 
		}
	}
	#endregion データ作成用コルーチン

	#region UI Events
	//---------------------------------------------------------------------
	// クリックイベント
	//---------------------------------------------------------------------
	bool isAnimation = false;
	/// <summary>
	/// Ignored while isAnimation is true. That flag is set only when a page switch starts and is
	/// cleared 0.4 seconds later by waitForOnclick.
	/// </summary>
	public void OnClick_Area(int val)
	{
		if (isAnimation) {
			return;
		}

		//選択エリア情報を保存しておく
		masterDataManager.questWork.SelectAreaId = val;

		var areaData = rootObj.dispAreaList.Find ((uAreaListData x) => {
			return x.worldAreaId == val;
		});

		masterDataManager.questWork.SelectAreaData = areaData;
		masterDataManager.questWork.SelectAreaName = areaData.name;

		//選択したエリアの配下にロックされているエリアがないか？
		uAreaListData lockArea = UISupporter.GetAreaListDataForAreaId (areaData.worldAreaId);

		// A locked area stops here: the lock effect is requested through IsLocked and
		// CheckNewWorld, and no page switch or waitForOnclick runs.
		if (lockArea.lockingFlg) {
			//EventListロック成功時には演出をかける
			IsLocked = true;
			rootObj.CheckNewWorld ();
			return;
		}
	
		LogHelper.Log ("drararen_log @@@@@ UIPartsWorldArea OnClick_Area : " + val);

		bool IsShowMovieState = false;
		foreach (uWorldMovieListData x in rootObj.UserWorldMovieList.movieList) {
			if (areaData != null && x.worldQuestId == areaData.worldAreaId) {
				LogHelper.Log ("drararen_log @@@@@ movieList.worldQuestId : " + x.worldQuestId);
				LogHelper.Log ("drararen_log @@@@@ uAreaData.worldAreaId : " + areaData.worldAreaId);
				LogHelper.Log ("drararen_log @@@@@ movieList.watchedFlg : " + x.watchedFlg);
				// Only the first unwatched movie whose timing is "before" opens the movie screen.
				// Its id is handed over through questWork.
				if (!x.watchedFlg && x.displayTiming=="before") {    //視聴していない動画
					IsShowMovieState = true;
					//戦闘中アニメを再生する
					masterDataManager.questWork.WatchMovieId = x.worldMovieId;
					RsGUIManager.ReqScreen<UIScreenQuestAreaOp> ("UIScreenQuestAreaOp", true, false, false, (screen) => {
					});
					break;
				}
			}
		}

		// 戦闘中チュートリアルを再生
		int raidBossId = areaData.RaidbossId;
		// A pending raid-boss scene also counts as showing a movie, so it likewise holds back the
		// page switch.
		if (UISupporter.IsBootSubdueEd (raidBossId)) {
			UISupporter.BootSubdueEdForQuestList (raidBossId);
			IsShowMovieState = true;
		}

		if (IsShowMovieState == false) {
			// ページ遷移
			if (SwitchingAction != null) {
				LogHelper.Log ("drararen_log @@@@@ UIPartsWorldArea OnClick_Area BBB");
				isAnimation = true;
				SwitchingAction (typeof(UIPartsWorldStage), false);
			}
		}

		RsSingleton<TalkManager>.Instance.ResetCloseTalk (false, false);

		// Started on every unlocked click, even when no switch happened, so isAnimation always
		// goes back to false.
		RsUtil.StartCoroutineSafe (this, waitForOnclick ());

	}

	IEnumerator waitForOnclick() {
		yield return new WaitForSeconds (0.4f);
		isAnimation = false;
	}

	//ワールドページへ
	void OnClick_World() {
		// The tutorial talk is hidden while the world map is open. The dialog's close callback
		// shows it again and refreshes worldQuestList, which is set from outside.
		DispTalkTutorial (false);
		UIDialogQuestWorldMap dialog = RsGUIManager.ReqDialog<UIDialogQuestWorldMap>("UIDialogQuestWorldMap", true, (x) => {
			DispTalkTutorial(true);
			worldQuestList.CheckNewWorld();
		});
		dialog.BootNormal(masterDataManager.questWork.SelectWorldId);
	}

	void OnClick_Event() {
	}

	/// <summary>
	/// Shows detail for an area's clear reward: a job dialog using the default avatar id, or 0 when
	/// none exists, or an ability dialog. For any other category nothing opens, and the talk stays
	/// hidden, because only the dialogs' close callbacks show it again.
	/// </summary>
	void OnClick_Detail(int areaId) {
		DispTalkTutorial (false);
		ExtendRewardData extend = UISupporter.GetWorldAreaClearReward(areaId);
		switch(extend.AssetCategoryId) {
			case masterDataManager.eAssetCategory.JOB: {
				//JOBの場合はそのJOB情報を表示する
				int jobId = extend.AssetValue;
				JobAvatarData jobAvatar = masterDataManager.Instance.GetJobAvatarDefaultData(jobId);
				int avatarId = 0;
				if (jobAvatar != null){
					avatarId = jobAvatar.JobAvatarId;
				}
				UIDialogJobSelectForParts dialog = RsGUIManager.ReqDialog<UIDialogJobSelectForParts>("UIDialogJobSelectForParts", true, (x) => {
					DispTalkTutorial(true);
				});
				dialog.IsFromQuest = true;			//クエストから
				dialog.Boot(jobId, avatarId);
				break;
			}
			case masterDataManager.eAssetCategory.ABILITY: {
				//アビリティの場合は、そのアビリティ情報を表示する
				int abilityId = extend.AssetValue;
				UIDialogStatusAbilityDetail dialog =
					RsGUIManager.ReqDialog<UIDialogStatusAbilityDetail>("Ability/UIDialogStatusAbilityDetail",
					                                                    true,
					                                                    (x) => {
																			DispTalkTutorial(true);
																		});
				dialog.SetAbilityId(0, false, AbilityData.eType.Support, abilityId, true);
				break;
			}
			default:
				break;
		}
	}

	void OnClick_QuestSelect() {
		DispTalkTutorial (false);
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

		UIDialogWorldSelect dialog = RsGUIManager.ReqDialog<UIDialogWorldSelect>("QuestUI/UIDialogWorldSelect", true, x => { DispTalkTutorial(true); });
		if(dialog != null) {
			RsSingleton<AnimatorEditorController>.Instance.EndTakeName = string.Empty;
		}
	}
	#endregion UI Events
	
	#region Animation/Script 再生系共通処理
	//----------------------------------------------------------------------------------
	// 各サポート表示
	//----------------------------------------------------------------------------------
	public void DispTalkTutorial(bool _isShow) {
		// Does anything only while the first-go-quest sub tutorial is active. An existing talk
		// object is just toggled; if there is none and it should be shown, a new talk is started.
		if (RsSingleton <TutorialManager>.Instance.CheckBootSubTutorial (TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_FIRST_GO_QUEST)) {
			m_goTalkMain = RsSingleton<TalkManager>.Instance.GetTalkMainObject ();
			if (m_goTalkMain != null) {
				m_goTalkMain.SetActive (_isShow);
			} else if (_isShow) {
				RsSingleton<TalkManager>.Instance.ResetCloseTalk (false, false);
				RsSingleton<TalkManager>.Instance.SetEventData (gameObject.transform, "evt_talk_tutorial_001");
				RsSingleton<TalkManager>.Instance.StartTalk ("TALK_AFTER_QUEST_AREA_LIST_001", delegate(int commandid) {
					//何もしない
				});
			}
		}
	}

	///<summary>
	///クリアアニメーション。もらえる報酬別にエフェクトを再生する
	///</summary>
	IEnumerator PlayClearEffect(UIScreenWorldQuestList.CLEAR_TYPE clearType, int areaId)
	{
		//エリアクリア、ワールドクリアアニメーション
		UIPartsWorldAreaListItem listItem = m_areaList.Find ((UIPartsWorldAreaListItem x) => {
			// Plays the clear animation on the cleared row first. The row is expected to be in
			// m_areaList.
			return x.uAreaData.worldAreaId == areaId;
		});
		yield return RsUtil.StartCoroutineSafe (this, listItem.PlayAreaClear ());

		
		switch (clearType) {
		case UIScreenWorldQuestList.CLEAR_TYPE.AREA:
			#region Area Clear Animation
			uAreaListData areaData;					//選択EventID
			areaData = UISupporter.GetAreaListDataForAreaId (areaId);
			uWorldListData worldData = UISupporter.GetWorldListDataForWorldId (areaData.worldId);

			List<int> needAreaId = new List<int> ();
			// Collects the areas whose needAreaId is the cleared area, meaning the areas this
			// clear unlocks, and starts each unlock animation at the same time. Only the last one
			// started is waited on; with no such areas it waits one frame on null.
			List<uAreaListData> areaList = worldData.areaList.FindAll ((uAreaListData x) => {
				return x.needAreaId == areaId;
			});
			if (areaList != null) {
				foreach (uAreaListData list in areaList) {
					needAreaId.Add (list.worldAreaId);
				}

				Coroutine coroutineUnlock = null;
				foreach (int id in needAreaId) {
					UIPartsWorldAreaListItem unlockAreaIf = m_areaList.Find ((UIPartsWorldAreaListItem x) => {
						return x.uAreaData.worldAreaId == id;
					});
					coroutineUnlock = RsUtil.StartCoroutineSafe (this, unlockAreaIf.PlayUnlock ());
				}

				yield return coroutineUnlock;

				//チュートリアル表示確認
				DispTalkTutorial (true);

			} else {

				//チュートリアル表示確認
				DispTalkTutorial (true);
			}
			#endregion
			
			//ワールドクリアアニメーション
			if(IsNowClear) {											//ワールドクリアしてきた
				// Shows the all-clear dialog only after a world clear that also stopped the world
				// count.
				if(UISupporter.IsWorldCountStop()) {					//すべてのワールドクリアで止まったか
					RsGUIManager.ReqDialog<UIDialogQuestAllClear>("QuestUI/UIDialogQuestAllClear", true, null);
				}
			}
			break;

		// Any type other than AREA reopens the world map as a clear from the cleared world to the
		// next one, after one second. If the list screen is found by its path, it is refreshed
		// when the dialog closes.
		default:
			//画面再遷移
			int clearedWorldId = UISupporter.GetWorldListDataForAreaId(areaId).worldId;
			int nextWorldId = UISupporter.GetNextWorldId(clearedWorldId);

			yield return new WaitForSeconds(1.0f);

			UIScreenWorldQuestList worldListScreen = null;
			
			//ここで別の画面が読まれてなかったらリロード Findで見つかったらComponent取得
			GameObject tmpObj = GameObject.Find("Quest/UIScreenWorldQuestList");
			if(tmpObj != null) {
				worldListScreen = tmpObj.GetComponent<UIScreenWorldQuestList>();
			}

			UIDialogQuestWorldMap dialog = RsGUIManager.ReqDialog<UIDialogQuestWorldMap>("UIDialogQuestWorldMap", true, (x) => {
				if(worldListScreen != null) {				//リロード
					worldListScreen.CheckNewWorld();
				}
			});
			
			dialog.BootAsClear(clearedWorldId, nextWorldId);
			break;
		}
	}
	#endregion
}
