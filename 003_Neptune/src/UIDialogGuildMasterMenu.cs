/*
 * Shows a guild menu dialog: it refreshes team and user data, fills in the role toggle, member
 * counts and notice badge, and runs the leave-guild and disband-guild flows. Init asks the server
 * for team info and user status, stops through InitFailed when the player has no team, and
 * otherwise loads battle entry, join-request and scout data from masterDataManager. Clicks are
 * blocked by m_isClick, which starts true and is cleared only after the fade-in, and again
 * whenever a flow is cancelled or fails. Leaving and disbanding each send a check request, then
 * wait for one or three Yes/No confirmations, then send the real request and refresh team info
 * before a result dialog that returns to the home screen. Other buttons open sub-dialogs and hand
 * them the role flags or count callbacks they need.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildMasterMenu : UIDialog
{
    /// <summary>
    /// Set from team info in Init and again in co_CheckTeamData; when both role flags are false the
    /// ranking dialogs are opened with IsMember true.
    /// </summary>
    private bool isMaster;

    private bool isSubMaster;

    /// <summary>
    /// Guild battle points read in Init, 0 when teamId is not positive; only shown in the last
    /// disband confirmation.
    /// </summary>
    private int ownedGP;

    /// <summary>
    /// Filled in Init; the click handlers read a fresh local copy from masterDataManager that hides
    /// this field.
    /// </summary>
    private uGuildbattleEntryInfo _entry;

    [SerializeField]
    private UICanvasWidgetBase canvas;
    [SerializeField]
    private UITable Table_Button;

    [SerializeField]
    private UICompositeToggle Toggle_IsMaster;

    [SerializeField]
    private UIBadge badgeNotice;

    [SerializeField]
    private UILabel labelScoutMember;

    [SerializeField]
    private UILabel labelApplyMember;

    /// <summary>
    /// Invoked after the base back-button handling closes the dialog.
    /// </summary>
    public System.Action Callback;

    /// <summary>
    /// Not called here; handed on to the expulsion and apply dialogs.
    /// </summary>
    public System.Action ReloadCallback;

    /// <summary>
    /// Called at most once: either on init failure or after the fade-in, and cleared each time so
    /// the other path does not repeat it.
    /// </summary>
    public System.Action InitCallback;


    /// <summary>
    /// Callback for the OK button of the dialog showing m_dialogMsg; null means OK only closes the
    /// message.
    /// </summary>
    private System.Action<int> m_callback;

    private string totalStatus = string.Empty;

    /// <summary>
    /// Empty means the last check passed; each check in co_CheckTeamData only runs while it is
    /// still empty, so the first message set wins.
    /// </summary>
    private string m_dialogMsg = string.Empty;

    /// <summary>
    /// True blocks the guarded buttons; it starts true so nothing acts before StartInitAnim
    /// finishes the fade-in.
    /// </summary>
    private bool m_isClick = true;

    /// <summary>
    /// Set to true before a check request and set to false by the check callback when the response
    /// carries no errorListKey, so false here means the action may go ahead.
    /// </summary>
    private bool m_isNoError;

    protected override IEnumerator Init()
    {
        m_dialogMsg = string.Empty;
        m_callback = null;

        List<APIRequestBase> requestList = new List<APIRequestBase>();
        requestList.Add(new APIRequestTeamInfo());
        requestList.Add(new APIRequestUserStatus());

        // The success and error delegates ignore their arguments; the code below reads the results
        // from masterDataManager.Instance instead.
        yield return APIAgent.Instance.AccessHidden(requestList, delegate (uTeamInfo res)
        {
        },
        delegate (APIError e)
        {
        });

        int _userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        int _teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
        uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;
        // With no team the menu cannot be built, so InitCallback is fired and cleared here, which
        // stops StartInitAnim from calling it a second time.
        if (_teamId == 0 || _userTeamInfo == null)
        {
            InitFailed();
            if (this.InitCallback != null)
            {
                this.InitCallback();
                this.InitCallback = null;
            }
            yield break;
        }

        List<APIRequestBase> requestList2 = new List<APIRequestBase>();
        requestList2.Add(new APIRequestGuildBattleEntryInfo());
        requestList2.Add(new APIRequestTeamJoinRequestMember());
        requestList2.Add(new APIRequestTeamSolicitationMember());

        yield return APIAgent.Instance.Access(requestList2, delegate (uGuildbattleEntryInfo res)
        {
        },
        delegate (APIError e)
        {
        });

        // If both checks returned true, isMaster takes priority in the toggle index below.
        isMaster = _userTeamInfo.IsUserGuildMaster(_userId);
        isSubMaster = _userTeamInfo.IsUserSubGuildMaster(_userId);

        _entry = masterDataManager.Instance.UserGuildbattleEntryInfo;

        // teamId 0 has already returned above, so this guard only yields 0 for a negative id.
        ownedGP = ((masterDataManager.Instance.UserStatus.playerInfo.teamId <= 0) ? 0 : masterDataManager.Instance.UserTeamInfo.teamData.guildbattlePoint);

        int GvgWinCount = masterDataManager.Instance.UserTeamInfo.teamData.winCount;
        int GvgLoseCount = masterDataManager.Instance.UserTeamInfo.teamData.loseCount;
        int GvgDrowCount = masterDataManager.Instance.UserTeamInfo.teamData.drawCount;

        // For 5 wins, 2 losses and 1 draw this gives "5勝2敗1分"; the string is only used in the
        // final disband confirmation.
        totalStatus = string.Format("{0}勝{1}敗{2}分", GvgWinCount, GvgLoseCount, GvgDrowCount);

        // Toggle index: 2 for master, 1 for sub master, 0 for anyone else.
        int _index = 0;
        if (isMaster)
        {
            _index = 2;
        }
        else if (isSubMaster)
        {
            _index = 1;
        }
        this.Toggle_IsMaster.indexValue = _index;

        UILayoutOrder.AdjustLayout(this.gameObject);

        List<uTeamSolicitationMemberData> _userTeamSolicitationList = masterDataManager.Instance.UserTeamSolicitationMember.solicitationMemberList;

        // A null or empty scout list both show a count of 0.
        if (_userTeamSolicitationList != null && _userTeamSolicitationList.Count > 0)
        {
            labelScoutMember.text = string.Format("{0}人", _userTeamSolicitationList.Count);
        }
        else
        {
            labelScoutMember.text = string.Format("{0}人", 0);
        }

        List<uJoinRequestMember> _userTeamJoinList = masterDataManager.Instance.UserTeamJoinRequestMember.joinRequestList;

        // The badge is switched on only for a master or sub master; an ordinary member with
        // pending requests leaves the badge in its current state, while an empty list always turns
        // it off.
        if (_userTeamJoinList != null && _userTeamJoinList.Count > 0)
        {
            if (masterDataManager.Instance.UserTeamInfo.IsUserGuildMasterOrSubGuildMaster(masterDataManager.Instance.UserStatus.playerInfo.userId))
            {
                badgeNotice.gameObject.SetActive(true);
            }
            labelApplyMember.text = string.Format("{0}人", _userTeamJoinList.Count);
        }
        else
        {
            badgeNotice.gameObject.SetActive(false);
            labelApplyMember.text = string.Format("{0}人", 0);
        }

        // Waits one frame so Reposition runs after the label, toggle and badge changes above.
        yield return null;

        if (Table_Button != null)
        {
            this.Table_Button.Reposition();
        }
    }

    protected override void OnShown()
    {
        // Runs StartInitAnim, which is the only place in the normal path that unlocks clicks.
        this.StartCoroutineSafe(this.StartInitAnim());
    }

    private IEnumerator StartInitAnim()
    {
        yield return this.StartCoroutineSafe(this.canvas.FadeIn());
        // Clicks become possible only once FadeIn has finished.
        this.m_isClick = false;
        if (this.InitCallback != null)
        {
            this.InitCallback();
            this.InitCallback = null;
        }
    }

    /// <summary>
    /// Refreshes team info, battle entry, join requests, scout members and user status in one
    /// batch; used by the check coroutines before they read masterDataManager.
    /// </summary>
    private IEnumerator ReloadTeamInfo()
    {
        List<APIRequestBase> requestList = new List<APIRequestBase>();
        requestList.Add(new APIRequestTeamInfo());
        requestList.Add(new APIRequestGuildBattleEntryInfo());
        requestList.Add(new APIRequestTeamJoinRequestMember());
        requestList.Add(new APIRequestTeamSolicitationMember());
        requestList.Add(new APIRequestUserStatus());

        yield return APIAgent.Instance.Access(requestList, delegate (uTeamInfo res)
        {
        },
        delegate (APIError e)
        {
        });
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public override void OnClick_BackButton()
    {
        // Base handling runs first, then the optional Callback.
        base.OnClick_BackButton();

        if (Callback != null)
        {
            Callback();
        }
    }

    private void OnClick_RemoveMember()
    {
        // Ignores taps while another flow holds the click lock.
        if (m_isClick)
        {
            return;
        }
        m_isClick = true;
        m_dialogMsg = string.Empty;
        this.m_callback = null;

        // The message was cleared just above, so this is always true and the battle-state check
        // always runs.
        if (m_dialogMsg == string.Empty)
        {
            uGuildbattleEntryInfo _entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
            // Removing members is refused while the guild battle sequence is IN_PROCESS or
            // AFTER_MATHING; the OK callback then releases the click lock.
            if (_entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS ||
            _entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING)
            {
                m_dialogMsg = "ギルドバトルマッチング後に\n除名することはできません\n\nギルドバトル終了後に\nもう１度お試しください";
                m_callback = delegate
                {
                    m_isClick = false;
                 };
                UIDialogMsg.ShowDialog(string.Empty, m_dialogMsg, UIDialog.CommandType.OK, m_callback, false, UIScreen.Tag.Impotant);
                return;
            }
        }

        // The close callback of the expulsion dialog releases the click lock that was taken above.
        var _dialog = RsGUIManager.ReqDialog<UIDialogGuildMemberExpulsion>("Guild/UIDialogGuildMemberExpulsion", true, delegate
        {
            m_isClick = false;
        });
        _dialog.ReloadCallback = ReloadCallback;

    }

    private void OnClick_NewMember()
    {
        // These ranking and search handlers do not check or take m_isClick.
        var _dialog = RsGUIManager.ReqDialog<UIDialogGuildInfoRanking>("Guild/UIDialogGuildInfoRanking", true, null);
        _dialog.GuildInfoRankingType = UIDialogGuildInfoRanking.eGuildInfoRankingType.NEWMEMBER;
        // IsMember is true only when the player is neither master nor sub master.
        _dialog.IsMember = !isMaster && !isSubMaster;
    }

    private void OnClick_SearchMember()
    {
        RsGUIManager.ReqDialog("Guild/UIDialogGuildInfoSearchMember", false);
    }

    private void OnClick_PowerRanking()
    {
        var _dialog = RsGUIManager.ReqDialog<UIDialogGuildInfoRanking>("Guild/UIDialogGuildInfoRanking", true, null);
        _dialog.GuildInfoRankingType = UIDialogGuildInfoRanking.eGuildInfoRankingType.POWER;
        _dialog.IsMember = !isMaster && !isSubMaster;
    }
    private void OnClick_BattlePtRanking()
    {
        var _dialog = RsGUIManager.ReqDialog<UIDialogGuildInfoRanking>("Guild/UIDialogGuildInfoRanking", true, null);
        _dialog.GuildInfoRankingType = UIDialogGuildInfoRanking.eGuildInfoRankingType.POINT;
        _dialog.IsMember = !isMaster && !isSubMaster;
    }

    private void OnClick_Retire()
    {
        // Guard plus lock so a second tap cannot start another leave flow while one is running.
        if (m_isClick)
        {
            return;
        }

        m_isClick = true;

        RsUtil.StartCoroutineSafe(this, co_Retire());
    }

    private IEnumerator co_Retire()
    {
        // Reset before the check; CheckTeamResignAPI sets it to false only when the server answers
        // without an error key.
        m_isNoError = true;
        yield return RsUtil.StartCoroutineSafe(this, CheckTeamResignAPI());

        if (m_isNoError == false)
        {
            // Captured by the dialog delegate; the loop below polls them once per frame until the
            // user answers.
            bool _isNext = false;
            bool _isYesNo = false;

            var _dialog = UIDialogMsg.ShowDialog(
                string.Empty,
                "脱退するとギルド無所属となります" +
                "\n役職を設定中の場合、効果が失われます" +
                "\n\n脱退してよろしいですか？",
                UIDialog.CommandType.YesNo,
                delegate (int x)
                {
                    // RsCommandValue.OK confirms; any other value cancels.
                    if (x == RsCommandValue.OK)
                    {
                        _isNext = true;
                        _isYesNo = true;
                    }
                    else
                    {
                        _isNext = true;
                    }
                });
            _dialog.SetButtons("脱退する", "キャンセル");

            while (_isNext == false)
            {
                yield return null;
            }

            if (_isYesNo)
            {
                // Sends the resign request for the current team together with the action history
                // request in one batch.
                List<APIRequestBase> requestList = new List<APIRequestBase>();
                {
                    APIRequestTeamResign _tmp = new APIRequestTeamResign();
                    _tmp.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
                    requestList.Add(_tmp);
                }
                requestList.Add(new APIRequestTeamUserActionHistory());

                // Not yielded: the coroutine ends right after this call, and the outcome is
                // handled only in these callbacks.
                APIAgent.Instance.Access(requestList, delegate (APIResponseTeamResign res)
                {
                    if (res.errorListKey == null)
                    {
                        // result 1 leads to a team info refresh and the success dialog; any other
                        // result releases the click lock.
                        if (res.result == 1)
                        {
                            cbSuccessForRetire();
                        }
                        else
                        {
                            m_isClick = false;
                        }
                    }
                    else
                    {
                        m_isClick = false;
                        LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
                    }
                }, delegate (APIError e)
                {
                    cbErrorForRetire();
                }, true);
            }
            else
            {
                // Cancelling the confirmation releases the click lock.
                m_isClick = false;
            }
        }
        else
        {
            // A failed check ends the flow with no dialog and only releases the click lock.
            m_isClick = false;
        }

        yield break;
    }

    private IEnumerator CheckTeamResignAPI()
    {
        // Registers a handler that marks IsBackMypage and requests the home screen; it is not
        // invoked in this method.
        UISupporter.cb_OkAct = delegate
        {
            masterDataManager.guildWork.IsBackMypage = true;
            UISupporter.ReqScreenMyPage(null);
        };

        APIRequestTeamResign request = new APIRequestTeamResign();
        request.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
        // Same resign request with check set to 1; co_Retire treats a response without
        // errorListKey as permission to show the confirmation.
        request.check = 1;
        yield return APIAgent.Instance.AccessHidden(request, delegate (APIResponseTeamResign res)
        {
            if (res.errorListKey == null)
            {
                m_isNoError = false;
            }
            else
            {
                LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
            }
        }, delegate (APIError e)
        {
        });
        yield break;
    }

    private IEnumerator CheckTeamRemoveAPI()
    {
        // Check request for disbanding; unlike the resign check it sets no teamId and uses Access
        // rather than AccessHidden.
        APIRequestTeamDestroy request = new APIRequestTeamDestroy();
        request.check = 1;
        yield return APIAgent.Instance.Access(request,
            delegate (APIResponseTeamDestroy res)
            {
                if (res.errorListKey == null)
                {
                    m_isNoError = false;
                }
                else
                {
                    LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
                }
            },
            delegate (APIError e)
            {
            });
        yield break;
    }

    /// <summary>
    /// Reloads data, runs the leave checks and shows the first failing message with its OK
    /// callback.
    /// </summary>
    private IEnumerator co_FailureForRetire()
    {
        yield return this.StartCoroutineSafe(this.co_CheckTeamData());
        if (this.m_dialogMsg != string.Empty)
        {
            UIDialogMsg.ShowDialog(string.Empty, this.m_dialogMsg, UIDialog.CommandType.OK, this.m_callback, false, UIScreen.Tag.Impotant);
        }
    }

    /// <summary>
    /// Checks in order: battle state, teamId 0, missing team info, then master role. For example,
    /// with teamId 0 the message says the player is not in a guild and OK returns home; a master
    /// only gets a message, with no callback.
    /// </summary>
    private IEnumerator co_CheckTeamData()
    {
        // StartAutoPlay and FinishAutoPlay bracket the reload and checks; there is no early exit
        // between them.
        UISupporter.Instance.StartAutoPlay();

        yield return this.StartCoroutineSafe(this.ReloadTeamInfo());

        this.m_dialogMsg = string.Empty;
        this.m_callback = null;

        if (this.m_dialogMsg == string.Empty)
        {
            uGuildbattleEntryInfo _entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
            if (_entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS ||
            _entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING)
            {
                this.m_dialogMsg = "ギルドバトルマッチング後に\nギルドを脱退することはできません\n\nギルドバトル終了後に\nもう１度お試しください";
            }
        }

        if (this.m_dialogMsg == string.Empty && masterDataManager.Instance.UserStatus.playerInfo.teamId == 0)
        {
            m_dialogMsg = "ギルドに所属していません\nホーム画面に戻ります";
            m_callback = delegate
            {
                masterDataManager.guildWork.IsBackMypage = true;
                UISupporter.ReqScreenMyPage(null);
            };
        }

        if (this.m_dialogMsg == string.Empty && masterDataManager.Instance.UserTeamInfo == null)
        {
            m_dialogMsg = "ギルドに所属していません\nホーム画面に戻ります";
            m_callback = delegate
            {
                masterDataManager.guildWork.IsBackMypage = true;
                UISupporter.ReqScreenMyPage(null);
            };
        }

        if (m_dialogMsg == string.Empty)
        {
            int _userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
            uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;
            // Also refreshes the role fields, which changes IsMember for ranking dialogs opened
            // later.
            this.isMaster = _userTeamInfo.IsUserGuildMaster(_userId);
            this.isSubMaster = _userTeamInfo.IsUserSubGuildMaster(_userId);

            if (isMaster)
            {
                m_dialogMsg = "ギルドマスターは脱退できません";
            }
        }

        UISupporter.Instance.FinishAutoPlay();

        yield break;
    }

    /// <summary>
    /// After a successful resign the team info is fetched again before the success dialog; on
    /// failure only the click lock is released, while on success it stays set until the screen
    /// changes.
    /// </summary>
    private void cbSuccessForRetire()
    {
        APIRequestTeamInfo request = new APIRequestTeamInfo();

        APIAgent.Instance.Access(request, delegate (uTeamInfo res)
        {
            cbSuccessForTeamInfoListRetire();
        }, delegate (APIError e)
        {
            cbErrorForRetire();
        });
    }

    private void cbErrorForRetire()
    {
        m_isClick = false;
    }

    /// <summary>
    /// Same lock pattern as OnClick_Retire.
    /// </summary>
    private void OnClick_RemoveGuild()
    {
        if (m_isClick)
        {
            return;
        }

        m_isClick = true;
        RsUtil.StartCoroutineSafe(this, co_Remove());
    }

    /// <summary>
    /// Disbanding needs a passing check plus three confirmations in a row; a cancel at any step
    /// releases the click lock.
    /// </summary>
    private IEnumerator co_Remove()
    {
        m_isNoError = true;
        yield return RsUtil.StartCoroutineSafe(this, CheckTeamRemoveAPI());

        if (m_isNoError == false)
        {
            bool _isNext = false;
            bool _isYesNo1 = false;
            bool _isYesNo2 = false;
            bool _isYesNo3 = false;
            var _dialog = UIDialogMsg.ShowDialog(
                string.Empty,
                "ギルドを解散しますと" +
                "\nGPや戦績、ギルドチャットなどの" +
                "\n全ギルドデータが消去されます" +
                "\n\n解散してよろしいですか？",
                UIDialog.CommandType.YesNo,
                delegate (int x)
                {
                    if (x == RsCommandValue.OK)
                    {
                        _isNext = true;
                        _isYesNo1 = true;
                    }
                    else
                    {
                        _isNext = true;
                    }
                });
            _dialog.SetButtons("解散する", "キャンセル");

            while (_isNext == false)
            {
                yield return null;
            }

            if (_isYesNo1)
            {
                // Must be reset before reusing it for the next dialog, or the wait loop would exit
                // at once on the old answer.
                _isNext = false;
                _dialog = UIDialogMsg.ShowDialog(
                    string.Empty,
                    "メンバーにPUSH通知が送信されます" +
                    "\nギルドを解散してよろしいですか？",
                    UIDialog.CommandType.YesNo,
                    delegate (int x)
                    {
                        if (x == RsCommandValue.OK)
                        {
                            _isNext = true;
                            _isYesNo2 = true;
                        }
                        else
                        {
                            _isNext = true;
                        }
                    });
                _dialog.SetButtons("解散する", "キャンセル");

                while (_isNext == false)
                {
                    yield return null;
                }

                if (_isYesNo2)
                {
                    _isNext = false;
                    // Shows values captured in Init, such as 120 GP and "5勝2敗1分", not reloaded
                    // ones.
                    _dialog = UIDialogMsg.ShowDialog(
                        string.Empty,
                        "最後の確認です" +
                        "\nギルドを解散してよろしいですか？" +
                        "\n\n所持GP:" + ownedGP +
                        "\n総合戦績:" + totalStatus,
                        UIDialog.CommandType.YesNo,
                        delegate (int x)
                        {
                            if (x == RsCommandValue.OK)
                            {
                                _isNext = true;
                                _isYesNo3 = true;
                            }
                            else
                            {
                                _isNext = true;
                            }
                        });
                    _dialog.SetButtons("解散する", "キャンセル");

                    while (_isNext == false)
                    {
                        yield return null;
                    }

                    if (_isYesNo3)
                    {
                        // The real disband request, sent with no check flag and not yielded, so
                        // its result only matters in the callbacks.
                        APIRequestTeamDestroy request = new APIRequestTeamDestroy();

                        APIAgent.Instance.Access(request, delegate (APIResponseTeamDestroy res)
                        {
                            if (res.errorListKey == null)
                            {
                                // result 1 refreshes team info and shows the disbanded dialog; any
                                // other result releases the click lock.
                                if (res.result == 1)
                                {
                                    cbSuccessForBreakUp();
                                }
                                else
                                {
                                    m_isClick = false;
                                }
                            }
                            else
                            {
                                LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
                                m_isClick = false;
                            }
                        }, delegate (APIError e)
                        {
                            cbErrorForBreakUp();
                        });
                    }
                    else
                    {
                        m_isClick = false;
                    }
                }
                else
                {
                    m_isClick = false;
                }
            }
            else
            {
                m_isClick = false;
            }
        }
        else
        {
            m_isClick = false;
        }

        yield break;
    }

    /// <summary>
    /// Disband variant of co_CheckTeamData: it only checks the guild battle state and never sets
    /// m_callback.
    /// </summary>
    private IEnumerator co_CheckTeamData2()
    {
        UISupporter.Instance.StartAutoPlay();

        yield return this.StartCoroutineSafe(this.ReloadTeamInfo());

        this.m_dialogMsg = string.Empty;
        this.m_callback = null;

        if (this.m_dialogMsg == string.Empty)
        {
            uGuildbattleEntryInfo _entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
            if (_entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS ||
            _entry.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING)
            {
                this.m_dialogMsg = "ギルドバトルマッチング後に\n解散することはできません\n\nギルドバトル終了後に\nもう一度お試しください";
            }
        }

        UISupporter.Instance.FinishAutoPlay();

        yield break;
    }

    /// <summary>
    /// Reloads data, runs the disband check and shows its message, if any, with m_callback, which
    /// co_CheckTeamData2 leaves null.
    /// </summary>
    private IEnumerator co_FailureForRemove()
    {
        yield return this.StartCoroutineSafe(this.co_CheckTeamData2());
        if (this.m_dialogMsg != string.Empty)
        {
            UIDialogMsg.ShowDialog(string.Empty, this.m_dialogMsg, UIDialog.CommandType.OK, this.m_callback, false, UIScreen.Tag.Impotant);
        }
    }

    /// <summary>
    /// Mirrors cbSuccessForRetire: the team info refresh must succeed before the success dialog,
    /// and failure releases the click lock.
    /// </summary>
    private void cbSuccessForBreakUp()
    {
        APIRequestTeamInfo request = new APIRequestTeamInfo();

        APIAgent.Instance.Access(request, delegate (uTeamInfo res)
        {
            cbSuccessForTeamInfoListBreak();
        }, delegate (APIError e)
        {
            cbErrorForBreakUp();
        });
    }

    private void cbErrorForBreakUp()
    {
        m_isClick = false;
    }

    /// <summary>
    /// OK marks IsBackMypage and requests the home screen, because the guild no longer exists.
    /// </summary>
    private void cbSuccessForTeamInfoListBreak()
    {
        UIDialogMsg.ShowDialog(string.Empty, "解散しました", UIDialog.CommandType.OK, delegate
        {
            masterDataManager.guildWork.IsBackMypage = true;
            UISupporter.ReqScreenMyPage(null);
        });
    }

    /// <summary>
    /// Same return-home step as after disbanding, since the player is no longer in the guild.
    /// </summary>
    private void cbSuccessForTeamInfoListRetire()
    {
        UIDialogMsg.ShowDialog(string.Empty, "脱退しました", UIDialog.CommandType.OK, delegate
        {
            masterDataManager.guildWork.IsBackMypage = true;
            UISupporter.ReqScreenMyPage(null);
        });
    }

    private void OnClick_Apply()
    {
        UIDialogGuildApply _dialog = RsGUIManager.ReqDialog<UIDialogGuildApply>("Guild/UIDialogGuildApply", true, null);
        // SetApplyCnt receives the count from the apply dialog when it closes, keeping the label
        // and badge current.
        _dialog.OnCloseCallback = SetApplyCnt;
        _dialog.ReloadCallback = ReloadCallback;
    }

    private void OnClick_Scout()
    {
        UIDialogGuildScout _dialog = RsGUIManager.ReqDialog<UIDialogGuildScout>("Guild/UIDialogGuildScout", true, null);
        _dialog.OnCloseCallback = SetScoutCnt;
    }

    /// <summary>
    /// Unlike Init, this turns the badge on for any positive count whatever the player's role; for
    /// example, 3 shows "3人" with the badge and 0 hides it.
    /// </summary>
    private void SetApplyCnt(int _v)
    {
        labelApplyMember.text = string.Format("{0}人", _v);
        if (_v > 0)
        {
            badgeNotice.gameObject.SetActive(true);
        }
        else
        {
            badgeNotice.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Updates only the scout count label; scouting has no badge.
    /// </summary>
    private void SetScoutCnt(int _v)
    {
        labelScoutMember.text = string.Format("{0}人", _v);
    }
}
