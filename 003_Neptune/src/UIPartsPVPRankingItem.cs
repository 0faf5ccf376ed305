/*
 * Fills one arena ranking row: assigning Data sets the rank display and the point total, both
 * formatted with thousands separators.
 */
using UnityEngine;

public class UIPartsPVPRankingItem : MonoBehaviour {

	[SerializeField]
	private UIViewPvpUserSummary viewPvpUser;

	[SerializeField]
	private UIToggleGroup Toggle_rankingOrder;	//	1～3位までのアイコン表示
	[SerializeField]
	private UILabel Label_rankingOrder;	//	4位以降の順位テキスト
	[SerializeField]
	private UILabel Label_point;		//	闘技Pt

	public uBattleTowerRankingListData Data {
		set {
			ApplyParam(value);
		}
	}

	/// <summary>
	/// 順位を設定する.
	/// </summary>
	/// <param name="rankingOrder">Ranking order.</param>
	public void SetRankingOrder (int rankingOrder){
		// Ranks 1 to 3 select toggle indexes 0 to 2 and leave the text label untouched. Any higher
		// rank selects index 3 and shows the number, so 1234 appears as 1,234.
		if(rankingOrder <= 3){
			if(Toggle_rankingOrder){
				Toggle_rankingOrder.indexValue = rankingOrder - 1;
			}
		}else{
			if(Toggle_rankingOrder){
				Toggle_rankingOrder.indexValue = 3;
			}
			if(Label_rankingOrder){
				Label_rankingOrder.text = rankingOrder.ToString("#,0");
			}
		}
	}

	private void ApplyParam(uBattleTowerRankingListData data){
		SetRankingOrder(data.rankingNum);
		if(Label_point){
			Label_point.text = data.point.ToString("#,0");
		}
	}
}
