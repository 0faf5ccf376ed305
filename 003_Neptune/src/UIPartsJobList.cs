/*
 * Drives one entry in a job list. Assigning JobId reloads the job from masterDataManager and
 * redraws the entry through Apply, which sets the job-type bonus panel, the summary view, the
 * owned/closed background and the campaign icon. ClearTextures releases icon textures and resets
 * the id to -1 so that the next assignment always redraws. A click reports the loaded JobData to
 * whoever set OnSelectCallback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 職業一覧アイテム
/// </summary>
public class UIPartsJobList : MonoBehaviour
{


	//コライダー
	[SerializeField]
	private BoxCollider SelectCollider;

	[SerializeField]
	private UICompositeToggle Toggle_OwnOrClose;

	[SerializeField]
	private UIViewMyJobSummary viewMyJobSummaryOpen;

	[SerializeField]
	private UIPartsJobTypeBonus PartsJobTypeBonus;


	[SerializeField]		private GameObject Obj_NewIcon;

	[SerializeField]		private GameObject Obj_CampaignIcon;
	[SerializeField]		private UILabel Label_Campaign;

	//アビリティの状態（トグル用）
	public enum ABILITY_TOGGLE_INDEX
	{
		SUPPORT = 0,//サポアビトグル
		ACTION,     //アクションアビトグル
		LOCK,       //未習得アビトグル
		BLANK,      //空データトグル（この時点で解放されているアビリティのないジョブに使用）
	}

	//ボーナスの状態（トグル用）
	public enum BONUS_TOGGLE_INDEX
	{
		ACTIVE = 0,//開放ボーナスパネルトグル
		LOCK,      //未開放ボーナスパネルトグル
		BLANK      //ボーナスが存在しないトグル
	}


	/// <summary>
	/// Receives the JobData loaded by the most recent Apply; before the first Apply it is null.
	/// </summary>
	public System.Action<JobData> OnSelectCallback;

	private JobData m_JobData;

	//引数で渡されたリストデータ
	private int m_JobId = -1;

	private List<UIPartsStatusAbilityIcon> m_abilityIconList = new List<UIPartsStatusAbilityIcon>(); //アビリティアイコンが複数あるのでリスト

	public int JobId
	{
		get { return m_JobId; }
		set
		{
			// The entry is redrawn only when the id changes, so assigning the current id again
			// does nothing; ClearTextures sets -1 for that reason.
			if (m_JobId != value)
			{
				m_JobId = value;
				Apply();
			}
		}
	}

	/// <summary>
	/// Write-only; a missing icon reference is ignored.
	/// </summary>
	public bool NewFlg
	{	
		set 
		{
			if(Obj_NewIcon)
			{
				Obj_NewIcon.SetActive(value);
			}
		}
	}

	private int GetDefaultAvatarId()
	{
		// Falls back to 0 when the master data has no default avatar for the job.
		int defAvatarId = 0;
		JobAvatarData defData = masterDataManager.Instance.GetJobAvatarDefaultData(m_JobId);
		if ( defData != null )
		{
			defAvatarId = defData.JobAvatarId;
		}

		return defAvatarId;
	}

	public void ClearTextures()
	{
		foreach (UIPartsStatusAbilityIcon iter in m_abilityIconList)
		{
			iter.ClearTextures();
		}
		//----
		viewMyJobSummaryOpen.ClearTextures();
		//----
		m_JobId = -1;
	}


	public void Apply()
	{
		m_JobData = masterDataManager.Instance.GetJobData(m_JobId);

		// When ViewConditionType is 2, only AllNazoFlag is set; the bonus panel, background toggle
		// and campaign icon keep whatever the previous job left on them.
		if(m_JobData.ViewConditionType == 2)
		{
			viewMyJobSummaryOpen.AllNazoFlag = true; 
		}
		else{ //ジョブ表示条件が秘密ではない場合

				uJobListData userJobData = masterDataManager.Instance.GetUserJobData(m_JobId);

				// 100 means no campaign. If the campaign list has an entry for this job, the
				// largest of its gvgPer, pvpPer and raidPer becomes the bonus; for example, 150,
				// 200 and 120 give 200.
				int jexpBonus = 100;

				if (masterDataManager.Instance.CampaignJExp != null )
				{
					if( masterDataManager.Instance.CampaignJExp.jobPerList != null )
					{
						if( masterDataManager.Instance.CampaignJExp.jobPerList.Count > 0 )
						{
							JobPerData iter = masterDataManager.Instance.CampaignJExp.jobPerList.Find(x => x.jobId == m_JobId);
							if ( iter != null )
							{
								jexpBonus = iter.gvgPer;

								if (jexpBonus < iter.pvpPer){ jexpBonus = iter.pvpPer; }
								if (jexpBonus < iter.raidPer){ jexpBonus = iter.raidPer; }
							}
						}
					}
				}


				//------------

				if (PartsJobTypeBonus)
				{
					// The bonus panel gets an adjustment of 0 and is told whether the user owns
					// the job.
					bool isHave = (userJobData != null );
				    PartsJobTypeBonus.Apply(m_JobId, 0, isHave);
				}

				viewMyJobSummaryOpen.SetJobAndAvatarId(m_JobId, GetDefaultAvatarId());


				//------------

				bool isJobLvMax = viewMyJobSummaryOpen.IsJobLvMax();
				LogHelper.Log( "taro_log @@@@@ level_max : " + isJobLvMax );
				//------------


				bool isOpen = true;

				//データがない場合は秘密
				if (userJobData == null)
				{
					//背景を確認トグルに
					if (Toggle_OwnOrClose != null){ Toggle_OwnOrClose.booleanValue = false; }

					isOpen = false; //未開放扱い

					if (Obj_CampaignIcon != null){ Obj_CampaignIcon.SetActive(false); }
				}
				else
				{
					bool isRelationOpen = false;

					// isOpen ends false if any related master job is missing from the user's data
					// or is below its MasterLevel, and once false it stays false. An empty
					// relation list leaves it true.
					List<JobRelationData> relationlist = masterDataManager.Instance.GetJobRelationOpenList(m_JobId);

					foreach (JobRelationData list in relationlist)
					{
						JobData w_MasterData = masterDataManager.Instance.GetJobData(list.MasterJobId);
						if (isOpen)
						{
							uJobListData data = masterDataManager.Instance.GetUserJobData(w_MasterData.JobId);
							if (data != null)
							{
								if(data.level < w_MasterData.MasterLevel)
								{
									isOpen = false;
								}
							}
							else
							{
								isOpen = false;
							}
						}

					}

					//リリースカウント条件が関連条件の場合は色を変更
					if (isOpen)
					{ 
						isRelationOpen = false; 
					}

					else
					{ isRelationOpen = true;

					}
					//背景をデータの状態によって変更
					if (Toggle_OwnOrClose != null)
					{
						// Because isRelationOpen is the negation of isOpen, the background toggle
						// ends up equal to isOpen.
						Toggle_OwnOrClose.booleanValue = !isRelationOpen;
					}
					if (Obj_CampaignIcon != null)
					{
						if ( jexpBonus > 100 )
						{
							// The icon shows only for a bonus above 100 on an open job that has
							// not reached max level. The label uses integer division by 100, so
							// 200 reads as 2.
							Obj_CampaignIcon.SetActive(isOpen && !isJobLvMax);
							if (Label_Campaign != null){ Label_Campaign.text = string.Format("獲得JExp{0:#,0}倍", (jexpBonus / 100) ); }
						}
						else
						{
							Obj_CampaignIcon.SetActive(false);
						}
					}
				}
		}

	}


	//------------------------------------------------------------------------------------------


	private void OnClick_Select()
	{
		// 親の画面に通知 
		if (OnSelectCallback != null)
		{
			OnSelectCallback(m_JobData);
		}
	}


}
