/*
 * Shows the raid boss status summary for a boss id at the given depth. It also has an optional
 * weak-point marker, which Initialize hides and SetWeekPoint can show and place.
 */
using UnityEngine;
using TalkScript;

public class UIPartsTalkRaidWanted : UIPartsTalkBase
{
	[SerializeField]
	UIViewRaidSubjugationStatusSummary		viewRaidSubjugationStatusSummary;		// 討伐ステータス
	[SerializeField]
	GameObject								objWeekPoint;

	public void Initialize(int RaidBossId, int Depth)
	{
		viewRaidSubjugationStatusSummary.RaidBossId = RaidBossId;

		BaseDepth = Depth;

		// ウィークポイント表示設定.
		SetWeekPoint(false, 0f, 0f);
	}

	public void SetPosition(float PosPerX, float PosPerY)
	{
		gameObject.transform.localPosition = new Vector3((TalkManager.GetScreenWidth() / 2) * (PosPerX / 100.0f), (TalkManager.GetScreenHeight() / 2) * (PosPerY / 100.0f), 0);
	}

	// ウィークポイントを表示する.
	public void SetWeekPoint(bool Active, float PosPerX, float PosPerY)
	{
		if(objWeekPoint != null) {
			objWeekPoint.SetActive(Active);
			// Uses the same rule as SetPosition, a percentage of half the screen, but relative to
			// the marker's own parent. If the marker is not assigned, the call does nothing.
			objWeekPoint.transform.localPosition = new Vector3((TalkManager.GetScreenWidth() / 2) * (PosPerX / 100.0f), (TalkManager.GetScreenHeight() / 2) * (PosPerY / 100.0f), 0);
		}
	}
}
