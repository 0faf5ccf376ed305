/*
 * Lets the player browse the avatars of the job being edited, preview one, and open the job-change
 * dialog. SetView hooks the change button, sends a shop-list request, and has CreateList build
 * eight slots, with owned avatars open and the rest locked. It then sets each slot's new mark and
 * waits until the request ends. Selection goes through Callback_OnClickList, which highlights one
 * slot, sets whether the change button can be pressed, and runs ChangeFade to swap the preview.
 * OnClick_JobChange unhooks its own handler while the dialog is requested and hooks it again in
 * the dialog callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsJobAvatarSelectView : MonoBehaviour
{
	[SerializeField]
	private UIViewMyJobSummary viewMyJobSummary;

	[SerializeField]
	private UIGrid gridAvatarList;

	[SerializeField]
	private UIScrollView scrollViewAvatarList;

	public UICompactToggle toggleJobChange;

	[SerializeField]
	private GameObject toggleQuestion;

	/// <summary>
	/// Rebuilt by CreateList with eight slots, or left empty when the job has no avatar list; a
	/// slot's position here equals the index it was initialized with and the index
	/// Callback_OnClickList receives.
	/// </summary>
	private List<UIPartsJobAvatarSelect> m_PartsJobAvatarSelectList;

	/// <summary>
	/// Index of the highlighted slot, read by OnClick_JobChange to find the chosen avatar.
	/// </summary>
	private int m_SelectIndex;

	[SerializeField]
	private Color m_LockColor;

	private List<GameObject> LockObj = new List<GameObject>();

	[SerializeField]
	private UICompositeToggle toggleIsBattleTower;

	[SerializeField]
	private UICanvasJobAvatarSelectView canvas;

	[SerializeField]
	public GameObject Go_Spine;

	private Dictionary<JobData.JOB_RANK, int> TicketDict = new Dictionary<JobData.JOB_RANK, int>
	{
		{
			JobData.JOB_RANK.F,
			50
		},
		{
			JobData.JOB_RANK.E,
			51
		},
		{
			JobData.JOB_RANK.D,
			52
		},
		{
			JobData.JOB_RANK.C,
			53
		},
		{
			JobData.JOB_RANK.B,
			54
		},
		{
			JobData.JOB_RANK.A,
			55
		}
	};

	private int jobAvatorTicketId;

	private int ticketJobavatorId;

	[SerializeField]
	private UITable tableChangeMain;

	/// <summary>
	/// When false, CreateList falls back to the first open slot and Callback_OnClickList keeps the
	/// change button off.
	/// </summary>
	public bool IsHaveJob = true;

	/// <summary>
	/// While true, Callback_OnClickList disables the change button for every slot.
	/// </summary>
	public bool IsJobChangeLock = true;

	/// <summary>
	/// Makes the first preview swap use the instant fade-out; later swaps use the animated one.
	/// </summary>
	private bool isFirstSelect = true;

	public IEnumerator SetView()
	{
		EventDelegate.Add(toggleJobChange.GetComponent<UIButtonTween>().CallbackOnClick, new EventDelegate(this, "OnClick_JobChange"));
		List<object> shopIds = new List<object>();
		shopIds.Add(15);
		// Either callback sets this, so the loop below ends whether the shop request succeeds
		// or fails.
		bool end = false;
		APIRequestShopList apiRequestShopList = new APIRequestShopList();
		apiRequestShopList.shopType = 2;
		apiRequestShopList.shopIdList = shopIds;
		APIRequestShopList request = apiRequestShopList;
		APIAgent.Instance.Access<uShopList>(request, delegate
		{
			end = true;
		}, delegate
		{
			end = true;
		});
		// The list is built while the shop request is still running; only the wait at the end
		// depends on it.
		CreateList();
		canvas.CanvasIn();
		yield return null;
		if (m_PartsJobAvatarSelectList.Count > 0)
		{
			foreach (UIPartsJobAvatarSelect select in m_PartsJobAvatarSelectList)
			{
				// Every slot with a real job and avatar starts marked new, and the mark is cleared
				// if its AvatarId is in jobAvatarIds. For example, with ids [3, 7], avatar 7 loses
				// the mark and avatar 9 keeps it. Padding slots, whose ids are -1, are never
				// marked.
				if (masterDataManager.Instance.UserAvatarShowList == null)
				{
					if (select.JobId != -1 && select.AvatarId != -1)
					{
						select.SetNewMark(true);
					}
					continue;
				}
				if (select.JobId != -1 && select.AvatarId != -1)
				{
					select.SetNewMark(true);
				}
				foreach (int jobAvatarId in masterDataManager.Instance.UserAvatarShowList.jobAvatarIds)
				{
					if (jobAvatarId == select.AvatarId && select.JobId != -1 && select.AvatarId != -1)
					{
						select.SetNewMark(false);
					}
				}
			}
		}
		yield return null;
		tableChangeMain.repositionNow = true;
		// Hold the caller until the shop request has finished.
		while (!end)
		{
			yield return null;
		}
		yield return null;
		yield return null;
		yield return null;
	}

	public void removeEventDelegate()
	{
		// Removal builds a new EventDelegate with the same target and method name, matching the
		// one added in SetView and OnClick_JobChange.
		EventDelegate.Remove(toggleJobChange.GetComponent<UIButtonTween>().CallbackOnClick, new EventDelegate(this, "OnClick_JobChange"));
	}

	private void CreateList()
	{
		LogHelper.Log("========createlistしてる");
		int jobId = masterDataManager.statusWork.jobEditData.jobId;
		List<JobAvatarData> jobAvatarListData = masterDataManager.Instance.GetJobAvatarListData(jobId);
		int selectIndex = 0;
		m_PartsJobAvatarSelectList = new List<UIPartsJobAvatarSelect>();
		if (jobAvatarListData == null)
		{
			return;
		}
		// Two passes put avatars without CharaAvatarFlg first and keep master order inside each
		// group, so [A(chara), B, C(chara)] becomes [B, A, C].
		List<JobAvatarData> avatarList = new List<JobAvatarData>();
		foreach (JobAvatarData item in jobAvatarListData)
		{
			if (!item.CharaAvatarFlg)
			{
				avatarList.Add(item);
			}
		}
		foreach (JobAvatarData item2 in jobAvatarListData)
		{
			if (item2.CharaAvatarFlg)
			{
				avatarList.Add(item2);
			}
		}
		LogHelper.Log("dev_log @@@@@ job_id : " + jobId);
		LogHelper.Log("dev_log @@@@@ job_avatar_listあり");
		int userJobId = masterDataManager.statusWork.jobEditData.UserJobData.jobId;
		int equippedAvatarId = masterDataManager.statusWork.jobEditData.UserJobData.jobAvatarId;
		// In any mode other than TYPE_NORMAL, the pvp avatar counts as equipped;
		// Callback_OnClickList applies the same rule, so the two must change together.
		if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
		{
			equippedAvatarId = masterDataManager.statusWork.jobEditData.UserJobData.pvpAvatarId;
		}
		bool firstOpenFound = false;
		// Exactly eight slots are made: avatars past the eighth are not shown, and unused slots
		// become locked padding with job and avatar -1.
		for (int i = 0; i < 8; i++)
		{
			UIPartsJobAvatarSelect uIPartsJobAvatarSelect = RsGUIManager.CreateUI<UIPartsJobAvatarSelect>("UIPartsJobAvatarSelect", gridAvatarList.gameObject);
			if (i < avatarList.Count)
			{
				int jobAvatarId = avatarList[i].JobAvatarId;
				bool specialFlg = false;
				JobAvatarData userJobAvatarDataFromMaster = masterDataManager.Instance.GetUserJobAvatarDataFromMaster(jobAvatarId);
				UIPartsJobAvatarSelect.CONDITION condition;
				if (userJobAvatarDataFromMaster != null)
				{
					LogHelper.Log("dev_log @@@@@ user_job_avatar_dataあり : " + userJobAvatarDataFromMaster.JobAvatarId);
					condition = UIPartsJobAvatarSelect.CONDITION.OPEN;
					// The equipped slot needs both the user's current job and the equipped avatar
					// to match.
					if (userJobAvatarDataFromMaster.JobId == userJobId && userJobAvatarDataFromMaster.JobAvatarId == equippedAvatarId)
					{
						selectIndex = i;
					}
					// The first open slot is always at or before the equipped one, so the equipped
					// slot wins whenever it is present. For example, open slots 1 and 3 with 3
					// equipped give selectIndex 3. With no open slot, selectIndex stays 0.
					if (!IsHaveJob && !firstOpenFound)
					{
						firstOpenFound = true;
						selectIndex = i;
					}
					specialFlg = userJobAvatarDataFromMaster.SpecialAvatarFlg;
				}
				else
				{
					LogHelper.Log("dev_log @@@@@ LOCK : " + jobAvatarId);
					condition = UIPartsJobAvatarSelect.CONDITION.LOCK;
				}
				uIPartsJobAvatarSelect.Initialize(i, condition, jobId, jobAvatarId, specialFlg);
				uIPartsJobAvatarSelect.SetSelect(false);
				if (condition == UIPartsJobAvatarSelect.CONDITION.OPEN)
				{
					uIPartsJobAvatarSelect.SetCallbackOnClickList(Callback_OnClickList);
				}
			}
			else
			{
				uIPartsJobAvatarSelect.Initialize(i, UIPartsJobAvatarSelect.CONDITION.LOCK, -1, -1);
				uIPartsJobAvatarSelect.SetSelect(false);
			}
			m_PartsJobAvatarSelectList.Add(uIPartsJobAvatarSelect);
		}
		gridAvatarList.Reposition();
		scrollViewAvatarList.ResetPosition();
		// The initial selection goes through the click handler so highlight, button state and
		// preview are all set the same way as for a tap.
		Callback_OnClickList(selectIndex);
	}

	private void Callback_OnClickList(int SelectIndex)
	{
		for (int i = 0; i < m_PartsJobAvatarSelectList.Count; i++)
		{
			bool selected = false;
			if (i == SelectIndex)
			{
				selected = true;
			}
			m_PartsJobAvatarSelectList[i].SetSelect(selected);
		}
		m_SelectIndex = SelectIndex;
		UIPartsJobAvatarSelect uIPartsJobAvatarSelect = m_PartsJobAvatarSelectList[m_SelectIndex];
		bool isGuildBattleOpen = false;
		if (masterDataManager.Instance.UserGuildbattleEntryInfo != null && masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData != null && masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.IsOpen)
		{
			isGuildBattleOpen = true;
		}
		int jobId = masterDataManager.statusWork.jobEditData.UserJobData.jobId;
		int equippedAvatarId = masterDataManager.statusWork.jobEditData.UserJobData.jobAvatarId;
		if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
		{
			equippedAvatarId = masterDataManager.statusWork.jobEditData.UserJobData.pvpAvatarId;
		}
		// The button is disabled under a lock, during an open guild battle, or when the slot is
		// already equipped. Otherwise it follows IsHaveJob.
		if (IsJobChangeLock || isGuildBattleOpen || (uIPartsJobAvatarSelect.JobId == jobId && uIPartsJobAvatarSelect.AvatarId == equippedAvatarId))
		{
			toggleJobChange.actived = false;
			toggleJobChange.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			toggleJobChange.actived = IsHaveJob;
			toggleJobChange.GetComponent<BoxCollider>().enabled = IsHaveJob;
		}
		LogHelper.Log("dev_log @@@@@ 2 toggleJobChange.actived : " + toggleJobChange.actived);
		if (uIPartsJobAvatarSelect.Condition != UIPartsJobAvatarSelect.CONDITION.LOCK && viewMyJobSummary != null)
		{
			RsUtil.StartCoroutineSafe(this, ChangeFade(uIPartsJobAvatarSelect.JobId, uIPartsJobAvatarSelect.AvatarId));
		}
		// Locked slots tint the preview with m_LockColor; white undoes that tint when an open slot
		// is picked.
		if (uIPartsJobAvatarSelect.Condition == UIPartsJobAvatarSelect.CONDITION.LOCK)
		{
			viewMyJobSummary.spineSkeletonAvatar.color = m_LockColor;
		}
		else
		{
			viewMyJobSummary.spineSkeletonAvatar.color = Color.white;
		}
		RsUtil.StartCoroutineSafe(this, delayReposition());
	}

	private IEnumerator delayReposition()
	{
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// StartAutoPlay is paired with FinishAutoPlay on both exit paths. If the preview already shows
	/// this job and avatar, the button is only re-shown. Otherwise the preview fades out, loads the
	/// new job and avatar, and fades back in; the wait ends only when SetJobAndAvatarId invokes its
	/// callback.
	/// </summary>
	private IEnumerator ChangeFade(int jobId, int avatarId)
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		if (viewMyJobSummary.JobId == jobId && viewMyJobSummary.AvatarId == avatarId)
		{
			toggleJobChange.gameObject.SetActive(true);
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
			yield break;
		}
		if (isFirstSelect)
		{
			yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOutNoTime());
			isFirstSelect = false;
		}
		else
		{
			yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut());
		}
		tableChangeMain.repositionNow = true;
		bool loading = true;
		viewMyJobSummary.SetJobAndAvatarId(jobId, avatarId, delegate
		{
			loading = false;
		});
		while (loading)
		{
			yield return null;
		}
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeInShort());
		toggleJobChange.gameObject.SetActive(true);
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	private void OnClick_JobChange()
	{
		// Clears the slot's new mark and writes its avatar id into the shared jobEditData before
		// the dialog is requested.
		UIPartsJobAvatarSelect uIPartsJobAvatarSelect = m_PartsJobAvatarSelectList[m_SelectIndex];
		uIPartsJobAvatarSelect.ForcedNewMarkOff();
		removeEventDelegate();
		masterDataManager.statusWork.jobEditData.avatarId = uIPartsJobAvatarSelect.GetAvatarId();
		// The handler stays removed until the callback given to ReqDialog adds it back, so taps in
		// between do not reach this method.
		UIDialogJobChange dialog = RsGUIManager.ReqDialog<UIDialogJobChange>("Job/UIDialogJobChange", false, delegate
		{
			EventDelegate.Add(toggleJobChange.GetComponent<UIButtonTween>().CallbackOnClick, new EventDelegate(this, "OnClick_JobChange"));
		});
	}
}
