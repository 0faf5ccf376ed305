/*
 * Shows information about one job: setting JobId stores it and immediately rebuilds the display
 * through Apply. Apply picks the mastered or unmastered summary view according to whether the user
 * has data for the job. It writes the list of jobs whose mastery opens this one, and adds to the
 * grid one ability icon per ability plus master-bonus icons. The back button works once after Init
 * has enabled it.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIDialogQuestJobInfo : UIDialog
{
	[SerializeField]
	private UIToggleGroup toggleJobMaster = null;

	[SerializeField]
	private UILabel labelOpenConditionBody = null;

	[SerializeField]
	private UIGrid gridAbilityList = null;

	[SerializeField]
	private UIViewMyJobSummary viewMyJobSummaryOpen = null;

	private int m_JobId = 0;

	/// <summary>
	/// Set true by Init and cleared on the first back press, so the base handling runs once.
	/// </summary>
	private bool m_isCloseButton = false;

	/// <summary>
	/// ジョブID.
	/// </summary>
	public int JobId
	{
		get { return this.m_JobId; }
		// Each assignment runs Apply again, which creates a further set of icons in
		// gridAbilityList.
		set
		{
			this.m_JobId = value;
			Apply();
		}
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	protected override IEnumerator Init()
	{
		this.m_isCloseButton = true;
		yield break;
	}

	/// <summary>
	/// 戻るボタンが押された時.
	/// </summary>
	public override void OnClick_BackButton()
	{
		if (!this.m_isCloseButton)
		{
			return;
		}
		this.m_isCloseButton = false;

		base.OnClick_BackButton();
	}

	/// <summary>
	/// 現在のジョブのデフォルトアバターIDを取得
	/// </summary>
	/// <returns></returns>
	private int GetDefaultAvatarId()
	{
		// Returns 0 when the job has no default avatar entry.
		var nDefaultAvatarId = 0;
		var oJobAvatarData = masterDataManager.Instance.GetJobAvatarDefaultData(this.m_JobId);

		if (oJobAvatarData != null)
		{
			nDefaultAvatarId = oJobAvatarData.JobAvatarId;
		}

		return nDefaultAvatarId;
	}

	/// <summary>
	/// 適用.
	/// </summary>
	private void Apply()
	{
		uJobListData _data = masterDataManager.Instance.GetUserJobData(m_JobId);
		JobData jobData = masterDataManager.Instance.GetJobData(m_JobId);

        // Index 0 when the user has data for this job, 1 otherwise; the matching toggle's summary
        // receives the same job and default avatar.
        this.toggleJobMaster.indexValue = _data != null ? 0 : 1;
		this.viewMyJobSummaryOpen.SetJobAndAvatarId(m_JobId, this.GetDefaultAvatarId(), null);

		if (
			toggleJobMaster.indexValue == 0
			)
		{
			toggleJobMaster.toggles[0].GetComponent<UIViewMyJobSummary>().SetJobAndAvatarId(m_JobId, this.GetDefaultAvatarId(), null);
		}
		else
		{
			toggleJobMaster.toggles[1].GetComponent<UIViewMyJobSummary>().SetJobAndAvatarId(m_JobId, this.GetDefaultAvatarId(), null);
		}

		if (this.labelOpenConditionBody != null)
		{
			var _jobRelationDataList = masterDataManager.Instance.GetJobRelationOpenList(this.m_JobId);
			int _count = 0;
			string _text = string.Empty;
			// Job names are coloured with the label's original colour while the label itself turns
			// white. Two jobs yield "A、B" followed by the mastery suffix; an empty list leaves
			// only the suffix.
			Color _color = labelOpenConditionBody.color;
			labelOpenConditionBody.color = Color.white;
            foreach (var _jobRelationData in _jobRelationDataList)
            {
                // Puts a separator before every name except the first.
                if (_text != null && _text != string.Empty) _text += "、";

                JobData _jobData = masterDataManager.Instance.GetJobData(_jobRelationData.MasterJobId);
                uJobListData _userJobData = masterDataManager.Instance.GetUserJobData(_jobData.JobId);
                _text += StringConversion.SetStringColor(_jobData.JobName, _color);

                _count++;
            }
			labelOpenConditionBody.text = _text + "をジョブマスター";
		}


        // 能力値.
        var _list = masterDataManager.Instance.GetAbilitySortUseLvList(m_JobId);
		
        foreach(var _abilityData in _list)
        {
            var _item = RsGUIManager.CreateUI<UIPartsStatusAbilityIcon>("UIPartsStatusAbilityIcon", this.gridAbilityList.gameObject);
            _item.SetAbilityData(this.m_JobId, _abilityData);
        }

	    // ボーナス
        var _bonus = RsGUIManager.CreateUI<UIPartsStatusAbilityIcon>("UIPartsStatusAbilityIcon", this.gridAbilityList.gameObject);
        _bonus.SetMasterBonus(this.m_JobId);

	    // The extra bonus icon is added only when max level exceeds master level, for example max
	    // 99 against master 50.
	    if (jobData.MaxLevel > jobData.MasterLevel)
	    {
	        var _bonus2 = RsGUIManager.CreateUI<UIPartsStatusAbilityIcon>("UIPartsStatusAbilityIcon", this.gridAbilityList.gameObject);
	        _bonus2.SetExtraBonus(this.m_JobId);
	    }

        // Repositions the grid once, after all icons have been created.
        this.gridAbilityList.Reposition();
	}
}
