/*
 * Shows a job class summary. Setting JobId stores the id and immediately redraws the view from
 * master data and the user's job record. ApplyParam shows the level, experience and background
 * widgets when a user record exists, and otherwise shows the acquisition conditions instead. It
 * then fills in the name, rank and property text. Most widget fields are tested before use, so an
 * unassigned one is skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIViewJobSummary : MonoBehaviour 
{
	[SerializeField]
	private UILabel labelRank;
	[SerializeField]
	private UITable tableJlv;
	[SerializeField]
	private UILabel labelJlv;
	[SerializeField]
	private UILabel labelJlvMax;
	[SerializeField]
	private UILabel labelName;
	[SerializeField]
	private UILabel labelNextExpMess;
	[SerializeField]
	private UILabel labelNextExp;
	[SerializeField]
	private UIProgressBar progressBarExp;
	[SerializeField]
	private UILabel labelAcquisitionConditions;
	[SerializeField]
	private List<UILabel> labelProperty;
	[SerializeField]
	private List<UILabel> labelStep;
	[SerializeField]
	private UICompactToggle toggleMainBG;

	/// <summary>
	/// Serialized so an id set in the inspector is kept; writing this field directly does not
	/// redraw the view, unlike the JobId setter.
	/// </summary>
	[SerializeField]
	private int jobId;

	public int JobId 
	{
		set 
		{
			jobId = value;
			// The redraw runs on every assignment, even when the same id is set again.
			ApplyParam();
		}
		get{ return jobId; }
	}

	public void ApplyParam()
	{
		// jobData is used below without a null test, so the id must exist in master data.
		JobData jobData = masterDataManager.Instance.GetJobData( JobId );
		uJobListData userJobData = masterDataManager.Instance.GetUserJobData( JobId );

		// A user job record means the class is owned. This branch turns the background on and
		// reactivates what the other branch hides.
		if( userJobData != null )
		{
			//JLv、経験値バー表示
			if( toggleMainBG )toggleMainBG.actived=true;
			if( tableJlv )tableJlv.gameObject.SetActive( true );
			if( labelNextExpMess )labelNextExpMess.gameObject.SetActive( true );
			if( labelNextExp )labelNextExp.gameObject.SetActive( true );
			if( progressBarExp )progressBarExp.gameObject.SetActive( true );
			// Conditions are hidden by disabling the label component, not by deactivating its
			// GameObject as the widgets above are.
			if( labelAcquisitionConditions ) labelAcquisitionConditions.enabled = false;
		}
		else
		{
			//非表示
			if( toggleMainBG )toggleMainBG.actived=false;

			//JLV
			if( tableJlv )tableJlv.gameObject.SetActive( false );
			//次のJLVまで
			if( labelNextExpMess )labelNextExpMess.gameObject.SetActive( false );
			if( labelNextExp )labelNextExp.gameObject.SetActive( false );
			//経験値バー
			if( progressBarExp )progressBarExp.gameObject.SetActive( false );
			//獲得条件
			if( labelAcquisitionConditions ) labelAcquisitionConditions.enabled = true;

		}
		if( labelName ) labelName.text = jobData.JobName;
		if( labelRank ) labelRank.text = jobData.JobRank.GetAlias();

		// The property labels get fixed text rather than values read from jobData.
		if( labelProperty.Count > 0 )
		{
			if( labelProperty[0] ) labelProperty[0].text = "物攻&魔攻 50%UP";
			if( labelProperty[1] ) labelProperty[1].text = "物攻 200%DOWN";
			if( labelProperty[2] ) labelProperty[2].text = "魔攻 400%DOWN";
			if( labelProperty[3] ) labelProperty[3].text = "物攻&魔攻 80%UP";
		}
	}
}
