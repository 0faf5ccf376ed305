/*
 * Shows the job growth dialog, which raises a job's level by spending free crystals. It loads the
 * job's master and user data, picks the avatar to show, asks the server for the crystal cost, and
 * then sets toggles and labels for one of four states: max level, growth not yet open, too few
 * crystals, or ready. OnClick_Exec checks the same four states in the same order, so a click shows
 * a message, opens the shop, starts a crystal exchange, or opens UIDialogJobGrowExec. m_isReturn
 * is a shared gate: co_UpdateContent fades out and waits until it is true, and each click path
 * sets it. After a successful grow, UpdateContentImmediately redraws the view and invokes
 * Callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogJobGrow : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICanvasWidgetBase canvasRefresh;

	[SerializeField]
	private UIViewMyJobSummary ViewJobSummary;

	[SerializeField]
	private UICompositeToggle Toggle_LvupOrLvmax;

	[SerializeField]
	private UILabel Label_JLvBefore;

	[SerializeField]
	private UILabel Label_JLvAfter;

	[SerializeField]
	private UILabel Label_JLvAndMax;

	[SerializeField]
	[Header("Message")]
	private UICompositeToggle Toggle_MsgArea;

	[SerializeField]
	private UILabel Label_OpenDate;

	[SerializeField]
	[Header("Button")]
	private UICompositeToggle Toggle_ExecBtn;

	[SerializeField]
	private UILabel Label_NeedAssetNum0;

	[SerializeField]
	private UILabel Label_NeedAssetNum1;

	[SerializeField]
	private UILabel Label_OwnAssetNum0;

	[SerializeField]
	private UILabel Label_OwnAssetNum1;

	[SerializeField]
	private UILabel Label_OwnRedNum;

	[SerializeField]
	private UILabel Label_BeforeAssetNum;

	[SerializeField]
	private UILabel Label_AfterAssetNum;

	/// <summary>
	/// Init and every refresh read this, so it has to hold the job before Init runs.
	/// </summary>
	public int JobId;

	/// <summary>
	/// Zero means no avatar is given yet; Init then uses the equipped avatar for the current mode,
	/// or the job's default avatar.
	/// </summary>
	public int AvatarId;

	/// <summary>
	/// RefreshView overwrites this with the server's assetNum. It is compared with the free-crystal
	/// balance and handed on to the exec dialog.
	/// </summary>
	public int NeedAssetNum;

	public Action Callback;

	/// <summary>
	/// co_UpdateContent waits on this gate. The exec, shop, exchange and StartRefreshView paths set
	/// it to true, and nothing in this class sets it back to false.
	/// </summary>
	private bool m_isReturn;

	protected override IEnumerator Init()
	{
		JobData _jobData = masterDataManager.Instance.GetJobData(JobId);
		uJobListData _uJob = masterDataManager.Instance.GetUserJobData(JobId);
		// If either the master record or the user record is missing, InitFailed aborts the dialog
		// before anything is drawn.
		if (_jobData == null || _uJob == null)
		{
			InitFailed();
			yield break;
		}
		// The equipped avatar replaces AvatarId only when this job is the job currently set for
		// the mode: quest uses jobAvatarId and colosseum uses pvpAvatarId. In any other case the
		// value passed in is kept.
		if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_QUEST)
		{
			if (JobId == masterDataManager.Instance.UserJob.jobId)
			{
				AvatarId = masterDataManager.Instance.UserJob.jobAvatarId;
			}
		}
		else if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_COLOSSEUM && JobId == masterDataManager.Instance.UserJobColosseum.jobId)
		{
			AvatarId = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;
		}
		if (AvatarId == 0)
		{
			JobAvatarData _avatarData = masterDataManager.Instance.GetJobAvatarDefaultData(JobId);
			if (_avatarData != null)
			{
				AvatarId = _avatarData.JobAvatarId;
			}
		}
		// The view, including the server cost request, is complete before CanvasIn shows the
		// canvas.
		yield return RsUtil.StartCoroutineSafe(this, RefreshView());
		canvas.CanvasIn();
	}

	private IEnumerator RefreshView()
	{
		JobData _jobData = masterDataManager.Instance.GetJobData(JobId);
		uJobListData _uJob = masterDataManager.Instance.GetUserJobData(JobId);
		if ((bool)ViewJobSummary)
		{
			ViewJobSummary.SetJobAndAvatarId(JobId, AvatarId);
		}
		// Only the free-crystal count is compared with the cost. The paid count only decides
		// between the exchange path and the purchase path.
		int _assetOwnNum = masterDataManager.Instance.UserStatus.playerInfo.crystalFree;
		int _redOwnNum = masterDataManager.Instance.UserStatus.playerInfo.crystal;
		APIRequestJobGrowInfo request = new APIRequestJobGrowInfo();
		request.jobId = JobId;
		request.assetValue = 2;
		// The error handler is empty, so after a failed request NeedAssetNum keeps the value it
		// already had, and the states below are judged with that value.
		yield return APIAgent.Instance.Access(request, delegate(APIResponseJobGrowInfo res)
		{
			NeedAssetNum = res.assetNum;
		}, delegate
		{
		});
		// At max level a single label shows level and max, for example "50/50". Otherwise two
		// labels show the level and the level plus one, for example 12 and 13.
		if (_uJob.level == _jobData.MaxLevel)
		{
			Toggle_LvupOrLvmax.booleanValue = true;
			Label_JLvAndMax.text = string.Format("{0}/{1}", _uJob.level, _jobData.MaxLevel);
		}
		else
		{
			Toggle_LvupOrLvmax.booleanValue = false;
			Label_JLvBefore.text = _uJob.level.ToString();
			Label_JLvAfter.text = (_uJob.level + 1).ToString();
		}
		// The checks run in priority order: max level (index 2), then not open (3), then short of
		// crystals (0), then ready (1). OnClick_Exec mirrors this order.
		if (_uJob.level == _jobData.MaxLevel)
		{
			Toggle_MsgArea.indexValue = 2;
			Toggle_ExecBtn.indexValue = 2;
		}
		else if (!_jobData.IsGrowOpen)
		{
			Toggle_MsgArea.indexValue = 3;
			Toggle_ExecBtn.indexValue = 3;
			Label_OpenDate.text = string.Format("解放まであと{0}", UtilsOmega.ToHowMenyUntilFormat(_jobData.expItemOpenTime));
		}
		else if (_assetOwnNum < NeedAssetNum)
		{
			Toggle_MsgArea.indexValue = 0;
			Label_NeedAssetNum0.text = NeedAssetNum.ToString("#,0");
			// Mathf.Max clamps a negative balance to 0 before it is formatted.
			Label_OwnAssetNum0.text = NumberDisp.Instance.ConvNum(Mathf.Max(0, _assetOwnNum), 4);
			string ownRedStr = _redOwnNum.ToString();
			// Counts above 999 are capped for display; for example, 1500 shows as "999+".
			if (_redOwnNum > 999)
			{
				ownRedStr = "999+";
			}
			Label_OwnRedNum.text = ownRedStr;
			// With no paid crystals the button uses index 4, which matches the shop path in
			// OnClick_Exec.
			if (_redOwnNum == 0)
			{
				Toggle_ExecBtn.indexValue = 4;
			}
			else
			{
				Toggle_ExecBtn.indexValue = 0;
			}
		}
		else
		{
			Toggle_MsgArea.indexValue = 1;
			Toggle_ExecBtn.indexValue = 1;
			Label_NeedAssetNum1.text = NeedAssetNum.ToString("#,0");
			Label_OwnAssetNum1.text = NumberDisp.Instance.ConvNum(Mathf.Max(0, _assetOwnNum), 4);
		}
		UILayoutOrder.AdjustLayout(base.gameObject);
	}

	private void UpdateContent()
	{
		LogHelper.Log("dbg_log @@@@@ UpdateContent");
		// The auto-play that starts here is finished at the end of co_UpdateContent.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		RsUtil.StartCoroutineSafe(this, co_UpdateContent());
	}

	private IEnumerator co_UpdateContent()
	{
		// The view fades out first, then stays hidden until m_isReturn is true, and is refreshed
		// and faded back in only after that.
		yield return RsUtil.StartCoroutineSafe(this, canvasRefresh.FadeOut(false));
		while (!m_isReturn)
		{
			yield return null;
		}
		yield return RsUtil.StartCoroutineSafe(this, RefreshView());
		canvasRefresh.CanvasIn();
		yield return RsUtil.StartCoroutineSafe(this, canvasRefresh.FadeIn());
		LogHelper.Log("dbg_log @@@@@ co_UpdateContent");
		if (Callback != null)
		{
			Callback();
		}
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	/// <summary>
	/// This path has no fade and no auto-play. RefreshView is started but not awaited, so Callback
	/// can run before the new cost arrives.
	/// </summary>
	private void UpdateContentImmediately()
	{
		LogHelper.Log("dbg_log @@@@@ UpdateContentImmediately");
		RsUtil.StartCoroutineSafe(this, RefreshView());
		if (Callback != null)
		{
			Callback();
		}
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	private void OnClick_Exec()
	{
		JobData _jobData = masterDataManager.Instance.GetJobData(JobId);
		uJobListData _uJob = masterDataManager.Instance.GetUserJobData(JobId);
		int _assetOwnNum = masterDataManager.Instance.UserStatus.playerInfo.crystalFree;
		int _redOwnNum = masterDataManager.Instance.UserStatus.playerInfo.crystal;
		// Data is read again at click time, so the chosen action follows the current level and
		// balance rather than what was shown earlier.
		if (_uJob.level == _jobData.MaxLevel)
		{
			UIDialogMsg.ShowDialog(string.Empty, "JLvが上限に達しているため\nこれ以上育成することができません");
		}
		else if (!_jobData.IsGrowOpen)
		{
			string message = string.Format("[ff5555]現在ジョブ育成機能は\n開放されていません[-]\n\n開放まであと{0}", UtilsOmega.ToHowMenyUntilFormat(_jobData.expItemOpenTime));
			UIDialogMsg.ShowDialog(string.Empty, message);
		}
		else if (_assetOwnNum < NeedAssetNum)
		{
			// With no paid crystals the player is sent to the shop; otherwise paid crystals are
			// offered for exchange.
			if (_redOwnNum == 0)
			{
				OnClick_CrystalBuyButton();
			}
			else
			{
				OnClick_Crystal();
			}
		}
		else
		{
			m_isReturn = true;
			UIDialogJobGrowExec execDialog = RsGUIManager.ReqDialog<UIDialogJobGrowExec>("Job/UIDialogJobGrowExec", false, delegate
			{
			}, null);
			execDialog.JobId = JobId;
			execDialog.AvatarId = AvatarId;
			execDialog.NeedAssetNum = NeedAssetNum;
			// The exec dialog calls this after a successful grow, and the view then redraws
			// without a fade.
			execDialog.callback = UpdateContentImmediately;
		}
	}

	private void StartRefreshView()
	{
		m_isReturn = true;
	}

	private void OnClick_CrystalBuyButton()
	{
		m_isReturn = true;
		UIDialogShop shopDialog = RsGUIManager.ReqDialog<UIDialogShop>("Others/UIDialogShop", false, delegate
		{
			LogHelper.Log("dbg_log @@@@@ OnClick_CrystalBuyButton Back");
		}, null);
		// When the shop calls back, UpdateContent runs. m_isReturn is already true, so the
		// fade-out is followed straight away by the refresh.
		shopDialog.Callback = UpdateContent;
	}

	private void OnClick_Crystal()
	{
		UISupporter.ReqExchangeToBlue(delegate
		{
			// The flag is set before UpdateContent, so co_UpdateContent's wait passes at once.
			m_isReturn = true;
			UpdateContent();
		}, this);
	}
}
