/*
 * Fills the avatar detail panel of a gacha sheet. SetView shows the avatar's texts and card and
 * marks whether it is owned. When the user already has the avatar's job, it also counts the
 * collected avatars in the matching list of the gacha's job mapping, then shows the type count and
 * the attack and defence bonus. ShowAvatar must come after SetView, because it loads the Spine
 * avatar by the job avatar id that SetView stored, waits for the load callback, and then plays the
 * transform animation.
 */
#region Namespaces

using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

#endregion // Namespaces

/// <summary>
/// ガチャアバター詳細パーツ.
/// </summary>
public class UIPartsGachaSheetAvatarDetail : UIParts
{
	#region Member
	
	public const int MAX_BONUS = 6;
	
	[SerializeField]
	private UILabel labelAvatarName;
	
	[SerializeField]
	private UILabel labelAvatarText;
	
	[SerializeField]
	private GameObject avatar;
	
	[SerializeField]
	private SkeletonAnimation skelAvatar;
	
	[SerializeField]
	private UIViewCardSummary viewCardSummary;
	
	[SerializeField]
	private UICompositeToggle Toggle_GetOrNot;
	
	[SerializeField]
	private AnimationTransformController AnimController;

    [SerializeField]
    private UILabel labelGetNum;

    [SerializeField]
    private UILabel labelTypeNum;

    [SerializeField]
    private UILabel labelAttackNum;

    [SerializeField]
    private UILabel labelDefenceNum;

    [SerializeField]
    private UICompositeToggle toggleJobTypeBonus;

    [SerializeField]
    private UICompositeToggle toggleJobType;

    [SerializeField]
    private UICompositeToggle toggleJobTypeBG;
	
	[SerializeField]
	private UICompositeToggle toggleUnder;
	
	[SerializeField]
	private UILabel labelJob;
		
	private int cardId;

	private int jobAvatarId;
	
	#endregion // Member
	
	#region Constructor
	#endregion // Constructor

	#region Method
	
	public void SetView(int gachaThemeId, int avatarId, int cardId, bool got)
	{
		var jobData = masterDataManager.Instance.GetJobAvatarData(avatarId);
		var jobIntroData = masterDataManager.Instance.GetJobData(jobData.JobId);
		
		labelAvatarName.text = jobData.JobAvatarTitle;
		labelAvatarText.text = jobData.JobAvatarText;
		jobAvatarId = (int)jobData.JobAvatarId;
		
		
		viewCardSummary.CardId = cardId;
		Toggle_GetOrNot.booleanValue = !got;
		uJobListData userJobdata = masterDataManager.Instance.GetUserJobData( jobData.JobId);
		// Index 0 means the user has data for this job and gets the bonus view. Index 1 means
		// there is no job data, so only the job message is shown.
		int index = userJobdata == null ? 1 : 0;
		if (toggleUnder != null) toggleUnder.SetIndexValue((index));
        if (index == 0)
        {
		    int getNum = 0;
		    int ssrNum = 0;
        	
		    var gachaJobMapping = masterDataManager.Instance.GetAvalonGachaJobMappingData(gachaThemeId);
		    if (gachaJobMapping == null)
		    {
		        LogHelper.LogWarning("AvatarGachaJobMappingData is null : gachaThemeId : " + gachaThemeId);
		        // Returning here leaves the count labels and type toggles unchanged from before.
		        return;
		    }
		    // List 1 is the fallback when the avatar's job matches none of the three lists. Each
		    // list is identified by the job of its first avatar.
		    List<int> avatarIdArray = gachaJobMapping.AvatarIdList1; 
		    
		    JobAvatarData ja1 = null;
		    JobAvatarData ja2 = null;
		    JobAvatarData ja3 = null;
		    
		    if(0 < gachaJobMapping.AvatarIdList1.Count) ja1 = masterDataManager.Instance.GetJobAvatarData(gachaJobMapping.AvatarIdList1[0]);
		    if(0 < gachaJobMapping.AvatarIdList2.Count) ja2 = masterDataManager.Instance.GetJobAvatarData(gachaJobMapping.AvatarIdList2[0]);
		    if(0 < gachaJobMapping.AvatarIdList3.Count) ja3 = masterDataManager.Instance.GetJobAvatarData(gachaJobMapping.AvatarIdList3[0]);

			if(ja1 != null && jobData.JobId == ja1.JobId) {
				avatarIdArray = gachaJobMapping.AvatarIdList1;
			}
			else if(ja2 != null && jobData.JobId == ja2.JobId) {
				avatarIdArray = gachaJobMapping.AvatarIdList2;
			}
			else if(ja3 != null && jobData.JobId == ja3.JobId) {
				avatarIdArray = gachaJobMapping.AvatarIdList3;
			}
        	
		    foreach (var Data in avatarIdArray)
		    {
		        var d = masterDataManager.Instance.GetJobAvatarData(Data);
		        if (d != null)
		        {
		            // Avatars that CheckIsFirstAvatar reports are skipped, so they add to neither
		            // count.
		            if (UIScreenGachaAvatar.CheckIsFirstAvatar(d.JobAvatarId))
		            {
		                continue;
		            }
                    
		            getNum++;
		            if (d.CharaAvatarFlg)
		            {
		                ssrNum++;
		            }
		        }
        		
		    }
		    labelGetNum.text = getNum.ToString();
		    // The type count starts at 2 and adds each counted avatar without CharaAvatarFlg. For
		    // example, 5 counted with 1 flagged gives 2 + 5 - 1 = 6. The label caps at 6, but the
		    // uncapped value is passed to the bonus lookup.
		    int typeNum = 2 + getNum - ssrNum;
		    if (labelTypeNum != null) labelTypeNum.text = "+" + (6 < typeNum ? 6 : typeNum).ToString();
		    int bonusValue = masterDataManager.Instance.GetJobTypeBonusNum(typeNum, 1);
		    // The bonus number is divided by 100 for display, so 250 shows as "+2.5%".
		    float adjustRate = bonusValue / 100.0f;
		    LogHelper.Log("AvatarGacha : bonusValue : " + bonusValue);
		    LogHelper.Log("AvatarGacha : adjustRate : " + adjustRate);
		    if (labelAttackNum != null) labelAttackNum.text = "+" + adjustRate.ToString() + "%";
		    if (labelDefenceNum != null) labelDefenceNum.text = "+" + adjustRate.ToString() + "%";
		    toggleJobTypeBonus.SetIndexValue(jobData.JobAvatarType);
		    toggleJobType.SetIndexValue(jobData.JobAvatarType);
		    toggleJobTypeBG.SetIndexValue(jobData.JobAvatarType);
		}
		else if (labelJob != null)
		{
			labelJob.text = masterDataManager.Instance.MessageForKey("GACHA_SHEET_AVATAR_DETAIL_JOB_MESSAGE");
		}
	}

	public IEnumerator ShowAvatar() {
		if (avatar != null) {
			avatar.SetActive(true);
		}

		var wait = true;
		// The wait flag is only cleared by the load callback, so the loop below holds until the
		// avatar is ready even if the yielded routine ends sooner.
		yield return skelAvatar.GetComponent<NGUIForSpine>().SetAvatarId(jobAvatarId, ()=> wait = false);
		while (wait) {
			yield return null;
		}
        
		if (AnimController != null)
        {
            AnimController.AnimationSequence();
        }
	}
	
	#endregion // Method
}
