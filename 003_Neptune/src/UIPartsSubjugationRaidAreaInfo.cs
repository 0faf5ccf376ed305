using UnityEngine;

/// <summary>
/// 討伐局のエリア情報: one raid boss found in an area, shown by its status summary.
/// </summary>
public class UIPartsSubjugationRaidAreaInfo : MonoBehaviour
{
	[SerializeField]
	private UIViewRaidSubjugationStatusSummary viewRaidSubjugationStatusSummary;

	public int raidBossId;

	public void SetView()
	{
		viewRaidSubjugationStatusSummary.RaidBossId = raidBossId;
	}
}
