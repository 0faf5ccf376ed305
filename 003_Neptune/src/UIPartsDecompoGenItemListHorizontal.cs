/*
 * Adds item icons with a use count to a grid for a horizontal decomposition list.
 */
using UnityEngine;

public class UIPartsDecompoGenItemListHorizontal : MonoBehaviour
{
	[SerializeField]
	private UIGrid gridIcon;

	public void addIcon(int _itemId , int _useNum)
	{
		if(gridIcon)
		{
			// Without a grid the call does nothing; otherwise a new icon is created as a child of
			// the grid.
			UIPartsItemIconBlockSummary _uiPartsItemSummary = RsGUIManager.CreateUI<UIPartsItemIconBlockSummary>("UIPartsItemIconBlockDecompoSummary", gridIcon.gameObject);

			_uiPartsItemSummary.ItemId = _itemId;

			_uiPartsItemSummary.UseItemNum = _useNum;

			// The grid is asked to lay out again so the new icon is placed with the others.
			gridIcon.repositionNow = true;
		}
	}
}
