/*
 * Shows action-count rewards. Init calls InitFailed if there is no guild-battle status. Otherwise
 * it finds the smallest number of actions left before a reward not yet reached, and shows the
 * current count together with either that gap or the toggle's other state. It then adds one row
 * per reward, repositions the table and adjusts the layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGVGActionReward : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;
	[SerializeField]
	private UILabel			Label_nowActionNum = null;
	[SerializeField]
	private UILabel			Label_nextRewardActionNum = null;
	[SerializeField]
	private UICompositeToggle Toggle_nextReward		= null;
	[SerializeField]
	private UITable			Table_ActRewardList		= null;

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		

		// チーム情報が取れていないと何もできない
		if (UIScreenGuildBattle.GvgStatus == null)
		{
			base.InitFailed();
			yield break;
		}

		int actionCount = UIScreenGuildBattle.GvgStatus.ActionCount;
		int nextActionCount = 0;
		// 報酬リスト表示
		List<GuildbattleRewardData> actReward = masterDataManager.Instance.GetGuildbattleRewardList(0, GuildbattleRewardData.eRewardType.ActionCount);

		// With actionCount 7 and rewards at 5, 10 and 20, the loop gives 3 (10 - 7); a result of 0
		// means no reward remains above the current count.
		foreach (GuildbattleRewardData _reward in actReward)
		{
			if (actionCount < _reward.rewardValue)
			{
				if (nextActionCount == 0)
				{
					nextActionCount = _reward.rewardValue - actionCount;
				}
				else
				{
					nextActionCount = Mathf.Min(nextActionCount, _reward.rewardValue - actionCount);
				}
			}
		}

		if (Label_nowActionNum)
		{
			Label_nowActionNum.text = actionCount.ToString();
		}
		if (Label_nextRewardActionNum)
		{
			// The toggle is set only when Label_nextRewardActionNum exists; index 1 is used when
			// every reward is reached.
			if (nextActionCount > 0)
			{
				Toggle_nextReward.indexValue = 0;
				Label_nextRewardActionNum.text = nextActionCount.ToString();
			}
			else
			{
				Toggle_nextReward.indexValue = 1;
			}
		}

		foreach (GuildbattleRewardData _reward in actReward)
		{
			UIPartsGVGActionRewardItem _item = RsGUIManager.CreateUI<UIPartsGVGActionRewardItem>("UIPartsGVGActionRewardItem", Table_ActRewardList.gameObject);
			// Every reward row is added, reached or not, and each is given the current count.
			_item.SetData(_reward, actionCount);
		}

		Table_ActRewardList.Reposition();
		UILayoutOrder.AdjustLayout(gameObject);

		yield break;
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
	}
}
