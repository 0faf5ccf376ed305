using UnityEngine;

/// <summary>
/// 討伐局のレイド王出現履歴: one past rare raid event, shown by its name, its period and the
/// status summary of its raid boss. Labels left unassigned in the inspector are skipped.
/// </summary>
public class UIPartsSubjugationRaidKingInfoHistory : MonoBehaviour
{
	[SerializeField]
	private UIViewRaidSubjugationStatusSummary viewRaidSubjugationStatusSummary;
	[SerializeField]
	private UILabel labelEventName;		//! イベント名
	[SerializeField]
	private UILabel labelPeriod;		//! 開催期間

	public APIResponseRaidbossOpenHistoryData openHistoryData;

	public void SetView()
	{
		if (viewRaidSubjugationStatusSummary != null)
		{
			viewRaidSubjugationStatusSummary.RaidBossId = openHistoryData.raidbossId;
		}
		if (labelEventName != null)
		{
			labelEventName.text = openHistoryData.rareRaidbossEventName;
		}
		if (labelPeriod != null)
		{
			labelPeriod.text = openHistoryData.startTime + " ～ " + openHistoryData.endTime;
		}
	}
}
