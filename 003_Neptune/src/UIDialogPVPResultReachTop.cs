/*
 * Shows the league reached after a PvP promotion. Init looks up the master rank data for NewRank,
 * which must be set before Init runs, and writes the rank name into whichever name labels are
 * assigned.
 */
using System.Collections;
using UnityEngine;

/*
Parent                     : UIDialog
     ↓
Class Name                 : UIDialogPVPResultReachTop
*/
public class UIDialogPVPResultReachTop : UIDialog
{
	[SerializeField] private UILabel Label_LeagueName;
	[SerializeField] private TMPro.TextMeshPro Label_LeagueName2;
	[SerializeField] private UILabel Label_LeagueMax;

	public int NewRank { get; set; }

	/// <summary>
	/// 初期化
	/// </summary>
	/// <returns>The init.</returns>
	protected override IEnumerator Init()
	{
		var newRankData = masterDataManager.Instance.GetBattleTowerRankData(NewRank);

		if (Label_LeagueName)
		{
			Label_LeagueName.text = newRankData.RankName;
		}

		if (Label_LeagueName2)
		{
			Label_LeagueName2.text = newRankData.RankName;
		}

		// The top-league message is written only for that league; otherwise the label keeps
		// whatever text it already has.
		if (newRankData.IsEntakuLeague)
		{
			Label_LeagueMax.text = "現在の最上位リーグに到達したため昇格戦は発生しません";
		}

		yield break;
	}
}
