/*
 * Shows one list entry for a player. Setting Data stores the record and at once fills the avatar
 * icon, nickname, win streak and two win/loss tallies. The overall tally comes from the record
 * itself and the league tally from its rankStatus. Each widget is optional and is skipped when it
 * is not assigned.
 */
using UnityEngine;
using Network;

public class UIViewColosseumEntakuListSummary : MonoBehaviour
{
	[SerializeField]
	private UITexture textureIcon;
	[SerializeField]
	private UILabel labelUserName;
	[SerializeField]
	private UILabel labelConsecutiveWin;
	[SerializeField]
	private UILabel labelTotalScore;
	[SerializeField]
	private UILabel labelLeagueScore;

	private uBattleTowerEntakuListData m_Data;

	int totalWin;
	int totalLose;
	int totalDraw;

	int leagueWin;
	int leagueLose;
	int leagueDraw;

	public uBattleTowerEntakuListData Data
	{
		set
		{
			m_Data = value;

			ApplyParam();
		}
	}

	/// <summary>
	/// パラメータ適用.
	/// </summary>
	public void ApplyParam()
	{
		if (m_Data == null){ return; }

		if (textureIcon)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync( m_Data.userData.jobData.jobAvatarId, (x) =>
			{
				textureIcon.mainTexture = x;
			});
		}

		if (labelUserName)
		{
			labelUserName.text	= m_Data.userData.nickname;
		}

		if (labelConsecutiveWin)
		{
			// A streak of 2 or more is shown with thousands separators, so 1234 becomes 1,234. A
			// smaller streak hides the label object instead, and nothing in this method shows it
			// again.
			if(m_Data.rankStatus.continuousChallengedWin >= 2) {
				labelConsecutiveWin.text = string.Format("{0:#,0}", m_Data.rankStatus.continuousChallengedWin);
			}else {
				labelConsecutiveWin.gameObject.SetActive(false);
			}
		}

		totalWin = m_Data.win;
        totalLose = m_Data.lose;
        totalDraw = m_Data.draw;
		if (labelTotalScore)
		{
			labelTotalScore.text = string.Format("{0:#,0}勝 {1:#,0}負", totalWin, totalLose);
		}

		leagueWin = m_Data.rankStatus.win;
        leagueLose = m_Data.rankStatus.lose;
        leagueDraw = m_Data.rankStatus.draw;

		if (labelLeagueScore)
		{
			labelLeagueScore.text = string.Format("{0:#,0}勝 {1:#,0}負", leagueWin, leagueLose);
		}
	}
}
