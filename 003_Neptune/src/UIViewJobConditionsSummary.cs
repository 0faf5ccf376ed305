/*
 * Shows one job from the list of relations opened by a given job, with its name and either a
 * master marker or its current level against the master level. SetReleationData stores the job id
 * and relation index and applies them at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIViewJobConditionsSummary : MonoBehaviour
{
	[SerializeField]
	protected UILabel labelJobName;
	[SerializeField]
	protected UILabel labelJobLevel;
	[SerializeField]
	protected GameObject ObjJobMaster;

	private int m_JobId;
	public int JobId {get{return m_JobId;}}

	private int m_RelationIndex;
	public int RelationIndex {get{return m_RelationIndex;}}

	// Use this for initialization
	protected virtual void Start () {
	
	}
	
	// Update is called once per frame
	protected virtual void Update () {
	
	}

	public void SetReleationData(int srcJobId, int srcRelationIndex)
	{
		m_JobId = srcJobId;
		m_RelationIndex = srcRelationIndex;

		ApplyParam();
	}

	protected virtual void ApplyParam()
	{
		List<JobRelationData> openList = masterDataManager.Instance.GetJobRelationOpenList(m_JobId);
	
		// An index past the end of the open list leaves every widget unchanged.
		if(m_RelationIndex < openList.Count)
		{
			JobRelationData openRelationData = openList[m_RelationIndex];
			
			JobData jobData = masterDataManager.Instance.GetJobData(openRelationData.MasterJobId);
			uJobListData dataList = masterDataManager.Instance.GetUserJobData(jobData.JobId);
			int level = 0;
			int masterLevel = 0;
			if(dataList != null)
			{
				// A job the user does not hold counts as level 0.
				level = dataList.level;
			}
			masterLevel = jobData.MasterLevel;
			
			if(labelJobName != null)
			{
				labelJobName.text = jobData.JobName;
			}
			
			// Reaching the master level hides the level label. Below it, the label shows the
			// current level against the master level, e.g. "JLV.3/10" for level 3 of 10.
			if(level >= masterLevel)
			{
				if(ObjJobMaster != null)
				{
					ObjJobMaster.SetActive(true);
				}
				
				if(labelJobLevel != null)
				{
					labelJobLevel.gameObject.SetActive(false);
				}
			}
			else
			{
				if(ObjJobMaster != null)
				{
					ObjJobMaster.SetActive(false);
				}
				
				if(labelJobLevel != null)
				{
					labelJobLevel.gameObject.SetActive(true);
					labelJobLevel.text = "JLV." + level + "/" + masterLevel;
				}
			}
		}
	}
}
