/*
 * List entry for one quest area. UpdateStatus maps the area status onto the banner toggle index.
 * SetData also shows one quest-number marker per stage, counts leading cleared stages for the
 * progress toggle and loads the two banner materials. A Clear area plays its clear animation only
 * when it is the currently selected area; any other Clear area is rewritten to ClearFix in the
 * shared data object. PlayUnlock turns Lock into Unlock and reruns SetData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIPartsAreaListItem : MonoBehaviour
{

	[SerializeField]
	UITexture bannerTexture = null;

	[SerializeField]
	UITexture lockBannerTexture = null;

	[SerializeField]
	UITexture clearBannerTexture = null;
	
	[SerializeField]
	UITexture clearedBannerTexture = null;

	[SerializeField]
	UICompositeToggle questToggle = null;
	
	[SerializeField]
	UICompositeToggle bannerToggle = null;

	[SerializeField]
	List<GameObject> questNumberList = null;

	[SerializeField]
	AnimationTransformController clearController = null;

	[SerializeField]
	BoxCollider boxCollider = null;

	[SerializeField]
	public AnimationTransform listSound;
	public bool isSound = false;

	private uQuestAreaListData _uAreaData;
	public uQuestAreaListData uAreaData
	{
		set{ _uAreaData = value;}
		get{ return _uAreaData;}
	}

	/// <summary>
	/// The order is the toggle index: NotClear 0, Lock 1, Clear 2, Cleared 3.
	/// </summary>
	private enum STATUS {
		NotClear,
		Lock,
		Clear,
		Cleared,
	}

	public UIButtonTween BtAreaBanner;

	public void UpdateStatus(uQuestAreaListData.eAreaStatus status) {
		// A status not listed leaves the index unchanged.
		switch (status) {
		case uQuestAreaListData.eAreaStatus.Clear :
			bannerToggle.indexValue = (int)STATUS.Clear;
			break;
		case uQuestAreaListData.eAreaStatus.ClearFix :
			bannerToggle.indexValue = (int)STATUS.Cleared;
			break;
		case uQuestAreaListData.eAreaStatus.UnlockNew:
		case uQuestAreaListData.eAreaStatus.Unlock :
			bannerToggle.indexValue = (int)STATUS.NotClear;
			break;
		case uQuestAreaListData.eAreaStatus.Lock :
			bannerToggle.indexValue = (int)STATUS.Lock;
			break;
		}
	}

	public IEnumerator SetData() {
		bool isAreaClear = (uAreaData.areaStatus == uQuestAreaListData.eAreaStatus.Clear);
		UpdateStatus (uAreaData.areaStatus);

		LogHelper.Log(">@>@>@>@> masterDataManager.questWork.SelectAreaId : " + masterDataManager.questWork.SelectAreaId);
		if (isAreaClear)
		{
			if (uAreaData.areaId == masterDataManager.questWork.SelectAreaId)
			{
				clearController.AnimationSequence();
			}
			else
			{
				// This writes into the shared data object, so a later SetData finds ClearFix and
				// does not replay the animation.
				uAreaData.areaStatus = uQuestAreaListData.eAreaStatus.ClearFix;
				UpdateStatus(uAreaData.areaStatus);
			}
		}

		// クエスト番号の表示
		for (int i = 0; i < questNumberList.Count; i++)
		{
			// Markers beyond the number of stages are hidden.
			questNumberList[i].SetActive(i < uAreaData.stageList.Count);
		}

		// Only consecutive cleared stages from the start are counted: Clear, Clear, Unlock, Clear
		// gives 2.
		int clearQuestNum = 0;
		foreach (var elm in uAreaData.stageList)
		{
			if (elm.stageStatus == uQuestStageListData.eStageStatus.Clear)
			{
				questNumberList[clearQuestNum].SetActive(true);
				clearQuestNum += 1;
			}
			else
			{
				break;
			}
		}
		
		// A Clear area fills the whole count no matter what the loop found.
		questToggle.countValue = isAreaClear ? uAreaData.stageList.Count : clearQuestNum;

		
		// The banner loads run one after another. The call with true fills the clear and cleared
		// textures, and the call with false fills the normal and locked ones.
		yield return RsSingleton<RsAssetManager>.Instance.LoadAreaBannerAsync(uAreaData.areaId, true, x => {
			clearBannerTexture.material = x;
			clearedBannerTexture.material = x;
		});
		yield return RsSingleton<RsAssetManager>.Instance.LoadAreaBannerAsync(uAreaData.areaId, false, x => {
			bannerTexture.material = x;
			lockBannerTexture.material = x;
		});
	}

	public void PlayClearEffect()
	{
		// Only the display changes here; uAreaData.areaStatus is left as it was.
		UpdateStatus (uQuestAreaListData.eAreaStatus.Clear);
		clearController.AnimationSequence();
		questToggle.countValue = uAreaData.stageList.Count;
	}

	public void PlayUnlock()
	{
		if (uAreaData.areaStatus == uQuestAreaListData.eAreaStatus.Lock)
		{
			uAreaData.areaStatus = uQuestAreaListData.eAreaStatus.Unlock;	// ロック解除
		}
		this.StartCoroutineSafe(SetData());
	}
}
