/*
 * Drives a quest-selection screen that shows either an area list or a stage list for the world
 * chosen in masterDataManager.questWork, and moves between the two with animated transitions.
 * OnAwake sends one batched request for raidboss progress, user status, the world quest list and
 * two marquee lists. Init waits for the IsLoad flag that this batch sets, then fills labels,
 * chooses the side menu, starts the marquee and begins loading the image caches. NowDispPart is
 * the shared state: its setter reconfigures the side menu. Switching, which the two part objects
 * call through the callback given to their Setup, moves the old part out, updates NowDispPart and
 * moves the new part in. The Play*Clear methods set clear fields that Init reads, and Init may
 * promote an area clear to a world clear.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Network;
using System.Linq;
using RsBuildDefine;
using TableParser;

public class UIScreenWorldQuestList : UIScreen
{
	/// <summary>
	/// Displayed part. MIN and MAX alias AreaList (1) and StageList (2), so loops from MIN to MAX
	/// visit exactly the two real parts and skip None (0).
	/// </summary>
	public enum DispPart
	{
		None,
		AreaList,
		StageList,
		MIN	= AreaList,
		MAX	= StageList
	}

	/// <summary>
	/// Stage banner variants, each loaded into stageBannerImageCacheDic. MIN refers to NORMAL ahead
	/// of its declaration, which C# allows, so MIN is 1 and co_LoadStageBanner loops from 1 to MAX
	/// (5) inclusive.
	/// </summary>
	public enum BANNER_TYPE
	{
		MIN				= NORMAL,
		NORMAL			= 1,
		NORMAL_LOCK		= 2,
		LAST_LOCK		= 3,
		LAST			= 4,
		MAX				= 5
	}
		
	/// <summary>
	/// Kind of clear result the screen was opened for. NONE is the state ResetClear restores, and
	/// Init upgrades AREA to WORLD when the whole world is cleared.
	/// </summary>
	public enum CLEAR_TYPE
	{
		NONE	= 0,
		QUEST,
		STAGE,		//ブロックに割り当てられた前段クエスト
		AREA,
		WORLD
	}

	[Header("キャンバスアニメーション")]
		[SerializeField] UICanvasWorldQuestListTop			canvasAll;
		[SerializeField] UICanvasWidgetBase					canvasAnim;
		[SerializeField] UICanvasWidgetBase					canvasAnim_sideMenu;

		[SerializeField] UIPartsWorldArea					partsWorldArea;
		[SerializeField] UIPartsWorldStage					partsWorldStage;

	[Header("ヘッダー")]
		[SerializeField] private UICompositeToggle			headerIndexToggle;

		[SerializeField] private UITexture					worldBgTexture;
		[SerializeField] private UITexture					areaBgTexture;
		[SerializeField] private UITexture					raidBtnTexture;
		[SerializeField] private UITexture					abilityTexture;
		[SerializeField] private UILabel					labelWorldName;
		[SerializeField] private UILabel					labelAreaClearNum;
		[SerializeField] private UILabel					labelAreaMax;
		[SerializeField] private UILabel					labelRaidSubdueNum;
		[SerializeField] private UILabel					labelRaidSubdueMax;
		[SerializeField] private UICompositeToggle			toggleWorldType;
		[SerializeField] private UILabel					labelWorldName2;
		[SerializeField] private UILabel					labelJobName;
		[SerializeField] private UILabel					labelAlienJobName;
		[SerializeField] private UIScrollStringFont			marqueeObject;
		[SerializeField] private UISprite					newWorldSprite;


		[SerializeField] private UIPanel panelSlideMenu;				//スライドメニュー
		[SerializeField] private UICompositeToggle dragOnToggle;		//ドラッグオンオフ
		[SerializeField] private UIDragDrawer dragDrawer;				//ドローワー判定
		[SerializeField] private GameObject menuJob;					//ジョブツリーボタン
		[SerializeField] private GameObject menuMaterial;				//素材ツリーボタン
		[SerializeField] private GameObject menuAreaOp;					//エリア詳細ボタン
		[SerializeField] private UISprite menuWindow;					//メニューウィンドウ
		[SerializeField] private UITable uiTable;						//テーブル

	[Header("フッター")]
		[SerializeField] private UIPartsStatusAP							statusAP;
		[SerializeField] private UIPartsStatusRank							statusRank;
		[SerializeField] private UIPanel									pocoFooterParent;

        /// <summary>
        /// Backing field for NowDispPart; it stays None until Init or a Boot method picks a part.
        /// </summary>
        DispPart m_nowDispPart = DispPart.None;
        /// <summary>
        /// Handle of the running WaitSetQuestMarquee coroutine, kept so SetupMarquee can stop it
        /// before filling the marquee again.
        /// </summary>
        Coroutine m_execCorou = null;

		public void SetEnableRaidButton(bool isEnable)
		{
			raidBtnTexture.gameObject.SetActive(isEnable);
		}

		/// <summary>
		/// Setting this property has side effects because it reconfigures the side menu for the new
		/// part, so isMaterial must already be correct before AreaList is assigned.
		/// </summary>
		public DispPart NowDispPart
		{
			get{ return m_nowDispPart; }
			set
			{
				var prevPart = m_nowDispPart;
				m_nowDispPart = value;
				switch(m_nowDispPart)
				{
				case DispPart.None:
					break;
				case DispPart.AreaList:
					ChangeMenuToArea(isMaterial);
					break;
				case DispPart.StageList:
					// The drawer and the stage menu are only reconfigured when arriving from
					// AreaList or None; assigning StageList again leaves them as they are.
					if(prevPart == DispPart.AreaList || prevPart == DispPart.None) {
						dragDrawer.gameObject.SetActive(true);
						ChangeMenuToStage();
					}
					break;
				}
			}
		}

		/// <summary>
		/// True when any displayed area's clear reward is an ability; Init computes it, and it
		/// sizes the side menu and decides whether the material tree dialog opens.
		/// </summary>
		bool isMaterial;
		/// <summary>
		/// AreaList uses the world marquee already held in master data, while StageList requests
		/// the selected area's marquee and applies the text only after that data arrives; isMoveOut
		/// fades the current text out first.
		/// </summary>
		private void SetupMarquee(DispPart part, bool isMoveOut = false)
		{
			if(isMoveOut) {
				marqueeObject.SetFadeOut();
			}

            // Stops a pending WaitSetQuestMarquee so a late area marquee cannot overwrite the text
            // chosen for a newer part.
            if (m_execCorou != null) {
                RsUtil.StopCoroutineSafe(this, m_execCorou);
            }

			switch(part) {
			case DispPart.AreaList:
			        marqueeObject.SetTextList(masterDataManager.Instance.WorldQuestMarquee.MarqueeTextList);

                                // An empty list clears the text explicitly so the previous marquee
                                // does not stay on screen.
                                if (masterDataManager.Instance.WorldQuestMarquee.MarqueeTextList.Count == 0) {
						marqueeObject.text = string.Empty;
				}

				break;

			case DispPart.StageList:

                                m_execCorou = null;

                                LogHelper.Log("dev_log @@@@@ SetupMarquee : API");
                                // Clears the text at once so nothing stale is shown while the
                                // request is in flight.
                                marqueeObject.text = string.Empty;

                                APIRequestWorldQuestAreaMarquee _req = new APIRequestWorldQuestAreaMarquee ();

                                _req.worldId = masterDataManager.questWork.SelectWorldId;
                                _req.worldAreaId = masterDataManager.questWork.SelectAreaId;

                                // On success the wait coroutine starts; the error callback is
                                // empty, so after a failure the marquee stays blank.
                                APIAgent.Instance.AccessHidden<APIResponseWorldQuestAreaMarquee> (_req, (APIResponseWorldQuestAreaMarquee res) =>
                                        {
                                                LogHelper.Log("dev_log @@@@@ SetupMarquee : API Comp");
                                                m_execCorou = RsUtil.StartCoroutineSafe(this, WaitSetQuestMarquee(part));
                                        }, (APIError e) =>
                                        {
                                        });

			break;
			}
		}
		
		/// <summary>
		/// Polls every frame until master data marks the area marquee as set, then applies it only
		/// if the requested part was StageList.
		/// </summary>
		IEnumerator WaitSetQuestMarquee (DispPart _part)
		{
                        
                        LogHelper.Log("dev_log @@@@@ WaitSetQuestMarquee : Start");

		        while (!masterDataManager.Instance.WorldQuestAreaMarquee.isSet)
			{
				yield return null;
			}
                        LogHelper.Log("dev_log @@@@@ WaitSetQuestMarquee : SetComp : " + NowDispPart);

                        if (_part == DispPart.StageList)
                        {
                                marqueeObject.SetTextList(masterDataManager.Instance.WorldQuestAreaMarquee.MarqueeTextList);

                                //判定
			        if(masterDataManager.Instance.WorldQuestAreaMarquee.MarqueeTextList.Count == 0)
                                {
					marqueeObject.text = string.Empty;
			        }
                        }
		}
		

		/// <summary>
		/// Returns the guild battle marquee message while GvG is open, otherwise null.
		/// </summary>
		private string GetMarqueeGuildBattle()
		{
			//ギルドバトル
			if(masterDataManager.Instance.OpenGvG) {
				return masterDataManager.Instance.MessageForKey("QUEST_LIST_MARQUEE_GUILD_BATTLE");
			}
			return null;
		}
		/// <summary>
		/// Returns a message for quest EXP or quest money campaigns; any other campaign type yields
		/// null.
		/// </summary>
		private string GetMarqueeCampaign()
		{
			//キャンペーン
			switch(UISupporter.GetCampaignType())
			{
			case uCampaignData.eType.QuestExp:
				return masterDataManager.Instance.MessageForKey("QUEST_LIST_MARQUEE_CAMPAGIN_EXP");
			case uCampaignData.eType.QuestMoney:
				return masterDataManager.Instance.MessageForKey("QUEST_LIST_MARQUEE_CAMPAGIN_MANA");
			}
			return null;
		}
		/// <summary>
		/// For the event open at the user's current time, returns the event name, the event message
		/// and the start time, followed by a range mark; returns null when no event is open.
		/// </summary>
		private string GetEventOpen()
		{
			//開催中のイベント						
			string dateTime = masterDataManager.Instance.UserTime.dateTime;
			
			UISupporter.EVENT_TYPE has_open_type = UISupporter.GetOpenEventType(dateTime);
			if(has_open_type == UISupporter.EVENT_TYPE.NONE) {
				return null;
			}

			
			string eventName = UISupporter.GetEventName(has_open_type);
			string startTime = UISupporter.GetEventStartEndTimeData(has_open_type).ExecStartTime;

			return eventName + masterDataManager.Instance.MessageForKey("QUEST_LIST_MARQUEE_EVENT") + " " + startTime + "〜";
		}
		
		/// <summary>
		/// Builds the raidboss message around the kills still needed for the last reward, counted
		/// as last-reward count minus total wins: a count of 10 with 7 wins gives 3. Returns null
		/// when master data has no user raidboss list.
		/// </summary>
		private string GetMarqueeRaidboss()
		{
			//レイド
			uUserRaidbossList userRb = masterDataManager.Instance.UserRaidbossList;
			if (userRb == null) {
				return null; 
			}

			uRaidbossProgressData dataRaidbossProgress = userRb.raidbossProgressData;
			int rId = dataRaidbossProgress.raidbossId;
            string rName = masterDataManager.Instance.GetRaidbossData(rId).RaidbossName;
			int downNum = UISupporter.GetLastRewardCount(rId) - dataRaidbossProgress.totalWinCount;
			ExtendRewardData prepareData = UISupporter.GetLastRewardData(rId);
			string rewardName = AssetSupport.GetRewardName(prepareData.AssetCategoryId, prepareData.AssetValue);

			return masterDataManager.Instance.MessageForKey("QUEST_LIST_MARQUEE_RAID_PRE") + rName + "あと" + downNum + "体討伐で" + rewardName + "獲得";
		}
		/// <summary>
		/// Subtracts the current level's experience entry from the next level's and puts the
		/// message for keyName after the result. If level 5 lists 1200 and level 6 lists 1500, the
		/// text starts with 300. Returns null when no entry exists for level + 1.
		/// </summary>
		private string GetMarqueeRankup(string keyName)
		{																	

			//ユーザー経験値テーブルから、次ランクから現在ランクの必要EXPを引いて、あと何EXP必要か表示。
			UserExperienceData nextEXPdata = masterDataManager.Instance.GetUserExperienceData(masterDataManager.Instance.UserStatus.playerInfo.level + 1);
			if(nextEXPdata == null) {
				return null;
			}
			UserExperienceData nowEXPdata = masterDataManager.Instance.GetUserExperienceData(masterDataManager.Instance.UserStatus.playerInfo.level);
			int EXPdata = nextEXPdata.ExperienceNum - nowEXPdata.ExperienceNum;

			return "あと" + EXPdata + masterDataManager.Instance.MessageForKey(keyName);
		}

		/// <summary>
		/// Returns the selected area's clear reward name followed by the cleared or not-cleared
		/// message, chosen by the area's achievementFlg.
		/// </summary>
		private string GetMarqueeArea()
		{
			//該当エリアセット&報酬
			int selectAreaId = masterDataManager.questWork.SelectAreaId;
			uAreaListData rwData = UISupporter.GetAreaListDataForAreaId(selectAreaId);
			ExtendRewardData rewardAreaData = UISupporter.GetWorldAreaClearReward(selectAreaId);
			string rewardName = AssetSupport.GetRewardName(rewardAreaData.AssetCategoryId, rewardAreaData.AssetValue);
			string keyMsgArea = (rwData.achievementFlg)? "QUEST_LIST_MARQUEE_AREA_CLEAR" : "QUEST_LIST_MARQUEE_AREA_NOT_CLEAR";
			return rewardName + masterDataManager.Instance.MessageForKey(keyMsgArea);
		}
		/// <summary>
		/// Returns the cleared or not-cleared message for the selected world, chosen by its
		/// achievementFlg.
		/// </summary>
		private string GetMarqueeWorld()
		{
			int worldId = masterDataManager.questWork.SelectWorldId;
			uWorldListData wlData = UISupporter.GetWorldListDataForWorldId(worldId);
			string keyMsgWorld = (wlData.achievementFlg)? "QUEST_LIST_MARQUEE_WORLD_CLEAR" : "QUEST_LIST_MARQUEE_WORLD_NOT_CLEAR";
			return masterDataManager.Instance.MessageForKey(keyMsgWorld);
		}

		/// <summary>
		/// Init creates these caches and asynchronous loads fill them, so an entry exists only
		/// after its load callback has run; OnDestroy sets them back to null.
		/// </summary>
		private Dictionary<int, Texture2D> areaDetailImageCacheDic;				//キーはエリアID
		private Dictionary<int, Texture2D> areaAbilityImageCacheDic;			//キーはエリアID
		private Dictionary<int, Texture2D> areaMissionImageCacheDic;			//キーはエリアID
		private Dictionary<BANNER_TYPE, Material> stageBannerImageCacheDic;	//キーはバナー種別

		/// <summary>
		/// Returns null while the load is still pending or when the id was never loaded; the caller
		/// needs the dictionaries that Init creates.
		/// </summary>
		public Texture2D GetAreaDetailImage(int areaId)
		{
			if(areaDetailImageCacheDic.ContainsKey(areaId)) {
				return areaDetailImageCacheDic[areaId];
			}
			return null;
		}
		/// <summary>
		/// Only the first area for each ability id gets an entry, so other areas that share that
		/// ability return null here.
		/// </summary>
		public Texture2D GetAreaAbilityImage(int areaId)
		{
			if(areaAbilityImageCacheDic.ContainsKey(areaId)) {
				return areaAbilityImageCacheDic[areaId];
			}
			return null;
		}
		/// <summary>
		/// Only the first area for each displayData2 value gets an entry, so other areas with the
		/// same value return null here.
		/// </summary>
		public Texture2D GetAreaMissionImage(int areaId)
		{
			if(areaMissionImageCacheDic.ContainsKey(areaId)) {
				return areaMissionImageCacheDic[areaId];
			}
			return null;
		}	
		public Material GetStageBannerImage(BANNER_TYPE type)
		{
			if(stageBannerImageCacheDic.ContainsKey(type)) {
				return stageBannerImageCacheDic[type];
			}
			return null;
		}				

		/// <summary>
		/// Sets the menu window to 325 high when the material button is shown and 242 otherwise,
		/// shows the job button and hides the area-detail button. It then repositions the table so
		/// the visible buttons are laid out without gaps.
		/// </summary>
		public void ChangeMenuToArea(bool isExistMaterial) {
			LogHelper.Log ("dev_log @@@@@ ChangeMenuToArea - isExistMaterial : " + isExistMaterial);
			menuWindow.height	= (isExistMaterial) ? 325 : 242;
			menuJob.gameObject.SetActive(true);
			menuMaterial.gameObject.SetActive(isExistMaterial);
			menuAreaOp.gameObject.SetActive(false);
			uiTable.padding.y = 12f;
			uiTable.Reposition();
		}
		/// <summary>
		/// In the stage-list menu only the area-detail button stays visible, at the 242 height.
		/// </summary>
		public void ChangeMenuToStage() {
			menuWindow.height	= 242;
			menuJob.gameObject.SetActive(false);
			menuMaterial.gameObject.SetActive(false);
			menuAreaOp.gameObject.SetActive(true);
			uiTable.padding.y = 12f;
			uiTable.Reposition();
		}		

		/// <summary>
		/// Resets the part to None so that Init chooses AreaList, then runs the restart sequence.
		/// </summary>
		public void StartInit()
		{
			NowDispPart = DispPart.None;
			RsUtil.StartCoroutineSafe(this, RestartCo());
		}
		/// <summary>
		/// Waits for Init to finish before fading in from black, and starts the part boot animation
		/// only after the fade completes.
		/// </summary>
		IEnumerator RestartCo()
		{
			yield return RsUtil.StartCoroutineSafe(this, Init());
			RsGUIManager.CameraFadeBlackIn(UISupporter.TRANSISION_FADE_OUT_NEED_TIME, () => {
				RsUtil.StartCoroutineSafe(this, StartInitAnim());
			});
		}

		int _clearQuestId = 0;
		public int clearQuestId{
			set{
				_clearQuestId = value;
			}
			get{
				return _clearQuestId;
			}
		}

		public int clearAreaId = 0;
		public CLEAR_TYPE clearType = CLEAR_TYPE.NONE;
		
		/// <summary>
		/// Each Play*Clear method switches the part first and then records what was cleared for
		/// Init to read; the world and area variants store an area id, the stage and quest variants
		/// a quest id.
		/// </summary>
		public void PlayWorldClear(int areaId)
		{
			BootStageList();
			clearAreaId = areaId;
			clearType = CLEAR_TYPE.WORLD;
		}
		public void PlayAreaClear(int areaId)
		{
			BootAreaList();
			clearAreaId = areaId;
			clearType = CLEAR_TYPE.AREA;
		}

		public void PlayStageClear(int questId)
		{
			BootStageList();
			clearQuestId = questId;
			clearType = CLEAR_TYPE.STAGE;
		}
		public void PlayQuestClear(int questId)
		{
			BootStageList();
			clearQuestId = questId;
			clearType = CLEAR_TYPE.QUEST;
		}

		/// <summary>
		/// Resetting SelectAreaId to 0 makes Init skip the area name labels.
		/// </summary>
		public void BootAreaList()
		{
			//そのワールドの踏破率
			masterDataManager.questWork.SelectAreaId	= 0;
			NowDispPart									= DispPart.AreaList;
		}
		public void BootStageList()
		{
			NowDispPart									= DispPart.StageList;
		}

		uWorldQuestList _UserWorldQuestList;
		public uWorldQuestList UserWorldQuestList{
			set {
				_UserWorldQuestList = value;
			}
			get {
				return _UserWorldQuestList;
			}
		}

		uWorldQuestMovieList _UserWorldMovieList;
		public uWorldQuestMovieList UserWorldMovieList{
			set {
				_UserWorldMovieList = value;
			}
			get {
				return _UserWorldMovieList;
			}
		}

		/// <summary>
		/// Returns the clear state to NONE, reloads the quest and movie lists from master data, and
		/// then refreshes the displayed world and its areas.
		/// </summary>
		public void ResetClear()
		{
			clearQuestId				= 0;
			clearType					= CLEAR_TYPE.NONE;
			clearAreaId					= 0;
			
			UserWorldQuestList			= masterDataManager.Instance.UserWorldQuestList;

			UserWorldMovieList			= masterDataManager.Instance.UserWorldQuestMovieList;

			UpdateDispAreaList();
		}
		/// <summary>
		/// Picks the world whose id matches SelectWorldId, and the last match wins; when none
		/// matches, dispWorldData is null and dispAreaList keeps its previous value.
		/// </summary>
		private void UpdateDispAreaList()
		{
			dispWorldData = null;
			foreach(uWorldListData wlData in UserWorldQuestList.worldList) {
				if(wlData.worldId == masterDataManager.questWork.SelectWorldId) {
					dispWorldData = wlData;
					dispAreaList = wlData.areaList;
				}
			}
		}
		private uWorldListData dispWorldData;
		public List<uAreaListData> dispAreaList;

		/// <summary>
		/// Either callback of the OnAwake batch sets this flag, and Init polls it each frame.
		/// </summary>
		bool IsLoad;
		


		/// <summary>
		/// Sends every request in one batch; Init waits on IsLoad, which the batch sets when it
		/// finishes, with or without an error.
		/// </summary>
		protected override void OnAwake()
		{
			base.OnAwake();
			IsLoad = false;
			
			UserWorldQuestList			= masterDataManager.Instance.UserWorldQuestList;
			UserWorldMovieList			= masterDataManager.Instance.UserWorldQuestMovieList;
			
			List<APIRequestBase> list = new List<APIRequestBase>();								
			// Puts the raidboss id of every area of the selected world into one progress request,
			// so that world must exist in the cached world list.
			uWorldListData dwData			= UISupporter.GetWorldListDataForWorldId(masterDataManager.questWork.SelectWorldId);
			APIRequestRaidbossProgress reqraid		= new APIRequestRaidbossProgress();		
			
			reqraid.raidbossIds				= new List<object>();
			foreach(uAreaListData alData in dwData.areaList) {
				reqraid.raidbossIds.Add(alData.RaidbossId);
			}
			list.Add(reqraid);
			list.Add(new APIRequestUserStatus());
			
			APIRequestWorldQuestList req						= new APIRequestWorldQuestList();
			list.Add(req);
			
			// Runs before the batch answers, so the new-world badge reflects the world list
			// already held in master data.
			CheckNewWorld();
			
			// The marquee area defaults to 1 and is replaced by the area of the worldStatus quest
			// when that quest is found.
			int _areaId = 1;
			if(masterDataManager.Instance.UserWorldQuestList.worldStatus != null) {
				LogHelper.Log ("dev_log @@@@@ worldStatusId : " + masterDataManager.Instance.UserWorldQuestList.worldStatus.worldStatusId);
				LogHelper.Log ("dev_log @@@@@ worldQuestId : " + masterDataManager.Instance.UserWorldQuestList.worldStatus.worldQuestId);

				uQuestListData _data = UISupporter.GetQuestData (masterDataManager.Instance.UserWorldQuestList.worldStatus.worldQuestId);
				if(_data != null) {
					_areaId = _data.worldAreaId;
				}
			}

			LogHelper.Log ("dev_log @@@@@ _areaId : " + _areaId);

			APIRequestWorldQuestMarquee req_wq_marquee = new APIRequestWorldQuestMarquee ();
			req_wq_marquee.worldId = masterDataManager.questWork.SelectWorldId;
			req_wq_marquee.worldAreaId = _areaId;
			list.Add(req_wq_marquee);
			
			APIRequestWorldQuestAreaMarquee req_kehan_marquee = new APIRequestWorldQuestAreaMarquee ();
			req_kehan_marquee.worldId = masterDataManager.questWork.SelectWorldId;
			req_kehan_marquee.worldAreaId = _areaId;
			list.Add(req_kehan_marquee);
			
			APIAgent.Instance.AccessHidden<uUserRaidbossProgress>(list, (uUserRaidbossProgress res) => {
				IsLoad = true;
			}, (APIError e) => {
				IsLoad = true;
			});

		}

		protected override IEnumerator Init()
		{
			// The BGM fade starts before the wait, so the music changes even while requests are
			// pending.
			SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM001, 1f);
			
			//ロード読み込み完了待ち
			while(!IsLoad) {
				yield return null;
			}
			
			//エリアデータ設定 (HeaderFooterTopData)
			if(masterDataManager.questWork.SelectAreaId > 0) {
				uAreaListData areaData = UISupporter.GetAreaListDataForAreaId(masterDataManager.questWork.SelectAreaId);
				if (labelJobName != null) {
					labelJobName.text = areaData.name;
				}
				if(labelAlienJobName != null) {
					labelAlienJobName.text = areaData.name;
				}
			}
			// Hides the loading dialog once the batch has answered.
			UIDialogLoadingConnect.HideDialog(true);
			
			//ワールドクリアーでない時
			if(clearType == CLEAR_TYPE.AREA){
				uAreaListData data					= UISupporter.GetAreaListDataForAreaId(clearAreaId);
				int worldId							= data.worldId;
				uWorldListData worldData			= UISupporter.GetWorldListDataForWorldId(worldId);
				int needClearAreaNum				= worldData.AreaNum;				
				bool isWorldClear					= UISupporter.IsWorldClear(worldId);
				if(isWorldClear) {
					clearType	= CLEAR_TYPE.WORLD;
				}
			}
			
			//ポコシステムを取得
			if(pocoFooterParent != null) {
				UIPartsPocoSystem.Create(pocoFooterParent, true);
				UIPartsCommonBack back = UIPartsCommonBack.Create(pocoFooterParent, false, null);
				back.ForceSetButton("UIScreenLoginBonus", 1);
			}
			
			// Refreshes dispAreaList from the newly loaded list before any code below reads it.
			UpdateDispAreaList();
			
			//エリア設定
			if(NowDispPart == DispPart.StageList) {
				// Find returns null when the selected area is not in the displayed world, which
				// leaves SelectAreaData null.
				uAreaListData uAreaData		= dispAreaList.Find(x => x.worldAreaId == masterDataManager.questWork.SelectAreaId);
				masterDataManager.questWork.SelectAreaData = uAreaData;
			}
			// クリア表示
			if(dispWorldData != null) {
				if (this.labelWorldName != null) {
					this.labelWorldName.text = dispWorldData.name;				
				}
				if (this.labelWorldName2 != null) {
					this.labelWorldName2.text = dispWorldData.name;				
				}
			}

			// The cleared count comes from the world list lookup and the maximum from
			// dispAreaList; 3 cleared of 8 shows "3" and "/8".
			int _areaClearCnt = 0;
			{
				uWorldListData data					= UISupporter.GetWorldListDataForWorldId(masterDataManager.questWork.SelectWorldId);
				_areaClearCnt					= data.areaList.FindAll(x => x.achievementFlg == true).Count;
			}
			if(labelAreaClearNum != null) {
				labelAreaClearNum.text		= _areaClearCnt.ToString();
			}
			if(labelAreaMax != null) {
				labelAreaMax.text			= "/" + dispAreaList.Count.ToString();
			}

			if (panelSlideMenu != null) {
				panelSlideMenu.depth 			= 15;
			}


			// Stops at the first area whose clear reward category is ABILITY; areas without reward
			// data are skipped.
			bool _isMaterial = false;
			foreach(uAreaListData _area in dispAreaList) {
				LogHelper.Log ("dev_log @@@@@ _area.worldAreaId : " + _area.worldAreaId);
				QuestAreaClearRewardData _reward = masterDataManager.Instance.GetQuestAreaClearRewardData (_area.worldAreaId);
				if(_reward) {
					LogHelper.Log ("dev_log @@@@@ _reward.AssetCategoryId : " + _reward.AssetCategoryId);
					if(_reward.AssetCategoryId == masterDataManager.eAssetCategory.ABILITY ) {
						_isMaterial = true;
						break;
					}
				}
			}

			LogHelper.Log ("dev_log @@@@@ isMaterial : " + _isMaterial);
			// isMaterial must be assigned before the switch below, because setting NowDispPart to
			// AreaList calls ChangeMenuToArea(isMaterial).
			isMaterial	= _isMaterial;
			// None becomes AreaList through the setter. For a part already chosen, the menu is
			// applied directly, because assigning the same value through the setter would not
			// reconfigure StageList.
			switch(NowDispPart) {
			case DispPart.None:
				NowDispPart = DispPart.AreaList;
				break;
			case DispPart.AreaList:
				ChangeMenuToArea(isMaterial);
				break;
			case DispPart.StageList:
				dragDrawer.gameObject.SetActive(true);
				ChangeMenuToStage();
				break;
			}



			SetupMarquee(NowDispPart);
			
			//キャッシュ読み込み
			areaDetailImageCacheDic = new Dictionary<int, Texture2D>();
			areaAbilityImageCacheDic = new Dictionary<int, Texture2D>();
			areaMissionImageCacheDic = new Dictionary<int, Texture2D>();
			stageBannerImageCacheDic = new Dictionary<BANNER_TYPE, Material>();			

			CacheAreaDetailImage();
			CacheAreaAbilityImage();
			CacheAreaMissionImage();
			CacheStageBannerImage();
			

			// Waits one frame before the canvas reads the selected area.
			yield return null;	

			canvasAll.SetAreaDetailBG(masterDataManager.questWork.SelectAreaId);
			canvasAll.SetAreaMissionBtn(masterDataManager.questWork.SelectAreaId);
			canvasAll.SetAreaAbility(masterDataManager.questWork.SelectAreaId);

			if(statusAP != null) {
				statusAP.UpdateStatusAP();
			}
			if(statusRank != null) {
				statusRank.UpdateStatusRank();
			}

			if (worldBgTexture != null) {
				RsSingleton<RsAssetManager>.Instance.LoadWorldMapTopImageAsync (masterDataManager.questWork.SelectWorldId, delegate (Texture2D x) {
					if (x != null) {
						worldBgTexture.mainTexture = x;
					}
				});

				// Waits at most 30 seconds of real time for the world background; Time.timeScale
				// does not affect this clock, and the screen continues even without a texture.
				float startTime		= Time.realtimeSinceStartup;
				while(worldBgTexture.mainTexture == null) {
					if(Time.realtimeSinceStartup - startTime > 30f) {
						break;
					}
					yield return null;
				}
			}
			yield return null;
			
			// Both parts receive Switching as their callback, which is how they request a part
			// change.
			partsWorldArea.Setup(Switching, new Vector2(0f, -40f), false);
			partsWorldStage.Setup(Switching, new Vector2(0f, -40f), false);
			
			partsWorldArea.worldQuestList = this;
			if(NowDispPart == DispPart.StageList) {
				partsWorldStage.uAreaData	= masterDataManager.questWork.SelectAreaData;
			}

			canvasAnim.CanvasIn();
			canvasAnim_sideMenu.CanvasIn();

			if(NowDispPart == DispPart.AreaList) {
				canvasAll.DispAreaListNoTime();

			}
			else if(NowDispPart == DispPart.StageList) {				
				// When the selected area's raidboss has a subdue ending to boot, that ending
				// starts and Init reports failure instead of showing the stage list.
				int raidbossId = UISupporter.GetRaidbossIdForAreaId(masterDataManager.questWork.SelectAreaId);
				bool isSubdueEd = UISupporter.IsBootSubdueEd(raidbossId);
				if(isSubdueEd) {
					UISupporter.BootSubdueEdForQuestList(raidbossId);
					base.InitFailed();
				}
				else {
					canvasAll.DispStageListNoTime();
				}
			}
			yield break;			
		}

		/// <summary>
		/// Plays the entrance animation each time the screen is shown.
		/// </summary>
		protected override void OnShown()
		{
			base.OnShown();
			RsUtil.StartCoroutineSafe(this, StartInitAnim());

		}
		/// <summary>
		/// co_LoadStageBanner checks for the null cache because its callbacks can arrive after
		/// destruction.
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();
			areaDetailImageCacheDic = null;
			areaAbilityImageCacheDic = null;
			areaMissionImageCacheDic = null;
			stageBannerImageCacheDic = null;
		}
		
		/// <summary>
		/// Starts the canvas fade without waiting, then waits for the current part's Boot before
		/// restarting the marquee; with part None nothing boots.
		/// </summary>
		IEnumerator StartInitAnim()
		{
			RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn());
			UIPartsQuestBase part = GetPartObject(NowDispPart);
			if(part != null) {
				yield return RsUtil.StartCoroutineSafe(this, part.Boot());
			}
			if(marqueeObject != null) {
				marqueeObject.ReStart();
			}
		}
		
		/// <summary>
		/// The badge shows when any unlocked world is reported new; a null world list hides it.
		/// </summary>
		public void CheckNewWorld()
		{
			bool isNewWorld = false;
			List<uWorldListData> allWorldList = masterDataManager.Instance.UserWorldQuestList.worldList;
			if(allWorldList != null) {
				foreach(uWorldListData worldListData in allWorldList) {					
					if(worldListData.lockingFlg == true) {
						continue;
					}
					if(UISupporter.IsNewWorld(worldListData.worldId)) {
						isNewWorld = true;
					}
				}
			}
			newWorldSprite.gameObject.SetActive(isNewWorld);
		}

		/// <summary>
		/// Moves to the part whose component type is nextType; isNoTime is passed on to the
		/// switch-out and switch-in animations.
		/// </summary>
		public void Switching(Type nextType, bool isNoTime) {
			LogHelper.Log (">>@>@>@<@<@<< Switching - nextType : " + nextType + " >>@>@>@<@<@<<");
			RsUtil.StartCoroutineSafe(this, SwitchingCouroutine(nextType, isNoTime));
		}
		IEnumerator SwitchingCouroutine(Type nextType, bool isNoTime)
		{
			// prevPart is captured before NowDispPart changes so the branches below know where the
			// switch started.
			DispPart prevPart	= NowDispPart;
			DispPart nextPart	= GetPart(nextType);
			// Direction follows the enum order: AreaList (1) to StageList (2) gives true, and the
			// reverse gives false.
			bool toRightPage	= ((int)NowDispPart < (int)nextPart);
			
			// An open drawer is closed before the old part leaves.
			if(dragDrawer.gameObject.activeSelf && dragDrawer.Opened) {
				OnClick_DisableDrag();
			}
			
			UIPartsQuestBase prevObj	= GetPartObject(NowDispPart);
			if(prevObj != null) {
				// The marquee is prepared for the target part while the old part slides out.
				SetupMarquee(nextPart, true);
				LogHelper.Log (">>@>@>@<@<@<< SwitchingCouroutine prevPart : " + prevPart + " >>@>@>@<@<@<<");
				yield return RsUtil.StartCoroutineSafe(this, prevObj.SwitchOut(toRightPage, isNoTime));
				
				
			}
			if(nextType == typeof(UIPartsWorldArea)) {
				RsUtil.StartCoroutineSafe(this, canvasAnim_sideMenu.FadeOut());
			}
			else if(nextType == typeof(UIPartsWorldStage)) {
				dragDrawer.gameObject.SetActive(true);
				ChangeMenuToStage();
				RsUtil.StartCoroutineSafe(this, canvasAnim_sideMenu.FadeIn());
			}
			
			UIPartsQuestBase nextObj				= GetPartObject(nextPart);
			if(nextObj != null) {
				// Assigning NowDispPart runs the setter's menu changes before the new part is
				// shown.
				NowDispPart							= nextPart;
				if(!nextObj.gameObject.activeSelf) {
					nextObj.gameObject.SetActive(true);
				}				
				// Leaving the area list hands the selected area to the stage part and updates the
				// area labels before the canvas moves to that area.
				if(prevPart == DispPart.AreaList) {
					partsWorldStage.uAreaData		= masterDataManager.questWork.SelectAreaData;
					if(labelJobName != null) {
						labelJobName.text			= masterDataManager.questWork.SelectAreaData.name;
					}
					if(labelAlienJobName != null) {
						labelAlienJobName.text		= masterDataManager.questWork.SelectAreaData.name;
					}
					RsUtil.StartCoroutineSafe(this, canvasAll.ToStage(masterDataManager.questWork.SelectAreaId, 0.0f));
				}
				else if(prevPart == DispPart.StageList && nextPart == DispPart.AreaList) {
					RsUtil.StartCoroutineSafe(this, canvasAll.ToArea(0.0f));
				}				
				LogHelper.Log (">>@>@>@<@<@<< SwitchingCouroutine nextPart : " + nextPart + " >>@>@>@<@<@<<");
				yield return RsUtil.StartCoroutineSafe(this, nextObj.SwitchIn(toRightPage, isNoTime));
			}
			
		}

		UIPartsQuestBase GetPartObject(DispPart part)
		{
			switch(part) {
			case DispPart.AreaList:
				return partsWorldArea;
			case DispPart.StageList:
				return partsWorldStage;
			default:
				LogHelper.LogWarning("illigal part = " + part);
				break;
			}
			return null;
		}
		/// <summary>
		/// Checks the parts from MIN to MAX for a matching component type. An unknown type logs a
		/// warning and returns None, so GetPartObject returns null and SwitchingCouroutine skips
		/// SwitchIn.
		/// </summary>
		DispPart GetPart(Type type)
		{						
			for(int i=(int)DispPart.MIN; i<=(int)DispPart.MAX; i++) {
				var obj	= GetPartObject((DispPart)i);
				if(type == obj.GetType()) {
					return (DispPart)i;
				}
			}
			LogHelper.LogWarning("illigal type = " + type);
			return DispPart.None;
		}

		/// <summary>
		/// Loads each distinct area id once, and each callback stores its image under its own area
		/// id.
		/// </summary>
		private void CacheAreaDetailImage()
		{
			
			List<int> areaIdNotOverlap = new List<int>();
			foreach(uAreaListData alData in dispAreaList) {
				int areaId = alData.worldAreaId;
				if(!areaIdNotOverlap.Contains(areaId)) {
					areaIdNotOverlap.Add(areaId);
					
					RsSingleton<RsAssetManager>.Instance.LoadAreaDetailImageAsync (areaId, delegate (Texture2D x) {
						areaDetailImageCacheDic[areaId] = x;
					});
					
				}
			}
		}

		/// <summary>
		/// Removes duplicates by ability id rather than by area id, so each image is stored under
		/// the first area whose reward is that ability.
		/// </summary>
		private void CacheAreaAbilityImage()
		{
			List<int> abilIdNotOverlap = new List<int>();
			foreach(uAreaListData alData in dispAreaList) {
				int areaId = alData.worldAreaId;
				ExtendRewardData prepareData = UISupporter.GetWorldAreaClearReward(areaId);
				if(prepareData != null && prepareData.AssetCategoryId == masterDataManager.eAssetCategory.ABILITY) {
					int abilId = prepareData.AssetValue;
					if(!abilIdNotOverlap.Contains(abilId)) {
						abilIdNotOverlap.Add(abilId);		
						RsSingleton<RsAssetManager>.Instance.LoadAbilityOrgImageAsync (abilId, delegate (Texture2D x) {
							areaAbilityImageCacheDic[areaId] = x;
						});
					}
				}
			}
		}

		/// <summary>
		/// Removes duplicates by displayData2, so each image is stored under the first area with
		/// that value.
		/// </summary>
		private void CacheAreaMissionImage()
		{
			List<int> shapeIdNotOverlap = new List<int>();
			foreach(uAreaListData alData in dispAreaList) {
				int areaId = alData.worldAreaId;
				
				int shapeId = alData.displayData2;
				if(!shapeIdNotOverlap.Contains(shapeId)) {
					shapeIdNotOverlap.Add(shapeId);
					RsSingleton<RsAssetManager>.Instance.LoadRaidKillImageAsync (shapeId, delegate (Texture2D x) {
						areaMissionImageCacheDic[areaId] = x;
					});
				}
			}
		}

		private void CacheStageBannerImage()
		{
			RsUtil.StartCoroutineSafe(this, co_LoadStageBanner());
		}

		/// <summary>
		/// Loads the banners one after another, waiting for each load, for type values 1 to 5.
		/// </summary>
		private IEnumerator co_LoadStageBanner()
		{
			const int MIN = (int)(BANNER_TYPE.MIN);
			const int MAX = (int)(BANNER_TYPE.MAX);

			for(int i = MIN; i <= MAX; i++)
			{
				yield return RsSingleton<RsAssetManager>.Instance.LoadWorldStageBannerImageAsync (i, delegate (Material x) {
					if(stageBannerImageCacheDic != null){
						stageBannerImageCacheDic[(BANNER_TYPE)i] = x;
					}
				});
			}
		}

		private void OnClick_GotoHome()
		{
			UISupporter.ReqScreenMyPage();
		}

		/// <summary>
		/// Hides the current part's talk tutorial while the wanted-raid dialog is open and shows it
		/// again when the dialog closes.
		/// </summary>
		private void OnClick_RaidWanted()
		{
		        if (NowDispPart == DispPart.AreaList)
		        {
		                partsWorldArea.DispTalkTutorial (false);
                        } else if (NowDispPart == DispPart.StageList)
                        {
		                partsWorldStage.DispTalkTutorial (false);
                        }

			var ret = RsGUIManager.ReqDialog<UIDialogQuestWantedRaid>("QuestUI/UIDialogQuestWantedRaid", false, delegate (int result) {
			        if (NowDispPart == DispPart.AreaList)
			        {
			                partsWorldArea.DispTalkTutorial (true);
			        } else if (NowDispPart == DispPart.StageList)
			        {
			                partsWorldStage.DispTalkTutorial (true);
			        }
			});
			// The dialog's raidboss id comes from the selected area's displayData2, the same value
			// used for the mission image.
			if(masterDataManager.questWork.SelectAreaData != null) {
				ret.RaidbossId	= masterDataManager.questWork.SelectAreaData.displayData2;
			}
		}
		private void OnClick_JobDetails()
		{
			UISupporter.ReqJobTree();
		}
		
		/// <summary>
		/// Acts only on resume: when a URL scheme action is pending, logs its query parameters and
		/// clears the action; otherwise nothing happens.
		/// </summary>
		void OnApplicationPause(bool pauseStatus)
		{			
			if (!pauseStatus) {
				if (!Neptune.UrlScheme.NpUrlScheme.IsUrlSchemeAction()){
					return;
				}

				var dictionary  = Neptune.UrlScheme.NpUrlScheme.GetQueryParam();
				if(dictionary != null) {
					foreach(var pair in dictionary) {
						LogHelper.Log (string.Format ("#=#=# Key = {0}, Value = {1}", pair.Key, pair.Value));
					}
				}else{
					LogHelper.Log ("queryParamDic is null");
				}
				
				Neptune.UrlScheme.NpUrlScheme.Clear();
			}
			
		}
		
		private void simpleDialog(string str){
			UIDialogMsg.ShowDialog ("", str, UIDialog.CommandType.OK);
		}

		/// <summary>
		/// Opens the material tree when some area rewards an ability; otherwise shows the
		/// no-material message.
		/// </summary>
		private void OnClick_Material(){
			LogHelper.LogWarning("@@@ OnClick_Material!!!!");
			if(isMaterial){
				UIDialogQuestMaterialTree _dialog = RsGUIManager.ReqDialog<UIDialogQuestMaterialTree>("QuestUI/UIDialogQuestMaterialTree");
				_dialog.Boot(null);
			}else{
				SimpleMessageData _msg = masterDataManager.Instance.GetSimpleMessageForKey("QUEST_LIST_NO_MATERIAL");
				simpleDialog(_msg.Message);
			}
		}

		/// <summary>
		/// The one-time callback clears itself before reopening this screen, so it runs only once.
		/// </summary>
		private void OnClick_AreaOp()
		{
			masterDataManager.questWork.OneTimeQuestOpEndCallback = delegate () {
				masterDataManager.questWork.OneTimeQuestOpEndCallback	= null;
				RsGUIManager.ReqScreen("Quest/UIScreenWorldQuestList");
			};

			System.Action<UIScreenQuestAreaOp> preCallback				= delegate (UIScreenQuestAreaOp screen) {
				screen.BootAsNoRaidOp();
			};
			
			RsGUIManager.ReqScreen<UIScreenQuestAreaOp>("UIScreenQuestAreaOp", true, false, false, preCallback);
		}

		/// <summary>
		/// Opening the drawer hides the current part's talk tutorial.
		/// </summary>
		private void OnClick_EnableDrag()
		{
			dragDrawer.Opened = true;
		        if (NowDispPart == DispPart.AreaList)
		        {
		                partsWorldArea.DispTalkTutorial (false);
                        } else if (NowDispPart == DispPart.StageList)
                        {
		                partsWorldStage.DispTalkTutorial (false);
                        }
		}

		/// <summary>
		/// Runs when a drag finishes: flips the toggle and, when the toggle ends up off, shows the
		/// talk tutorial again.
		/// </summary>
		private void OnCompleteDrag()
		{
			dragOnToggle.booleanValue = !dragOnToggle.booleanValue;

		        if(!dragOnToggle.booleanValue)
			{
		                if (NowDispPart == DispPart.AreaList)
		                {
		                        partsWorldArea.DispTalkTutorial (true);
                                } else if (NowDispPart == DispPart.StageList)
                                {
		                        partsWorldStage.DispTalkTutorial (true);
                                }
			}
		}
		

		private void OnClick_DisableDrag()
		{
			dragDrawer.Opened = false;
		}

		/// <summary>
		/// Opens the quest help page in a web view dialog.
		/// </summary>
		private void OnClick_Help()
		{
			UIDialogWebView.ShowDialog("クエストとは", "simpleView/Index?page=WhatsQuest&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
		}
}
