/*
 * Fills one guild battle league row: league 1 shows a rookie message with no crown, league 2 an
 * open-ended rank, and others a rank range.
 */
using UnityEngine;

public class UIPartsGuildBattleLeagueList : UIViewGuildbattleLeagueSummary
{
	// 所属リーグかどうか
	[SerializeField]
	private GameObject belongLeagueObj;
	[SerializeField]
	private GameObject crown;
	[SerializeField]
	private UILabel rankLabel;

	/// <summary>
	/// 所属リーグに設定
	/// </summary>
	public void SetBelongLeague() {
		belongLeagueObj.SetActive(true);
	}

	/// <summary>
	/// パラメで設定を入れた
	/// </summary>
	public new void ApplyParam() {
		// The N0 format adds group separators, e.g. UpperRank 1001 and LowerRank 2000 give
		// "1,001～2,000位".
		if (BattleLeagueData.GuildbattleLeagueId == 1) {
			if (rankLabel != null) {
				rankLabel.text = masterDataManager.Instance.MessageForKey("GUILDBATLE_ROOKIE_WIN");
			}
			if (crown != null) {
				crown.SetActive(false);
			}
		}
		else if (BattleLeagueData.GuildbattleLeagueId == 2) {
			if (rankLabel != null) {

				rankLabel.text = BattleLeagueData.UpperRank.ToString("N0") + "位～";
			}
		}
		else {
			// This branch, unlike the other two, has no null check on rankLabel.
			rankLabel.text = BattleLeagueData.UpperRank.ToString("N0") + "～" + BattleLeagueData.LowerRank.ToString("N0") + "位";
		}
	}
}
