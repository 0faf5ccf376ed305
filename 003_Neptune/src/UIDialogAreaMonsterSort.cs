/*
 * World filter dialog. Init shows one toggle for each world whose status is neither 0 nor Lock,
 * checks the toggle whose world matches SelectWorldId, and hides the slots left over. Slot 0 is
 * always hidden and unchecked. The label shows the rank of the job rewarded by the first quest
 * area. Choosing a rank logs it, passes it to mCallBack and closes the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIDialogAreaMonsterSort : UIDialog
{
	//=========================================================
	#region Callback functions
	public delegate void SelectRank (int rank);					// 選択
	public SelectRank mCallBack;								// 選択コールバック
	#endregion //Callback

	//---------------------------------

	[SerializeField]
	private UIGrid grid;
	[SerializeField]
	private List<UICompactToggle> compactToggleWorldList;
	[SerializeField]
	private UILabel labelSortName;

	//--------------------------

	public int SelectWorldId = 0;
	//=========================================================

	protected override IEnumerator Init ()
	{
		yield return null;

		List<uQuestWorldInfoData> list = masterDataManager.Instance.QuestWorldInfo.questWorldInfo;

		// Filling starts at slot 1, so with 4 toggles at most 3 worlds can show.
		compactToggleWorldList[0].gameObject.SetActive(false);

		int index = 1;
		foreach ( var data in list ){
			if ( compactToggleWorldList.Count <= index ){
				break;
			}
			// A world skipped here uses no slot, so the next open world takes the same index.
			if (data.status == 0 
			    || data.status == uQuestWorldInfoData.eWorldStatus.Lock
			    ) {
				continue;
			}

			compactToggleWorldList[index].gameObject.SetActive( true );
			if ( this.SelectWorldId == data.worldId ){
				compactToggleWorldList[index].actived = true;
			}else{
				compactToggleWorldList[index].actived = false;
			}
			index++;
		}

		int nonIndex = index;
		while ( nonIndex < compactToggleWorldList.Count ){
			compactToggleWorldList[nonIndex].gameObject.SetActive(false);
			nonIndex++;
		}
		compactToggleWorldList[0].actived = false;

		//ラベルの値を設定する
		List<uQuestAreaListData> areaList = masterDataManager.Instance.QuestAreaList.areaList;
		// Only the clear reward of the first area in areaList is read, and its AssetValue is used
		// as the job id.
		int jobId = masterDataManager.Instance.GetQuestAreaClearRewardData( areaList[0].areaId ).AssetValue;
		JobData jobData = masterDataManager.Instance.GetJobData(jobId);
		labelSortName.text = "ランク" + RsEnumAliasExt.GetAlias(jobData.JobRank);
		grid.Reposition();

		yield return null;
	}
	
	private void OnClick_SelectRank(int rank){
		LogHelper.Log ("OnClick_SelectRank : rank = " + rank);
		// mCallBack is called without a null check, so it has to be set before a rank is clicked.
		mCallBack (rank);
		base.OnClick_BackButton();
	}
}
