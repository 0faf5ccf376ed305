using UnityEngine;

/// <summary>
/// 討伐局のレイド王情報: one raid boss of the dictionary, shown by its status summary.
/// </summary>
public class UIPartsSubjugationRaidKingInfo : MonoBehaviour
{
	[SerializeField]
	private UIViewRaidSubjugationStatusSummary viewRaidSubjugationStatusSummary;

	public uRaidbossDictionaryData dictionaryData;

	public void SetView()
	{
		viewRaidSubjugationStatusSummary.RaidBossId = dictionaryData.raidbossId;
	}
}
