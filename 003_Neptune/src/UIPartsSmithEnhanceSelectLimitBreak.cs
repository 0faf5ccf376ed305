/*
 * Fills the before and after star rows for a limit break by copying atlas, sprite name and size
 * from sample sprites onto each slot. GetStarSprite chooses a sample for each position. SetupStar
 * applies the chosen samples and turns on the tween of any after-slot that gets the blue star.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsSmithEnhanceSelectLimitBreak : MonoBehaviour
{
	[SerializeField]
	private List<UISprite> beforeStar;

	[SerializeField]
	private List<UISprite> afterStar;

	[SerializeField]
	private UISprite sampleEmptyStar;

	[SerializeField]
	private UISprite sampleEnableStar;

	[SerializeField]
	private UISprite sampleRedStar;

	[SerializeField]
	private UISprite sampleBlueStar;

	[SerializeField]
	private UILabel labelAlert;

	public void SetupStar(CardData cardData, int upRank)
	{
		// A count mismatch is only logged and the method continues. The loop is bounded by
		// beforeStar.Count.
		if (this.beforeStar.Count != this.afterStar.Count)
		{
			LogHelper.LogError(string.Concat(new object[]
			{
				"illigal before star[",
				this.beforeStar.Count,
				"] , or after star[",
				this.afterStar.Count,
				"]"
			}));
		}
		for (int i = 0; i < this.beforeStar.Count; i++)
		{
			UISprite beforeSprite = this.GetStarSprite(cardData, i + 1, false, upRank);
			UISprite afterSprite = this.GetStarSprite(cardData, i + 1, true, upRank);
			if (afterSprite == this.sampleBlueStar)
			{
				TweenUI tween = this.afterStar[i].GetComponent<TweenUI>();
				if (tween != null)
				{
					tween.enabled = true;
				}
			}
			this.CopySprite(this.beforeStar[i], beforeSprite);
			this.CopySprite(this.afterStar[i], afterSprite);
		}
	}

	public void SetupLabelAlert(bool isActive, string text)
	{
		this.labelAlert.text = text;
		this.labelAlert.gameObject.SetActive(isActive);
	}

	private UISprite GetStarSprite(CardData cardData, int index, bool isAfter, int upRank)
	{
		// Example: step 2, upRank 3, last step 4 gives afterStep 4. Star 1 is enabled. Stars 2 and
		// 3 are blue after the break and empty before it. Star 4 and above get null and are
		// blanked.
		int afterStep = Mathf.Min((int)(cardData.EvolutionStep + (uint)upRank), cardData.LastEvolutionStep);
		if (index < (int)cardData.EvolutionStep)
		{
			return this.sampleEnableStar;
		}
		if (isAfter && index < afterStep)
		{
			return this.sampleBlueStar;
		}
		if (index < cardData.LastEvolutionStep)
		{
			return this.sampleEmptyStar;
		}
		return null;
	}

	private void CopySprite(UISprite dst, UISprite src)
	{
		// A null sample clears the atlas, so that slot draws nothing.
		if (src == null)
		{
			dst.atlas = null;
		}
		else
		{
			dst.atlas = src.atlas;
			dst.spriteName = src.spriteName;
			dst.width = src.width;
			dst.height = src.height;
		}
	}
}
