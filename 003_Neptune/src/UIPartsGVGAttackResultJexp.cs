/*
 * Shows the job experience gained in a guild battle attack result. The levels before and after are
 * looked up from accumulated experience using the experience type of the user's current job. From
 * these two levels come the message, level labels, bar start point, level-up flag and bonus
 * notice. AddExp later pushes an increase into the bar that SetData started at beforeExp. A
 * campaign icon appears when the highest of the job's campaign rates is above 100.
 */
using UnityEngine;

public class UIPartsGVGAttackResultJexp : MonoBehaviour
{
	[Header("JobExp")]
	[SerializeField]
	private UITexture Texture_AvatarIcon;

	[SerializeField]
	private UILabel Label_JExpMessage;

	[SerializeField]
	private UILabel Label_JobName;

	[SerializeField]
	private UILabel Label_JLv;

	[SerializeField]
	private UILabel Label_JLvMax;

	[SerializeField]
	private UIPartsJobExpBar Parts_JobExpBar;

	[SerializeField]
	private GameObject Obj_LevelUp;

	[SerializeField]
	private GameObject Obj_CampaignIcon;
	[SerializeField]
	private UILabel Label_Campaign;

	[Header("Material")]
	[SerializeField]
	private GameObject Obj_JLvMaterial;

	[SerializeField]
	private UITexture Texture_AbilityIcon;

	[SerializeField]
	private UILabel Label_MaterialMessage;

	public void SetData(int jobId, int jobAvatarId, int beforeExp, int afterExp)
	{
		JobData UserJobData = masterDataManager.Instance.GetJobData(masterDataManager.Instance.UserJob.jobId);
		JobExperienceData BeforeData = masterDataManager.Instance.GetJobExperienceByAccumExp(UserJobData.ExperienceType, beforeExp);
		JobExperienceData AfterData = masterDataManager.Instance.GetJobExperienceByAccumExp(UserJobData.ExperienceType, afterExp);

		int beforeLevel = BeforeData.Level;
		int afterLevel = AfterData.Level;

		// Both indicators are hidden first, so a reused instance shows them only if this call
		// turns them on again.
		Obj_LevelUp.SetActive(false);
		Obj_JLvMaterial.SetActive(false);

		// For example, 1200 to 1350 shows that 150 JExp was gained. With zero gain, the message
		// tells a job at max level apart from one that simply gained nothing.
		if( afterExp - beforeExp > 0 )
		{
			Label_JExpMessage.text = string.Format("{0}JExpを獲得しました", afterExp - beforeExp);
		}
		else
		{
			if( beforeLevel == UserJobData.MaxLevel)
			{
				Label_JExpMessage.text = "このジョブはこれ以上強化できません";
			}
			else
			{
				Label_JExpMessage.text = "JExpの獲得はありません";
			}
		}

		RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(jobAvatarId, xTex => { Texture_AvatarIcon.mainTexture = xTex; });
		Label_JobName.text = UserJobData.JobName;
		// The level label shows the level after the gain, while the bar starts from the experience
		// before it, ready for AddExp.
		Label_JLv.text = afterLevel.ToString();
		Label_JLvMax.text = UserJobData.MaxLevel.ToString();
		Parts_JobExpBar.SetInitData(jobId, beforeExp);

		// The level-up display needs a job that was below max level before and a level that
		// changed. The bonus notices are checked in order: extra bonus when the new level is max
		// and the job has one, then master bonus at the master level, then a material whose job
		// level equals the new level.
		if(beforeLevel != UserJobData.MaxLevel && beforeLevel != afterLevel)
		{
			Obj_LevelUp.SetActive(true);
			
			//　エクストラボーナス
			if(afterLevel == UserJobData.MaxLevel && UserJobData.ExistsExtraBonus)
			{
				Obj_JLvMaterial.SetActive(true);
				Label_MaterialMessage.text = "エクストラボーナスを\n獲得しました";
				RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync("UIParts/Job/Job_ability_EXTRA",
					xMat => { Texture_AbilityIcon.material = xMat; });

			}
			//　マスターボーナス
			else if(afterLevel == UserJobData.MasterLevel)
			{
				Obj_JLvMaterial.SetActive(true);
				Label_MaterialMessage.text = "マスターボーナスを\n獲得しました";
				RsSingleton<RsAssetManager>.Instance.LoadMaterialAsync("UIParts/Job/Job_ability_MASTER",
					xMat => { Texture_AbilityIcon.material = xMat; });
			}
			//　マテリアル
			else
			{
				var SortUseLvList = masterDataManager.Instance.GetAbilitySortUseLvList(jobId);
				// When several abilities share the new level, only the first one in the sorted
				// list is shown.
				var MaterialList = SortUseLvList.FindAll(x => x.MaterialJobLevel == afterLevel);

				if(MaterialList.Count > 0)
				{
					Obj_JLvMaterial.SetActive(true);
					
					var MaterialData = MaterialList[0];
					RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(MaterialData.AbilityId, xTex => { Texture_AbilityIcon.mainTexture = xTex; });
					Label_MaterialMessage.text = string.Format("マテリアル({0})を\n獲得しました", MaterialData.AbilityTitle);
				}
			}
		}

		// 100 means no boost. The largest of the gvg, pvp and raid rates wins, so 100, 150 and 200
		// give 200.
		int campaignPer = 100;
		if(masterDataManager.Instance.CampaignJExp != null
			&& masterDataManager.Instance.CampaignJExp.jobPerList != null
			&& masterDataManager.Instance.CampaignJExp.jobPerList.Count > 0)
		{
			var jobPerData = masterDataManager.Instance.CampaignJExp.jobPerList.Find(x => x.jobId == jobId);
			if(jobPerData != null)
			{
				campaignPer = jobPerData.gvgPer;
				if( campaignPer < jobPerData.pvpPer )
				{
					campaignPer = jobPerData.pvpPer;
				}
				if( campaignPer < jobPerData.raidPer )
				{
					campaignPer = jobPerData.raidPer;
				}
			}
		}

		if(Obj_CampaignIcon != null)
		{
			if( campaignPer > 100 )
			{
				Obj_CampaignIcon.SetActive(true);
				// Integer division drops the fraction: 200 shows "JExp2倍", and 150 shows "JExp1倍".
				if(Label_Campaign != null) Label_Campaign.text = string.Format("JExp{0:#,0}倍", campaignPer/100);
			}
			else
			{
				Obj_CampaignIcon.SetActive(false);
			}
			
		}
	}

	public void AddExp(int addExp)
	{
		Parts_JobExpBar.AddExp(addExp);
	}
}
