using UnityEngine;

/// <summary>
/// Icon of an ability, or of a job's master or extra bonus, on the status screens. It is grey
/// while it cannot be used (for a job's ability: until the user's job reaches the level that gives
/// it) unless IsAlwaysColorful; with IsJobLv the needed job level is shown on it.
/// </summary>
public class UIPartsStatusAbilityIcon : MonoBehaviour
{
	[SerializeField]	private	UITexture	textureAbilityIcon;		//! アイコン
	[SerializeField]	private	UILabel		labelJobLv;				//! 必要ジョブレベル

	public bool IsAlwaysColorful = false;

	public bool IsJobLv = false;

	/// <summary>
	/// 装備中のアビリティ; it is grey when its slot or the ability is not usable.
	/// </summary>
	public void SetAbilityData(CollectionUserAbilityData _data, bool _isJob, int _index)
	{
		SetAbilityData(_data.Data, _isJob, _index, !_data.IsInvalid && !_data.IsSlotInvalid && !_data.IsSlotLock);
	}

	public void SetAbilityData(int _abilityId, bool _isJob, int _index)
	{
		SetAbilityData(masterDataManager.Instance.GetAbilityData(_abilityId), _isJob, _index, true);
	}

	/// <summary>
	/// The ability in slot _index (-1 for none) of a job (_isJob) or of the equipment.
	/// </summary>
	public void SetAbilityData(AbilityData _data, bool _isJob, int _index, bool _isEnable)
	{
		RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(_data.AbilityId, SetTexture);
		Show(_isEnable, _data.MaterialJobLevel);
	}

	/// <summary>
	/// A job's ability, usable from the job level in the ability's data.
	/// </summary>
	public void SetAbilityData(int _jobId, AbilityData _data)
	{
		RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(_data.AbilityId, SetTexture);
		Show(_data.MaterialJobLevel <= GetJobLevel(_jobId), _data.MaterialJobLevel);
	}

	/// <summary>
	/// マスターボーナス: from the job's master level.
	/// </summary>
	public void SetMasterBonus(int _jobId)
	{
		JobData jobData = masterDataManager.Instance.GetJobData(_jobId);
		RsSingleton<RsAssetManager>.Instance.LoadAbilityOtherIconAsync("master", SetTexture);
		Show(jobData.MasterLevel <= GetJobLevel(_jobId), jobData.MasterLevel);
	}

	/// <summary>
	/// エクストラボーナス: from the job's max level.
	/// </summary>
	public void SetExtraBonus(int _jobId)
	{
		JobData jobData = masterDataManager.Instance.GetJobData(_jobId);
		RsSingleton<RsAssetManager>.Instance.LoadAbilityOtherIconAsync("extra", SetTexture);
		Show(jobData.MaxLevel <= GetJobLevel(_jobId), jobData.MaxLevel);
	}

	public void SetActiveCollider(bool _active)
	{
		foreach (Collider col in GetComponentsInChildren<Collider>(true))
		{
			col.enabled = _active;
		}
	}

	public void ClearTextures()
	{
		if (textureAbilityIcon != null)
		{
			textureAbilityIcon.mainTexture = null;
		}
	}

	private void SetTexture(Texture2D _tex)
	{
		if (textureAbilityIcon != null)
		{
			textureAbilityIcon.mainTexture = _tex;
		}
	}

	private void Show(bool _isEnable, int _jobLv)
	{
		if (textureAbilityIcon != null)
		{
			masterDataManager.ShaderType shader = (_isEnable || IsAlwaysColorful) ? masterDataManager.ShaderType.TransparentColored : masterDataManager.ShaderType.GrayScale;
			textureAbilityIcon.shader = masterDataManager.Instance.ShaderRef(shader);
		}
		if (labelJobLv != null)
		{
			labelJobLv.gameObject.SetActive(IsJobLv);
			labelJobLv.text = _jobLv.ToString();
		}
	}

	private static int GetJobLevel(int _jobId)
	{
		uJobList jobList = masterDataManager.Instance.UserJobList;
		uJobListData job = (jobList != null && jobList.userJobList != null) ? jobList.userJobList.Find(x => x.jobId == _jobId) : null;
		return (job != null) ? job.level : 0;
	}
}
