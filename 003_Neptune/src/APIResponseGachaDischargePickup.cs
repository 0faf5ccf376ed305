/*
 * Holds two optional lists of extend reward IDs and answers whether a given ID belongs to either
 * one; a null list answers false rather than throwing.
 */
using UnityEngine;
using System.Collections.Generic;

public class APIResponseGachaDischargePickup : APIResponseBase 
{
	public APIResponseGachaDischargeExtendRewardIds onlyOmega72 = null;	/// OMEGA 72
	public APIResponseGachaDischargeExtendRewardIds raidKiller = null;		/// レイドキラー

	public bool IsOnlyOmega72(int extendRewardId)
	{
		return this.onlyOmega72 == null ? false : this.onlyOmega72.IsExtendRewardId(extendRewardId);
	}
	public bool IsRaidKiller(int extendRewardId)
	{
		return this.raidKiller == null ? false : this.raidKiller.IsExtendRewardId(extendRewardId);
	}
}

public class APIResponseGachaDischargeExtendRewardIds : APIResponseBase 
{
	public List<int> extendRewardIds = new List<int>();
	public bool IsExtendRewardId(int extendRewardId)
	{
		return this.extendRewardIds.Exists(x => x == extendRewardId);
	}
	/// <summary>
	/// Returns the index of the first match, or -1 when the ID is absent; for example, [7, 9, 7]
	/// searched for 7 returns 0.
	/// </summary>
	public int SearchExtendRewardId(int extendRewardId)
	{
		for (int i = 0; i < this.extendRewardIds.Count; i++)
		{
			if (this.extendRewardIds[i] == extendRewardId)
			{
				return i;
			}
		}
		return -1;
	}
}
