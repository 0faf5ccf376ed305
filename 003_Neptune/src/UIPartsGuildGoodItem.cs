/*
 * Exposes a guild goods summary's id and data as properties that read and write through to it,
 * plus a public buy button reference.
 */
using UnityEngine;

public class UIPartsGuildGoodItem : MonoBehaviour 
{
	[SerializeField]
	private UIViewGuildGoodItemSummary Script_GoodItemSummary;

	public int CurrentItemId
	{
		get { return this.Script_GoodItemSummary.GoodId; }
		set { this.Script_GoodItemSummary.GoodId = value; }
	}

	public GuildGoodData GuildGoodData
	{
		get { return this.Script_GoodItemSummary.GuildGoodData; }
		set { this.Script_GoodItemSummary.GuildGoodData = value; }
	}

	public UIButtonTween buttonBuy;

}
