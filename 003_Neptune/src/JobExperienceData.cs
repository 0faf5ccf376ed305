/*
 * Per-level experience row whose two properties fetch the next level's row of the same
 * ExperienceType from masterDataManager on every read.
 */
using UnityEngine;
using System;

[Serializable]
public class JobExperienceData : response_BASE
{
	public int				JobExperienceId;	// ジョブ固有のid
	public int				ExperienceType;	// 経験値タイプ
	public int				Level;			// レベル
	public int				ExperienceNum;	// 取得レベルに必要な経験値
	public int ExperienceRange
	{
		get
		{
			var data = masterDataManager.Instance.GetJobExperience(ExperienceType, Level + 1);
			if (data != null)
			{
				// Example: level 5 at 1000 and level 6 at 1500 gives a range of 500; with no next
				// row the range is 0 and the max keeps this row's own value.
				return data.ExperienceNum - ExperienceNum;
			}
			return 0;
		}
	}
	public int ExperienceMax
	{
		get
		{
			var data = masterDataManager.Instance.GetJobExperience(ExperienceType, Level + 1);
			if (data != null)
			{
				return data.ExperienceNum;
			}
			return ExperienceNum;
		}
	}
	public override void DumpLog()
	{
		base.DumpLog();
	}
}
