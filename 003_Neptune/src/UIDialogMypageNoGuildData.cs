/*
 * Runs the my-page panel shown to a player who is not in a guild. Init sends one batched request
 * (recommended teams page 1, join-request info, first-action type 5). From the results it fills
 * the guild summary views, shows a "join request pending" banner and sets the header banner. It
 * then waits a frame before putting the canvases in place. Toggle_NoahBtn tracks which of
 * root1_canvas and root2_canvas is showing, and OnClick_CallNoah cross-fades between them.
 * m_joinRequestTeamId is shared by ReloadApplying, which refreshes the pending request after
 * sub-dialogs close, and OnClick_ApplyingGuildProf.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chopin;
using chopin;
using UnityEngine;

public class UIDialogMypageNoGuildData : UIDialog
{
    [SerializeField] private UICanvasWidgetBase canvas;
    [SerializeField] private UICanvasWidgetBase canvas2;
    [SerializeField] private UICanvasWidgetBase root1_canvas;
    [SerializeField] private UICanvasWidgetBase root2_canvas;

    [SerializeField] private UICompositeToggle Toggle_Header;

    [SerializeField] private GameObject Go_Banner;
    [SerializeField] private GameObject Go_Appling;
    [SerializeField] private UILabel Label_Appling;
    [SerializeField] private UILabel Label_Appling_Effect;
    [SerializeField] private UICompositeToggle Toggle_NoahBtn;
    [SerializeField] private UICompositeToggle Toggle_RecommendList;
    /// <summary>
    /// Set through SetGotoGuildAction and invoked by OnClick_GuildInfo; while it is null, that
    /// click does nothing.
    /// </summary>
    private Action m_GotoGuildAction;
    /// <summary>
    /// Its length caps how many recommended teams are shown; teams beyond it in the response are
    /// ignored.
    /// </summary>
    public List<UIViewGuildCommonSummary> viewGuildSummaryList;
    /// <summary>
    /// 0 means no pending join request is known, and OnClick_ApplyingGuildProf then does nothing.
    /// </summary>
    private int m_joinRequestTeamId = 0;

    public UIDialogMypageNoGuildData()
    {
    }

    public void SetGotoGuildAction(Action act)
    {
        this.m_GotoGuildAction = act;
    }

    protected override IEnumerator Init()
    {
        List<APIRequestBase> requestList = new List<APIRequestBase>();
        requestList.Add(new APIRequestTeamRecommendList()
        {
            page = 1,
        });
        requestList.Add(new APIRequestTeamJoinRequestInfo());
        requestList.Add(new APIRequestUserFirstAction() { actionType = 5 });

        // The three requests go in one Access call. The callback gets the recruit list as res and
        // reads the join-request and first-action results from masterDataManager. Init yields on
        // the value Access returns before the canvas setup below.
        yield return APIAgent.Instance.Access<uTeamRecruitList>(requestList, (res) =>
        {
            if (res.teamRecruitList.Count < 1)
            {
                this.Toggle_RecommendList.booleanValue = false;
            }
            else
            {
                this.Toggle_RecommendList.booleanValue = true;
            }

            LogHelper.Log("=========recommend result: " + res.teamRecruitList.Count);
            // Example: three views and two teams. Views 0 and 1 get the team data and a click
            // handler that carries each team's id. View 2 has its collider disabled and shows the
            // empty state through NothingGuildDataInfo.
            for (int i = 0; i < viewGuildSummaryList.Count; i++)
            {
                if (res.teamRecruitList.Count > i)
                {
                    viewGuildSummaryList[i].TeamRecruitData = res.teamRecruitList[i];
                    // The handler is bound by the method name "OnClick_GuildProf" with teamId as
                    // its argument, so renaming that method breaks the binding.
                    EventDelegate.Add(viewGuildSummaryList[i].GetComponent<UIButtonTween>().CallbackOnClick,
                        new EventDelegate(this, "OnClick_GuildProf", res.teamRecruitList[i].teamId));
                }
                else
                {
                    viewGuildSummaryList[i].GetComponent<BoxCollider>().enabled = false;
                    viewGuildSummaryList[i].NothingGuildDataInfo();
                }
            }

            if (masterDataManager.Instance.UserTeamJoinRequestInfo != null
                && masterDataManager.Instance.UserTeamJoinRequestInfo.joinRequest != null)
            {
                // A join request with an empty team name counts as no pending request here, and
                // m_joinRequestTeamId is left unchanged.
                if (string.IsNullOrEmpty(masterDataManager.Instance.UserTeamJoinRequestInfo.joinRequest.teamName))
                {
                    if (this.Go_Appling != null)
                    {
                        this.Go_Appling.SetActive(false);
                    }
                }
                else
                {
                    if (this.Label_Appling != null)
                    {
                        this.Label_Appling.text = masterDataManager.Instance.UserTeamJoinRequestInfo.joinRequest.teamName + "へ\n" + "加入申請中";
                    }
                    if (this.Label_Appling_Effect != null)
                    {
                        this.Label_Appling_Effect.text = masterDataManager.Instance.UserTeamJoinRequestInfo.joinRequest.teamName + "へ\n" + "加入申請中";
                    }
                    if (this.Go_Appling != null)
                    {
                        this.Go_Appling.SetActive(true);
                    }
                    m_joinRequestTeamId = masterDataManager.Instance.UserTeamJoinRequestInfo.joinRequest.teamId;
                }
            }
            else
            {
                if (this.Go_Appling != null)
                {
                    this.Go_Appling.SetActive(false);
                }
            }

            // When IS_AU is true the banner is always hidden and Toggle_Header is left unchanged.
            // Otherwise, if first-action data exists, a result of 0 turns both the header toggle
            // and the banner on.
            if (masterDataManager.Instance.IS_AU == true)
            {
                if (this.Go_Banner != null)
                {
                    this.Go_Banner.SetActive(false);
                }
            }
            else if (masterDataManager.Instance.UserFirstAction != null)
            {
                bool active = (masterDataManager.Instance.UserFirstAction.result == 0);
                if (this.Toggle_Header != null)
                {
                    this.Toggle_Header.booleanValue = active;
                }
                if (this.Go_Banner != null)
                {
                    this.Go_Banner.SetActive(active);
                }
            }
        }, (e) =>
        {

        });

        // ギルドボタン初期状態設定
        if (this.Toggle_NoahBtn != null)
        {
            // true stands for root1 showing, which matches the canvas state set at the end of
            // Init.
            this.Toggle_NoahBtn.booleanValue = true;
        }

        yield return null;
        // Yieldしないと、子要素の位置計算に誤差が出るのでここでCanvasInを呼ぶ
        this.canvas.CanvasIn();
        this.canvas2.CanvasIn();
        this.root1_canvas.CanvasIn();
        // root2 starts hidden and only appears through StartChangeAnim1.
        this.root2_canvas.CanvasOut();
    }

    protected override void OnShown()
    {
        // The intro fade starts once the dialog is shown, after Init has placed the canvases.
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    private IEnumerator StartInitAnim()
    {
        // canvas fades in alongside root1; canvas2 starts only after root1's fade has finished.
        RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
        yield return RsUtil.StartCoroutineSafe(this, this.root1_canvas.FadeIn());
        RsUtil.StartCoroutineSafe(this, this.canvas2.FadeIn());
    }

    /// <summary>
    /// Repeats the join-request display logic from Init with a hidden request. Unlike Init, it
    /// resets m_joinRequestTeamId to 0 when there is no request.
    /// </summary>
    private void ReloadApplying()
    {
        APIRequestTeamJoinRequestInfo request = new APIRequestTeamJoinRequestInfo();
        APIAgent.Instance.AccessHidden<uTeamJoinRequestInfo>(request, (res) =>
        {
            if (masterDataManager.Instance.UserTeamJoinRequestInfo != null
                && masterDataManager.Instance.UserTeamJoinRequestInfo.joinRequest != null)
            {
                if (string.IsNullOrEmpty(masterDataManager.Instance.UserTeamJoinRequestInfo.joinRequest.teamName))
                {
                    if (this.Go_Appling != null)
                    {
                        this.Go_Appling.SetActive(false);
                    }
                }
                else
                {
                    if (this.Label_Appling != null)
                    {
                        this.Label_Appling.text = masterDataManager.Instance.UserTeamJoinRequestInfo.joinRequest.teamName + "へ\n" + "加入申請中";
                    }
                    if (this.Label_Appling_Effect != null)
                    {
                        this.Label_Appling_Effect.text = masterDataManager.Instance.UserTeamJoinRequestInfo.joinRequest.teamName + "へ\n" + "加入申請中";
                    }
                    if (this.Go_Appling != null)
                    {
                        this.Go_Appling.SetActive(true);
                    }
                    this.m_joinRequestTeamId = masterDataManager.Instance.UserTeamJoinRequestInfo.joinRequest.teamId;
                }
            }
            else
            {
                this.m_joinRequestTeamId = 0;
                if (this.Go_Appling != null)
                {
                    this.Go_Appling.SetActive(false);
                }
            }
        }, (e) =>
        {

        });
    }

    public void OnClick_GuildInfo()
    {
        if (this.m_GotoGuildAction != null)
        {
            this.m_GotoGuildAction();
        }
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    private void OnClick_RecommendGuildAll()
    {
        masterDataManager.guildWork.isRecommendSearch = true;
        // Marks the search as a recommended-team search before opening the results; the close
        // callback refreshes the pending-request display.
        RsGUIManager.ReqDialog("Guild/UIDialogGuildSearchResult", true, (x) =>
        {
            this.ReloadApplying();
        });
    }

    private void OnClick_CreateGuild()
    {
        var dialog = RsGUIManager.ReqDialog<UIDialogGuildMake>("Guild/UIDialogGuildMake", true);
        // FinishGuildMake is passed to the make dialog as its callback.
        dialog.Boot(false, FinishGuildMake);
    }

    /// <summary>
    /// Requests team info for the player's own user id and moves to the guild top screen only on
    /// success; on failure the panel stays.
    /// </summary>
    private void FinishGuildMake()
    {
        bool connectResult = false;
        APIRequestTeamInfo request = new APIRequestTeamInfo();
        request.userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        APIAgent.Instance.Access<uTeamInfo>(request, (res) =>
        {
            RsGUIManager.ReqScreen("Guild/UIScreenGuildTop", true);
        }, (e) =>
        {
            connectResult = false;
        });
    }

    private void OnClick_SearchGuild()
    {
        RsGUIManager.ReqDialog("Guild/UIDialogGuildInfoSearchGuild", true, (x) =>
        {
            this.ReloadApplying();
        });
    }

    private void OnClick_ScoutGuild()
    {
        // Points the scout dialog at the player's own user id through the shared guild work data.
        masterDataManager.guildWork.TargetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        RsGUIManager.ReqDialog("Guild/UIDialogGuildInfoScoutEdit", true);
    }

    private void OnClick_ApplyingGuildProf()
    {
        // Runs only with a known pending request. GuildData is dereferenced here, so it must
        // already exist in guildWork.
        if (this.m_joinRequestTeamId != 0)
        {
            masterDataManager.guildWork.GuildData.teamId = this.m_joinRequestTeamId;
            RsGUIManager.ReqDialog("Guild/UIDialogGuildProfile", true, (x) =>
            {
                this.ReloadApplying();
            });
        }
    }

    private void OnClick_GuildProf(int _teamId)
    {
        // Opens the profile of a recommended team; unlike OnClick_ApplyingGuildProf, closing it
        // does not reload the pending-request display.
        masterDataManager.guildWork.GuildData.teamId = _teamId;
        RsGUIManager.ReqDialog("Guild/UIDialogGuildProfile", true);
    }

    private void OnClick_GuildBattleReward()
    {
        UIDialogWebView.ShowDialog("ギルドバトル報酬", "simpleView/Index?page=GuildBattleReward&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }

    private void OnClick_HowToPlay()
    {
        UIDialogWebView.ShowDialog("ギルドバトルとは", "simpleView/Index?page=WhatsGuildBattle&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }

    private void OnClick_HowToGuild()
    {
        UIDialogWebView.ShowDialog("ギルドとは", "simpleView/Index?page=WhatsGuild&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }

    private void OnClick_CallNoah()
    {
        // true means root1 is showing, so StartChangeAnim1 swaps to root2 and StartChangeAnim2
        // swaps back.
        if (this.Toggle_NoahBtn.booleanValue == true)
        {
            //ギルドボタンの表示・非表示指示
            RsUtil.StartCoroutineSafe(this, this.StartChangeAnim1());
        }
        else
        {
            RsUtil.StartCoroutineSafe(this, this.StartChangeAnim2());
        }
    }

    private IEnumerator StartChangeAnim1()
    {
        // StartAutoPlay and FinishAutoPlay bracket the whole swap. root1 fades out and is removed,
        // the toggle flips to false, and root2 is added and faded in.
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        yield return RsUtil.StartCoroutineSafe(this, this.root1_canvas.FadeOut(false, false));
        this.root1_canvas.CanvasOut();

        if (this.Toggle_NoahBtn != null)
        {
            this.Toggle_NoahBtn.booleanValue = false;
        }
        this.root2_canvas.CanvasIn();
        yield return RsUtil.StartCoroutineSafe(this, this.root2_canvas.FadeIn());
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }

    IEnumerator StartChangeAnim2()
    {
        // The mirror of StartChangeAnim1: root2 fades out and is removed, the toggle returns to
        // true, and root1 is added and faded in.
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        yield return RsUtil.StartCoroutineSafe(this, this.root2_canvas.FadeOut(false, false));
        this.root2_canvas.CanvasOut();

        if (this.Toggle_NoahBtn != null)
        {
            this.Toggle_NoahBtn.booleanValue = true;
        }
        this.root1_canvas.CanvasIn();
        yield return RsUtil.StartCoroutineSafe(this, this.root1_canvas.FadeIn());
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }

    private void OnClick_GuildJoinScary()
    {
        UIDialogWebView.ShowDialog("ノアが解決", "simpleView/Index?page=NoahInfoGuildJoinScary&isWebViewLaunch=1",
            UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }

    private void OnClick_GuildLaunch()
    {
        UIDialogWebView.ShowDialog("ノアが解決", "simpleView/Index?page=NoahInfoGuildLaunch&isWebViewLaunch=1",
            UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }
}
