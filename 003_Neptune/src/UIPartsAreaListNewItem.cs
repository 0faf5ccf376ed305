/*
 * Shows the next playable quest of an area. It finds the first stage that is Unlock or UnlockNew,
 * then the first such mission in that stage. If a mission is found, it loads the area banner,
 * writes a 1-based "stage-mission" number and sets the gauge to the mission's progress out of 100.
 * With no area, stage or mission, nothing is changed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class UIPartsAreaListNewItem : MonoBehaviour
{

	[SerializeField]TMPro.TextMeshPro tmpNewQuestNum = null;
	[SerializeField]UITexture textureNewArea = null;
	[SerializeField]UIPartsGauge gaugeNewQuest = null;

	private uQuestAreaListData _uAreaData;
	public uQuestAreaListData uAreaData
	{
		set{ _uAreaData = value;}
		get{ return _uAreaData;}
	}

	public UIButtonTween BtAreaBanner;

	public IEnumerator SetData() {
		uQuestStageListData uStageData = null;
		if (uAreaData != null) {
			uStageData = uAreaData.stageList.Find(x => x.stageStatus == uQuestStageListData.eStageStatus.Unlock || x.stageStatus == uQuestStageListData.eStageStatus.UnlockNew);
		}
		uQuestMissionListData uMissionData = null;
		if (uStageData != null) {
			uMissionData = uStageData.missionList.Find(x => x.missionStatus == uQuestMissionListData.eMissionStatus.Unlock || x.missionStatus == uQuestMissionListData.eMissionStatus.UnlockNew);
		}

		if (uMissionData != null) {
			if (textureNewArea) {
				yield return RsSingleton<RsAssetManager>.Instance.LoadAreaBannerAsync(uAreaData.areaId, x => {
					textureNewArea.mainTexture = x;
				});
			}

			if (tmpNewQuestNum) {
				// エリア番号を取得.
				int stageNum = 0;
				// Both positions are 1-based: the third stage with its second mission gives "3-2".
				for (int areaNum = 0; areaNum < uAreaData.stageList.Count ; areaNum++) {
					if (uStageData.stageId == uAreaData.stageList [areaNum].stageId) {
						stageNum = areaNum + 1;
						break;
					}
				}

				// クエスト番号を取得.
				for(int missionNum=0;missionNum<uStageData.missionList.Count;missionNum++){
					if(uMissionData.missionId == uStageData.missionList[missionNum].missionId){
						tmpNewQuestNum.text = stageNum + "-" + (missionNum + 1);
						break;
					}
				}
			}

			if (gaugeNewQuest) {
				gaugeNewQuest.GaugeNum = uMissionData.progress;
				// Progress is treated as a value out of 100.
				gaugeNewQuest.GaugeMax = 100.0f;
			}
		}
	}
}
