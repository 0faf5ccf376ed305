/*
 * Drives a job list screen: Init picks the background texture by status mode, resets screen state,
 * starts the list coroutine and waits for it, then sets the NEW badges for the normal and special
 * tabs. GetJobListCount and SetNewFlg both apply the same status-bit and shop open-time rules to
 * decide which jobs count. Tapping a list entry swaps the list for a UIPartsJobSelect child,
 * brought up by WaitCreateUI. OnClick_StatusCommonBack and Callback_TransitionShowEnd return to
 * the list. The canvas methods fade the main, footer and list widgets in a fixed order, and Update
 * keeps the guild battle banner in step with OpenGvG.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public partial class UICanvasJobTop : UICanvasBase
{
	[SerializeField]
	private UICanvasWidgetBase		MainCanvas;
	[SerializeField]
	private UICanvasWidgetBase		FooterCanvas;
	[SerializeField]
	private UICanvasWidgetBase		ListCanvas;
	[SerializeField]
	private UICanvasWidgetBase		BgCanvas;
	[SerializeField]
	protected UIGrid				tableJob;
	[SerializeField]
	protected UIScrollView			scrollviewParent;
	[SerializeField]
	private UICompositeToggle		Toggle_Tab;
	[SerializeField]
	private UILabel					labelNoSPJob;
	[SerializeField]
	private UILabel                 labelSortRank;
	[SerializeField]
	private UICompositeToggle		Toggle_JobSqeez;
	[SerializeField]
	private UICustomPopupList		customPopupList;

	/// <summary>
	/// Job that was equipped when Init ran, read from jobEditData before any selection changes it.
	/// </summary>
	private int						m_BeforeJobId = 0;
	/// <summary>
	/// Job currently shown. Set by SetStatusAbility and by OnClick_PartsJobList, and read by
	/// GetDefaultAvatarId.
	/// </summary>
	private int						m_JobId = 0;
	private int						m_JobAvatarId = 0;
	private AbilityData.eType		m_SelectType;
	private int						m_SortValue;

	private int						m_JobCount;

	/// <summary>
	/// One entry per row in the job list. UpdateJobParts and OnClick_StatusCommonBack walk it, so
	/// it must be filled before either runs.
	/// </summary>
	private List<UIPartsJobList>	m_uiPartsList = null;

	[SerializeField]
	private UITransition			transitionEnhance;
	[SerializeField]
	private UIWidget				widgetJobSelectPos;
	[SerializeField]
	private UICompactToggle			toggleAvatarSelect;
	[SerializeField]
	private UICompactToggle			toggleJobChange;

	[SerializeField]
	private UIButtonTween			buttonSort;

	[SerializeField]
	private UIButtonTween			buttonClose;

	[SerializeField]
	private UILabel					labelTitle;

	[SerializeField]
	private UITexture				textureMainBg;

	private UIPartsJobSelect		jobSelect = null;

	[SerializeField]
	private UIScreenMyStatus		rootObj;

	[SerializeField]
	private List<UIWidget>		fadeIn1st;
	[SerializeField]
	private List<UIWidget>		fadeIn2nd;

	[SerializeField]
	private GameObject			Obj_NewIconNormal;
	[SerializeField]
	private GameObject			Obj_NewIconSpecial;
	[SerializeField]
	private GameObject			guildbattleObi;
	[SerializeField]
	private	GameObject			Btn_JobListSort;
	[SerializeField]
	private	GameObject			Btn_JobTree;

	/// <summary>
	/// Job ids the player has already seen, used by CheckNewJob. Init and OnClick_StatusCommonBack
	/// reload it from UserJobShowList.
	/// </summary>
	private List<int>			ShownJobIds;

	/// <summary>
	/// False after Init; OnClick_Tab and OnClick_SortAvatarType set it true before the list is
	/// rebuilt.
	/// </summary>
	private bool				m_isChangeTab = false;
	/// <summary>
	/// True only for rebuilds started by cb_CreateList; GetJobListCount then skips re-running the
	/// squeeze checks. Only Init sets it back to false.
	/// </summary>
	private bool				m_isCallback = false;
	/// <summary>
	/// Polled by Init, which does not continue past CreateList until this becomes true.
	/// </summary>
	private	bool				m_isInitialized	= false;

	public	System.Collections.IEnumerator Init()
	{
		// A saved sort setting replaces the working one; otherwise the working setting is cleared,
		// so no stale filter from an earlier visit stays in use.
		if(RsSingleton<SaveDataManager>.Instance.GetJobSortSetting().IsSave)
		{
			masterDataManager.statusWork.JobSortSettingData = RsSingleton<SaveDataManager>.Instance.GetJobSortSetting();
		}
		else
		{
			masterDataManager.statusWork.JobSortSettingData.Clear();
		}

		m_isCallback = false;
		m_isInitialized = false;

		ShownJobIds = masterDataManager.Instance.UserJobShowList.jobIds;

		// Non-normal status modes get the "PvpEquip" background and normal mode gets "StatusTop".
		// With no texture widget assigned, no load is attempted.
		if (textureMainBg)
		{
			if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
			{
				yield return RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync("PvpEquip", (tex) => {
					textureMainBg.mainTexture = tex;
				});
			}
			else
			{
				yield return RsSingleton<RsAssetManager>.Instance.LoadMainBackgroundAsync("StatusTop", (tex) => {
					textureMainBg.mainTexture = tex;
				});
			}
		}

		yield return new WaitForEndOfFrame();

		// タイムラインフラグリセット
		TimelineManager.checkTimelineFlgDelete(TimelineManager.PAGE_ID.JOB_TOP);

		m_SelectType = AbilityData.eType.Action;

		// Records the job equipped on entry before any list selection can change jobEditData.
		m_BeforeJobId = masterDataManager.statusWork.jobEditData.UserJobData.jobId;
		uJobListData job_data = masterDataManager.statusWork.jobEditData.UserJobData;
		SetStatusAbility (job_data.jobId, job_data.jobAvatarId);

		transitionEnhance.Show(false);

		toggleAvatarSelect.gameObject.SetActive(false);
		toggleJobChange.gameObject.SetActive(false);

		// Removes any job-select view left over from an earlier visit, so only one
		// UIPartsJobSelect ever sits under widgetJobSelectPos.
		foreach(Transform child in widgetJobSelectPos.transform)
		{
			GameObject.Destroy(child.gameObject);
		}

		labelTitle.text = "ジョブリスト";
		Btn_JobListSort.SetActive(true);

		// The banner shows only when entry info, its battle data and IsOpen are all present; a
		// missing level counts as closed.
		if( masterDataManager.Instance.UserGuildbattleEntryInfo != null &&
		    masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData != null &&
		    masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.IsOpen )
		{
			guildbattleObi.gameObject.SetActive(true);
		}
		else
		{
			guildbattleObi.gameObject.SetActive(false);
		}

		m_isChangeTab = false;
		CreateList ();

		// Waits one frame per pass. SetNewFlg must run after the list exists, because it reads the
		// sort state that list building uses.
		while(m_isInitialized == false)
		{
			yield return null;
		}

		SetNewFlg();

		yield break;
	}

	/// <summary>
	/// Polled every frame. The banner turns on only while the Regular deck category is selected and
	/// OpenGvG is true, and it turns off once OpenGvG goes false. The job change toggle is
	/// deactivated whenever the banner appears and reactivated when it goes away.
	/// </summary>
	void Update()
	{
		if( guildbattleObi.activeSelf == false )
		{
			if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Regular )
			{
				if( masterDataManager.Instance.OpenGvG )
				{
					guildbattleObi.SetActive( true);
					if( toggleJobChange != null)
					{
						toggleJobChange.actived = false;
					}
				}

			}
		}
		else
		{
			if( masterDataManager.Instance.OpenGvG == false )
			{
				guildbattleObi.SetActive( false);
				if( toggleJobChange != null)
				{
					toggleJobChange.actived = true;
				}
			}

		}
	}

	/// <summary>
	/// Calls Apply on each row part again without changing its data.
	/// </summary>
	public void UpdateJobParts()
	{
		foreach (UIPartsJobList _jobsel in m_uiPartsList)
		{
			_jobsel.Apply();
		}
	}

	/// <summary>
	/// ジョブリストの件数取得
	/// </summary>
	/// <param name="_isSP">true:SP, false:Normal</param>
	private int GetJobListCount(bool _isSP)
	{
		// Counts the jobs the list would show for one tab. A user job is counted only if it
		// matches a master job of that tab and passes the status checks. The method also sets
		// Toggle_JobSqeez to match the current sort filter, so calling it changes the UI.
		var	_cnt = 0;
		List<JobData> _masterJobList = null;

		if (_isSP)
		{
			// SP
			_masterJobList = masterDataManager.Instance.MasterJobList.FindAll(x => x.GetType != JobData.JOB_TYPE.NORMAL);
		}
		else
		{
			// Normal
			_masterJobList = masterDataManager.Instance.MasterJobList.FindAll(x => x.GetType == JobData.JOB_TYPE.NORMAL);
		}
		// Sorts by descending JobId; the count does not depend on this order.
		_masterJobList.Sort((x, y) => y.JobId - x.JobId);

		if (!m_isCallback)
		{
			// コールバック以外の場合は通常の処理を行う
			masterDataManager.statusWork.JobSortSettingData.IsStarSqeez();
			masterDataManager.statusWork.JobSortSettingData.IsTypeSqeez();
		}

		// The squeeze toggle reads as on when either the star filter or the type filter is away
		// from its initial value.
		if (!masterDataManager.statusWork.JobSortSettingData.IsStarInit || !masterDataManager.statusWork.JobSortSettingData.IsTypeInit)
		{
			// ソートが初期値以外なら表示中にする
			Toggle_JobSqeez.booleanValue = true;
		}
		else
		{
			// 初期値ならOff
			Toggle_JobSqeez.booleanValue = false;
		}

// ------ソートに関してここまで

		List<uJobStatusListData>	_userJobList = masterDataManager.Instance.GetSqueezeUserJobList(masterDataManager.statusWork.JobSortSettingData.sortType);

		var	_shopList = RsSingleton<UISupporter>.Instance.JobAvatarTicket;

		var _serverTime	= System.DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);

		foreach (var _uJobSt in _userJobList)
		{
			// A status of 0 means no bit is set, so the job is skipped.
			if (_uJobSt.status == 0)
			{
				// 未出現のJOBはスルー
				continue;
			}

			// ジョブ情報を取得
			var	_jobData = _masterJobList.Find(x => x.JobId == _uJobSt.jobId);

			if (_jobData == null)
			{
				continue;
			}

			// 条件判定
			if ((_uJobSt.status & (int)uJobStatusListData.eStatus.Avatar) != 0)
			{
				// アバター
			}
			else
			{
				if ((_uJobSt.status & (int)uJobStatusListData.eStatus.Show) != 0)
				{
					// 探知
				}
				else if ((_uJobSt.status & (int)uJobStatusListData.eStatus.Unveiled) != 0)
				{
					// 解禁
					// SpecialCristal のみ通す
					if (_jobData.GetType != JobData.JOB_TYPE.SPECIAL_CRISTAL)
					{
						continue;
					}
				}
				else
				{
					// 非表示
					continue;
				}

				// Special crystal jobs are dropped while a matching shop product has an open time
				// still ahead of server time. Example: openTime 10:30 and server time 10:00 give a
				// span of +30 minutes, so the job is skipped. An empty product list also skips it.
				// A non-empty list with no matching product leaves _flg true, so the job counts.
				if (_jobData.GetType == JobData.JOB_TYPE.SPECIAL_CRISTAL)
				{
					// ジョブ解禁アイテムが有効期限内なら表示させない
					LogHelper.Log("dev_log @@@@@ _shopList.productList.Count : " + _shopList.productList.Count);
					var _flg = _shopList.productList.Count > 0 ? true : false;
					for (var i = 0; i < _shopList.productList.Count; i++)
					{
						// Only the first acquireList entry of each product is compared with the
						// job id.
						if (_shopList.productList[i].acquireList[0].assetValue == _uJobSt.jobId)
						{
							var _openTime = System.DateTime.Parse(_shopList.productList[i].openTime);
							LogHelper.Log("dev_log @@@@@ _openTime : " + _openTime);
							var _span = _openTime - _serverTime;
							LogHelper.Log("dev_log @@@@@ _span.TotalMinutes : " + _span.TotalMinutes);
							if (_span.TotalMinutes > 0)
							{
								_flg = false;
								break;
							}
						}
					}
					LogHelper.Log("dev_log @@@@@ jobId : " + _uJobSt.jobId + " | _isList : " + _flg);
					if (!_flg)
					{
						continue;
					}
				}
			}

			_cnt++;
		}

		return _cnt;
	}

	private void CreateList()
	{
		RsUtil.StartCoroutineSafe (this, CreateListCoroutine ());
	}

	/** 引継ぎ用リスト作成処理(種類の入れ替えが発生した場合使用) */
	private void cb_CreateList()
	{
		m_isCallback = true;
		RsUtil.StartCoroutineSafe(this, CreateListCoroutine());
	}

	private bool CheckNewJob( int jobID )
	{
		// Ids 1 to 4 are never marked NEW. Any other id is NEW only when ShownJobIds is loaded and
		// does not contain it; a null list yields false.
		if( jobID >= 1 && jobID <= 4)
		{
			return false;
		}

		if(ShownJobIds != null)
		{
			if (!ShownJobIds.Contains(jobID))
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Sets the NEW icons for both tabs. Normal tab: a job must be NORMAL, appear in the
	/// avatar-type user job list, and pass CheckNewJob. A tab whose GetJobListCount is 0 never
	/// shows NEW, even if a new job was found.
	/// </summary>
	private void SetNewFlg()
	{
		bool _existsNew = false;

		// ジョブ
		var	_masterJobList = masterDataManager.Instance.MasterJobList.FindAll(x => x.GetType == JobData.JOB_TYPE.NORMAL);

		var	_shuwaredJobList = masterDataManager.Instance.GetUserJobListAvatarType(true);

		foreach(JobData _jobData in _masterJobList)
		{
			// A NORMAL job missing from the user list can never raise the normal NEW icon.
			uJobListData	_uJobDataShow = _shuwaredJobList.Find(x => x.jobId == _jobData.JobId);
			if (_uJobDataShow == null)
			{
				continue;
			}

			if( CheckNewJob(_jobData.JobId) )
			{
				_existsNew = true;
				break;
			}
		}

		var _jobListCnt = GetJobListCount(false);
		LogHelper.Log ("dev_log @@@@@ _existsNew - n - _jobListCnt : " + _jobListCnt);
		if (_jobListCnt == 0)
		{
			_existsNew = false;
		}
		LogHelper.Log ("dev_log @@@@@ _existsNew - normal : " + _existsNew);
		// NEW表示
		if(Obj_NewIconNormal)
		{
			Obj_NewIconNormal.SetActive(_existsNew);
		}

		_existsNew = false;

		//SPジョブ
		var	_spmasterJobList = masterDataManager.Instance.MasterJobList.FindAll(x => x.GetType != JobData.JOB_TYPE.NORMAL);

		var	_spshuwaredJobList = masterDataManager.Instance.GetUserJobListAvatarType(true);

		var	_shopList = RsSingleton<UISupporter>.Instance.JobAvatarTicket;
		var _serverTime	= System.DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);

		foreach(JobData _jobData in _spmasterJobList)
		{
			// IDとjobAvatarリスト取得
			uJobListData	_uJobDataShow = _spshuwaredJobList.Find(x => x.jobId == _jobData.JobId);

			// Special crystal jobs need a shop product whose first acquire entry matches the job
			// and whose open time is not ahead of server time. Unlike GetJobListCount, having no
			// matching product leaves _isList false, so the job is skipped. Other special types
			// need only an entry in the user list.
			if (_jobData.GetType == JobData.JOB_TYPE.SPECIAL_CRISTAL)
			{
				// SPジョブ入手可能か？
				if (_shopList == null)
				{
					continue;
				}

				if (_shopList.productList == null)
				{
					continue;
				}

				if (_shopList.productList.Count == 0)
				{
					continue;
				}

				// ジョブ解禁アイテムが有効期限内か？
				LogHelper.Log ("dev_log @@@@@ _shopList.productList.Count : " + _shopList.productList.Count);
				var	_isList = false;
				for (var i = 0; i < _shopList.productList.Count; i++)
				{
					if (_shopList.productList[i].acquireList[0].assetValue == _jobData.JobId)
					{
						var _openTime = System.DateTime.Parse(_shopList.productList[i].openTime);
						LogHelper.Log ("dev_log @@@@@ _openTime : " + _openTime);
						var _span = _openTime - _serverTime;
						LogHelper.Log ("dev_log @@@@@ _span.TotalMinutes : " + _span.TotalMinutes);
						// The first matching product still in the future ends the scan with false,
						// even if a later product would have matched with an open time already
						// passed.
						if (_span.TotalMinutes > 0)
						{
							_isList = false;
							break;
						}
						_isList = true;
					}
				}
				LogHelper.Log ("dev_log @@@@@ jobId : " + _jobData.JobId + " | _isList : " + _isList);
				if (!_isList)
				{
					continue;
				}
			}
			else
			{
				if (_uJobDataShow == null)
				{
					continue;
				}
			}

			if( CheckNewJob(_jobData.JobId) )
			{
				_existsNew = true;
				break;
			}
		}

		// Calls GetJobListCount a second time, so Toggle_JobSqeez is set again here, and the
		// squeeze checks run again unless m_isCallback is true.
		_jobListCnt = GetJobListCount(true);
		LogHelper.Log ("dev_log @@@@@ _existsNew - sp - _jobListCnt : " + _jobListCnt);
		if (_jobListCnt == 0)
		{
			_existsNew = false;
		}
		LogHelper.Log ("dev_log @@@@@ _existsNew - sp : " + _existsNew);
		//Sp判定
		// NEW表示
		if(Obj_NewIconSpecial)
		{
			Obj_NewIconSpecial.SetActive(_existsNew);
		}
	}

	/// <summary>
	/// 表示させないジョブチェック
	/// </summary>
	/// <returns><c>true</c>, if create job list was checked, <c>false</c> otherwise.</returns>
	/// <param name="Data">Data.</param>
	private bool CheckCreateJobList(JobData Data)
	{
		// Returns true for the five conditions listed first. It returns false for ALWAYS_SHOW and
		// for any value not in the switch.
		bool	_ret = false;

		switch( Data.ViewConditionType )
		{
		case (int)DataTableEnum.JobViewCondition.NONE:
		case (int)DataTableEnum.JobViewCondition.ACQUIRED_IF_HELD_JOB_AVATAR:
		case (int)DataTableEnum.JobViewCondition.SHOW_AFTER_JOB_UNVEILED:
		case (int)DataTableEnum.JobViewCondition.SHOW_IF_UNVEILED_AT_AREA_CONQUEST:
		case (int)DataTableEnum.JobViewCondition.SHOW_IF_UNVEILED_AT_GUILD_BATTLE:
				_ret = true;
			break;
		
		case (int)DataTableEnum.JobViewCondition.ALWAYS_SHOW:
		{
			break;
		}
		}

		return	_ret;
	}
	
	public override void CanvasOut()
	{
		// Puts the first-wave widgets back to full alpha, undoing the 0 that CanvasIn sets.
		SetAlpha(fadeIn1st, 1.0f);

		// If the shared UIFaceFooter panel is found at alpha 0, a FadePanel coroutine (0, 1, 1) is
		// started on it. The panel must have a UIPanel component, because its alpha is read
		// without a null check.
		GameObject obj = GameObject.Find("UIFaceFooter");
		if (obj != null)
		{
			UIPanel panel = obj.GetComponent<UIPanel>();
			if (panel.alpha == 0)
			{
				List<UIPanel> panellist = new List<UIPanel>();
				panellist.Add(panel);
				RsUtil.StartCoroutineSafe(this, FadePanel(panellist, 0.0f, 1.0f, 1.0f));
			}
		}
		
		base.CanvasOut();

		MainCanvas.CanvasOut();
		FooterCanvas.CanvasOut();
		ListCanvas.CanvasOut();
	}
	
	public override void CanvasIn()
	{
		// Paired with FinishAutoPlay at the end of FadeIn.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		// Hides the first-wave widgets so the fade in FadeIn starts from 0. ListCanvas is left
		// alone here and is brought in by FadeIn.
		SetAlpha(fadeIn1st, 0.0f);

		MainCanvas.CanvasIn();
		FooterCanvas.CanvasIn();

		base.CanvasIn();
	}

	public override System.Collections.IEnumerator FadeIn(bool toRight = false)
	{
		// Footer, then main, run one after the other. The first-wave fade is started without
		// waiting; after the delay the list canvas fades in.
		yield return RsUtil.StartCoroutineSafe(this, FooterCanvas.FadeIn(false));
		yield return RsUtil.StartCoroutineSafe(this, MainCanvas.FadeIn(false));

		float fadeTime = FadeTimeBase;
		float delay = FadeTimeWait;

		RsUtil.StartCoroutineSafe(this, Fade(fadeIn1st, 0.0f, 1.0f, fadeTime, 0.0f, iTween.EaseType.spring));
		
		yield return new WaitForSeconds(delay);

		yield return RsUtil.StartCoroutineSafe(this, ListCanvas.FadeIn (false));

		// The job list tutorial talk runs only in normal mode when the STATUS_JOB sub tutorial is
		// due. Its close callback reports the tutorial as ended.
		if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL &&
		    RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.STATUS_JOB))
		{
			RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
			RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");
			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_STATUS_JOBLIST_1", (x) => {
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.STATUS_JOB, ()=>{}, false);
			}, TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET, true, false, 0.0f, false);
		}

		yield return null;

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}

	/// <summary>
	/// Same widget resets as CanvasOut, but base.CanvasOut is not called and the footer panel is
	/// not restored. The screen is moved off to x = 1920 one second later.
	/// </summary>
	public void CanvasOutAll()
	{
		SetAlpha(fadeIn1st, 1.0f);

		MainCanvas.CanvasOut();
		FooterCanvas.CanvasOut();
		ListCanvas.CanvasOut();

		RsUtil.StartCoroutineSafe(this, co_WaitCanvasOut ());
	}

	private System.Collections.IEnumerator co_WaitCanvasOut()
	{
		yield return new WaitForSeconds(1.0f);

		Vector3 _pos = this.gameObject.transform.localPosition;
		_pos.x = 1920f;
		this.gameObject.transform.localPosition = _pos;
	}

	/// <summary>
	/// Reverse of FadeIn. The footer fades out first, the UIFaceFooter panel is restored if it sits
	/// at alpha 0, then the main canvas fades out. The first-wave fade to 0 is started and this
	/// coroutine waits FadeTimeWait before ending.
	/// </summary>
	public IEnumerator FadeOutAll()
	{
		yield return RsUtil.StartCoroutineSafe(this, FooterCanvas.FadeOut(false, false));

		GameObject obj = GameObject.Find("UIFaceFooter");
		if (obj != null)
		{
			UIPanel panel = obj.GetComponent<UIPanel>();
			if (panel.alpha == 0)
			{
				List<UIPanel> panellist = new List<UIPanel>();
				panellist.Add(panel);
				RsUtil.StartCoroutineSafe(this, FadePanel(panellist, 0.0f, 1.0f, 1.0f));
			}
		}

		yield return RsUtil.StartCoroutineSafe(this, MainCanvas.FadeOut(false, false));

		float fadeTime = FadeTimeBase;
		float delay = FadeTimeWait;

		RsUtil.StartCoroutineSafe(this, Fade(fadeIn1st, 1.0f, 0.0f, fadeTime, 0.0f, iTween.EaseType.spring));
		
		yield return new WaitForSeconds(delay);

		yield break;
	}

	void OnDestroy()
	{
		if (textureMainBg != null)
		{
			// Drops the reference to the loaded background so the widget no longer holds it.
			textureMainBg.mainTexture = null;
		}
	}

	public void OnClick_BackButton()
	{
		rootObj.ReturnTop();
	}

	void OnClick_ChangeType(UIToggleGroup Toggle)
	{
		// Index 0 selects Action; any other index, including negatives, selects Support.
		switch( Toggle.indexValue)
		{
		case 0:
			m_SelectType = AbilityData.eType.Action;
			break;

		default:
			m_SelectType = AbilityData.eType.Support;
			break;
		}

		SetStatusAbility( m_JobId, m_JobAvatarId );
	}

	void OnClick_Tab()
	{
		var	_flag = true;
		// XOR with true flips the tab toggle. The list is then rebuilt for the other tab.
		Toggle_Tab.booleanValue ^= _flag;
		m_isChangeTab = true;
		CreateList ();
	}

	void SetStatusAbility( int JobId, int JobAvatarId )
	{
		m_JobId = JobId;
		m_JobAvatarId = JobAvatarId;
	}

	IEnumerator ApiAccessJobList()
	{
		APIRequestJobList request = new APIRequestJobList();

		yield return APIAgent.Instance.Access<uJobList>(request, (data) => {
		}, 
		(error) => {
		});
	}

	IEnumerator ApiAccessJobAvatarList()
	{
		APIRequestJobAvatarList request = new APIRequestJobAvatarList();
		request.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;

		yield return APIAgent.Instance.Access<uJobAvatarList>(request, (data) => {
		}, 
		(error) => {
		});
	}

	void OnClick_PartsJobList( JobData m_JobData)
	{
		int m_iJobId = m_JobData.JobId;

		// Both flags default to true and are changed only by a matching entry with bit 0x01 set.
		// If several entries match, the last such entry decides them.
		var	_haveJob = true;
		var	_haveAvatar = true;
		
		foreach(uJobStatusListData list in masterDataManager.Instance.UserJobStatusList.jobList)
		{
			if(list.jobId == m_iJobId)
			{
				
				//x01 ジョブ解禁
				if((list.status & 0x01) != 0)
				{

					_haveJob = false;
					
					//0x02 現在アバター
					if((list.status & (uint)(uJobStatusListData.eStatus.Avatar)) != 0)
					{
						_haveAvatar = true;
					}
					else
					{
						_haveAvatar = false;
					}
				}
				
			}
		}

		// Jobs with this view condition only show a message dialog; no select view is built.
		if (m_JobData.ViewConditionType == (int)DataTableEnum.JobViewCondition.ACQUIRED_IF_HELD_JOB_AVATAR )
		{
			//ショットカットジョブ
			UIDialogMsg.ShowDialog(string.Empty, "このジョブはまだ探知できていません", UIDialog.CommandType.OK, (x) =>
			                       {
			});
		}
		else
		{
			foreach(Transform child in widgetJobSelectPos.transform)
			{
				GameObject.Destroy(child.gameObject);
			}

			// m_JobId must be set before GetDefaultAvatarId, because that method looks up the
			// default avatar by m_JobId.
			masterDataManager.statusWork.jobEditData.jobId = m_iJobId;
			m_JobId = m_iJobId;
			masterDataManager.statusWork.jobEditData.avatarId = GetDefaultAvatarId();

			jobSelect = RsGUIManager.CreateUI<UIPartsJobSelect>("UIPartsJobSelect", widgetJobSelectPos.gameObject);
			jobSelect.buttonAvatarSelect = toggleAvatarSelect;
			LogHelper.Log ("dev_log @@@@@ 1 toggleJobChange.actived : " + toggleJobChange.actived);
			jobSelect.toggleJobChange = toggleJobChange;
			// WaitCreateUI polls IsInitialized, so it is cleared here before the coroutine starts.
			jobSelect.IsInitialized = false;
			jobSelect.isHaveAvatar = _haveAvatar;
			jobSelect.isHaveJob = _haveJob;
			RsUtil.StartCoroutineSafe(this, WaitCreateUI());

			toggleAvatarSelect.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Runs SetView, waits two more frames, hides the list transition and the sort and tree
	/// buttons, then waits for jobSelect to report initialized. After that it checks the avatar
	/// tutorial in normal mode, starts the background fade-out without waiting, and plays the
	/// select view's opening animation.
	/// </summary>
	private System.Collections.IEnumerator WaitCreateUI()
	{
		yield return RsUtil.StartCoroutineSafe(this, jobSelect.SetView());

		yield return null;
		yield return null;

		transitionEnhance.Hide(true);
		Btn_JobListSort.SetActive(false);
		Btn_JobTree.SetActive(false);

		while(jobSelect.IsInitialized == false)
		{
			yield return null;
		}

		if( masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL )
		{
			checkSubTutorial();
		}

		RsUtil.StartCoroutineSafe(this, BgCanvas.FadeOut(false, false));

		yield return RsUtil.StartCoroutineSafe(this, jobSelect.StartInitAnim());
	}

	void checkSubTutorial()
	{
		// Both branches end the STATUS_AVATAR sub tutorial in the same way; IsLock does not change
		// the result.
		if( RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial( TutorialManager.SUB_TUTORIAL_ID.STATUS_AVATAR ) )
		{
			//1. 装備不可で表示されたらスルー
			//2. 装備可で表示されたらタイムラインスルー
			if (jobSelect.IsLock)
			{
				// not do anything.
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd( TutorialManager.SUB_TUTORIAL_ID.STATUS_AVATAR, ()=>{},false );
			}
			else
			{
				// not do anything.
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd( TutorialManager.SUB_TUTORIAL_ID.STATUS_AVATAR, ()=>{},false );
			}

		}
	}

	int GetDefaultAvatarId()
	{
		// Returns 0 when the job has no default avatar data.
		int	_jobAvatarId = 0;

		JobAvatarData _myAvatarData = masterDataManager.Instance.GetJobAvatarDefaultData(m_JobId);
		
		if (_myAvatarData != null)
		{
			_jobAvatarId = _myAvatarData.JobAvatarId;
		}
		
		return _jobAvatarId;
	}

	void OnClick_StatusCommonBack()
	{
		// With no select view open, this goes back to the top screen. With the select view on
		// index 1, the view handles the back itself. Otherwise the list is restored: seen ids are
		// reloaded, each row's NEW flag and both tab icons are recomputed, and the transition and
		// background come back.
		if(jobSelect != null)
		{
			if( jobSelect.currentIndex == 1)
			{
				jobSelect.Onclick_CallBack();
			}
			else
			{
				// 戻る時に一度だけ呼ばれるので、モジュールのフィールドから引き直す
				ShownJobIds = masterDataManager.Instance.UserJobShowList.jobIds;
				foreach(UIPartsJobList _job in m_uiPartsList)
				{
					_job.NewFlg = CheckNewJob(_job.JobId);
					_job.Apply();
				}
				SetNewFlg();

				transitionEnhance.Show(true);
				BgCanvas.CanvasIn();
				RsUtil.StartCoroutineSafe(this, BgCanvas.FadeIn(false));
			}
		}
		else
		{
			OnClick_BackButton();
		}
	}

	void Callback_TransitionHideEnd()
	{
	}

	/// <summary>
	/// Restores the list title and buttons and releases jobSelect after detaching its event
	/// delegates, so the next back press goes to OnClick_BackButton.
	/// </summary>
	void Callback_TransitionShowEnd()
	{
		labelTitle.text = "ジョブリスト";

		toggleAvatarSelect.gameObject.SetActive(false);

		if(jobSelect != null)
		{
			jobSelect.toggleJobStatus.gameObject.SetActive(false);

			jobSelect.removeEventDelegate();
			jobSelect = null;
		}

		buttonClose.gameObject.SetActive(true);
		Btn_JobListSort.SetActive(true);
	}

	void OnClick_SortAvatarType()
	{
		// When the sort dialog calls back, cb_CreateList rebuilds the list in callback mode.
		UIDialogAvatarTypeSort dialog = RsGUIManager.ReqDialog<UIDialogAvatarTypeSort>("Status/UIDialogAvatarTypeSort");
		dialog.CallBack = cb_CreateList;
		m_isChangeTab = true;
	}
}
