/*
 * Fills one guild-battle history row from the public fields, which the caller sets before calling
 * SetView. SetView writes the selection marker and the date labels, picks the viewed team and an
 * opponent from teamList, and then shows the result, battle number, opponent icon and name, and
 * both teams' points and chain counts. The grand-prix win-point block appears only when
 * IsGrandPrix is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsGVGTeamHistoryItem : MonoBehaviour
{
	#region Inspector
	[SerializeField] private List<UICompositeToggle> Toggle_WinOrLose;
	[SerializeField] private UILabel Label_Date;
	[SerializeField] private UILabel Label_StartEndTime;
	[SerializeField] public UIButtonTween Btn_ToBattleDetail;

	// ----------
	// 戦績一覧ページと、グランプリ結果ポップアップで共用する変数。設定する変数名は統一して戦績を表示する。
	[SerializeField] private UICompositeToggle Toggle_BattleResult;
	// 勝敗の背景表示
	[SerializeField] private UICompositeToggle Toggle_BattleResultBg;
	// 選択状態の表示
	[SerializeField] private GameObject Go_WinPoint;
	[SerializeField] private UILabel Label_BattleCount;
	[SerializeField] private UITexture Texture_VsTeamAvatarIcon;
	[SerializeField] private GameObject Go_LoseEffect;
	[SerializeField] private UILabel Label_VsTeamName;
	[SerializeField] private UILabel Label_MyTeamBattlePtNum;
	[SerializeField] private UILabel Label_VsTeamBattlePtNum;
	[SerializeField] private UILabel Label_MyTeamBattleChainNum;
	[SerializeField] private UILabel Label_VsTeamBattleChainNum;

	// ----------
	[Header("グランプリカップ")]
	[SerializeField] private GameObject Go_GrandPrixGetWinPt;
	[SerializeField] private UILabel Label_GrandPrixGetWinPt;
	#endregion

	#region Field
	public bool IsSelection;
	public bool IsGrandPrix;
	public int BattleNum;
	public int TeamId;
	public uGuildbattleHistory GuildbattleHistoryData;
	#endregion

	#region Processing
	public void SetView()
	{
		if (GuildbattleHistoryData == null) {
			Debug.LogWarning("@@@ illigal no SetView", false);
			return;
		}

		// 選択状態の表示
		if (Go_WinPoint != null)
		{
			Go_WinPoint.SetActive(IsSelection);
		}

		// 日付例：1962年11月22日¥r¥n20時30分〜21時53分
		if (Label_Date && Label_StartEndTime)
		{
			// DateTime.Parse uses the current culture and throws FormatException on text it cannot
			// parse.
			DateTime startDateTime = DateTime.Parse(GuildbattleHistoryData.guildbattleStart);
			DateTime endDateTime = DateTime.Parse(GuildbattleHistoryData.guildbattleEnd);
			Label_Date.text = UISupporter.GetDateString(startDateTime);
			Label_StartEndTime.text = String.Format("{0}〜{1}",
				UISupporter.GetDateStringOnlyTime(startDateTime),
				UISupporter.GetDateStringOnlyTime(endDateTime));
		}

		// 表示するチームIdが正しいか
		if (TeamId == 0)
		{
			// A TeamId of 0 falls back to the user's own team. The id is stored back, so later
			// SetView calls reuse it.
			TeamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
		}

		// 表示用データ取得
		uGuildbattleHistoryTeamData myTeam = null;
		foreach (uGuildbattleHistoryTeamData data in GuildbattleHistoryData.teamList)
		{
			if (data.teamId == TeamId)
			{
				myTeam = data;
				break;
			}
		}
		// The opponent is the first entry in teamList whose id differs from TeamId.
		uGuildbattleHistoryTeamData targetTeam = null;
		foreach (uGuildbattleHistoryTeamData data in GuildbattleHistoryData.teamList)
		{
			if (data.teamId != TeamId)
			{
				targetTeam = data;
				break;
			}
		}
		// Leaving early keeps the date and selection already written but leaves all result widgets
		// untouched.
		if (myTeam == null)
		{
			return;
		}
		if (targetTeam == null)
		{
			return;
		}

		// 勝敗
		if (Toggle_BattleResult != null)
		{
			// Enum value n selects toggle index n - 1, so the first toggle state matches result
			// value 1.
			Toggle_BattleResult.indexValue = (int)GuildbattleHistoryData.guildbattleResult - 1;
		}
		// 勝敗背景
		if (Toggle_BattleResultBg != null)
		{
			Toggle_BattleResultBg.indexValue = (int)GuildbattleHistoryData.guildbattleResult - 1;
		}
		// 何戦目
		if (Label_BattleCount != null)
		{
			Label_BattleCount.text = String.Format("第{0}戦", GuildbattleHistoryData.BattleNo.ToString());
		}
		// 相手のギルドアイコン
		if (Texture_VsTeamAvatarIcon != null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(targetTeam.teamAvatar, (x) =>
			{
				Texture_VsTeamAvatarIcon.mainTexture = x;
			});
		}
		// 勝利した場合は、負けた相手のアイコンをグレー表示にする
		bool loseEffectOn = (GuildbattleHistoryData.guildbattleResult == uGuildbattleHistory.eResult.Win) ? true : false;
		if (Go_LoseEffect != null)
		{
			Go_LoseEffect.SetActive(loseEffectOn);
		}
		if (Texture_VsTeamAvatarIcon && loseEffectOn)
		{
			Texture_VsTeamAvatarIcon.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
		}
		// 相手のギルド名
		if (Label_VsTeamName != null)
		{
			Label_VsTeamName.text = targetTeam.teamName;
		}
		// 自分のギルドバトルポイント
		if (Label_MyTeamBattlePtNum != null)
		{
			// "#,0" inserts group separators, so 1234567 becomes "1,234,567" in a comma-grouping
			// culture, and zero shows as "0".
			Label_MyTeamBattlePtNum.text = myTeam.teamPoint.ToString("#,0");
		}
		// 相手のギルドバトルポイント
		if (Label_VsTeamBattlePtNum != null)
		{
			Label_VsTeamBattlePtNum.text = targetTeam.teamPoint.ToString("#,0");
		}
		// 自分のチェインポイント
		if (Label_MyTeamBattleChainNum != null)
		{
			Label_MyTeamBattleChainNum.text = myTeam.chainNum.ToString("#,0");
		}
		// 相手のチェインポイント
		if (Label_VsTeamBattleChainNum != null)
		{
			Label_VsTeamBattleChainNum.text = targetTeam.chainNum.ToString("#,0");
		}

		// ----------
		// グランプリの勝利ポイント
		if (Go_GrandPrixGetWinPt != null)
		{
			Go_GrandPrixGetWinPt.SetActive(IsGrandPrix);
		}
		if (IsGrandPrix && Label_GrandPrixGetWinPt != null)
		{
			// This uses the same grouping format as the point labels, applied through
			// string.Format.
			Label_GrandPrixGetWinPt.text = string.Format("{0:#,0}", myTeam.eventPoint); //数値を3桁カンマ区切りで表現
		}
	}
	#endregion
}
