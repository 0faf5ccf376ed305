/*
 * Fetches the guild's rank border detail from the server and fills a dialog describing the guild's
 * current rank and what it needs to rank up or keep its rank. Init sends the request and polls
 * until a callback fires. It then reads UserTeamRankBorderDetail from masterDataManager and maps
 * teamRank to one of four detail layouts through Toggle_Detail. Toggle_Inner selects which stats
 * block is shown and Toggle_RankMax marks the top rank. Each layout fills its own labels and
 * requests neighbouring rank icons, which are assigned later in callbacks. OnShown fades the
 * canvas in, and the back button fades it out before the base back-button handler runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Datas;
using Datas.Battle;
using UI.Battle.Parts;

/// <summary>
/// UIDialogGuildCurrentGRank 
/// </summary>
public class UIDialogGuildCurrentGRank : UIDialog
{
    #region Defines

    /// <summary>
    /// 共通ウィジェット
    /// </summary>
    [SerializeField, Header("共通")]
    UITexture Texture_LeagueIcon;

    /// <summary>
    /// Canvas that Init brings in with CanvasIn and that the show and back-button coroutines fade
    /// in and out.
    /// </summary>
    [SerializeField]
    UICanvasWidgetBase canvas;
    /// <summary>
    /// Receives the detail layout index 0 to 3 chosen from teamRank in Init; it selects which of
    /// the Type1 to Type4 widget groups is in use.
    /// </summary>
    [SerializeField]
    UICompositeToggle Toggle_Detail;
    /// <summary>
    /// Receives the boolean that also decides, near the end of Init, whether the ranking, GP and
    /// member labels or the win and member labels are filled.
    /// </summary>
    [SerializeField]
    UICompositeToggle Toggle_Inner;

    /// <summary>
    /// 「Type1」ウィジェットくくり
    /// </summary>
    [SerializeField, Header("下位ランク")]
    UILabel Label_WinNum;        // 勝
    [SerializeField]
    UILabel Label_MemberNum1;    // メンバー
    [SerializeField, Header("上位ランク")]
    UILabel Label_RankingNum;    // ランキング
    [SerializeField]
    UILabel Label_GpNum;         // ギルドポイント
    [SerializeField]
    UILabel Label_MemberNum2;    // メンバー

    [SerializeField, Header("Type1")]
    UILabel Label_RemainingWinNum; // 残り 勝
    [SerializeField]
    UITexture Texture_NextRank1;   // ランクアップ時のギルドランクアイコン
    [SerializeField]
    UITexture Texture_NextRank2;   // ランクアップ時のギルドランクアイコン

    /// <summary>
    /// 「Type2」ウィジェットくくり
    /// </summary>
    [SerializeField, Header("Type2")]
    UILabel Label_RemainingMemberNum; // 残り メンバー
    [SerializeField]
    UITexture Texture_NextRank3;   // ランクアップ時のギルドランクアイコン
    [SerializeField]
    UITexture Texture_NextRank4;   // ランクアップ時のギルドランクアイコン

    /// <summary>
    /// 「Type3」ウィジェットくくり
    /// </summary>
    [SerializeField, Header("Type3")]
    UITexture Texture_NextRank5;   // ランクアップ時のギルドランクアイコン
    [SerializeField]
    UITexture Texture_PrevRank1;   // ランクダウン時のギルドランクアイコン
    [SerializeField]
    UILabel Label_NextRankingNum1; // ランクアップまでの上位ランキング
    [SerializeField]
    UILabel Label_LineGuildPointNum1; // 維持ラインのギルドポイント
    [SerializeField]
    UILabel Label_LineMemberNum1; // 維持ラインのメンバー

    /// <summary>
    /// 「Type4」ウィジェットくくり
    /// </summary>
    [SerializeField, Header("Type4")]
    UICompositeToggle Toggle_RankMax;
    [SerializeField]
    UITexture Texture_NextRank6;   // ランクアップ時のギルドランクアイコン
    [SerializeField]
    UITexture Texture_PrevRank2;   // ランクダウン時のギルドランクアイコン
    [SerializeField]
    UITexture Texture_PrevRank3;   // ランクダウン時のギルドランクアイコン
    [SerializeField]
    UILabel Label_NextRankingNum2; // ランクアップまでの上位ランキング
    [SerializeField]
    UILabel Label_PrevRankingNum;  // 維持ランキング
    [SerializeField]
    UILabel Label_LineGuildPointNum2; // ランクアップに必要なギルドポイント
    [SerializeField]
    UILabel Label_LineGuildPointNum3; // 維持ライン
    [SerializeField]
    UILabel Label_LineMemberNum2; // 維持ラインのメンバー

    #endregion // Defines

    #region Variables

    int m_Index;

    #endregion // Variables

    #region Functions

    protected override IEnumerator Init()
    {
        // _wait is set by both callbacks and only ends the polling loop; _isSuccess tells the two
        // outcomes apart.
        bool _wait = false;
        bool _isSuccess = false;
        APIRequestTeamRankBorderDetail _request = new APIRequestTeamRankBorderDetail();
        // The success callback ignores res; the code after the loop reads
        // masterDataManager.Instance.UserTeamRankBorderDetail instead.
        APIAgent.Instance.Access<uTeamRankBorderDetail>(
            _request,
            ((uTeamRankBorderDetail res) => {
                // 成功時の処理
                _isSuccess = true;
                _wait = true;
            }),
            ((APIError e) => {
                // 失敗時の処理
                _wait = true;
            }));

        // Yields one frame at a time until either callback has run.
        while (!_wait) { yield return null; }

        if (!_isSuccess)
        {
            // On failure no widget is filled and CanvasIn is never reached.
            InitFailed();
            yield break;
        }

        // 今現在自身が所属するギルドランクを取得
        int _teamRank = masterDataManager.Instance.UserTeamRankBorderDetail.teamRank;

        // 対応するランクによって表示を切り替え
        int _indexDetail = 0;
        // Starts from the server's type flag; the rank 4 branch below forces it to true whatever
        // type holds.
        bool _indexTexture = masterDataManager.Instance.UserTeamRankBorderDetail.type == 1;
        // True only for teamRank 7, where the Type4 layout is shown without the rank-up ranking
        // and point labels.
        bool _rankMax = false;

        // ブロンズリーグ
        if ((_teamRank == 1) || (_teamRank == 2))
        {
            // Any teamRank not matched below, such as 0 or 8, also leaves index 0 and is shown
            // with the Type1 layout.
            _indexDetail = 0;
        }
        // シルバーリーグ
        else if (_teamRank == 3)
        {
            _indexDetail = 1;
        }
        // ゴールドリーグ
        else if (_teamRank == 4)
        {
            _indexDetail = 2;
            _indexTexture = true;
        }
        // ダイヤモンドリーグ
        else if ((_teamRank == 5) || (_teamRank == 6))
        {
            // Ranks 5, 6 and 7 share layout 3; for example teamRank 7 gives index 3 with _rankMax
            // true, while 6 gives index 3 with _rankMax false.
            _indexDetail = 3;
        }
        // レジェンドリーグ
        else if (_teamRank == 7)
        {
            _indexDetail = 3;
            _rankMax = true;
        }

        if (Toggle_Detail != null)
        {
            Toggle_Detail.indexValue = _indexDetail;
        }

        if (Toggle_Inner != null)
        {
            Toggle_Inner.booleanValue = _indexTexture;
        }

        if (Toggle_RankMax != null)
        {
            Toggle_RankMax.booleanValue = _rankMax;
        }

        // 共通
        // リーグアイコン
        if (Texture_LeagueIcon != null)
        {
            // The icon arrives in a callback; the coroutine does not wait for it, so the texture
            // may be set after CanvasIn.
            RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(_teamRank, (Texture2D x) => { Texture_LeagueIcon.mainTexture = x; });
        }

        // type1
        if (_indexDetail == 0)
        {
            if (Label_RemainingWinNum != null)
            {
                // Remaining wins are rankUpNeedPoint minus point, e.g. 30 - 12 gives "18"; the
                // "#,0" format adds group separators, so 1234 shows as "1,234". The result is not
                // clamped, so a point above the requirement shows a negative number.
                Label_RemainingWinNum.text = string.Format("{0:#,0}", masterDataManager.Instance.UserTeamRankBorderDetail.rankUpNeedPoint - masterDataManager.Instance.UserTeamRankBorderDetail.point);
            }

            // One load of the next rank's icon is shared by both rank-up textures.
            RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(_teamRank + 1, (Texture2D x) => {
                if (Texture_NextRank1 != null)
                {
                    Texture_NextRank1.mainTexture = x;
                }
                if (Texture_NextRank2 != null)
                {
                    Texture_NextRank2.mainTexture = x;
                }
            });
        }
        // type2
        else if (_indexDetail == 1)
        {
            if (Label_RemainingMemberNum != null)
            {
                // Remaining members are rankUpNeedMember minus memberCnt, printed with plain
                // ToString and no group separator.
                Label_RemainingMemberNum.text = (masterDataManager.Instance.UserTeamRankBorderDetail.rankUpNeedMember - masterDataManager.Instance.UserTeamRankBorderDetail.memberCnt).ToString();
            }

            RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(_teamRank + 1, (Texture2D x) => {
                if (Texture_NextRank3 != null)
                {
                    Texture_NextRank3.mainTexture = x;
                }
                if (Texture_NextRank4 != null)
                {
                    Texture_NextRank4.mainTexture = x;
                }
            });
        }
        // type3
        else if (_indexDetail == 2)
        {
            RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(_teamRank + 1, (Texture2D x) => {
                if (Texture_NextRank5 != null)
                {
                    Texture_NextRank5.mainTexture = x;
                }
            });

            // teamRank - 1 loads the icon of the rank below, shown as the rank-down target.
            RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(_teamRank - 1, (Texture2D x) => {
                if (Texture_PrevRank1 != null)
                {
                    Texture_PrevRank1.mainTexture = x;
                }
            });

            if (Label_NextRankingNum1 != null)
            {
                // rankUpNeedRank is the ranking position the guild must reach to rank up.
                Label_NextRankingNum1.text = string.Format("{0:#,0}", masterDataManager.Instance.UserTeamRankBorderDetail.rankUpNeedRank);
            }

            if (Label_LineGuildPointNum1 != null)
            {
                // This label shows rankKeepNeedPoint, the points needed to keep the current
                // rank.
                Label_LineGuildPointNum1.text = string.Format("{0:#,0}", masterDataManager.Instance.UserTeamRankBorderDetail.rankKeepNeedPoint);
            }

            if (Label_LineMemberNum1 != null)
            {
                // Member counts are printed with plain ToString, unlike the point and ranking
                // values, which use "#,0".
                Label_LineMemberNum1.text = masterDataManager.Instance.UserTeamRankBorderDetail.rankKeepNeedMember.ToString();
            }
        }
        // type4
        else if (_indexDetail == 3)
        {
            // For teamRank 7 this requests the icon for rank 8.
            RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(_teamRank + 1, (Texture2D x) => {
                if (Texture_NextRank6 != null)
                {
                    Texture_NextRank6.mainTexture = x;
                }
            });

            RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(_teamRank - 1, (Texture2D x) => {
                if (Texture_PrevRank2 != null)
                {
                    Texture_PrevRank2.mainTexture = x;
                }
            });

            // Loads the icon for rank 3 whatever the current rank is.
            RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(3, (Texture2D x) => {
                if (Texture_PrevRank3 != null)
                {
                    Texture_PrevRank3.mainTexture = x;
                }
            });

            // At the top rank the rank-up labels are not written and keep whatever text they
            // already hold.
            if (!_rankMax)
            {
                if (Label_NextRankingNum2 != null)
                {
                    Label_NextRankingNum2.text = string.Format("{0:#,0}", masterDataManager.Instance.UserTeamRankBorderDetail.rankUpNeedRank);
                }

                if (Label_LineGuildPointNum2 != null)
                {
                    Label_LineGuildPointNum2.text = string.Format("{0:#,0}", masterDataManager.Instance.UserTeamRankBorderDetail.rankUpNeedPoint);
                }
            }

            if (Label_PrevRankingNum != null)
            {
                // rankKeepNeedRank is the ranking position the guild must hold to avoid ranking
                // down.
                Label_PrevRankingNum.text = string.Format("{0:#,0}", masterDataManager.Instance.UserTeamRankBorderDetail.rankKeepNeedRank);
            }

            if (Label_LineGuildPointNum3 != null)
            {
                Label_LineGuildPointNum3.text = string.Format("{0:#,0}", masterDataManager.Instance.UserTeamRankBorderDetail.rankKeepNeedPoint);
            }

            if (Label_LineMemberNum2 != null)
            {
                Label_LineMemberNum2.text = masterDataManager.Instance.UserTeamRankBorderDetail.rankKeepNeedMember.ToString();
            }
        }

        // True for type 1 or teamRank 4. It then shows ranking, GP and member count; otherwise
        // point is shown as a win count.
        if (_indexTexture)
        {
            if (Label_RankingNum != null)
            {
                // A rank of zero or less is shown as "- 位" rather than a number.
                if (masterDataManager.Instance.UserTeamRankBorderDetail.rank > 0)
                {
                    // "[ffcc00]" and "[-]" open and close colour markup around the number, e.g.
                    // rank 1500 becomes "[ffcc00]1,500[-] 位".
                    Label_RankingNum.text = string.Format("[ffcc00]{0:#,0}[-] 位", masterDataManager.Instance.UserTeamRankBorderDetail.rank);
                }
                else
                {
                    Label_RankingNum.text = "- 位";
                }
            }

            if (Label_GpNum != null)
            {
                Label_GpNum.text = string.Format("(GP {0:#,0})", masterDataManager.Instance.UserTeamRankBorderDetail.point);
            }

            if (Label_MemberNum2 != null)
            {
                Label_MemberNum2.text = "[ffcc00]" + masterDataManager.Instance.UserTeamRankBorderDetail.memberCnt.ToString() + "[-] 人";
            }
        }
        else
        {
            if (Label_WinNum != null)
            {
                // Here the same point field that the upper branch labels GP is shown as a win
                // count.
                Label_WinNum.text = string.Format("[ffcc00]{0:#,0}[-] 勝", masterDataManager.Instance.UserTeamRankBorderDetail.point);
            }

            if (Label_MemberNum1 != null)
            {
                Label_MemberNum1.text = "[ffcc00]" + masterDataManager.Instance.UserTeamRankBorderDetail.memberCnt.ToString() + "[-] 人";
            }
        }

        // The layout is adjusted after every label has its text, and one frame passes before
        // CanvasIn runs.
        UILayoutOrder.AdjustLayout(gameObject);
        yield return null;
        canvas.CanvasIn();
    }
    protected override void OnShown()
    {
        base.OnShown();
        // Runs the fade-in as a coroutine so OnShown returns at once.
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }
    IEnumerator StartInitAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnClick_BackButton()
    {
        // Closing waits for StartEndAnim, so the base back-button handler runs only after the
        // fade-out coroutine has finished.
        RsUtil.StartCoroutineSafe(this, StartEndAnim());
    }

    IEnumerator StartEndAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
        base.OnClick_BackButton();
    }
    #endregion // Functions
}
