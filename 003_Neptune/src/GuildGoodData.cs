/*
 * Serializable guild store entry with an item id, icon, name, effect, price, purchase flags and a
 * purchasable type.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GuildGoodData : response_BASE
{
	public int ItemId;
	public int ItemIconId;
	public string ItemName;
	public string ItemEffect;
	public int ItemPrice;
	public bool IsBuyed; //already buyed
	public uTeamStore.ePurchasableType type;
	public int statusUpType;
    public bool IsCanBuyUser;

	/// <summary>
	/// Behaves exactly like the base DumpLog.
	/// </summary>
	public override void DumpLog()
	{
		base.DumpLog();
	}
}
