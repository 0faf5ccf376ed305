/*
 * Shows the stay bonuses of one arena rank: its name, percentage boosts for guild battle status,
 * raid status and tension, an extra BP count, and a reward. Assigning Data activates the object
 * and fills each label that is assigned.
 */
using UnityEngine;

public class UIPartsPVPStayBonus : MonoBehaviour {

	[SerializeField]
	private UILabel Label_LeagueName;
	[SerializeField]
	private UILabel Label_GVGPower;
	[SerializeField]
	private UILabel Label_RaidPower;
	[SerializeField]
	private UILabel Label_GVGTension;
	[SerializeField]
	private UILabel Label_GVGElixer;
	[SerializeField]
	private UIViewAssetSummary View_Asset;

	public BattleTowerRankData Data {
		set {
			ApplyParam(value);
		}
	}

	private void ApplyParam(BattleTowerRankData data){
		this.gameObject.SetActive(true);

		if(Label_LeagueName){
			Label_LeagueName.text = data.RankName;
		}
		if(Label_GVGPower){
			if(data.GuildbattleStatusBonus > 0){
				Label_GVGPower.color = new Color(0, 1, 1);
				// Bonus values are stored in hundredths of a percent, so 250 shows as +2.5%. A
				// zero or negative value shows the no-bonus text in gray instead of the cyan used
				// for a bonus.
				Label_GVGPower.text = "+" + (float)data.GuildbattleStatusBonus / 100d + "%";
			}else{
				Label_GVGPower.color = new Color(0.6f, 0.6f, 0.6f);
				Label_GVGPower.text = "ボーナスはありません";
			}
		}
		if(Label_RaidPower){
			if(data.RaidbossStatusBonus > 0){
				Label_RaidPower.color = new Color(0, 1, 1);
				Label_RaidPower.text = "+" + (float)data.RaidbossStatusBonus / 100d + "%";
			}else{
				Label_RaidPower.color = new Color(0.6f, 0.6f, 0.6f);
				Label_RaidPower.text = "ボーナスはありません";
			}
		}

		if(Label_GVGTension){
			if(data.TensionBonus > 0){
				Label_GVGTension.color = new Color(0, 1, 1);
				Label_GVGTension.text = "+" + (float)data.TensionBonus / 100d + "%";
			}else{
				Label_GVGTension.color = new Color(0.6f, 0.6f, 0.6f);
				Label_GVGTension.text = "ボーナスはありません";
			}
		}
		if(Label_GVGElixer){
			if(data.BattleBpBonus > 0){
				Label_GVGElixer.color = new Color(0, 1, 1);
				// Shown as a plain count followed by 本 rather than as a percentage.
				Label_GVGElixer.text = "+" + data.BattleBpBonus + "本";
			}else{
				Label_GVGElixer.color = new Color(0.6f, 0.6f, 0.6f);
				Label_GVGElixer.text = "ボーナスはありません";
			}
		}

		if(View_Asset){
			var rewardList = masterDataManager.Instance.GetPvpStayRewardListForRank(data.Rank);
			if(rewardList != null && rewardList.Count > 0){
				// Only the first reward in the list is shown. When the list is null or empty, the
				// asset view keeps its earlier values.
				foreach(var rewardData in rewardList){
					View_Asset.AssetNum = rewardData.AssetNum;
					View_Asset.AssetCategoryId = (int)rewardData.AssetCategoryId;
					View_Asset.AssetValue = rewardData.AssetValue;
					break;
				}
			}
		}
	}
}
