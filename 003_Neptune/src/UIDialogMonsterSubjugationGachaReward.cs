/*
 * Fills a grid with 30 reward parts whose asset category and value depend on the selected tab; a
 * tab change destroys the grid's children, clears RewardList and builds the list again for the new
 * tabId.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SERVER_API;
using DataTable;

public class UIDialogMonsterSubjugationGachaReward : UIDialog
{
	// Textures
	[SerializeField]
	UITexture textureBanner;

	[SerializeField]
	UIToggleGroup toggleRewardTab;

	[SerializeField]
	UIScrollBar scrollBarObj;

	[SerializeField]
	UIGrid grid;

	enum _TAB_ID
	{
		TAB_ID_POINT200 = 0,
		TAB_ID_POINT1000,
		TAB_ID_POINT10000
	}

	int tabId;

	List<UIPartsMonsterSubjugationGachaReward> RewardList = new List<UIPartsMonsterSubjugationGachaReward> ();

	protected override IEnumerator Init ()
	{
		tabId = (int)_TAB_ID.TAB_ID_POINT200;
		createRewardList ();

		yield break;
	}

	void createRewardList ()
	{
		// Scroll back to the start so a rebuilt list does not open at the previous tab's position.
		scrollBarObj.value = 0f;

		const int AddCounts = 30;

		for (int i = 0; i < AddCounts; i++) {
			UIPartsMonsterSubjugationGachaReward temp = RsGUIManager.CreateUI<UIPartsMonsterSubjugationGachaReward> ("UIPartsMonsterSubjugationGachaReward", grid.gameObject, true);

			// Each tab maps to a fixed pair, e.g. TAB_ID_POINT10000 (2) gives category 1, value 2;
			// an id outside 0 to 2 leaves the part's values unset.
			if (tabId == (int)_TAB_ID.TAB_ID_POINT200) {
				temp.AssetCategoryId = 1;
				temp.AssetValue = 1;
			} else if (tabId == (int)_TAB_ID.TAB_ID_POINT1000) {
				temp.AssetCategoryId = 3;
				temp.AssetValue = 1;
			} else if (tabId == (int)_TAB_ID.TAB_ID_POINT10000) {
				temp.AssetCategoryId = 1;
				temp.AssetValue = 2;
			}

			RewardList.Add (temp);
		}

		grid.Reposition ();
	}

	public override void OnClick_BackButton ()
	{
		base.OnClick_BackButton ();
	}

	void OnTabChange (int intVal)
	{
		tabId = intVal;
		LogHelper.Log ("OnTabChange : " + tabId);

		List<Transform> childList = grid.GetChildList();

		for (int i = 0; i < childList.Count; i++ )
		{
			// Unity destroys objects only at the end of the frame, so removing them from the grid
			// and deactivating them first keeps them out of the Reposition in createRewardList.
			grid.RemoveChild(childList[i]);
			childList[i].gameObject.SetActive(false);
			GameObject.Destroy(childList[i].gameObject);
		}

		RewardList.Clear();

		createRewardList ();
	}
}
