/*
 * Stores the job-item-use response and brings the cached job and item data in line with it. Each
 * item in param.m_nUseJobItemList has its itemLife reduced by the count used. Its EffectValue
 * times that count is added to the job's exp, capped at the exp for the job's max level. The level
 * is then recomputed from the new exp and capped at MaxLevel.
 */
using System.Collections.Generic;

/// <summary>
/// ジョブアイテム使用
/// </summary>
public class uJobUseItem : APIResponseBase
{
	/// <summary>
	/// 使用前経験値
	/// </summary>
	public int beforeExp;
	/// <summary>
	/// 使用後経験値
	/// </summary>
	public int afterExp;
	/// <summary>
	/// 使用経験値 (beforeExp - afterExp あとで消すかも)
	/// </summary>
	public int addExp;

	/// <summary>
	/// Posts the parse response.
	/// </summary>
	/// <param name="activityId">Activity identifier.</param>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserJobUseItem = this;
		APIAccessParameter param = masterDataManager.Parameter;
		uJobListData targetJob = masterDataManager.Instance.GetUserJobData(param.m_nUseJobId);
		JobData masterJob = masterDataManager.Instance.GetJobData(targetJob.jobId);
		foreach (object useItem in param.m_nUseJobItemList) {
			Dictionary<string, object> obj = useItem as Dictionary<string, object>;
			uUserItemListData userItemData = masterDataManager.Instance.GetUserItem((int)obj["itemId"]);
			int itemNum = (int)obj["itemNum"];
			userItemData.itemLife -= itemNum;
			ItemData masterItem = masterDataManager.Instance.GetItemData(userItemData.itemId);
			JobExperienceData jobExp = masterDataManager.Instance.GetJobExperience(masterJob.ExperienceType, masterJob.MaxLevel);
			// For example, exp 900, EffectValue 50, itemNum 3 and a cap of 1000 gives min(1050,
			// 1000) = 1000.
			targetJob.exp = System.Math.Min(targetJob.exp + (masterItem.EffectValue * itemNum), jobExp.ExperienceNum);
		}
		targetJob.level = System.Math.Min(masterJob.MaxLevel, masterDataManager.Instance.GetJobExperienceByAccumExp(masterJob.ExperienceType, targetJob.exp).Level);
	}
}
