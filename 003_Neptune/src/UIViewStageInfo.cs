/*
 * Shows the stage header for a quest area: background, reward job avatars for both sexes, job name
 * and a cleared badge. Assigning uAreaData redraws through SetData. A null value returns early and
 * leaves the widgets as they were. The area's clear reward AssetValue is used as a job id, which
 * drives the avatars and names.
 */
using UnityEngine;

public class UIViewStageInfo : MonoBehaviour
{
	#region Member
	[SerializeField]
	private UITexture textureAreaBG;

	[SerializeField]
	private UITexture textureRewardJobAvatarMan;

	[SerializeField]
	private UITexture textureRewardJobAvatarWoman;

	[SerializeField]
	private TMPro.TextMeshPro tmpAreaName;

	[SerializeField]
	private UILabel labelRewardJobName;

	[SerializeField]
	private UICompositeToggle toggleRewardGet;

	private uQuestAreaListData _uAreaData;
	#endregion
	
	public uQuestAreaListData uAreaData
	{
		// Assignment triggers the redraw, so the widgets always reflect the last value set.
		set { _uAreaData = value; SetData(); }
		get { return _uAreaData; }
	}
	
	#region user methods
	void SetData()
	{
		if (uAreaData == null)
		{
			return;
		}

		// The clear reward's AssetValue is read directly as a job id.
		int jobId = masterDataManager.Instance.GetQuestAreaClearRewardData(uAreaData.areaId).AssetValue;  // 現状 決めうち
		JobData jobData = masterDataManager.Instance.GetJobData(jobId);

		if (this.textureAreaBG)
		{
			// The background uses the area selected in questWork, not the areaId of the assigned
			// data.
			RsSingleton<RsAssetManager>.Instance.LoadAreaHeaderAsync(masterDataManager.questWork.SelectAreaId, (x) =>
			{
				textureAreaBG.mainTexture = x;
			});
		}

		if (this.textureRewardJobAvatarMan)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(masterDataManager.Instance.GetJobAvatarDefaultData(jobId, JobAvatarData.eSex.MAN).JobAvatarId, (x) =>
			{
				textureRewardJobAvatarMan.mainTexture = x;
			});
		}


		if (this.textureRewardJobAvatarWoman)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarImageAsync(masterDataManager.Instance.GetJobAvatarDefaultData(jobId, JobAvatarData.eSex.WOMAN).JobAvatarId, (x) =>
			{
				textureRewardJobAvatarWoman.mainTexture = x;
			});
		}

		if (this.tmpAreaName)
		{
			// The size tag is TextMeshPro rich text, so a job name "X" renders as "X" followed by
			// a smaller "編" at size 38.
			tmpAreaName.text = jobData.JobName + "<size=38>編";
		}
		
		if (this.labelRewardJobName)
		{
			labelRewardJobName.text = jobData.JobName;
		}

		if (this.toggleRewardGet)
		{
			// The badge is on only when the area status is Clear.
			this.toggleRewardGet.booleanValue = uAreaData.areaStatus == uQuestAreaListData.eAreaStatus.Clear;
		}
	}
	#endregion
}
