/*
 * Fills the guild battle detail dialog from the data held by masterDataManager, then drives the
 * moves to and from the sub-dialogs it opens. Init loads the league icon and writes the open
 * period, the win/loss/draw record, the rank and the points. It then lays out the seven-day result
 * grid from the weekly history and reads the ranking-open flag. Last, it calls Refresh for the
 * entry-time labels and slides the canvas in, and OnShown fades it in. Each sub-dialog is reached
 * by fading the canvas out and taking it out with CanvasOut; when that dialog closes,
 * co_ReturnDetail brings the canvas back and fades it in again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// ギルドバトル詳細ダイアログ.
/// </summary>
public class UIDialogGuildBattleDetail : UIDialog
{

    //----------------------------------------------------------
    // inner class / enum.
    //----------------------------------------------------------

    /// <summary>
    /// The type of the view.
    /// </summary>
    public enum ViewType
    {
        /// <summary> Guild versus guild.</summary>
        GVG,
        /// <summary> Selection VS.</summary>
        Selection,
    }

    //----------------------------------------------------------
    // Public varibale.
    //----------------------------------------------------------

    /// <summary>
    /// 現在表示しているView.
    /// </summary>
    public ViewType CurrentView;

    //----------------------------------------------------------
    // Serialize varibale..
    //----------------------------------------------------------

    /// <summary>
    /// The toggle header.
    /// </summary>
    [SerializeField] private UICompositeToggle Toggle_Header;
    /// <summary>
    /// The object guild versus guild.
    /// </summary>
    [SerializeField] private GameObject Obj_GVG;
    /// <summary>
    /// The object selection.
    /// </summary>
    [SerializeField] private GameObject Obj_Selection;

    /// <summary>
    /// 直前のギルバト戦で使った情報
    /// </summary>
    private uGuildBattleSimpleHistory historyData;
    /// <summary>
    /// ギルバトの戦歴の日時.
    /// </summary>
    [SerializeField] private UILabel labelCurrentHistoryDate;
    /// <summary>
    /// ギルバトの戦歴のランク.
    /// </summary>
    [SerializeField] private UILabel labelCurrentHistoryRank;

    /// <summary>
    /// 次ギルド移動予定日
    /// </summary>
    [SerializeField] private UILabel labelLeagueExchangeDate;
    /// <summary>
    /// 現在のリーグ名.
    /// </summary>
    [SerializeField] private TextMeshPro tmLeagueName;
    /// <summary>
    /// リーグアイコン.
    /// </summary>
    [SerializeField] private UITexture textureLeagueIcon;
    /// <summary>
    /// 次のリーグ名.
    /// </summary>
    [SerializeField] private UILabel labelNextLeagueName;
    /// <summary>
    /// リーグ詳細テーブルのメインオブジェクト
    /// </summary>
    [SerializeField] private UITable table;
    /// <summary>
    /// 昇格ゲージ.
    /// </summary>
    [SerializeField] private UISprite spriteUpLeague;
    /// <summary>
    /// 降格ゲージ.
    /// </summary>
    [SerializeField] private UISprite spriteDownLeague;
    /// <summary>
    /// 現在の位置
    /// </summary>
    [SerializeField] private UISprite spriteCurrentGauge;
    /// <summary>
    /// 現在ランク内/外表示 切り替えウィジェット
    /// </summary>
    [SerializeField] private UIWidget widgetIsLeague;
    /// <summary>
    /// 左上ボタンの表示オブジェクト
    /// </summary>
    [SerializeField] private UIWidget widgetButtons;
    /// <summary>
    /// エントリーボタンのトグル
    /// </summary>
    [SerializeField] private UICompositeToggle cToggleEntryButtons;
    /// <summary>
    /// エントリー可能時間ラベル.
    /// </summary>
    [SerializeField] private UILabel labelOpenTime;
    /// <summary>
    /// 参戦資格があるかどうか
    /// </summary>
    [SerializeField] private UICompositeToggle cToggleIsRookiee;
    /// <summary>
    /// カードバトルでの勝利数
    /// </summary>
    [SerializeField] private UILabel labelTotalWin;
    /// <summary>
    /// 戦歴info
    /// </summary>
    [SerializeField] private UIWidget widgetBattleHistory;
    /// <summary>
    /// 現在のリーグ情報
    /// </summary>
    [SerializeField] private UIWidget widgetCurrentLeagueInfo;
    [SerializeField] private UICanvasWidgetBase canvas = null;

	/// <summary>
	/// 開催期間
	/// </summary>
	[SerializeField] private UILabel Label_GuildBattleOpenDate;
	/// <summary>
	/// ギルドランク
	/// </summary>
	[SerializeField] private GameObject Go_GRank;
	/// <summary>
	/// リーグアイコン.
	/// </summary>
	[SerializeField] private UITexture Texture_GRankIcon;
	/// <summary>
	/// シールド.
	/// </summary>
	[SerializeField] protected UICompositeToggle toggleTeamGRank;

	/// <summary>
	/// 戦績
	/// </summary>
	[SerializeField] private UILabel Label_GuildBattleScore;
	/// <summary>
	/// ポイント
	/// </summary>
	[SerializeField] private UILabel Label_GuildBattlePoint;

	/// <summary>
	/// ランキング
	/// </summary>
	[SerializeField] private GameObject Go_Ranking;
	/// <summary>
	/// 順位
	/// </summary>
	[SerializeField] private UILabel Label_GuildBattleRank;

	/// <summary>
	/// 曜日
	/// </summary>
	[SerializeField] private List<UILabel> Label_Week;
	/// <summary>
	/// 当日表示
	/// </summary>
	[SerializeField] private List<GameObject> Go_TodayMark;
	/// <summary>
	/// 結果
	/// </summary>
	[SerializeField] private List<UICompositeToggle> Toggle_Result_1st;
	/// <summary>
	/// 結果
	/// </summary>
	[SerializeField] private List<UICompositeToggle> Toggle_Result_2nd;

	/// <summary>
	/// エントリータイム
	/// </summary>
	[SerializeField] private UILabel Label_Entry1st;
	/// <summary>
	/// エントリータイム
	/// </summary>
	[SerializeField] private UILabel Label_Entry2nd;

	//----------------------------------------------------------
	// Public varibale.
	//----------------------------------------------------------

	// コールバック.
	public System.Action Callback = null;	// エントリータイム変更で呼ぶ
    /// <summary>
    /// Refresh runs this after Callback (if that runs), every time Refresh is called, whatever the
    /// entry state.
    /// </summary>
    public System.Action ForcedCallback = null; // 最初に呼ぶ

	//----------------------------------------------------------
	// Private varibale.
	//----------------------------------------------------------

	/// <summary>
	/// The is ranking open.
	/// </summary>
	private bool m_isRankingOpen = false;

	/// <summary>
	/// 連打対策.
	/// </summary>
	private bool m_isClick = false;

	/// <summary>
	/// Each step below writes only to widgets that are assigned, except the week lists, which must
	/// each hold at least seven elements because indices 0 to 6 are read without a count check.
	/// </summary>
	protected override IEnumerator Init()
	{
		m_isClick = false;

        // エントリー情報を再取得する.
        uGuildbattleEntryInfo userGuildbattleEntry = masterDataManager.Instance.UserGuildbattleEntryInfo;

		// gvgData is not read again; later steps go through userGuildbattleEntry.guildbattleData
		// directly.
		uGuildbattleData gvgData = userGuildbattleEntry.guildbattleData;
		uGuildbattleWeeklyHistory history = masterDataManager.Instance.UserGuildbattleWeeklyHistory;

		// 【1軍】【2軍】表示テキスト集計.
		int hope1 = 0;
		int hope2 = 0;
		DateTime now = DateTime.Now;
		// Each date stays at now unless its slot has a hope start time greater than zero and time
		// data exists for it; in that case it becomes that slot's EndTime, so span2 is negative or
		// zero when the second slot is unset.
		DateTime date1 = now; DateTime date2 = now;
		if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList != null)
		{
			if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count > 0)
			{
				if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[0].hopeStartTime > 0)
				{
					hope1 = masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[0].hopeStartTime;
					var timeData = masterDataManager.Instance.GetGuildbattleTimeData(hope1);
					if (timeData != null) date1 = DateTime.Parse(timeData.EndTime);
				}
				if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count > 1)
				{
					if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime > 0)
					{
						hope2 = masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime;
						var timeData = masterDataManager.Instance.GetGuildbattleTimeData(hope2);
						if (timeData != null) date2 = DateTime.Parse(timeData.EndTime);
					}
				}
			}
		}

		// タイマー表示.
		TimeSpan span1 = (date1 - now);
		TimeSpan span2 = (date2 - now);

		// リーグ情報.
		GuildbattleLeagueData leagueData = masterDataManager.Instance.GetGuildbattleLeagueData(masterDataManager.Instance.UserTeamInfo.teamData.teamRank);
		// A team rank with no league data falls back to the league data for 1.
		if (leagueData == null)
		{
			leagueData = masterDataManager.Instance.GetGuildbattleLeagueData(1);
		}

		// 開催期間.
		DateTime time = System.DateTime.Now;
		if (this.Texture_GRankIcon != null)
		{
			// 非同期読み込みのコールバックを定義する.
			Action<Texture2D> loadedCB = (x) =>
			{
				// テクスチャの読み込みが完了したらテクスチャを適用させる.
				Texture_GRankIcon.mainTexture = x;
			};
			// Init waits for the icon load to finish before going on, so the rest of the layout is
			// written only after the texture is requested.
			yield return RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(leagueData.GuildbattleLeagueId, loadedCB);
		}

		if (toggleTeamGRank != null && leagueData != null)
		{
			// League ids start at 1 while toggle indices start at 0, so league 3 selects toggle
			// index 2.
			toggleTeamGRank.indexValue = leagueData.GuildbattleLeagueId - 1;
		}

		// 開催期間.
		if (userGuildbattleEntry.guildbattleData != null)
		{
			time = System.DateTime.Now;
			// A failed TryParse sets time to DateTime.MinValue, not to the Now assigned just
			// before it, and the label would then show 1/1.
			System.DateTime.TryParse(userGuildbattleEntry.guildbattleData.guildbattleStart, out time);
			DateTime _start = time;

			time = System.DateTime.Now;
			System.DateTime.TryParse(userGuildbattleEntry.guildbattleData.guildbattleEnd, out time);
			DateTime _end = time;

			LogHelper.Log("dev_log !!!!! _start : " + _start);
			LogHelper.Log("dev_log !!!!! _end : " + _end);

			if (Label_GuildBattleOpenDate != null)
			{
				Label_GuildBattleOpenDate.text = string.Format("{0}/{1} 〜 {2}/{3}",
					_start.Month, _start.Day, _end.Month, _end.Day);

			}

			int winCount  = masterDataManager.Instance.UserTeamInfo.teamData.winCount;		// 勝利数
			int loseCount = masterDataManager.Instance.UserTeamInfo.teamData.loseCount;		// 敗北数
			int drawCount = masterDataManager.Instance.UserTeamInfo.teamData.drawCount;		// 引分数

			if (Label_GuildBattleScore != null)
			{
				Label_GuildBattleScore.text = string.Format("{0}勝 {1}敗 {2}分", 
					winCount, loseCount, drawCount);
			}

			// 対象ギルドランク.
			int rank = masterDataManager.Instance.UserTeamInfo.GvgRankingRank;

			if (Label_GuildBattleRank != null)
			{
				// This text is always replaced by the rank branch below, which writes the same
				// format when rank > 0 and "未参加" otherwise.
				Label_GuildBattleRank.text = string.Format("[ffcc00]{0:#,0}[-]位", rank);
			}

			if (rank > 0)
			{
				if (Label_GuildBattleRank != null)
				{
					// The {0:#,0} format adds group separators, so a rank of 1234 is shown as
					// "1,234位" in the yellow colour tag.
					Label_GuildBattleRank.text = string.Format("[ffcc00]{0:#,0}[-]位", rank);
				}
			}
			else
			{
				if (Label_GuildBattleRank != null)
				{
					Label_GuildBattleRank.text = string.Format("{0}", "未参加");
				}
			}

			// Only a rank of exactly 0 hides the ranking block and centres the guild rank block at
			// x = 0; a negative rank shows "未参加" but keeps both blocks where they are.
			if (rank == 0)
			{
				if (Go_Ranking != null)
				{
					Go_Ranking.SetActive(false);
				}
				if (Go_GRank != null)
				{
					Vector3 buf = Go_GRank.transform.localPosition;
					buf.x = 0;
					Go_GRank.transform.localPosition = buf;
				}
			}

			if (Label_GuildBattlePoint != null)
			{
				Label_GuildBattlePoint.text = string.Format("{0:#,0}", 
					masterDataManager.Instance.UserTeamInfo.teamData.guildbattlePoint);
			}
		}

		// lineIdx is the first day column that is reset to the not-yet-played state (toggle index
		// 0) in the pass at the end of this block.
		int lineIdx = 0;

		// ギルドバトルの週間履歴.
		if (history != null)
		{
			DateTime time2 = System.DateTime.Now;
			System.DateTime.TryParse(history.schedule.startTime, out time2);
			DateTime _start = time2;

			time2 = System.DateTime.Now;
			System.DateTime.TryParse(history.schedule.endTime, out time2);
			DateTime _end = time2;

			// 週の日付表示など.
			time2 = System.DateTime.Now;
			DateTime dtNow = time2;
			// Every one of the seven columns is first given a date label counted on from the
			// schedule start and toggle index 4 for both results, and later steps overwrite these
			// defaults.
			for (int i = 0; i < 7; ++i)
			{
				if (Label_Week[i] != null)
				{
					Label_Week[i].text = string.Format("{0}/{1}", _start.Month, _start.Day);
				}
				if (Toggle_Result_1st[i] != null)
				{
					Toggle_Result_1st[i].indexValue = 4;
				}
				if (Toggle_Result_2nd[i] != null)
				{
					Toggle_Result_2nd[i].indexValue = 4;
				}
				if (Go_TodayMark[i] != null)
				{
					// A game day is taken to run from 5:00 to 4:59 the next day, and only the Day
					// field is compared. For example, at 03:00 on the 10th, the column dated the
					// 9th gets the today mark, and lineIdx becomes that column's index.
					if (dtNow.Day == _start.Day)
					{
						if (dtNow.Hour >= 5)
						{
							lineIdx = i;
							Go_TodayMark[i].SetActive(true);
						} else {
							Go_TodayMark[i].SetActive(false);
						}
					}
					else if (dtNow.AddDays(-1).Day == _start.Day)
					{
						if (dtNow.Hour < 5)
						{
							lineIdx = i;
							Go_TodayMark[i].SetActive(true);
						} else {
							Go_TodayMark[i].SetActive(false);
						}
					}
					else
					{
						Go_TodayMark[i].SetActive(false);
					}
				}
				_start = _start.AddDays(1);
			}

			bool bTodaySet = false;
			int wdIdx = 0;

			// 結果反映.
			foreach (uHistoryListData list in history.historyList)
			{
				// dayNum counts from 1, so dayNum 3 writes to column index 2.
				wdIdx = (list.dayNum - 1);

				// 1戦目.
				if (list.history.Count == 2)
				{
					LogHelper.Log("dev_log !!!!! double : " + wdIdx);
					// ダブル.
					if (Toggle_Result_1st[wdIdx] != null)
					{
						Toggle_Result_1st[wdIdx].indexValue = (list.history[0].guildbattleResult == 0) ? 4 : list.history[0].guildbattleResult;
					}
					if (Toggle_Result_2nd[wdIdx] != null)
					{
						Toggle_Result_2nd[wdIdx].indexValue = (list.history[1].guildbattleResult == 0) ? 4 : list.history[1].guildbattleResult;
					}

					// This moves the reset start past the last processed history day, overriding
					// the index chosen from the today mark; the last entry in historyList decides
					// it.
					lineIdx = wdIdx + 1;
					bTodaySet = true;
				}
				else if (list.history.Count == 1)
				{
					LogHelper.Log("dev_log !!!!! single : " + wdIdx);
					// シングル.
					if (Toggle_Result_1st[wdIdx] != null)
					{
						Toggle_Result_1st[wdIdx].indexValue = (list.history[0].guildbattleResult == 0) ? 4 : list.history[0].guildbattleResult;
					}

					// With one entry, the second result is not stored, so it is inferred from
					// time. If the current battle end time is still in the future (or exactly
					// now), the column shows 0; once that time has passed, it shows 4.
					if (Toggle_Result_2nd[wdIdx] != null)
					{
						// 本来なら結果もある履歴を持つはずではあるが、取りきれない時は次の試合可能時間から判別。
						bool bFind = true;
						// ギルバトの試合終了時間.
						if (userGuildbattleEntry.guildbattleData != null &&
							!RsUtil.IsNullOrEmpty(userGuildbattleEntry.guildbattleData.guildbattleStart) &&
							!RsUtil.IsNullOrEmpty(userGuildbattleEntry.guildbattleData.guildbattleEnd))
						{
							time = now;
							time = System.DateTime.Parse(userGuildbattleEntry.guildbattleData.guildbattleEnd);
							TimeSpan timeSpan = (time - now);
							bool bWin = (timeSpan.TotalMinutes >= 0);
							if (bWin)
							{
								Toggle_Result_2nd[wdIdx].indexValue = 0;
							}
							else
							{
								// 負け状態にしておく.
								Toggle_Result_2nd[wdIdx].indexValue = 4;
							}
							bFind = false;
						}
						// 残り時間で計算する.
						if (bFind)
						{
							// Fallback when the entry data has no usable start or end: span2 from
							// the second hope slot decides the state in the same way, and because
							// an unset slot leaves span2 at zero, it shows 0.
							bool bWin = (span2.TotalMinutes >= 0);
							if (bWin)
							{
								Toggle_Result_2nd[wdIdx].indexValue = 0;
							}
							else
							{
								// 負け状態にしておく.
								Toggle_Result_2nd[wdIdx].indexValue = 4;
							}
						}
					}

					lineIdx = wdIdx + 1;
					bTodaySet = true;
				}
				else
				{
					LogHelper.Log("dev_log !!!!! 4 : " + wdIdx);
					if (Toggle_Result_1st[wdIdx] != null)
					{
						Toggle_Result_1st[wdIdx].indexValue = 4;
					}
					if (Toggle_Result_2nd[wdIdx] != null)
					{
						Toggle_Result_2nd[wdIdx].indexValue = 4;
					}
				}
			}


			// 前日以前に参戦しているかどうか
			TimeSpan timeView = DateTime.Now - userGuildbattleEntry.LastMatchingTime;
			LogHelper.Log("dev_log !!!!! View timeSpan : " + timeView);
			// When no history day set lineIdx, the reset start moves one column past the today
			// column if the current time is after LastMatchingTime or before 5:00.
			if (timeView.TotalMinutes > 0 || DateTime.Now.Hour < 5)
			{
				if (!bTodaySet)
				{
					lineIdx += 1;
				}
			}

			// ﾗｲﾝ体操.
			int idx = lineIdx;
			// All columns from lineIdx to 6 are set to 0. For example, history through dayNum 3
			// gives lineIdx 3, so indices 3 to 6 (days 4 to 7) are reset.
			if (idx < 7)
			{
				for (int i = idx; (7 > i); i++)
				{
					LogHelper.Log("dev_log !!!!! after : " + i);
					if (Toggle_Result_1st[i] != null)
					{
						Toggle_Result_1st[i].indexValue = 0;
					}
					if (Toggle_Result_2nd[i] != null)
					{
						Toggle_Result_2nd[i].indexValue = 0;
					}
				}
			}

		}

		// Ranking stays closed unless the constant exists and its value parses as the integer 1; a
		// missing constant or a non-numeric value leaves it false.
		m_isRankingOpen = false;
		// ランキングオープン
		uDataBaseUnityConstData cons = masterDataManager.Instance.DataBaseUnityConst.rankingOpenGuild;
		if (cons != null)
		{
			int openFlag = 0;
			if (int.TryParse(cons.unityValue, out openFlag))
			{
				m_isRankingOpen = (openFlag == 1);
			}
		}

		// Refresh can run Callback and ForcedCallback, so those callbacks fire while Init is still
		// running, before the canvas slides in.
		Refresh();

		// アニメ.
		canvas.CanvasIn();
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	/// <summary>
	/// 更新.
	/// </summary>
	private void Refresh()
	{
		// Reads entry 0 without a count check; a missing second entry counts as not chosen.
		int hope1 = masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[0].hopeStartTime;
		// A start time of 0 marks a slot as not entered, in both this method and the labels below.
		int hope2 = masterDataManager.Instance.UserTeamInfo.battleHopeEntryList.Count > 1 ? masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[1].hopeStartTime : 0;

		if (Label_Entry1st != null)
		{
			if (hope1 == 0)
			{
				Label_Entry1st.text = "[c8c8c8]未エントリー[-]";
			}
			else
			{
				Label_Entry1st.text = "[ffcc00]" + masterDataManager.GetBattleStartTimeIntervalString(hope1) + "[-]";
			}
		}

		if (Label_Entry2nd != null)
		{
			if (hope2 == 0)
			{
				Label_Entry2nd.text = "[c8c8c8]未エントリー[-]";
			}
			else
			{
				Label_Entry2nd.text = "[ffcc00]" + masterDataManager.GetBattleStartTimeIntervalString(hope2) + "[-]";
			}
		}

		// Callback is called only when the entry-button toggle is assigned and at least one slot
		// has an entry time.
		if (cToggleEntryButtons != null)
		{
			if (hope1 == 0 && hope2 == 0)
			{
				cToggleEntryButtons.booleanValue = false;
			}
			else
			{
				cToggleEntryButtons.booleanValue = true;
                if (Callback != null)
                {
                    Callback();
                }
            }
		}

        if (ForcedCallback != null)
        {
            ForcedCallback();
        }
    }


	//----------------------------------------------------------
	// action.
	//----------------------------------------------------------

	/// <summary> ギルドバトルについて.
	/// </summary>
	private void OnClick_WhatsGuildBattle()
	{
		// Relative web view path; UIDialogWebView is given it along with the title and the blue
		// close-button layout.
		string _getURL = "simpleView/Index?page=WhatsGuildBattle&isWebViewLaunch=1";
		UIDialogWebView.ShowDialog("ギルドバトルとは", _getURL, UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	/// <summary>ギルドバトル報酬について.
	/// </summary>
	private void OnClick_Reward()
	{
		string _getURL = "simpleView/Index?page=GuildBattleReward&isWebViewLaunch=1";
		UIDialogWebView.ShowDialog(string.Empty, _getURL, UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	/// <summary> 詳細画面へ戻る.
	/// </summary>
	private IEnumerator co_ReturnDetail()
	{
		// One frame is waited between CanvasIn and the fade, and the fade is awaited, so the
		// detail view is placed before it fades back in.
		canvas.CanvasIn();
		yield return null;

		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	/// <summary>今週の予定.
	/// </summary>
	private void OnClick_ThisWeekSchedule()
	{
		// While the battle status is UNOPEN, only a message is shown, and the canvas stays as it
		// is.
		if (masterDataManager.Instance.UserGuildbattleEntryInfo.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.UNOPEN)
		{
			UIDialogMsg.ShowDialog(string.Empty, "現在公開されていません", UIDialog.CommandType.OK, (x) =>
			{
				return;
			});
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, co_FadeToSchedule());
		}
	}

	/// <summary>スケジュールへの遷移.
	/// </summary>
	private IEnumerator co_FadeToSchedule()
	{
		// The fade-out finishes before CanvasOut and the dialog request. The schedule dialog's
		// close callback is what brings this dialog back.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		canvas.CanvasOut();
		RsGUIManager.ReqDialog("Guild/UIDialogGuildBattleSchedule", _act: (x) =>
		{
			RsUtil.StartCoroutineSafe(this, co_ReturnDetail());
		});
	}

	/// <summary>ランキング.
	/// </summary>
	private void OnClick_Ranking()
	{
		// Ignores presses while a ranking message or ranking dialog from an earlier press is still
		// open.
		if (m_isClick)
		{
			return;
		}
		m_isClick = true;

		if (!m_isRankingOpen)
		{
			SimpleMessageData msg = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_RANKING_CLOSE");
			UIDialogMsg.ShowDialog(string.Empty, msg.Message, UIDialog.CommandType.OK, (x) =>
			{
				m_isClick = false;
			});
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, co_FadeToRanking());
		}
	}

	/// <summary>ランキングへの遷移.
	/// </summary>
	private IEnumerator co_FadeToRanking()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		canvas.CanvasOut();
		// ダイアログを呼びます.
		var dialog = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking", _act: (x) =>
		{
            m_isClick = false;
            RsUtil.StartCoroutineSafe(this, co_ReturnDetail());
		});
        // ギルドランキング変更
        if (masterDataManager.Instance.GuildRankingChangeUI == 1)
        {
            dialog.RankingType = UIDialogCommonRanking.eRankingType.GvgGuildTotal1000;
        }
        else
        {
            dialog.RankingType = UIDialogCommonRanking.eRankingType.GvgGuildTotal;
        }
	}

	/// <summary>グベ予定エントリーimage変更
	/// </summary>
	private void OnClick_GuildBattleTimeChange()
	{
		// When IS_AU is set, a not-being-held message is shown instead, and the canvas is left as
		// it is.
		if (masterDataManager.Instance.IS_AU)
		{
			UIDialogMsg.ShowDialog(string.Empty, "現在ギルドバトルは開催されていません\n開催までお待ちください", UIDialog.CommandType.OK, (x) =>
			{
			});
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, co_FadeToEntry());
		}
	}

	/// <summary>エントリー変更への遷移.
	/// </summary>
	private IEnumerator co_FadeToEntry()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		canvas.CanvasOut();
		string msg = string.Empty;
		int userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		uTeamInfo myteam = masterDataManager.Instance.UserTeamInfo;
		msg = string.Empty;
		// Only the guild master or a sub master can open the entry change dialog; any other member
		// sees the not-master message, and closing it returns to the detail view.
		if (myteam.IsUserGuildMaster(userId) || myteam.IsUserSubGuildMaster(userId))
		{

			// okCB does nothing; the work after the change is done by dialog.Callback below.
			System.Action<int> okCB = (x) =>
			{
				return;
			};

			// ダイアログを呼びます.
			var dialog = RsGUIManager.ReqDialog<UIDialogGuildEntryChange>("Guild/UIDialogGuildEntryChange", true, okCB);
			// Refresh runs before the return so the entry-time labels, the button toggle and the
			// callbacks reflect the changed entry times.
			dialog.Callback = () =>
			{
                Refresh();
                RsUtil.StartCoroutineSafe(this, co_ReturnDetail());
            };
		}
		else
		{
			SimpleMessageData message = masterDataManager.Instance.GetSimpleMessageForKey("GUILDBATTLE_ENTRY_NOT_MASTER");
			UIDialogMsg.ShowDialog(string.Empty, message.Message, UIDialog.CommandType.OK, (x) =>
			{
				RsUtil.StartCoroutineSafe(this, co_ReturnDetail());
			});
		}
	}

}
