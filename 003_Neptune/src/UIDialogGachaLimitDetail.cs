/*
 * Detail dialog for a limited gacha's extra rewards. It rebuilds a scrolling list of reward rows,
 * sizes its frame to the list and fills a header from bonusLevel and counter. The caller sets
 * extendRewardIds, bonusLevel and counter before showing it. OnShown starts SetView, which builds
 * the rows, starts ChangeFrameSize (which waits a frame for the table layout before measuring) and
 * then sets the header.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGachaLimitDetail : UIDialog
{
	/// <summary>
	/// Maps bonusLevel to the header toggle index: level 0 gives 0, levels 1–2 give 1 and levels
	/// 3–7 give 2, so bonusLevel 4 gives index 2. bonusLevel must stay within 0–7, or SetHeader
	/// reads past the array.
	/// </summary>
	public int[] headerArray;

	public float adjustHeight;

	public float adjustTitleHeight;

	/// <summary>
	/// A list up to 550 tall gets a 550 frame, a list 820 or taller gets 820, and anything in
	/// between gets its exact height.
	/// </summary>
	private const int INNER_FRAME_MIN_HEIGHT = 550;

	private const int INNER_FRAME_MAX_HEIGHT = 820;

	public int bonusLevel;

	public int counter;

	public int[] extendRewardIds;

	[SerializeField]
	private UICanvasWidgetBase Canvas;

	[SerializeField]
	private GameObject DialogFrameObject;

	[SerializeField]
	private GameObject InnerFrameObject;

	[SerializeField]
	private GameObject ListBoxOriginal;

	[SerializeField]
	private GameObject ListBoxParent;

	[SerializeField]
	private GameObject ListTop;

	[SerializeField]
	private GameObject ListBottom;

	private GameObject ListBox;

	[SerializeField]
	private UICompositeToggle toggleHeader;

	[SerializeField]
	private UICompositeToggle toggleHeaderNum;

	[SerializeField]
	private GameObject getNum;

	[SerializeField]
	private UILabel labelGetNum;

	public float adjustRangeY;

	[SerializeField]
	private GameObject[] temps;

	private bool isOnShown;

	public UIDialogGachaLimitDetail()
	{
		int[] numArray = new int[] { 0, 1, 1, 2, 2, 2, 2, 2 };
		this.headerArray = numArray;
		this.adjustHeight = 8f;
		this.adjustTitleHeight = 120f;
	}

	protected override IEnumerator Init()
	{
		this.Canvas.CanvasIn();
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.SetView());
		this.isOnShown = true;
		RsUtil.StartCoroutineSafe(this, this.Canvas.FadeIn(false));
	}

	private IEnumerator SetView()
	{
		this.SetListObject();
		RsUtil.StartCoroutineSafe(this, this.ChangeFrameSize());
		this.SetHeader();
		yield break;
	}

	private void SetListObject()
	{
		// The earlier list is destroyed so repeated showings do not stack copies. ListTop is then
		// moved onto the new list first, ahead of every reward row.
		if (this.ListBox != null)
		{
			UnityEngine.Object.Destroy(this.ListBox);
		}
		this.ListBox = UnityEngine.Object.Instantiate<GameObject>(this.ListBoxOriginal);
		this.ListBox.transform.parent = this.ListBoxParent.transform;
		this.ListBox.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.ListBox.transform.localScale = Vector3.one;
		this.ListTop.transform.parent = this.ListBox.transform;
		List<UIPartsGachaLimitDetailItem> items = new List<UIPartsGachaLimitDetailItem>();
		// With no reward ids, the method stops here, before temps and ListBottom are moved and
		// before the table is enabled.
		if (this.extendRewardIds == null)
		{
			return;
		}
		for (int i = 0; i < this.extendRewardIds.Length; i++)
		{
			int rewardId = this.extendRewardIds[i];
			ExtendRewardData rewardData = UISupporter.GetExtendRewardGachaData(rewardId);
			if (rewardData == null)
			{
				continue;
			}
			UIPartsGachaLimitDetailItem item;
			switch (rewardData.AssetCategoryId)
			{
				case masterDataManager.eAssetCategory.CARD:
					item = RsGUIManager.CreateUI<UIPartsGachaLimitDetailItem>("Gacha/UIPartsGachaLimitDetailItem", this.ListBox.transform, true);
					break;
				case masterDataManager.eAssetCategory.ITEM:
				case masterDataManager.eAssetCategory.STAR_PIECE:
					item = RsGUIManager.CreateUI<UIPartsGachaLimitDetailItem>("Gacha/UIPartsGachaLimitDetailItem2", this.ListBox.transform, true);
					break;
				// Reward categories other than card, item and star piece get no row.
				default:
					continue;
			}
			// The suffix is the index in extendRewardIds, so skipped ids leave gaps such as _0
			// followed by _2.
			item.name = string.Format("{0}_{1}", item.name, i);
			item.SetView(this.extendRewardIds[i]);
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			items.Add(item);
		}
		if (items.Count > 0)
		{
			// Makes the last row's spriteLine transparent, so no separator is drawn after the
			// final reward.
			items[items.Count - 1].spriteLine.alpha = 0f;
		}
		if (this.temps != null)
		{
			for (int j = 0; j < this.temps.Length; j++)
			{
				if (this.temps[j] == null)
				{
					continue;
				}
				this.temps[j].SetActive(true);
				this.temps[j].transform.parent = this.ListBox.transform;
			}
		}
		this.ListBottom.transform.parent = this.ListBox.transform;
		// Enabled only after every row is attached, so its layout covers top, rewards, temps and
		// bottom.
		this.ListBox.GetComponent<UITable>().enabled = true;
	}

	private IEnumerator ChangeFrameSize()
	{
		bool isScrollEnabled = true;
		// Waits one frame so the table has placed ListTop and ListBottom before their distance is
		// measured.
		yield return null;
		int frameHeight = 0;
		// Example: a distance of 600 gives a 600 frame with scrolling off; 900 gives 820 with
		// scrolling on; 300 gives 550 with scrolling left on.
		float listHeight = Math.Abs(this.ListBottom.transform.localPosition.y - this.ListTop.transform.localPosition.y);
		if (listHeight <= 550f)
		{
			frameHeight = INNER_FRAME_MIN_HEIGHT;
		}
		else if (820f <= listHeight)
		{
			frameHeight = INNER_FRAME_MAX_HEIGHT;
		}
		else
		{
			frameHeight = (int)listHeight;
			isScrollEnabled = false;
		}
		this.InnerFrameObject.GetComponent<UIWidget>().SetDimensions(562, frameHeight);
		// The outer frame is 50 taller than the inner one, and both are 562 wide.
		this.DialogFrameObject.GetComponent<UISprite>().SetDimensions(562, frameHeight + 50);
		float clipRangeX = this.ListBoxParent.GetComponent<UIPanel>().clipRange.x;
		float clipRangeY = this.ListBoxParent.GetComponent<UIPanel>().clipRange.y;
		float clipRangeZ = this.ListBoxParent.GetComponent<UIPanel>().clipRange.z;
		// Keeps clip x and z, offsets the current y by adjustRangeY and sets the clip height to
		// the frame plus adjustHeight, for example 600 + 8 = 608.
		this.ListBoxParent.GetComponent<UIPanel>().clipRange = new Vector4(clipRangeX, clipRangeY + this.adjustRangeY, clipRangeZ, frameHeight + this.adjustHeight);
		this.ListBoxParent.GetComponent<UIScrollView>().ResetPosition();
		// frameHeight / 2 is integer division: 601 gives 300, so the header sits at 420 with the
		// default adjustTitleHeight of 120.
		this.toggleHeader.transform.localPosition = new Vector3(this.toggleHeader.transform.localPosition.x, frameHeight / 2 + this.adjustTitleHeight, this.toggleHeader.transform.localPosition.z);
		this.ListBoxParent.GetComponent<UIScrollView>().enabled = isScrollEnabled;
	}

	private void SetHeader()
	{
		this.toggleHeaderNum.SetIndexValue(this.bonusLevel);
		this.toggleHeader.SetIndexValue(this.headerArray[this.bonusLevel]);
		// Counts above 999999 are capped, so 1234567 shows as 999,999. A negative counter hides
		// the whole getNum object.
		int displayCount = Math.Min(this.counter, 999999);
		this.labelGetNum.text = string.Format("{0:#,0}", displayCount);
		this.getNum.SetActive(this.counter >= 0);
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		base.OnClick_BackButton();
		yield return null;
	}
}
