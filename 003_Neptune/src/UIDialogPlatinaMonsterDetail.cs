/*
 * Shows a pageable row of raid boss progress entries taken from the user's master data, one view
 * per entry, and centres the entry whose raidbossId matches selectRaidbossId. The arrows and pager
 * dots follow the centred index through CenterObjectChange. Closing passes the centred entry's
 * raidbossId to mCallBack before the base close. The caller must set selectRaidbossId and
 * mCallBack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPlatinaMonsterDetail : UIDialog
{
	public delegate void SelectRaid(int raidbossId);

	[SerializeField]
	private UIGrid gridRaid;

	[SerializeField]
	private RsUICenterOnChild centerOnChildRaid;

	[SerializeField]
	private List<UIViewPlatinaRaidSubjugationStatusSummary> viewRaidList;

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

	public int selectRaidbossId;

	public SelectRaid mCallBack;

	private int pageNum;

	private int pageMaxNum;

	protected override IEnumerator Init()
	{
		// Waits one frame before building the views.
		yield return null;
		spriteArrowLeft.gameObject.SetActive(false);
		spriteArrowRight.gameObject.SetActive(false);
		List<uRaidbossProgressData> userRaidProgressList = masterDataManager.Instance.UserRaidbossProgress.raidbossProgressData;
		pageNum = 1;
		// pageMaxNum counts every progress entry, even when there are more entries than views; the
		// extra entries get no view.
		pageMaxNum = userRaidProgressList.Count;
		int _i = 0;
		foreach (uRaidbossProgressData userRaidProgressData in userRaidProgressList)
		{
			if (viewRaidList.Count <= _i)
			{
				break;
			}
			viewRaidList[_i].gameObject.SetActive(true);
			viewRaidList[_i].UserRaidData = userRaidProgressData;
			_i++;
		}
		// Views beyond the number of entries are hidden.
		for (int i = _i; i < viewRaidList.Count; i++)
		{
			viewRaidList[i].gameObject.SetActive(false);
		}
		gridRaid.repositionNow = true;
		// With one page or none, no arrow or pager dot is shown. Otherwise the right arrow appears
		// and the pager starts on the first dot.
		if (pageMaxNum > 1)
		{
			spriteArrowRight.gameObject.SetActive(true);
			toggleGroupPager.SetIndexValue(0);
		}
		for (int i = 0; i < spritePagerList.Count; i++)
		{
			// Dot i shows only while i is below the page count, so 3 pages with 5 sprites show
			// dots 0 to 2.
			if (pageMaxNum > i && pageMaxNum > 1)
			{
				spritePagerList[i].gameObject.SetActive(true);
			}
			else
			{
				spritePagerList[i].gameObject.SetActive(false);
			}
		}
		tablePager.repositionNow = true;
		// Waits another frame so the repositioned grid is laid out before centring.
		yield return null;
		// Centring needs a view whose UserRaidData has selectRaidbossId.
		centerOnChildRaid.CenterOn(viewRaidList.Find((UIViewPlatinaRaidSubjugationStatusSummary x) => x.UserRaidData.raidbossId == selectRaidbossId).transform);
	}

	protected override void OnShow()
	{
		base.OnShow();
		// Repeats the reposition and centring each time the dialog is shown.
		tablePager.Reposition();
		gridRaid.Reposition();
		centerOnChildRaid.CenterOn(viewRaidList.Find((UIViewPlatinaRaidSubjugationStatusSummary x) => x.UserRaidData.raidbossId == selectRaidbossId).transform);
	}

	/// <summary>
	/// index is the centred object's position among the grid children. With 3 pages, index 0 shows
	/// only the right arrow, index 2 shows only the left arrow, and the pager toggle follows the
	/// index.
	/// </summary>
	private void CenterObjectChange(GameObject centerChangeObject)
	{
		List<Transform> childList = gridRaid.GetChildList();
		int index = childList.FindIndex((Transform x) => x == centerChangeObject.transform);
		spriteArrowRight.gameObject.SetActive(index < pageMaxNum - 1);
		spriteArrowLeft.gameObject.SetActive(0 < index);
		toggleGroupPager.SetIndexValue(index);
	}

	public override void OnClick_BackButton()
	{
		// Reports the view that is centred at close time, which may differ from selectRaidbossId
		// after the player swipes.
		mCallBack(centerOnChildRaid.centeredObject.GetComponent<UIViewPlatinaRaidSubjugationStatusSummary>().UserRaidData.raidbossId);
		base.OnClick_BackButton();
	}

	private void OnClick_Left()
	{
	}

	private void OnClick_Right()
	{
	}
}
