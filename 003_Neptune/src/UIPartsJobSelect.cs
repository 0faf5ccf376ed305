/*
 * Drives a job detail panel on a status screen. SetView reads the job id being edited from shared
 * status work and looks up the master and user job data. From these it decides whether the job is
 * unlocked and whether its prerequisite jobs are mastered, and those two flags choose which lock,
 * release, growth and avatar controls are shown. For locked special jobs it asks the shop list for
 * release costs, and for jobs missing from the shown-job list it reports them as seen. Click
 * handlers open dialogs behind a shared click guard, and the dialogs that change the job call
 * cb_SetView, which rebuilds the panel without the intro animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPartsJobSelect : MonoBehaviour {

	public enum ABILITY_TOGGLE_INDEX
	{
		ACTION,
		SUPPORT,
		LOCK,
		MASTER,
		MASTER_LOCK,
		EXTRA,
		EXTRA_LOCK,
	}

	[SerializeField]
	public GameObject SpriteBG;

	[SerializeField]
	private UIViewMyJobSummary viewMyJobSummary;

	[SerializeField]
	private UICompositeToggle Toggle_JobChangeRule;

	/// <summary>
	/// Working references that SetView points at one of the three numbered sets, matched to how
	/// many prerequisite jobs the current job has.
	/// </summary>
	[SerializeField]
	private UICompositeToggle[] Toggle_CheckJobChange;

	[SerializeField]
	private UICompositeToggle[] Toggle_CheckJobChange1;

	[SerializeField]
	private UICompositeToggle[] Toggle_CheckJobChange2;

	[SerializeField]
	private UICompositeToggle[] Toggle_CheckJobChange3;

	[SerializeField]
	private UILabel[] Label_JobChangeInfo;

	[SerializeField]
	private UILabel[] Label_JobChangeInfo1;

	[SerializeField]
	private UILabel[] Label_JobChangeInfo2;

	[SerializeField]
	private UILabel[] Label_JobChangeInfo3;
	
	[SerializeField]
	private Shader shaderGrayscale;

	[SerializeField]
	private UIPartsJobTypeBonus Toggle_JobTypeBonus;

	[SerializeField]
	private GameObject objJobChangeOk;

	[SerializeField]
	private GameObject objJobChangeNg;

	[SerializeField]
	private GameObject objJobOpen;

	[SerializeField]
	private UILabel Label_NeedBlueCrystal;

	[SerializeField]
	private UILabel Label_NeedRedCrystal;

	[SerializeField]
	private UILabel labelJobBonusNum;

	[SerializeField]
	private UILabel labelJobBonusMaxNum;

	[SerializeField]
	private UILabel labelJobBonusMaxAll;

	[SerializeField]
	private UILabel[] labelActionAbility;

	[SerializeField]
	private UIWidget widgetAvatarPos;

	[SerializeField]
	private UITransition transitionMain;

	/// <summary>
	/// Set by the caller. When the job is locked it keeps the avatar button usable and visible.
	/// </summary>
	public bool isHaveAvatar = false;

	public bool isHaveJob = false;

	public bool isFromRaid = false;

	public bool isFromJobTree = false;

	public bool isFromQuestList = false;

	/// <summary>
	/// Set by SetView: true when the job has at least one prerequisite relation, false otherwise.
	/// </summary>
	private bool m_JobChangeCondition = false;

	/// <summary>
	/// Text shown by WaitAvatarSelect when the avatar button is inactive. SetView chooses it from
	/// whichever conditions failed.
	/// </summary>
	private string m_FailedAvatarSelectMessage;

	public UITransition transitionParent;

	/// <summary>
	/// Set to 1 while the avatar select view is open and back to 0 once the main transition has
	/// shown again.
	/// </summary>
	public int currentIndex = 0;

	private UIPartsJobAvatarSelectView jobSelect;

	[SerializeField]
	private UISprite spriteNoJobChange;
	[SerializeField]
	private GameObject widgetChangeItem;
	[SerializeField]
	private GameObject SPJobReleaseBtn;
    [SerializeField]
    private GameObject SPJobFreeReleaseBtn;
    [SerializeField]
	private GameObject Go_HeaderJlv;
    [SerializeField]
	private GameObject JobChangeRuleLock;
	[SerializeField]
	private UICompositeToggle Toggle_BtnJobGrow;
    [SerializeField]
	public UICompositeToggle toggleJobStatus;

	[SerializeField]
	private UICanvasWidgetBase canvasAnim;

	[HideInInspector]
	public UICompactToggle buttonAvatarSelect;
	[HideInInspector]
	public UICompactToggle toggleJobChange;

	/// <summary>
	/// Set by SetView after the controls are laid out but before the shop and shown-job requests
	/// finish.
	/// </summary>
	public bool IsInitialized=false;

	/// <summary>
	/// Reset on every SetView. It becomes true when the job is not both open and mastered, except
	/// for SPECIAL_CRISTAL jobs, which show a release button instead.
	/// </summary>
	public bool IsLock=false;
    
    /// <summary>
    /// Shop product whose first acquired asset matches the current job id. It is filled by the shop
    /// request in SetView and handed to the special job open dialog.
    /// </summary>
    public uShopListProductList ShopExchangeData;

	/// <summary>
	/// View初期化
	/// </summary>
	private void cb_SetView()
	{
		LogHelper.Log("dev_log @@@@@ cb_SetView");
		// Used as the callback of the growth and special job open dialogs, so the panel redraws
		// after they change the job.
		RsUtil.StartCoroutineSafe(this, this.co_SetView());
	}

	private bool m_isNoAnim = false;
	private bool m_isOnClick = false;
	private IEnumerator co_SetView()
	{
		// Makes SetView skip CanvasIn and load the summary through SetJobAndAvatarId; SetView
		// clears the flag again.
		m_isNoAnim = true;
		yield return RsUtil.StartCoroutineSafe(this, this.SetView());
	}

	public IEnumerator SetView()
	{
		
		//アバター付け替えボタンのイベントデリゲートセット
		if (buttonAvatarSelect != null)
		{
			// Registered on each SetView call; removeEventDelegate removes it again by the same
			// target and method name.
			EventDelegate.Add(buttonAvatarSelect.GetComponent<UIButtonTween>().CallbackOnClick, new EventDelegate(this, "OnClick_AvatarSelect"));
		}

		int job_id = masterDataManager.statusWork.jobEditData.jobId;
		int avatar_id = masterDataManager.statusWork.jobEditData.avatarId;

		LogHelper.Log("dev_log @@@@@ SetView - job_id : " + job_id);
		LogHelper.Log("dev_log @@@@@ SetView - avatar_id : " + avatar_id);

		if (!m_isNoAnim)
		{
			viewMyJobSummary.JobId = job_id;
		}
		else
		{
			viewMyJobSummary.SetJobAndAvatarId(job_id, 0, null);
		}

		// 自分の持っているジョブ情報でサマリーを表示させる

		if(!m_isNoAnim)
		{
			canvasAnim.CanvasIn();
		}
		else
		{
			m_isNoAnim = false;
		}

		if (Toggle_JobTypeBonus != null)
		{
			Toggle_JobTypeBonus.Apply(job_id, 0,true);
		}

		uJobListData user_job_data = masterDataManager.Instance.GetUserJobData(job_id);
		JobData job_data = masterDataManager.Instance.GetJobData(job_id);

		// job_open turns false only when the job has release-condition text and the user has no
		// record of the job. job_master turns false if any checked prerequisite is missing or
		// below its MasterLevel. For example, with two prerequisites where one is at level 40 and
		// its MasterLevel is 50, job_master becomes false.
		bool job_open = true;
		bool job_master = true;

		if(string.IsNullOrEmpty(job_data.GetWay))
		{
			//解放条件なし
		}
		else
		{
			if(user_job_data == null)
			{
				job_open = false;
			}
		}

		//後続ジョブチェック
		List<JobRelationData> job_relation_list = masterDataManager.Instance.GetJobRelationOpenList(job_id);

		int count = 0;

		// With no prerequisites the rule panel is hidden and job_master stays true.
		if (job_relation_list == null || job_relation_list.Count <= 0)
		{
			Toggle_JobChangeRule.gameObject.SetActive(false);
		}
		else
		{
			Toggle_JobChangeRule.gameObject.SetActive(true);
			// The index is the prerequisite count minus one, so one prerequisite selects set 1 and
			// three select set 3. With more than three, none of the branches runs and the arrays
			// keep their earlier assignment.
			Toggle_JobChangeRule.indexValue = job_relation_list.Count-1;
			
			if(Toggle_JobChangeRule.indexValue == 0)
			{
				Toggle_CheckJobChange = Toggle_CheckJobChange1;
				Label_JobChangeInfo = Label_JobChangeInfo1;
			}
			else if(Toggle_JobChangeRule.indexValue == 1)
			{
				Toggle_CheckJobChange = Toggle_CheckJobChange2;
				Label_JobChangeInfo = Label_JobChangeInfo2;
			}
			else if(Toggle_JobChangeRule.indexValue == 2)
			{
				Toggle_CheckJobChange = Toggle_CheckJobChange3;
				Label_JobChangeInfo = Label_JobChangeInfo3;
			}

			foreach(JobRelationData data in job_relation_list)
			{
				JobData check_master_job = masterDataManager.Instance.GetJobData(data.MasterJobId);
				// Only as many prerequisites as there are toggles are checked and shown; count
				// still advances for the rest.
				if(count < Toggle_CheckJobChange.Length)
				{
					uJobListData check_user_job = masterDataManager.Instance.GetUserJobData(check_master_job.JobId);
					bool master = false;
					if(check_user_job != null)
					{
						if(check_user_job.level >= check_master_job.MasterLevel)
						{
							master = true;
						}
						else
						{
							job_master = false;
						}
					}
					else
					{
						job_master = false;
					}
					Toggle_CheckJobChange[count].gameObject.SetActive(true);
					Label_JobChangeInfo[count].text = string.Format("[ff9900]{0}[-]をマスター",check_master_job.JobName);
					Toggle_CheckJobChange[count].booleanValue = master;
				}
				count++;
			}
		}
		
		// The change-item widget is shown only when the job has no prerequisite jobs.
		if(job_relation_list == null || job_relation_list.Count <= 0)
		{
			widgetChangeItem.gameObject.SetActive(true);
			m_JobChangeCondition = false;
		}
		else
		{
			widgetChangeItem.gameObject.SetActive(false);
			m_JobChangeCondition = true;
		}


		LogHelper.Log("dev_log @@@@@ job_open : " + job_open);
		LogHelper.Log("dev_log @@@@@ job_master : " + job_master);

		IsLock = false;

		bool _isSPJobClose = false;

		// SPECIAL jobs lock when conditions are unmet. SPECIAL_CRISTAL jobs show the release
		// button instead of the rule lock and leave IsLock false. Every other type locks when
		// conditions are unmet.
		if(job_data.GetType == JobData.JOB_TYPE.SPECIAL)
		{
			if(job_open && job_master)
			{
				SPJobReleaseBtn.SetActive(false);
				JobChangeRuleLock.SetActive(true);
				Toggle_BtnJobGrow.booleanValue = true;
			}
			else
			{
				SPJobReleaseBtn.SetActive(false);
				JobChangeRuleLock.SetActive(true);
				
				IsLock = true;

				Toggle_BtnJobGrow.booleanValue = false;

				// Marks the job for the shop cost lookup further down.
				_isSPJobClose = true;
				
			}
		}
		else if(job_data.GetType == JobData.JOB_TYPE.SPECIAL_CRISTAL)
		{
			if(job_open && job_master)
			{
				SPJobReleaseBtn.SetActive(false);
				JobChangeRuleLock.SetActive(true);
				Toggle_BtnJobGrow.booleanValue = true;
			}
			else
			{
				SPJobReleaseBtn.SetActive(true);
				JobChangeRuleLock.SetActive(false);
				Toggle_BtnJobGrow.booleanValue = false;
				_isSPJobClose = true;
			}
		}
		else
		{
			SPJobReleaseBtn.SetActive(false);
			JobChangeRuleLock.SetActive(true);
			
			if(job_open && job_master){}
			else IsLock = true;
		}

		// When both conditions are met, the avatar button is enabled and the shared
		// JobChangeButton flag is raised; the visibility check near the end reads that flag.
		if(job_open && job_master)
		{
			if(buttonAvatarSelect != null)
			{
				buttonAvatarSelect.gameObject.SetActive(true);
				buttonAvatarSelect.actived = true;

				masterDataManager.statusWork.jobEditData.JobChangeButton = true;
			}
			
			objJobChangeNg.SetActive(false);
			objJobOpen.SetActive(false);

			if(toggleJobStatus != null)
			{
				toggleJobStatus.indexValue = 0;
			}
		}
		else
		{
			if(buttonAvatarSelect != null)
			{
				buttonAvatarSelect.actived = isHaveAvatar;
			}

			objJobChangeNg.SetActive(true);
			objJobOpen.SetActive(false);

			Toggle_BtnJobGrow.booleanValue = false;

			if(job_data.GetType == JobData.JOB_TYPE.SPECIAL || job_data.GetType == JobData.JOB_TYPE.SPECIAL)
			{
				if(Go_HeaderJlv != null)
				{
					Go_HeaderJlv.SetActive(false);
				}
			}
		}

		// toggleJobStatus index: 0 when the job is open and mastered, 1 when it is open but not
		// mastered, 2 when it is not open.
		if(job_open && !job_master)
		{
			if(toggleJobStatus != null)
			{
				toggleJobStatus.indexValue = 1;
			}
		}
		else if(job_open && job_master)
		{

		}
		else
		{
			if(job_data.GetType != JobData.JOB_TYPE.SPECIAL && job_data.GetType != JobData.JOB_TYPE.SPECIAL)
			{
				if(Go_HeaderJlv != null)
				{
					Go_HeaderJlv.SetActive(false);
				}
			}

			if(toggleJobStatus != null)
			{
				toggleJobStatus.indexValue = 2;
			}

			// For an unopened job the release prompt replaces the not-changeable marker.
			objJobChangeNg.SetActive(false);
			objJobOpen.SetActive(true);
		}

		// A locked job hides the job change toggle but keeps the avatar button visible. The button
		// is active only if the user has the avatar.
		if(IsLock)
		{
			if(toggleJobChange != null)
			{
				toggleJobChange.actived = false;
				toggleJobChange.gameObject.SetActive(false);
			}

			if(buttonAvatarSelect != null)
			{
				LogHelper.Log("dev_log @@@@@ Lock");
				buttonAvatarSelect.gameObject.SetActive(true);
				buttonAvatarSelect.actived = isHaveAvatar;
			}
		}

		if (isFromQuestList)
		{
			Toggle_BtnJobGrow.gameObject.SetActive(false);
		}

		// The maximum is the ability count, plus one fixed bonus, plus one when MaxLevel exceeds
		// MasterLevel. For example, 5 abilities with MaxLevel 99 and MasterLevel 50 gives 7.
		List<AbilityData> ability_data_list = masterDataManager.Instance.GetAbilitySortUseLvList(job_id);
		int max_count = 0;
		
		max_count += ability_data_list.Count;
		max_count ++ ;//武器
		
		if(job_data.MaxLevel > job_data.MasterLevel)
		{
			max_count ++ ;
		}

		if (labelJobBonusMaxNum != null)
		{
			labelJobBonusMaxNum.text = max_count.ToString();
		}

		count = 0;

		int action_ability_num = 0;

		// Counts the abilities whose MaterialJobLevel has been reached. Action ability titles fill
		// the labels in list order, and any beyond the label count are not shown.
		foreach(AbilityData ability_data in ability_data_list)
		{
			if(user_job_data != null && user_job_data.level >= ability_data.MaterialJobLevel)
			{
				count++;
			}
			if (ability_data.AbilityType == AbilityData.eType.Action)
			{
				if(action_ability_num < labelActionAbility.Length)
				{
					labelActionAbility[action_ability_num].text = ability_data.AbilityTitle;
				}
				action_ability_num++;
			}
		}
		
		// Reaching MasterLevel adds one. Reaching MaxLevel adds another only when it is above
		// MasterLevel. Level 99 with 5 abilities reached gives 5 + 1 + 1, shown as "7/7".
		if(user_job_data != null && user_job_data.level >= job_data.MasterLevel)
		{
			count++;
		}
		
		if(job_data.MaxLevel > job_data.MasterLevel)
		{
			if(user_job_data != null && user_job_data.level >= job_data.MaxLevel)
			{
				count++;
			}
		}
		
		if (labelJobBonusNum != null)
		{
			labelJobBonusNum.text = count.ToString();
		}

		if (labelJobBonusMaxAll != null)
		{
			labelJobBonusMaxAll.text = string.Format("{0}/{1}",count,max_count);
		}

		switch (job_data.NormalAttack)
		{
		case 1:
			//知力
			break;
		case 2:
			//体力
			break;
		}

		// isHaveJob ends false only when the job is not open. When the job is open but not
		// mastered, the message is set while have stays true.
		bool have = true;

		if(!job_master && !job_open)
		{
			m_FailedAvatarSelectMessage = "解放条件、ジョブチェンジ条件が未達成のため\nアバター選択できません";
			have = false;
		}
		else if(!job_open)
		{
			m_FailedAvatarSelectMessage = "ジョブが未解放のため\nアバター選択できません";
			have = false;
		}
		else if(!job_master)
		{
			m_FailedAvatarSelectMessage = "ジョブチェンジ条件が未達成のため\nアバター選択できません";
			have = true;
		}

		isHaveJob = have;

		if(buttonAvatarSelect != null)
		{
			// The button shows when the shared flag is set or when the user owns the avatar.
			bool button_active = masterDataManager.statusWork.jobEditData.JobChangeButton;
			LogHelper.Log("dev_log @@@@@ button_active : " + button_active);
			if(!button_active && isHaveAvatar)
			{
				button_active = isHaveAvatar;
			}
			buttonAvatarSelect.gameObject.SetActive(button_active);
		}

		// Releases the click guard, so dialogs can be opened again after a rebuild.
		m_isOnClick = false;
		IsInitialized = true;

		if(_isSPJobClose)
		{
			// The response handler reads the shop data from masterDataManager rather than from the
			// response, and picks the product whose first acquired asset equals this job id.
			APIRequestShopList request = new APIRequestShopList();
			request.shopType = 2;
			request.shopIdList = new List<object> { 15 };

			yield return APIAgent.Instance.Access(
				request,
				(uShopList res) => {
				uShopListData shopBox = masterDataManager.Instance.GetShopListDataExchange();
				if (shopBox != null)
				{
					ShopExchangeData = shopBox.productList.Find(x => x.acquireList[0].assetValue == job_id);
				}
				else
				{
					LogHelper.Log("dev_log @@@@@ NULL");
				}
			},
				(APIError e) => {});

			// Without shop data or a need list, the coroutine ends here and the shown-job report
			// below does not run.
			if(ShopExchangeData != null)
			{
				List<uShopListAssetData> needAssets = ShopExchangeData.needList;
				if(needAssets == null)
				{
					LogHelper.Log("dev_log @@@@@ NO needList");
					yield break;
				}

				// Missing need entries count as 0. The "#,0" format groups thousands, so 1500 is
				// shown as "1,500".
				uShopListAssetData _blueNeedAsset = needAssets.Find(x => x.assetCategoryId == 11 && x.assetValue == 2);
				uShopListAssetData _redNeedAsset = needAssets.Find(x => x.assetCategoryId == 11 && x.assetValue == 1);
				
				int blueNeed = _blueNeedAsset == null ? 0 : _blueNeedAsset.assetNum;
				int redNeed = _redNeedAsset == null ? 0 : _redNeedAsset.assetNum;
				
				if(Label_NeedBlueCrystal != null)
				{
					Label_NeedBlueCrystal.text = blueNeed.ToString("#,0");
				}
				if(Label_NeedRedCrystal != null)
				{
					Label_NeedRedCrystal.text = redNeed.ToString("#,0");
				}
				
				// A job with no cost shows the free release button in place of the paid one, if
				// that button exists. An open job hides both buttons.
				if(!have)
				{
					if(SPJobReleaseBtn.activeSelf && blueNeed == 0  && redNeed == 0)
					{
						if(SPJobFreeReleaseBtn != null) 
						{
							SPJobFreeReleaseBtn.SetActive(true);
							SPJobReleaseBtn.SetActive(false);
						}
					}
				}
				else if(have)
				{
					SPJobReleaseBtn.SetActive(false);
					if(SPJobFreeReleaseBtn != null)
					{
						SPJobFreeReleaseBtn.SetActive(false);
					}
				}
			}
			else
			{
				LogHelper.Log("dev_log @@@@@ NO ShopExchangeData");
				yield break;
			}
		}
		else
		{
			if(SPJobReleaseBtn != null) SPJobReleaseBtn.SetActive(false);
			if(SPJobFreeReleaseBtn != null) SPJobFreeReleaseBtn.SetActive(false);
		}

		//新規獲得のものかチェックしてホーム画面のNEWアイコンを消化
		bool _isComp = false;

		// A job absent from the shown list is reported as seen, and then the list is fetched again
		// to clear the NEW icon.
		if(masterDataManager.Instance.UserJobShowList != null)
		{
			if(!masterDataManager.Instance.UserJobShowList.jobIds.Contains(job_id))
			{
				_isComp = false;
				
				APIRequestJobShow request = new APIRequestJobShow();
				request.jobId = job_id;
				
				// The yield covers only the first request, because the second one is started
				// inside its callback. The loop below polls _isComp until the second one returns
				// or either request fails.
				yield return APIAgent.Instance.AccessHidden<APIResponseJobShow>(request,
					(x) => 
					{
						APIRequestJobShowList request2 = new APIRequestJobShowList();
						
						APIAgent.Instance.AccessHidden<APIResponseJobShowList>(
							request2,
							(x2) =>
							{
								_isComp = true;
							},
							(error2) =>
							{
								_isComp = true;
							}
						);
					},
					(error) =>
					{
						_isComp = true;
					});
				// Completion is set when the inner request finishes or either request fails.
				while(!_isComp)
				{
					yield return null;
				}
			}
		}
	}

	#region アニメ開始終了制御
	public IEnumerator StartInitAnim()
	{
		// Fades the canvas in and waits for the fade to finish.
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
	}
	
	public IEnumerator EndInitAnim()
	{
		// Waits one frame after the fade-out before CanvasOut.
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeOut(false, false));
		yield return null;
		canvasAnim.CanvasOut();
	}
	#endregion


	/// <summary>
	/// Undoes the registration made in SetView. It matches on the same target and method name.
	/// </summary>
	public void removeEventDelegate()
	{
		if (buttonAvatarSelect != null)
		{
			EventDelegate.Remove(buttonAvatarSelect.GetComponent<UIButtonTween>().CallbackOnClick, new EventDelegate(this, "OnClick_AvatarSelect"));
		}
	}

	public void OnClick_AvatarSelect()
	{
		RsUtil.StartCoroutineSafe(this, WaitAvatarSelect());
	}

	//アバター付け替え
	IEnumerator WaitAvatarSelect()
	{
		// An inactive button shows the failure message chosen by SetView instead of opening the
		// view.
		if(buttonAvatarSelect != null && buttonAvatarSelect.actived)
		{
			currentIndex = 1;
			
			// Clears any earlier avatar view under the anchor before creating a new one.
			foreach (Transform child in widgetAvatarPos.transform)
			{
				Destroy(child.gameObject);
			}
			
			jobSelect = RsGUIManager.CreateUI<UIPartsJobAvatarSelectView>("UIPartsJobAvatarSelectView", widgetAvatarPos.gameObject, true);
			if(toggleJobChange != null)
			{
				jobSelect.toggleJobChange = toggleJobChange;
			}
			jobSelect.IsHaveJob = isHaveJob;
			jobSelect.IsJobChangeLock = IsLock;
			// Waits for the child view to build, then hides the main transition two frames later.
			yield return RsUtil.StartCoroutineSafe(this, jobSelect.SetView());
			RsUtil.StartCoroutineSafe(this, WaitTransitionHide());
			
			// The avatar select sub-tutorial runs only in normal mode.
			if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL)
			{
				SubTutorial(false);
			}
		}
		else
		{
			UIDialogMsg.ShowDialog(string.Empty,m_FailedAvatarSelectMessage,UIDialog.CommandType.OK,(x)=>
			{
				return;
			});
		}
	}

	IEnumerator WaitTransitionHide()
	{
		// Waits two frames before hiding, so the child view from WaitAvatarSelect has a chance to
		// appear first.
		yield return null;
		yield return null;
		transitionMain.Hide(true);
	}

	public void Onclick_CallBack()
	{
		transitionMain.Show(true);
	}

	/// <summary>
	/// Reverts the avatar select state after the main transition has shown again. It hides the
	/// child's spine and detaches it, hides the job change toggle, and shows the avatar button.
	/// </summary>
	private void Callback_TransitionShowEnd()
	{
		currentIndex = 0;

		if(jobSelect != null)
		{
			jobSelect.Go_Spine.SetActive(false);
			jobSelect.removeEventDelegate();
			jobSelect = null;
		}

		if(toggleJobChange != null)
		{
			toggleJobChange.gameObject.SetActive(false);
		}

		if(buttonAvatarSelect != null)
		{
			buttonAvatarSelect.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// After the main transition hides, shows the child view's spine and hides the avatar button.
	/// </summary>
	private void Callback_TransitionHideEnd()
	{
		if(jobSelect != null)
		{
			jobSelect.Go_Spine.SetActive(true);
		}
		if(buttonAvatarSelect != null)
		{
			buttonAvatarSelect.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// 滅却タップ時の本来たかったお
	/// </summary>
	private void OnClick_JobAbility()
	{
		// Blocks repeated taps until the dialog's close callback clears the flag.
		if(m_isOnClick)return;
		m_isOnClick = true;

		// 滅却のヘルプを表示する
		RsGUIManager.ReqDialog("Job/UIDialogJobDeathblow", true, (y)=>{ m_isOnClick = false; });
	}

	private void OnClick_JLvUpBonus()
	{
		if(m_isOnClick)return;
		m_isOnClick = true;
		
		// ジョブレベルアップボーナスを開く
		RsGUIManager.ReqDialog("Job/UIDialogJobLvUpBonus", true, (y)=>{ m_isOnClick = false; });
	}

	private void OnClick_JobRelease()
	{
		int job_id = masterDataManager.statusWork.jobEditData.jobId;
		JobData JobData = masterDataManager.Instance.GetJobData(job_id);
		string way = string.Empty;
		// Shows the job's release condition, or a placeholder when none is set.
		if(string.IsNullOrEmpty(JobData.GetWay))
		{
			way = "特になし";
		}
		else
		{
			way = JobData.GetWay;
		}

		UIDialogMsg.ShowDialog("解放条件",way,UIDialog.CommandType.OK,(x)=>
		{
			return;
		});
	}

	private void OnClick_JobGrow()
	{
		if(m_isOnClick)return;
		m_isOnClick = true;

		UIDialogJobGrow dialog = RsGUIManager.ReqDialog<UIDialogJobGrow>("Job/UIDialogJobGrow", true, (x) => {m_isOnClick = false;});
		dialog.JobId = masterDataManager.statusWork.jobEditData.jobId;
		// cb_SetView redraws the panel without the intro animation when the dialog reports back.
		dialog.Callback = cb_SetView;
	}

	/// <summary>
	/// When the sub-tutorial is due, it plays the talk and then marks the tutorial ended. With
	/// isCrystal, the crystal step runs after the talk, or straight away when the tutorial is not
	/// due.
	/// </summary>
	private void SubTutorial(bool isCrystal)
	{
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.STATUS_AVATARSELECT))
		{
			RsSingleton<TalkManager>.Instance.ResetCloseTalk();
			RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");
			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_STATUS_AVATERSELECT", x => {
				if (isCrystal)
				{
					SubTutorialCrystal();
				}
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.STATUS_AVATARSELECT, ()=> {});
			});
		}
		else if (isCrystal)
		{
			SubTutorialCrystal();
		}
	}

	private void SubTutorialCrystal()
	{
	}

	private void OnClick_SPJobOpen()
	{
		if(m_isOnClick)return;
		m_isOnClick = true;

		UIDialogSPJobOpenConfirm d = RsGUIManager.ReqDialog<UIDialogSPJobOpenConfirm>("Job/UIDialogSPJobOpenConfirm", true, (x) => {m_isOnClick = false;});
		// Shop data is passed along only if the earlier shop request found a product for this job.
		if(ShopExchangeData != null) d.ShopExchangeData = ShopExchangeData;
		d.ShopExchangeId = 1001;
		d.SelectJobId = masterDataManager.statusWork.jobEditData.jobId;
		d.Callback = cb_SetView;
	}

	void OnClick_TypeCorrection()
	{
		if(m_isOnClick)return;
		m_isOnClick = true;
		
		// The connecting indicator appears before the dialog opens. The deck category follows the
		// current select mode, and the deck kind is always attack.
		APIAgent.Instance.ShowConnectingIndicator();
		
		UIDialogStatusTypeCorrection dialog = RsGUIManager.ReqDialog<UIDialogStatusTypeCorrection>("UIDialogStatusTypeCorrection", true, (x) => {m_isOnClick = false;});
		if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL)
		{
			dialog.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
		}
		else
		{
			dialog.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM;
		}	
		dialog.DeckKind = uUserCardDeck.DECK_KIND.ATTACK;
		dialog.JobId = masterDataManager.statusWork.jobEditData.jobId;
	}
}
