/*
 * Shows the player's own guild battle card (avatar, role, name, power, power rank within the guild
 * and, when a config value enables it, personal guild battle score ranks) and lets the player
 * switch between front and back line for the next battle. Init reloads team, status and rule data,
 * then reads everything from masterDataManager. The pair oldLinePosition and currentLinePosition
 * drives the line toggles through UpdateLineToggle, SetNextLinePosition and UpdateChangeButton.
 * Tapping the line toggle re-fetches data and validates before flipping the pending position.
 * Tapping change sends a check-only edit request and then the real one; on success it broadcasts
 * OnUpdateNextLine and closes with a fade.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIDialogGuildBattleUserSetting : UIDialog
{
    [SerializeField]
    private UITexture textureUserTallIcon;      // user tall icon

    [SerializeField]
    private UICompositeToggle toggleUserRole;   // global role toggle

    [SerializeField]
    private UILabel labelUserName;              // user name

    [SerializeField]
    private UILabel labelUserMaxPower;          // max power in teams

    [SerializeField]
    private UILabel labelUserGuildRank;         // guild ranking in user attack rank

    [SerializeField]
    private List<UICompositeToggle> toggleUserPersonalScore;    // personal score toggles

    [SerializeField]
    private UICompositeToggle toggleNextUserBattleSetting;

    [SerializeField]
    private UICompositeToggle toggleNextUserBattleSettingHope;

    [SerializeField]
    private UICompositeToggle Toggle_AllFrontFormation;

    [SerializeField]
    private UICompositeToggle toggleChangeBtn;

    [SerializeField]
    private UILabel labelTotalPtRank;           // user score rank

    [SerializeField]
    private UICompositeToggle togglePlayData;   // Is play data open ?

    /// <summary>
    /// 1 is front line and 2 is back line, as co_CheckTeamData shows. This is the pending choice;
    /// it flips on each successful toggle tap.
    /// </summary>
    private int currentLinePosition;
    /// <summary>
    /// The position loaded in Init; the change button is enabled only while currentLinePosition
    /// differs from it.
    /// </summary>
    private int oldLinePosition;
    /// <summary>
    /// Stays 1 unless Init finds a non-empty member list; co_CheckTeamData allows the back line
    /// only when this is 9 or more.
    /// </summary>
    private int memberCnt = 1;
    private bool is_line_end = false;

    [SerializeField]
    private UICanvasWidgetBase canvasAnim;

    private string dialogMsg = string.Empty;
    private Action<int> callback;

    /// <summary>
    /// Set true by co_LineChange before the check request and cleared by CheckTeamPositionEditAPI
    /// only when the check response has no error key; the real edit is sent only once it is false.
    /// </summary>
    private bool isNoError = false;

    private bool isRankingOpen = false;
    /// <summary>
    /// Shared guard for the ranking and next-formation buttons. It is set on tap and cleared by the
    /// opened dialog's close callback, so while either is open both buttons ignore taps.
    /// </summary>
    private bool isClick = false;

    /// <summary>
    /// Zero-based index into the schedule rule list, equal to nowWeek minus one; nowWeek 3 reads
    /// ruleList[2].
    /// </summary>
    private int weekIdx = 0;
    private bool isAllFront = false;

    #region UIDialog

    protected override IEnumerator Init()
    {
        bool isLoaded = false;
        bool isError = false;
        bool isPlayData = false;
        // Waits for the reload so that every read of masterDataManager below sees refreshed team,
        // status and rule data.
        yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());

        if (masterDataManager.Instance.DataBaseUnityConst != null) {
            if (
                masterDataManager.Instance.DataBaseUnityConst.playDataOpen != null &&
                !string.IsNullOrEmpty(masterDataManager.Instance.DataBaseUnityConst.playDataOpen.unityValue)
            ) {
                // Only a parsed value of exactly 1 turns play data on; a missing, empty or
                // non-numeric value leaves it off.
                int PlayDataOpenStatus = 0;
                // Check play data open ?
                if (int.TryParse(masterDataManager.Instance.DataBaseUnityConst.playDataOpen.unityValue, out PlayDataOpenStatus)) {
                    isPlayData = PlayDataOpenStatus == 1 ? true : false;
                }
            }
        }

        if (togglePlayData != null) {
            togglePlayData.booleanValue = isPlayData;
        }

        if (isPlayData) {
            // Acquisition of personal score
            APIRequestUserPlayData api = new APIRequestUserPlayData();
            api.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
            // This request is not awaited here. Both callbacks set isLoaded, and the wait loop
            // further down holds Init until one of them has run.
            APIAgent.Instance.Access<uPlayDataList>(api,
            res => {
                isLoaded = true;
            },
            e => {
                isLoaded = true;
                isError = true;
            });
        } else {
            isLoaded = true;
        }

        // set members count
        if ((masterDataManager.Instance.UserTeamInfo != null) && (masterDataManager.Instance.UserTeamInfo.memberList != null) && (masterDataManager.Instance.UserTeamInfo.memberList.Count > 0))
        {
            memberCnt = masterDataManager.Instance.UserTeamInfo.memberList.Count;
        }
        LogHelper.Log("dev_log @@@@@ UIDialogGuildBattleUserSetting - memberCnt : " + memberCnt);

        // check all front mode date
        weekIdx = masterDataManager.Instance.UserGuildbattleRuleInfo.nowWeek - 1;
        isAllFront = false;
        // When the week index is past the end of the rule list, the lookup is skipped and
        // all-front stays off.
        if (masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList.Count > weekIdx)
        {
            uRuleListData    rule     = masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList[weekIdx];
            uGuildbattleRuleInfo.eScheduleFlg myFlg = (uGuildbattleRuleInfo.eScheduleFlg)rule.type;
            if (RsUtil.HasFlag(myFlg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_FORGROUND))
            {
                // this week is all front mode
                isAllFront = true;
            }
        }

        // Get user tall icon
        yield return RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync(
            masterDataManager.Instance.UserTeamInfo.MyStatus.userData.jobData.jobAvatarId,
            x => textureUserTallIcon.mainTexture = x, true);

        int myUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        uTeamInfo myTeamData = masterDataManager.Instance.UserTeamInfo;

        // user role
        if (myTeamData.IsUserGuildMaster(myUserId))
        {
            // The role toggle index is 1 for the guild master, 2 for a sub master and 0 otherwise.
            // The name label sits at x 18 for both master roles and at x -126 for other members.
            if (toggleUserRole != null)
            {
                toggleUserRole.indexValue = 1;
            }
            if (labelUserName != null)
            {
                labelUserName.transform.localPosition = new Vector3(18, 184, 0);
            }
        }
        else if (myTeamData.IsUserSubGuildMaster(myUserId))
        {
            if (toggleUserRole != null)
            {
                toggleUserRole.indexValue = 2;
            }
            if (labelUserName != null)
            {
                labelUserName.transform.localPosition = new Vector3(18, 184, 0);
            }
        }
        else
        {
            if (toggleUserRole != null)
            {
                toggleUserRole.indexValue = 0;
            }
            if (labelUserName != null)
            {
                labelUserName.transform.localPosition = new Vector3(-126, 184, 0);
            }
        }

        // set texts
        if (labelUserName != null)
        {
            labelUserName.text = masterDataManager.Instance.UserTeamInfo.MyStatus.userData.nickname;
        }
        if (labelUserMaxPower != null)
        {
            // Groups digits, so a totalStatus of 1234567 shows as 1,234,567 with the current
            // culture's separator.
            labelUserMaxPower.text = string.Format("{0:#,0}", masterDataManager.Instance.UserTeamInfo.MyStatus.totalStatus);
        }

        // 順位計算変更
        List<uTeamMemberList> myTeamMember = new List<uTeamMemberList>(masterDataManager.Instance.UserTeamInfo.memberList);
        // The anonymous wrapper does not affect the order, and OrderByDescending is stable, so
        // equal totals keep memberList order. Example: totals 500, 900, 700 sort to 900, 700, 500,
        // so the member with 700 gets rank 2.
        myTeamMember = myTeamMember.Select(x => new { x })
                                   .OrderByDescending(x => x.x.userData == null ? 0 : x.x.userData.userCardStatus.totalStatus)
                                   .Select(x => x.x).ToList();
        // Rank stays 1 if the user is not found. Entries without userData sort last and are
        // skipped.
        int rank = 1;
        for (int i = 0; i < myTeamMember.Count; i++)
        {
            if (myTeamMember[i].userData == null)
                continue;
            if (myTeamMember[i].userId == masterDataManager.Instance.UserTeamInfo.MyStatus.userId)
            {
                rank = i + 1;
                break;
            }
        }
        // ギルド内のレートで表示
        if (labelUserGuildRank != null)
        {
            labelUserGuildRank.text = rank.ToString();
        }

        // 個人成績の取得完了待ち
        while (!isLoaded)
        {
            // Yields one frame at a time until a play data callback has fired; with play data off,
            // isLoaded is already true and this passes at once.
            yield return null;
        }

        // ユーザー順位設定
        if (isError)
        {
            // エラーだったのでパス!!
            InitFailed();
        }
        else
        {
            // Ranks are read from masterDataManager.Instance.UserPlayData rather than from the
            // response object of the request above.
            if (isPlayData)
            {
                // Each entry's rank becomes a toggle index as rank - 1, so rank 1 selects index 0.
                // Toggle slots 0 to 7 are addressed, one per play data id below; ids not listed
                // are ignored.
                foreach (var rankingData in masterDataManager.Instance.UserPlayData.playData)
                {
                    if (rankingData.playDataId == uPlayData.PlayDataId.GUILDBATTLE_TOTAL_POINT)
                    {
                        // 評価ランク
                        toggleUserPersonalScore[0].indexValue = rankingData.rank - 1;

                        // count is the score placement, so 1234 shows as 1,234 followed by the
                        // suffix. A count of zero or less hides the label and moves the rank
                        // toggle to x -152 instead.
                        if (rankingData.count > 0)
                        {
                            if (labelTotalPtRank != null)
                            {
                                labelTotalPtRank.text = string.Format("{0:#,0}位", rankingData.count);    // ユーザー評価順位
                            }
                        }
                        else
                        {
                            if (labelTotalPtRank != null)
                            {
                                labelTotalPtRank.gameObject.SetActive(false);    // ユーザー評価順位
                            }
                            RsUtil.SetLocalPosX(toggleUserPersonalScore[0].transform, -152);
                        }
                    }
                    else if (rankingData.playDataId == uPlayData.PlayDataId.GUILDBATTLE_JOIN_PERCENT)
                    {
                        // GB参戦率トグル
                        toggleUserPersonalScore[1].indexValue = rankingData.rank - 1;
                    }
                    else if (rankingData.playDataId == uPlayData.PlayDataId.GUILDBATTLE_ATTACK_WIN_PERCENT)
                    {
                        // GB攻撃勝率トグル
                        toggleUserPersonalScore[2].indexValue = rankingData.rank - 1;
                    }
                    else if (rankingData.playDataId == uPlayData.PlayDataId.GUILDBATTLE_DEFENSE_WIN_PERCENT)
                    {
                        // GB防衛勝率
                        toggleUserPersonalScore[3].indexValue = rankingData.rank - 1;
                    }
                    else if (rankingData.playDataId == uPlayData.PlayDataId.GUILDBATTLE_SUPPORT_PT_TOTAL)
                    {
                        // GB支援ポイント
                        toggleUserPersonalScore[4].indexValue = rankingData.rank - 1;
                    }
                    else if (rankingData.playDataId == uPlayData.PlayDataId.GUILDBATTLE_ACTION_CNT_TOTAL)
                    {
                        // GB総投入回数
                        toggleUserPersonalScore[5].indexValue = rankingData.rank - 1;
                    }
                    else if (rankingData.playDataId == uPlayData.PlayDataId.GUILDBATTLE_REVENGE)
                    {
                        toggleUserPersonalScore[6].indexValue = rankingData.rank - 1;
                    }
                    else if (rankingData.playDataId == uPlayData.PlayDataId.GUILDBATTLE_BLOW_POINT_MAX)
                    {
                        // GB 最大与ダメージ
                        toggleUserPersonalScore[7].indexValue = rankingData.rank - 1;
                    }
                }
            }

            // 隊列希望設定
            uTeamMemberList teammemberlist = masterDataManager.Instance.GetUserTeamInfo(masterDataManager.Instance.UserStatus.playerInfo.userId);
            // Both values start from the stored battlePosition, so the change button starts
            // disabled.
            oldLinePosition = teammemberlist.battlePosition;
            currentLinePosition = teammemberlist.battlePosition;
            LogHelper.Log("dev_log @@@@@ teammemberlist.battlePosition : " + teammemberlist.battlePosition);

            SetNextLinePosition();

            UpdateLineToggle();

            #region Guild Ranking Management

            isRankingOpen = false;
            uDataBaseUnityConstData RankingOpen = masterDataManager.Instance.DataBaseUnityConst.rankingOpenGuildWeekly;
            if (RankingOpen != null)
            {
                int RankOpenVal = 0;
                // Uses the same rule as play data: only a parsed value of 1 opens the ranking.
                if (int.TryParse(RankingOpen.unityValue, out RankOpenVal))
                {
                    isRankingOpen = RankOpenVal == 1;
                }
            }
            #endregion Guild Ranking Management

            isClick = false;

            // Reached only on success. The error branch hands off to InitFailed and skips line
            // setup, the ranking flag and this entry animation.
            canvasAnim.CanvasIn();
        }
    }

    protected override void OnShown()
    {
        base.OnShown();

        // animation
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    private IEnumerator StartInitAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
    }

    private void CloseDialog()
    {
        // The coroutine is started by its method name, so co_CloseDialog must keep this exact
        // name.
        RsUtil.StartCoroutineSafe(this, "co_CloseDialog", null);
    }

    private IEnumerator co_CloseDialog()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeOut(false, false));
        // Calls the base handler rather than the override below, because the override routes back
        // into CloseDialog and would start another fade.
        base.OnClick_BackButton();
    }

    #endregion // UIDialog

    /// <summary>
    /// チーム情報更新
    /// </summary>
    public IEnumerator ReloadTeamInfo()
    {
        List<APIRequestBase> requestList = new List<APIRequestBase>();
        requestList.Add(new APIRequestTeamInfo());
        requestList.Add(new APIRequestUserStatus());
        requestList.Add(new APIRequestGuildBattleRuleInfo());
        // All three requests go in one Access call. Both callbacks are empty, so failures are not
        // reported here, and callers read the refreshed values from masterDataManager afterwards.
        yield return (APIAgent.Instance.Access<uTeamInfo>(requestList,
             res =>
             {
             },
             e =>
             {
             }));
    }

    /// <summary>
    /// 隊列希望情報の変更
    /// </summary>
    private void SetNextLinePosition()
    {
        // Position 2 clears the flag and any other value sets it. It is then forced true on an
        // all-front week or when the guild has 8 or fewer members; for example, 8 members with
        // position 2 still gives true.
        bool isForground = (currentLinePosition == 2)?(false):(true);

        int nowWeek = masterDataManager.Instance.UserGuildbattleRuleInfo.nowWeek - 1;
        LogHelper.Log("dev_log @@@@@ ruleList.Count : " + masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList.Count);
        LogHelper.Log("dev_log @@@@@ nowWeek : " + nowWeek);
        if (nowWeek < masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList.Count)
        {
            uRuleListData rule = masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList[masterDataManager.Instance.UserGuildbattleRuleInfo.nowWeek - 1];
            uGuildbattleRuleInfo.eScheduleFlg myFlg = (uGuildbattleRuleInfo.eScheduleFlg)rule.type;
            if (RsUtil.HasFlag(myFlg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_FORGROUND))
            {
                isForground = true;
            }
        }
        // 9人以上しか後衛希望は選べない
        if (masterDataManager.Instance.UserTeamInfo.memberList.Count <= 8)
        {
            isForground = true;
        }

        if (toggleNextUserBattleSetting != null)
        {
            toggleNextUserBattleSetting.booleanValue = isForground;
        }
    }

    /// <summary>
    /// 隊列希望を変更
    /// </summary>
    private void UpdateLineToggle()
    {
        // Position 1 selects hope index 0; any other value selects 1.
        if (currentLinePosition == 1)
        {
            toggleNextUserBattleSettingHope.indexValue = 0;
        }
        else
        {
            toggleNextUserBattleSettingHope.indexValue = 1;
        }
        if (Toggle_AllFrontFormation != null)
        {
            // The toggle is shown inverted: false on an all-front week, true otherwise.
            Toggle_AllFrontFormation.booleanValue = !isAllFront;
        }

        SetNextLinePosition();

        UpdateChangeButton();
    }
    /// <summary>
    /// 変更ボタンの更新
    /// </summary>
    private void UpdateChangeButton()
    {
        // Example: old 1 and current 2 give index 1 (enabled); flipping back to 1 returns it to 0.
        if (oldLinePosition == currentLinePosition)
        {
            toggleChangeBtn.indexValue = 0;
        }
        else
        {
            toggleChangeBtn.indexValue = 1;
        }
    }

    /// <summary>
    /// 隊列希望選択
    /// </summary>
    private void OnClick_ToggleLinePos()
    {
        RsUtil.StartCoroutineSafe(this, co_LineSet());
    }

    /// <summary>
    /// 隊列希望を選択したとき用の非同期処理
    /// </summary>
    private IEnumerator co_LineSet()
    {
        // 通信系処理 ------------------------------------------------
        yield return RsUtil.StartCoroutineSafe(this, co_CheckTeamData());

        // A non-empty message means a check failed or reports all-front mode. It is shown with the
        // callback chosen by co_CheckTeamData, which is null except in the no-guild cases that
        // send the player home.
        if (dialogMsg != string.Empty)
        {
            UIDialogMsg.ShowDialog(string.Empty, dialogMsg, CommandType.OK, callback, false, UIScreen.Tag.Impotant);
        }
        else
        {
            // The toggles refresh only when every check passed.
            UpdateLineToggle();
        }
    }

    private IEnumerator co_CheckTeamData()
    {
        // Brackets the whole check; FinishAutoPlay at the end runs on every path because this
        // coroutine never exits early.
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());

        // Reset before the checks. Each check below runs only while no earlier one has set a
        // message, so the first failing check decides what the player sees.
        dialogMsg = string.Empty;
        callback  = null;
        int          userId           = masterDataManager.Instance.UserStatus.playerInfo.userId;
        int          teamId           = masterDataManager.Instance.UserStatus.playerInfo.teamId;
        uTeamInfo    teamInfo         = masterDataManager.Instance.UserTeamInfo;

        // Assigned before any check and regardless of its outcome.
        UISupporter.cb_OkAct = () =>
        {
            // OKを押したらマイページへ遷移
            masterDataManager.guildWork.IsBackMypage = true;
            UISupporter.ReqScreenMyPage(null);
        };

        // 不正チェック（ギルド所属していない）
        if ((dialogMsg == string.Empty) && (teamId == 0))
        {
            // A teamId of 0 counts as no guild. The callback flags guildWork to return and
            // requests the home screen.
            dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";
            callback = (int x) =>
            {
                // 共通不正画面
                masterDataManager.guildWork.IsBackMypage = true;
                UISupporter.ReqScreenMyPage(null);
            };
        }
        if ((dialogMsg == string.Empty) && (masterDataManager.Instance.UserTeamInfo == null))
        {
            dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";
            callback = (int x) =>
            {
                // 共通不正画面
                masterDataManager.guildWork.IsBackMypage = true;
                UISupporter.ReqScreenMyPage(null);
            };
        }

        // 予約状態チェック
        if (dialogMsg == string.Empty)
        {
            // エントリー情報取得
            uGuildbattleEntryInfo entry = masterDataManager.Instance.UserGuildbattleEntryInfo;

            // 予約状態判定
            if (entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING)
            {
                // Once the entry sequence reaches AFTER_MATHING, the change is refused before the
                // position is touched.
                dialogMsg = "次戦のギルドバトルへの\n隊列希望の変更は終了しました";
            }
        }

        // 前衛後衛設定
        if (dialogMsg == string.Empty)
        {
            // Flips the pending position. 1 becomes 2 only when memberCnt is 9 or more, otherwise
            // a message is set and the position stays 1; any other value becomes 1. memberCnt is
            // the count captured in Init, not the reloaded list.
            if (currentLinePosition == 1)
            {
                // 後衛になります。

                // 人数が9人以上必要
                if (memberCnt < 9)
                {
                    dialogMsg = "ギルドメンバーが8名以内の場合\n後列希望を設定できません";
                }
                else
                {
                    currentLinePosition = 2;
                }
            }
            else
            {
                // 前衛になります。
                currentLinePosition = 1;
            }
        }

        // 毎日全員前衛モードチェック
        if (dialogMsg == string.Empty)
        {
            // Recomputes isAllFront from the reloaded rules. On an all-front week a message is
            // set, so co_LineSet shows that message instead of refreshing the toggles.
            weekIdx     = masterDataManager.Instance.UserGuildbattleRuleInfo.nowWeek - 1;
            isAllFront  = false;
            if (masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList.Count > weekIdx)
            {
                uRuleListData    rule     = masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList[weekIdx];
                uGuildbattleRuleInfo.eScheduleFlg myFlg = (uGuildbattleRuleInfo.eScheduleFlg)rule.type;
                if (RsUtil.HasFlag(myFlg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_FORGROUND))
                {
                    // 全員前衛
                    isAllFront = true;
                    dialogMsg = "本日は全員前列モードのため\n全員前列での参戦となります";
                }
            }
        }

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }

    /// <summary>
    /// 変更ボタン選択
    /// </summary>
    private void OnClick_ChangeButton()
    {
        RsUtil.StartCoroutineSafe(this, co_LineChange());
    }

    /// <summary>
    /// 確認用API
    /// </summary>
    private IEnumerator CheckTeamPositionEditAPI()
    {
        APIRequestTeamPositionEdit request = new APIRequestTeamPositionEdit();
        request.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
        request.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        request.position = currentLinePosition;
        // Marks this as the confirmation request; co_LineChange later sends the same fields
        // without this flag.
        request.check = 1;
        yield return (APIAgent.Instance.AccessHidden<APIResponseTeamPositionEdit>(request,
            res =>
            {
                // A null error key clears isNoError, which co_LineChange reads as "the check
                // passed"; an error key is only logged.
                if (res.errorListKey == null)
                {
                    isNoError = false;
                }
                else
                {
                    LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
                }
            },
            e =>
            {
            }));
    }

    /// <summary>
    /// 隊列希望確定
    /// </summary>
    private IEnumerator co_LineChange()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        // 問題がないかチェック
        isNoError = true;
        yield return RsUtil.StartCoroutineSafe(this, CheckTeamPositionEditAPI());

        // Continues only when the check response had no error key.
        if (isNoError == false)
        {
            // Index 1 means the pending position differs from the one loaded in Init, so nothing
            // is sent when the player has flipped back.
            if (toggleChangeBtn.indexValue == 1)
            {
                APIRequestTeamPositionEdit request = new APIRequestTeamPositionEdit();
                request.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
                request.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
                request.position = currentLinePosition;

                // A response without an error key runs the success path, which broadcasts, shows a
                // message and closes. An error key or a failure only logs or does nothing, and the
                // dialog stays open.
                APIAgent.Instance.Access<APIResponseTeamPositionEdit>(request,
                    res =>
                    {
                        if (res.errorListKey == null)
                        {
                            cbSuccessForTeamPositionEdit();
                        }
                        else
                        {
                            LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
                        }
                    },
                    e =>
                    {
                    }, null, false, false, true);
            }
        }
        // The edit call above is not yielded on, so this line does not wait for its result.
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }

    /// <summary>
    /// 成功処理
    /// </summary>
    private void cbSuccessForTeamPositionEdit()
    {
        // Reaches every component under the panel root that has an OnUpdateNextLine method, such
        // as the one in this class; DontRequireReceiver keeps a missing receiver from raising an
        // error.
        panel.root.BroadcastMessage("OnUpdateNextLine", SendMessageOptions.DontRequireReceiver);
        is_line_end = true;

        dialogMsg = "隊列希望を設定しました";
        UIDialogMsg.ShowDialog(string.Empty, dialogMsg, CommandType.OK, null, false, UIScreen.Tag.Impotant);

        // The fade-out starts right after the confirmation message is requested.
        CloseDialog();
    }

    /// <summary>
    /// エラー処理
    /// </summary>
    private void cbErrorForTeamPositionEdit()
    {
        CloseDialog();
    }

    /// <summary>
    /// 隊列希望を更新
    /// </summary>
    private void OnUpdateNextLine()
    {
        // 隊列希望設定
        uTeamMemberList teammemberlist = masterDataManager.Instance.GetUserTeamInfo(masterDataManager.Instance.UserStatus.playerInfo.userId);
        // Only the current position is re-read; oldLinePosition keeps its Init value, and the
        // change button is compared against that.
        currentLinePosition = teammemberlist.battlePosition;
        UpdateLineToggle();
    }

    /// <summary>
    /// 次戦の隊列希望を表示
    /// </summary>
    private void OnClick_NextFormationDisp()
    {
        if (isClick)
        {
            return;
        }
        isClick = true;

        // 次戦隊列希望画面を表示
        UIDialogGuildNextFormation dialog = RsGUIManager.ReqDialog<UIDialogGuildNextFormation>("Guild/UIDialogGuildNextFormation", true, (int x) => { isClick = false; });
        // Passes the all-front state set by Init or by the most recent line check.
        dialog.IsAllFront = isAllFront;
    }

    public override void OnClick_BackButton()
    {
        CloseDialog();
    }

    #region Click event (Button)
    /// <summary>
    /// ランキング画面へ
    /// </summary>
    private void OnClick_Ranking()
    {
        if (isClick)
        {
            return;
        }
        isClick = true;

        if(!isRankingOpen)
        {
            // The closed-ranking text comes from the simple message table; its OK callback
            // releases the click guard.
            SimpleMessageData msgData = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_RANKING_CLOSE");
            UIDialogMsg.ShowDialog("", msgData.Message, UIDialog.CommandType.OK, (x) =>
            {
                isClick = false;
            });
        }
        else
        {
            RsGUIManager.ReqDialog("UIDialogRankingTop", true, (int x) => { isClick = false; });
        }
    }

    /// <summary>
    /// 来戦の参加について画面へ
    /// </summary>
    private void OnClick_Notice()
    {
        RsGUIManager.ReqDialog("Guild/UIDialogGuildBattleFormationNotice");
    }
    #endregion
}
