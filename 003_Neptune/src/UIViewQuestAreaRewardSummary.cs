/*
 * Shows one quest area's clear reward. Setting AreaListData looks up the area's clear-reward and
 * area master data by areaId, then ApplyParam fills in the icon, the names and the badge and
 * background state. The reward's AssetValue is used as a job id: the job's name becomes the reward
 * label, and the job's first avatar gives the icon, which is loaded asynchronously.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIViewQuestAreaRewardSummary : MonoBehaviour {

	//----------------------------------------------------------------------
	// 変数
	//----------------------------------------------------------------------

    [SerializeField]public UITexture textureIcon;  
    [SerializeField]public UISprite spriteCompAreaBadge;
    [SerializeField]public UILabel labelAreaName;
	[SerializeField]public UILabel labelAreaRewardName;

        
	[SerializeField]public TMPro.TextMeshPro textmeshAreaName;

    [SerializeField]public UICompactToggle toggleBg;


    private uQuestAreaListData areaListData;
    //見た目用参照
    private QuestAreaData areaData;
    private QuestAreaClearRewardData areaClearRewardData;

	//----------------------------------------------------------------------
	// プロパティ
	//----------------------------------------------------------------------
        
    public uQuestAreaListData AreaListData { 
        set {
            areaListData = value;
            //ここでリザルトを設定
			AreaClearRewardData= masterDataManager.Instance.GetQuestAreaClearRewardData(areaListData.areaId);
            AreaData = masterDataManager.Instance.GetQuestAreaData(areaListData.areaId);
            ApplyParam();
		} 
		get {
			return areaListData;
		} 
	}

    public QuestAreaData AreaData { 
        set {
            areaData = value;
		} 
		get {
			return areaData;
		} 
	}

    public QuestAreaClearRewardData AreaClearRewardData { 
        set {
            areaClearRewardData = value;
		} 
		get {
			return areaClearRewardData;
		} 
	}

	//----------------------------------------------------------------------
	// メソッド
	//----------------------------------------------------------------------	

    void ApplyParam() {

		Texture2D  _icon = null;

		string _areaRewardName = string.Empty;
		string _areaName = string.Empty;

		// AreaClearRewardData, AreaData and the job lookups must all be found for this branch.
		// GetJobAvatarListData must also return at least one entry, since index 0 is read.
		if (AreaListData != null) {

			int _assetValue = AreaClearRewardData.AssetValue;
			JobData _job = masterDataManager.Instance.GetJobData( _assetValue);
			List<JobAvatarData> jobAvatarList = masterDataManager.Instance.GetJobAvatarListData(_assetValue);
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(
			jobAvatarList[0].JobAvatarId,
			(Texture2D x) => {
				// This callback can run after ApplyParam has returned, so it sets textureIcon
				// itself rather than relying only on _icon.
				_icon = x ;
				if ( textureIcon ) {
					textureIcon.mainTexture = x;
				}
			}
		);
			
			_areaName = this.AreaData.Name;
			_areaRewardName = _job.JobName;

		}

        if ( textureIcon ) {
            // _icon holds a texture only if the load callback has already run. Otherwise the
            // texture is cleared here, and the callback sets it once loading ends.
            textureIcon.mainTexture = _icon;
        }

		// The badge is only turned on here and never turned off. A cleared area deactivates the
		// background toggle, and any other status activates it.
		if(this.AreaListData != null && AreaListData.areaStatus == uQuestAreaListData.eAreaStatus.Clear)
		{
           	if ( spriteCompAreaBadge ) {
               	spriteCompAreaBadge.gameObject.SetActive ( true );
           	}

           	if ( toggleBg ) {
               	toggleBg.Deactive(true, true);
           	}
		} else {
           	if ( toggleBg ) {
               	toggleBg.Active(true, true);
           	}
		}
        
		// Empty names leave the current text in place, so a missing record does not blank the
		// labels.
		if ( textmeshAreaName && _areaName != string.Empty) {
			textmeshAreaName.text  = _areaName;
		}

 		if ( labelAreaRewardName && _areaRewardName != string.Empty)  {
 			labelAreaRewardName.text  = _areaRewardName;
        }
    }
}
