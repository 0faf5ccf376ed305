/*
 * Shows the daily PvP reward: one or two reward assets, the day's win and loss tally, the point
 * total and five per-battle result markers. Callers set PvpDailyPt and PvpDailyResults and call
 * SetRewardData before Init runs. Init fails the dialog when there are no rewards. After the
 * dialog is shown, Animation plays a transform sequence and keeps the close button disabled until
 * that sequence's callback fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPVPDailyReward : UIDialog
{
	/// <summary>
	/// Marked Serializable so its label and toggle references can be assigned in the inspector as
	/// one grouped field.
	/// </summary>
	[Serializable]
	private class HeaderAreaPvpDaily
	{
		[SerializeField]
		public UILabel Label_PvpDailyWinLose;

		[SerializeField]
		public UILabel Label_PvpDailyPoint;

		[SerializeField]
		public List<UICompositeToggle> ToggleList_PvpDailyResult;
	}

	[SerializeField]
	[Header("Toggles")]
	private UICompositeToggle Toggle_RewardCnt;

	[SerializeField]
	private HeaderAreaPvpDaily headerAreaPvpDaily;

	[SerializeField]
	[Header("DetailArea")]
	private UIViewAssetSummary Asset1View;

	[SerializeField]
	private List<UIViewAssetSummary> Asset2ViewList;

	[SerializeField]
	private UIButtonTween Button_Close;

	[SerializeField]
	private AnimationTransformController anim;

	[SerializeField]
	private GameObject Obj_ItemEffect;

	[NonSerialized]
	public int PvpDailyPt;

	[NonSerialized]
	public List<APIResponseBattleTowerDailyHistoryItem> PvpDailyResults;

	/// <summary>
	/// Assigned only through SetRewardData; a null or empty list makes Init call InitFailed.
	/// </summary>
	private List<uRewardListData> Rewards;

	[SerializeField]
	private List<GameObject> goCampaignList;

	[SerializeField]
	private List<UILabel> labelCampaignList;

	public void SetRewardData(List<uRewardListData> _rewards)
	{
		Rewards = _rewards;
	}

	protected override IEnumerator Init()
	{
		if (Rewards == null || Rewards.Count == 0)
		{
			InitFailed();
		}
		else
		{
			// labelCampaignList is read with the same index, so it needs at least as many entries
			// as goCampaignList.
			for (int i = 0; i < goCampaignList.Count; i++)
			{
				UIColosseum.SetCampaignReward(goCampaignList[i], labelCampaignList[i], "本日報酬");
			}
			// Toggle_RewardCnt true selects the single-asset layout. Any count above one uses the
			// two-view layout, which fills only the first two rewards.
			if (Rewards.Count == 1)
			{
				Toggle_RewardCnt.booleanValue = true;
				Asset1View.AssetNum = Rewards[0].AssetNum;
				Asset1View.AssetCategoryId = (int)Rewards[0].AssetCategoryId;
				Asset1View.AssetValue = Rewards[0].AssetValue;
			}
			else
			{
				Toggle_RewardCnt.booleanValue = false;
				Asset2ViewList[0].AssetNum = Rewards[0].AssetNum;
				Asset2ViewList[0].AssetCategoryId = (int)Rewards[0].AssetCategoryId;
				Asset2ViewList[0].AssetValue = Rewards[0].AssetValue;
				Asset2ViewList[1].AssetNum = Rewards[1].AssetNum;
				Asset2ViewList[1].AssetCategoryId = (int)Rewards[1].AssetCategoryId;
				Asset2ViewList[1].AssetValue = Rewards[1].AssetValue;
			}
			int _win = 0;
			int _lose = 0;
			if (PvpDailyResults != null)
			{
				// Results that are neither Win nor Lose count toward neither tally, and a null
				// list shows 0 and 0.
				_win = PvpDailyResults.FindAll((APIResponseBattleTowerDailyHistoryItem x) => x.battleResult == APIResponseBattleTowerDailyHistoryItem.Result.Win).Count;
				_lose = PvpDailyResults.FindAll((APIResponseBattleTowerDailyHistoryItem x) => x.battleResult == APIResponseBattleTowerDailyHistoryItem.Result.Lose).Count;
			}
			headerAreaPvpDaily.Label_PvpDailyWinLose.text = string.Format("{0}勝{1}敗", _win, _lose);
			// NGUI colour markup wraps the value, and the #,0 format adds group separators, so
			// 12345 shows as 12,345.
			headerAreaPvpDaily.Label_PvpDailyPoint.text = string.Format("[00ffff]{0:#,0}[-]Pt", PvpDailyPt);
			// All five markers are set. A slot past the end of the results gets index 0, and any
			// other slot gets its battleResult cast to int, so the toggle states must follow that
			// enum's order.
			for (int i = 0; i < 5; i++)
			{
				if (PvpDailyResults == null || i >= PvpDailyResults.Count)
				{
					headerAreaPvpDaily.ToggleList_PvpDailyResult[i].indexValue = 0;
				}
				else
				{
					headerAreaPvpDaily.ToggleList_PvpDailyResult[i].indexValue = (int)PvpDailyResults[i].battleResult;
				}
			}
			// The close button stays disabled until Animation re-enables it.
			UISupporter.SetEnableButtonTween(Button_Close, false);
			UILayoutOrder.AdjustLayout(base.gameObject);
		}
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, Animation());
	}

	private IEnumerator Animation()
	{
		bool _animation = true;
		// The controller's callback ends the wait loop below; until it fires, the close button
		// stays disabled.
		anim.Callback = delegate
		{
			_animation = false;
		};
		anim.AnimationSequence();
		while (_animation)
		{
			yield return null;
		}
		// Unity's object truth test skips this when the button has been destroyed.
		if (Button_Close)
		{
			UISupporter.SetEnableButtonTween(Button_Close, true);
		}
	}

	public override void OnClick_BackButton()
	{
		if (Obj_ItemEffect != null)
		{
			Obj_ItemEffect.SetActive(false);
		}
		base.OnClick_BackButton();
	}
}
