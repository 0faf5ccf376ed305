/*
 * Forwards raid attack log data to a UIViewRaidBattleHistory and asks that view to apply it, so
 * LogData must be set before SetParam.
 */
using UnityEngine;

public class UIPartsRaidBattleHistory : UIPartsObjectSkelton
{
	[SerializeField]
	private UIViewRaidBattleHistory			Script_RaidSummary			= null;

	/// <summary>
	/// プロパティ(レイドボス)
	/// </summary>
	public uRaidbossAttackLogData LogData
	{
		set { Script_RaidSummary.LogData = value; }
		get { return Script_RaidSummary.LogData; }
	}

	public void SetParam()
	{
		Script_RaidSummary.ApplyParam();
	}
}
