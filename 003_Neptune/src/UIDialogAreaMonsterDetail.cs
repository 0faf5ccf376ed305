/*
 * Pages through the raid bosses the user has progress on. Init fills the pooled viewRaidList
 * entries from the progress list, matching each entry to its quest area master data. It hides the
 * unused views, sets the arrows and the pager dots from the boss count, and one frame later
 * centers on selectRaidbossId. CenterObjectChange updates the arrows and the pager from the index
 * of the centered child. The back button reports the centered boss id through mCallBack before the
 * dialog closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIDialogAreaMonsterDetail : UIDialog
{

	/// <summary>
	/// Set by the caller before Init, and used to pick the view to center on.
	/// </summary>
	public int selectRaidbossId = 0;
	//=========================================================
	#region Callback functions
	public delegate void SelectRaid (int raidbossId);
	public SelectRaid mCallBack;

	#endregion //Callback

	[SerializeField]
	private UIGrid gridRaid;
	[SerializeField]
	private RsUICenterOnChild centerOnChildRaid;
	[SerializeField]
	private List<UIViewRaidSubjugationStatusSummary> viewRaidList;

	[SerializeField]
	private UISprite spriteArrowLeft;
	[SerializeField]
	private UISprite spriteArrowRight;

	[SerializeField]
	private UITable tablePager;
	[SerializeField]
	private UIToggleGroup toggleGroupPager;
	[SerializeField]
	private List<UISprite> spritePagerList;
	
	//--------------------------
	
	private int pageNum = 0;
	private int pageMaxNum = 0;
	//=========================================================
	
	protected override IEnumerator Init ()
	{
		yield return null;

		spriteArrowLeft.gameObject.SetActive (false);
		spriteArrowRight.gameObject.SetActive (false);

		//レイドのボスを表示
		List<uRaidbossProgressData> list = masterDataManager.Instance.UserRaidbossProgress.raidbossProgressData;
		pageNum = 1;
		// Counts every progress entry, even when fewer views get filled below.
		pageMaxNum = list.Count;
		int index = 0;
		foreach ( var progressData in list ){
			QuestAreaData q = masterDataManager.Instance.MasterQuestAreaList.Find(
				x => x.RaidbossId == progressData.raidbossId);
			// Filling stops at the first entry whose area lookup fails this check, or when the
			// view slots run out; later entries are not shown.
			if ( !q || viewRaidList.Count <= index ) {
				break;
			}
			viewRaidList[index].gameObject.SetActive(true);
			viewRaidList[index].AreaData = q;
			viewRaidList[index].UserRaidData = progressData;
			index++;
		}
		
		int nonIndex = index;
		while ( nonIndex < viewRaidList.Count ){
			viewRaidList[nonIndex].gameObject.SetActive(false);
			nonIndex++;
		}
		
		gridRaid.repositionNow = true;

		if (pageMaxNum > 1) {
			spriteArrowRight.gameObject.SetActive( true );
			toggleGroupPager.SetIndexValue(0);
		}

		for(int i=0;i<spritePagerList.Count;i++){
			// Dots show only when there is more than one boss, one dot per boss up to the number
			// of sprites; with 3 bosses and 5 sprites, the first 3 show, and with 1 boss none
			// show.
			if( pageMaxNum > i && pageMaxNum > 1 ){
				spritePagerList[i].gameObject.SetActive(true);
			}else{
				spritePagerList[i].gameObject.SetActive(false);
			}
		}
		tablePager.repositionNow = true;

		// Waits a frame so the repositioning requested above is done before CenterOn runs.
		yield return null;
		centerOnChildRaid.CenterOn(viewRaidList.Find(x => x.UserRaidData.raidbossId == selectRaidbossId).transform);
	}

	/// <summary>
	/// The page is the index of the centered object among the grid children. With pageMaxNum 3,
	/// index 0 shows only the right arrow, index 1 shows both arrows, and index 2 shows only the
	/// left arrow.
	/// </summary>
	void CenterObjectChange(GameObject centerChangeObject){
		List<Transform> list = gridRaid.GetChildList ();
		int nowPageNum = list.FindIndex (
			x => x == centerChangeObject.transform);
		
		spriteArrowRight.gameObject.SetActive (nowPageNum < pageMaxNum - 1);
		spriteArrowLeft.gameObject.SetActive (0 < nowPageNum);

		toggleGroupPager.SetIndexValue (nowPageNum);
	}

	public override void OnClick_BackButton ()
	{
		// mCallBack is called directly, so it has to be set before the dialog can be closed.
		mCallBack( this.centerOnChildRaid.centeredObject.GetComponent<UIViewRaidSubjugationStatusSummary>().UserRaidData.raidbossId );

		base.OnClick_BackButton ();
	}

	void OnClick_Left( ){
	}
	void OnClick_Right( ){
	}
}
