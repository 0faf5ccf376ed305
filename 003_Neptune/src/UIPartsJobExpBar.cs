/*
 * Shows a job's experience progress: level labels, remaining-exp text, a level-max marker, and a
 * UIBar spanning the current level's exp band. SetInitData loads the job's master data and sets
 * the starting state, so it must run before AddExp. AddExp animates a gain by feeding growing
 * totals into SetData each frame. SetData recomputes level and band, plays a rank-up sound and
 * shows jobLvUpObject on a level change, and redraws through ApplyParam. A looping counter sound
 * runs during the animation and is stopped on completion, by timer, or on disable or destroy.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UIBar))]
public class UIPartsJobExpBar : MonoBehaviour
{
	[SerializeField]
	public UIBar ExpBar;

	/// <summary>
	/// The placeholder receives expToNext with digit grouping, so 12345 appears as 12,345.
	/// </summary>
	[SerializeField]
	private string ExpToNextFormat = "あと{0:#,0}JExp";

	[SerializeField]
	private UILabel Label_ExpToNext;

	[SerializeField]
	private UILabel Label_JLvAndMax;

	[SerializeField]
	private UILabel Label_JLv;

	[SerializeField]
	private UILabel Label_JLvMax;

	[SerializeField]
	private GameObject Obj_LevelMax;

	[SerializeField]
	private UICompositeToggle Toggle_LevelMaxBar;

	[SerializeField]
	private GameObject jobLvUpObject;

	private int jobId;

	private int jLvMax;

	private int jLv;

	private int expTotal;

	private int expToNext;

	/// <summary>
	/// Accumulated exp where the current level's band starts, paired with expCurrentMax where it
	/// ends.
	/// </summary>
	private int expCurrentMin;

	private int expCurrentMax;

	private bool IsLevelMax;

	public Action<int> OnLevelupCallback;

	private uint UniqSeId;

	private void ApplyParam(bool Initial)
	{
		if ((bool)Label_ExpToNext)
		{
			if (IsLevelMax)
			{
				Label_ExpToNext.gameObject.SetActive(false);
			}
			else
			{
				Label_ExpToNext.text = string.Format(ExpToNextFormat, expToNext);
			}
		}
		if ((bool)Obj_LevelMax)
		{
			Obj_LevelMax.SetActive(IsLevelMax);
		}
		if ((bool)Toggle_LevelMaxBar)
		{
			Toggle_LevelMaxBar.booleanValue = IsLevelMax;
		}
		if ((bool)Label_JLvAndMax)
		{
			Label_JLvAndMax.text = jLv + "/" + jLvMax;
		}
		if ((bool)Label_JLv)
		{
			Label_JLv.text = jLv.ToString();
		}
		if ((bool)Label_JLvMax)
		{
			Label_JLvMax.text = jLvMax.ToString();
		}
		if (!ExpBar)
		{
			return;
		}
		// A zero-width band is drawn as a full bar, which also avoids dividing by zero.
		if (expCurrentMin == expCurrentMax)
		{
			if (Initial)
			{
				ExpBar.ValueRate = 1f;
			}
			ExpBar.ValueMin = 0f;
			ExpBar.ValueMax = 1f;
			ExpBar.Value = 1f;
		}
		else
		{
			if (Initial)
			{
				ExpBar.ValueRate = (float)(expTotal - expCurrentMin) / (float)(expCurrentMax - expCurrentMin);
			}
			ExpBar.ValueMin = expCurrentMin;
			ExpBar.ValueMax = expCurrentMax;
			ExpBar.Value = expTotal;
		}
	}

	public void SetInitData(int jobId, int jExp)
	{
		this.jobId = jobId;
		expTotal = jExp;
		JobData jobData = masterDataManager.Instance.GetJobData(this.jobId);
		JobExperienceData jobExperienceByAccumExp = masterDataManager.Instance.GetJobExperienceByAccumExp(jobData.ExperienceType, expTotal);
		jLvMax = jobData.MaxLevel;
		jLv = jobExperienceByAccumExp.Level;
		expToNext = GetNextExp(jobId, jExp);
		expCurrentMin = jobExperienceByAccumExp.ExperienceNum;
		expCurrentMax = jobExperienceByAccumExp.ExperienceMax;
		if (jobExperienceByAccumExp.Level == jobData.MaxLevel)
		{
			IsLevelMax = true;
		}
		ApplyParam(true);
	}

	private void SetData(int jExp)
	{
		if (expTotal != jExp)
		{
			expTotal = jExp;
			JobData jobData = masterDataManager.Instance.GetJobData(jobId);
			JobExperienceData jobExperienceByAccumExp = masterDataManager.Instance.GetJobExperienceByAccumExp(jobData.ExperienceType, expTotal);
			// The shown total is capped at the band's end, while expToNext still uses the uncapped
			// jExp.
			if (expTotal >= jobExperienceByAccumExp.ExperienceMax)
			{
				expTotal = jobExperienceByAccumExp.ExperienceMax;
			}
			expToNext = GetNextExp(jobId, jExp);
			// The band bounds are refreshed only when the level changes, and IsLevelMax is only
			// ever set to true.
			if (jLv != jobExperienceByAccumExp.Level)
			{
				jLv = jobExperienceByAccumExp.Level;
				expCurrentMin = jobExperienceByAccumExp.ExperienceNum;
				expCurrentMax = jobExperienceByAccumExp.ExperienceMax;
				if (jobExperienceByAccumExp.Level == jobData.MaxLevel)
				{
					IsLevelMax = true;
				}
				SoundManager.SeStagingPlay("rankup");
				if (jobLvUpObject != null)
				{
					jobLvUpObject.SetActive(true);
				}
			}
			ApplyParam(false);
		}
	}

	public Coroutine AddExp(int addExp)
	{
		// A zero or negative gain starts nothing and returns null.
		if (addExp > 0)
		{
			return RsUtil.StartCoroutineSafe(this, AddExpCoroutine(addExp));
		}
		return null;
	}

	private IEnumerator AddExpCoroutine(int addExp)
	{
		if (!IsLevelMax)
		{
			UniqSeId = SoundManager.SePlayCustomLoop(SoundManager.SE_ID._se_counter, 1f, 0.08f, 0.46f);
		}
		// The animation lasts 0.05 s per point, capped at 1.2 s: 10 exp takes 0.5 s, and 40 exp
		// would take 2 s and is capped.
		float addTime = (float)addExp * 0.05f;
		if (addTime > 1.2f)
		{
			addTime = 1.2f;
		}
		if (UniqSeId != 0)
		{
			SoundManager.DelaySeStop(UniqSeId, addTime);
		}
		float startTime = Time.realtimeSinceStartup;
		int startExp = expTotal;
		while (true)
		{
			// Progress follows unscaled real time. With 40 exp over 1.2 s, 0.6 s in gives 20. The
			// clamp makes the last SetData land exactly on startExp + addExp.
			int _addExp = (int)((float)addExp * ((Time.realtimeSinceStartup - startTime) / addTime));
			if (_addExp > addExp)
			{
				_addExp = addExp;
			}
			SetData(startExp + _addExp);
			if (_addExp >= addExp)
			{
				break;
			}
			yield return null;
		}
		if (UniqSeId != 0)
		{
			SoundManager.SeStop(UniqSeId);
		}
	}

	private void OnDestroy()
	{
		if (UniqSeId != 0)
		{
			SoundManager.SeStop(UniqSeId);
		}
	}

	private void OnDisable()
	{
		if (UniqSeId != 0)
		{
			SoundManager.SeStop(UniqSeId);
		}
	}

	private int GetNextExp(int JobId, int accumExp)
	{
		JobData jobData = masterDataManager.Instance.GetJobData(JobId);
		JobExperienceData jobExperienceByAccumExp = masterDataManager.Instance.GetJobExperienceByAccumExp(jobData.ExperienceType, accumExp);
		int result = 0;
		if (jobExperienceByAccumExp.Level < jobData.MaxLevel)
		{
			// Remaining exp equals band width minus progress into the band: range 200, band start
			// 100, accumulated 150 gives 150. At max level the result is 0.
			result = jobExperienceByAccumExp.ExperienceRange - (accumExp - jobExperienceByAccumExp.ExperienceNum);
		}
		return result;
	}
}
