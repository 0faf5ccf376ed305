/*
 * Fills one opponent entry of a PvP list from a uBattleTowerUserListData: rank, ranking, the
 * summary view and the promotion-term toggle.
 */
using UnityEngine;


/// <summary>
/// 対戦相手一覧アイテム
/// </summary>
public class UIPartsPVPEnemyListItem : MonoBehaviour
{
	[SerializeField]
	private UIViewPvpUserSummary viewPvpEnemy;

	[SerializeField]
	private UICompositeToggle Toggle_PromoButton;

	[SerializeField]
	private GameObject Obj_ContinuousWin;

	[SerializeField]
	private UILabel Label_ContinuousWin;

	[SerializeField]
	private UILabel LabelWinLose;

    [SerializeField]
    private UILabel LabelRank;

    [SerializeField]
	private UILabel LabelRanking;

	[SerializeField]
	public UICompositeToggle ToggleRank;
	private bool isRankingAnimation;

    [SerializeField]
    private UIWidget WidgetRank;

    [SerializeField]
    private UIWidget WidgetRanking;

	public UIButtonTween buttonTween;

	/// <summary>
	/// Copied from the data's userId by SetData.
	/// </summary>
	public int TargetUserId;

	private int rankingNum;

	private float tweenSpan = 5f;
	private float tweenTime = 0.5f;

	public void SetData(uBattleTowerUserListData _data, bool IsPromotionTerm)
	{
		if(LabelRank){ LabelRank.text = _data.rank.ToString(); }

		rankingNum = _data.rankingNum;
		// A ranking of zero or below shows "圏外"; for example, 12 shows "12".
		if(LabelRanking){ LabelRanking.text = (rankingNum <= 0) ? "圏外" : rankingNum.ToString(); }
		// The rank toggle is reset to false every time data is set.
		if(ToggleRank){ ToggleRank.booleanValue = false; }

		viewPvpEnemy.ApplyParam(_data);
		TargetUserId = _data.userId;

		// The promotion toggle follows IsPromotionTerm. Missing labels and toggles are skipped,
		// but viewPvpEnemy is used without a check.
		if(Toggle_PromoButton){ Toggle_PromoButton.booleanValue = IsPromotionTerm; }

	}
	
	private void ApplyParam(){
		
	}

	public void StopAnimation(){
	}

	private void SwitchAnimation(){
	}

	public void StartAnimation(bool isRanking, float tweenTime, float tweenSpan)
	{
	}
}
