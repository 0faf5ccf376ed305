/*
 * Shows a grand prix summary from one APIResponseGrandPrixInfo: the event date range, points,
 * ranking, win/loss record and the next reward. The first entry of rewardList is treated as the
 * next reward, and an empty or null list marks rewards as complete. A click handler opens the
 * common ranking dialog set to the grand prix total ranking.
 */
using UnityEngine;

public class UIViewGrandPrixInfo : MonoBehaviour
{
	[SerializeField]
	private UILabel Label_StartEndDate;		// 開催日 日付範囲
	[SerializeField]
	private UILabel Label_teamEventPoint;	// リーグポイント
	[SerializeField]
	private UILabel Label_teamPoint;		// チーム戦績値
	[SerializeField]
	private UILabel Label_teamRanking;		// 順位

	[SerializeField]
	private UILabel Label_WinLoseDraw;		// 勝敗

	[SerializeField]
	private UICompositeToggle Toggle_RewardFin;	// 完了チェックボックス

	[SerializeField]
	private UIViewAssetSummary Asset_NextReward;// 次報酬

	[SerializeField]
	private UILabel Label_PtToNextReward;	// 次報酬まであと

	public void ApplyParam( APIResponseGrandPrixInfo _info )
	{
		if( Label_StartEndDate )
		{
			// The end time is moved back five hours before formatting, so an end at 03:00 is
			// formatted as 22:00 of the previous day.
			Label_StartEndDate.text	= string.Format( "{0} ～ {1}"	, UISupporter.GetDateStringNoYear(_info.ExecStartTime), UISupporter.GetDateStringNoYear(_info.ExecEndTime.AddHours(-5))	);
		}
		if( Label_teamEventPoint )
		{
			Label_teamEventPoint.text = _info.teamEventPoint.ToString("#,0");
		}
		if( Label_teamPoint )
		{
			Label_teamPoint.text = _info.teamPoint.ToString("#,0");
		}
		if( Label_teamRanking )
		{
			// A ranking of 0 or below shows "-" instead of a number.
			if( _info.teamRanking > 0 )
			{
				Label_teamRanking.text = _info.teamRanking.ToString("#,0");
			}
			else
			{
				// 予選通過前だったら
				Label_teamRanking.text = "-";
			}
		}
		if( Label_WinLoseDraw )
		{
			// The draw part appears only when there are draws: 5, 3 and 0 give "5勝 3敗", while 5, 3
			// and 1 give "5勝 3敗 1分".
			if( _info.drawCount > 0 )
			{
				Label_WinLoseDraw.text = string.Format("{0}勝 {1}敗 {2}分",
					_info.winCount, 
					_info.loseCount,
					_info.drawCount);
			}
			else
			{
				Label_WinLoseDraw.text = string.Format("{0}勝 {1}敗",
					_info.winCount, 
					_info.loseCount);
			}
		}
		// The complete toggle is cleared while a next reward exists and set when the list is null
		// or empty.
		if( _info.rewardList != null && _info.rewardList.Count > 0 )
		{
			// 次報酬表示
			uGrandPrixRewardItem tmpGrandPrixRewardItem = _info.rewardList[0];

			if( Toggle_RewardFin )
			{
				Toggle_RewardFin.booleanValue = false;
			}
			if( Asset_NextReward )
			{
				Asset_NextReward.AssetCategoryId = (int)tmpGrandPrixRewardItem.AssetCategoryId;
				Asset_NextReward.AssetNum = tmpGrandPrixRewardItem.AssetNum;
				Asset_NextReward.AssetValue = tmpGrandPrixRewardItem.AssetValue;
			}
			if( Label_PtToNextReward )
			{
				// Remaining points are the reward threshold minus current event points, e.g. 1500
				// minus 1200 shows "300". The result is negative if the threshold is already
				// passed.
				Label_PtToNextReward.text = (tmpGrandPrixRewardItem.eventPoint - _info.teamEventPoint).ToString("#,0");

			}
		}
		else
		{
			// 報酬リストが無ければ完了扱い
			if( Toggle_RewardFin )
			{
				Toggle_RewardFin.booleanValue = true;
			}
		}
	}

	void OnClick_RankingGvgGrandPrixTotal()
	{
		// The ranking type is set on the dialog instance right after ReqDialog returns it.
		UIDialogCommonRanking _dialog = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
		_dialog.RankingType = UIDialogCommonRanking.eRankingType.GvgGrandPrixTotal;
	}
}
