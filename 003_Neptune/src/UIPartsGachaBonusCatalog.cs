/*
 * Builds one section of the gacha bonus catalog: a count heading and a list of bonus reward items.
 * SetView fills the heading, calls SetListObject to clone one item per reward in lineup entries,
 * waits a frame, then sizes the root widget to the distance between the top and bottom markers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsGachaBonusCatalog : UIParts
{
	public IEnumerator SetView(APIResponseGachaBonus gachaBonus, int loopNum = 0)
	{
		this.gachaBonus = gachaBonus;
		// The "以降" suffix is added only when setNum equals loopNum; with the default loopNum of 0
		// that needs setNum 0.
		string countText = "回目" + ((this.gachaBonus.setNum == loopNum) ? "以降" : string.Empty);
		this.labelCount.text = string.Format("{0}", this.gachaBonus.setNum);
		this.labelText.text = countText;
		this.tableCount.repositionNow = true;
		this.SetListObject();
		// Waits one frame so the table layout started above can run before the markers' positions
		// are read.
		yield return null;
		// E.g. top at y 0 and bottom at y -420 give a height of 420; the width is kept.
		float listHeight = Math.Abs(this.ListBottom.transform.localPosition.y - this.ListTop.transform.localPosition.y);
		this.root.SetDimensions(this.root.width, (int)listHeight);
		yield break;
	}

	private void SetListObject()
	{
		this.ListBox.transform.localPosition = new Vector3(80f, 0f, 0f);
		this.ListBox.transform.localScale = Vector3.one;
		// Top is parented before the clones and Bottom after, so the clones sit between them as
		// children of ListBox.
		this.ListTop.transform.parent = this.ListBox.transform;
		if (this.gachaBonus.noList != null)
		{
			List<UIPartsGachaBonusItem> items = new List<UIPartsGachaBonusItem>();
			int itemIndex = 0;
			foreach (APIResponseGachaBonusItem apiresponseGachaBonusItem in this.gachaBonus.noList)
			{
				// Only lineup entries contribute; each of their rewards becomes one clone.
				if (apiresponseGachaBonusItem.IsLineup())
				{
					foreach (uGachaAsset ugachaAsset in apiresponseGachaBonusItem.rewardList)
					{
						UIPartsGachaBonusItem uipartsGachaBonusItem = UnityEngine.Object.Instantiate<UIPartsGachaBonusItem>(this.gachaBonusItem);
						// itemIndex runs across all entries, so clone names stay distinct, with
						// suffixes _0, _1, _2 and so on.
						uipartsGachaBonusItem.name = string.Format("{0}_{1}", uipartsGachaBonusItem.name, itemIndex);
						uipartsGachaBonusItem.transform.parent = this.ListBox.transform;
						uipartsGachaBonusItem.transform.localScale = new Vector3(0.65f, 0.65f, 1f);
						uipartsGachaBonusItem.transform.localPosition = new Vector3(80f, 0f, 0f);
						uipartsGachaBonusItem.gameObject.SetActive(true);
						uipartsGachaBonusItem.SetView(ugachaAsset.extendRewardId);
						items.Add(uipartsGachaBonusItem);
						itemIndex++;
					}
				}
			}
			// The last clone's divider line is hidden; with no clones nothing is hidden.
			if (0 < items.Count)
			{
				items[items.Count - 1].spriteLine.alpha = 0f;
			}
		}
		this.ListBottom.transform.parent = this.ListBox.transform;
		// The table is enabled only after all children are attached.
		this.ListBox.GetComponent<UITable>().enabled = true;
	}

	private APIResponseGachaBonus gachaBonus;

	[SerializeField]
	private UIWidget root;

	[SerializeField]
	private UIPartsGachaBonusItem gachaBonusItem;

	[SerializeField]
	private UITable tableCount;

	[SerializeField]
	private UILabel labelCount;

	[SerializeField]
	private UILabel labelText;

	[SerializeField]
	private GameObject ListBox;

	[SerializeField]
	private GameObject ListTop;

	[SerializeField]
	private GameObject ListBottom;

	public UISprite spriteLine;
}
