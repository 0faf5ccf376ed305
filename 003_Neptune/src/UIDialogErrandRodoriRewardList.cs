/*
 * Lists door quest rewards with the player's current point total and the points still needed for
 * the next unclaimed reward. Init pools the row prefab, fills the header from worldStatus.point,
 * then builds one row per entry in BattleManager's doorQuestRewardBuffer and repositions the
 * table. OnDestroy releases the pool that Init created.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogErrandRodoriRewardList : UIDialog
{
	[SerializeField]
	private UILabel totalPointLabel;

	[SerializeField]
	private UICompositeToggle toggleNextReward;

	[SerializeField]
	private UILabel nextRewardPointLabel;

	[SerializeField]
	private UITable table;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	protected override IEnumerator Init()
	{
		RsGUIManager.PoolPrefabUI<UIPartsErrandRodoriRewardList>("ErrandRodori/UIPartsErrandRodoriRewardList");
		int point = masterDataManager.Instance.DoorQuest.worldStatus.point;
		// Only the displayed value is capped; the toggle and the remaining-points subtraction use
		// the raw point value.
		if (point >= 10000)
		{
			point = 10000;
		}
		totalPointLabel.text = $"{point:#,0}";
		toggleNextReward.SetBooleanValue(masterDataManager.Instance.DoorQuest.worldStatus.point >= 10000);
		// At 10,000 points or more the toggle shows its alternate state and no remaining-points
		// text is set.
		if (!toggleNextReward.booleanValue)
		{
			uDoorQuestRewardStatus reward = NextReward();
			if (reward != null)
			{
				// Remaining points are the reward border minus current points, for example 8,000 -
				// 6,500 shows 1,500.
				nextRewardPointLabel.text = $"{reward.borderPoint - masterDataManager.Instance.DoorQuest.worldStatus.point:#,0}";
			}
		}
		foreach (uDoorQuestRewardStatus data in RsSingleton<BattleManager>.Instance.doorQuestRewardBuffer.rewardStatus)
		{
			// A row is created for every status. Rows whose reward list is null or empty are left
			// without data because SetData reads the first reward.
			UIPartsErrandRodoriRewardList uiParts = RsGUIManager.CreateUI<UIPartsErrandRodoriRewardList>("ErrandRodori/UIPartsErrandRodoriRewardList", table);
			if (!(uiParts == null) && data != null && data.rewardList != null && data.rewardList.Count > 0)
			{
				uiParts.SetData(data);
			}
		}
		if ((bool)table)
		{
			table.Reposition();
		}
		canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	protected override void OnDestroy()
	{
		RsGUIManager.ReleasePrefabUI("ErrandRodori/UIPartsErrandRodoriRewardList");
		base.OnDestroy();
	}

	/// <summary>
	/// Returns the first master reward status with receiveFlg 0 in list order, or null when every
	/// reward is received.
	/// </summary>
	private uDoorQuestRewardStatus NextReward()
	{
		uDoorQuestReward doorQuestReward = masterDataManager.Instance.DoorQuestReward;
		uDoorQuestRewardStatus result = null;
		foreach (uDoorQuestRewardStatus item in doorQuestReward.rewardStatus)
		{
			if (item.receiveFlg == 0)
			{
				result = item;
				break;
			}
		}
		return result;
	}
}
