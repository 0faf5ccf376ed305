using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The job list of the tab chosen with Toggle_Tab (off: normal jobs, on: SP jobs).
/// </summary>
public partial class UICanvasJobTop
{
	/// <summary>
	/// Rebuilds the list under tableJob: one UIPartsJobList per job the tab lists, in the order
	/// and with the conditions GetJobListCount counts them (the squeeze of the sort settings, a
	/// status that shows the job, an open unlock offer for a special crystal job). Sets
	/// m_isInitialized when done, which Init waits for.
	/// </summary>
	private IEnumerator CreateListCoroutine()
	{
		m_isInitialized = false;
		bool isSP = Toggle_Tab.booleanValue;
		GetJobListCount(isSP);

		foreach (Transform child in tableJob.GetChildList())
		{
			Destroy(child.gameObject);
		}
		m_uiPartsList = new List<UIPartsJobList>();

		List<JobData> jobs = GetListedJobs(isSP);
		m_JobCount = jobs.Count;
		if (labelNoSPJob != null)
		{
			labelNoSPJob.gameObject.SetActive(isSP && jobs.Count == 0);
		}
		for (int i = 0; i < jobs.Count; i++)
		{
			UIPartsJobList parts = RsGUIManager.CreateUI<UIPartsJobList>("UIPartsJobList", tableJob.gameObject, true);
			parts.name = i.ToString("D3");
			parts.JobId = jobs[i].JobId;
			parts.NewFlg = CheckNewJob(jobs[i].JobId);
			parts.OnSelectCallback = OnClick_PartsJobList;
			m_uiPartsList.Add(parts);

			// Five rows a frame, to spread the creation cost.
			if (i % 5 == 4)
			{
				yield return null;
			}
		}

		tableJob.Reposition();
		scrollviewParent.ResetPosition();
		m_isCallback = false;
		m_isChangeTab = false;
		m_isInitialized = true;
	}

	/// <summary>
	/// The jobs of one tab in the user's squeezed job order, kept as GetJobListCount keeps them.
	/// </summary>
	private List<JobData> GetListedJobs(bool isSP)
	{
		List<JobData> result = new List<JobData>();
		List<JobData> masterJobList = masterDataManager.Instance.MasterJobList.FindAll(x => (x.GetType != JobData.JOB_TYPE.NORMAL) == isSP);
		List<uJobStatusListData> userJobList = masterDataManager.Instance.GetSqueezeUserJobList(masterDataManager.statusWork.JobSortSettingData.sortType);
		var shopList = RsSingleton<UISupporter>.Instance.JobAvatarTicket;
		System.DateTime serverTime = System.DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);

		foreach (uJobStatusListData userJob in userJobList)
		{
			if (userJob.status == 0)
			{
				continue;
			}
			JobData jobData = masterJobList.Find(x => x.JobId == userJob.jobId);
			if (jobData == null)
			{
				continue;
			}
			if ((userJob.status & (int)uJobStatusListData.eStatus.Avatar) == 0)
			{
				if ((userJob.status & (int)uJobStatusListData.eStatus.Show) == 0)
				{
					if ((userJob.status & (int)uJobStatusListData.eStatus.Unveiled) == 0 || jobData.GetType != JobData.JOB_TYPE.SPECIAL_CRISTAL)
					{
						continue;
					}
				}
				if (jobData.GetType == JobData.JOB_TYPE.SPECIAL_CRISTAL)
				{
					bool listed = shopList.productList.Count > 0;
					foreach (var product in shopList.productList)
					{
						if (product.acquireList[0].assetValue == userJob.jobId && (System.DateTime.Parse(product.openTime) - serverTime).TotalMinutes > 0)
						{
							listed = false;
							break;
						}
					}
					if (!listed)
					{
						continue;
					}
				}
			}
			result.Add(jobData);
		}
		return result;
	}
}
