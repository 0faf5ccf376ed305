/*
 * Acts as the hub dialog for guild information, opening search, create, scout and profile dialogs
 * or web help pages depending on the player's guild role. Init loads the talk data and works out
 * the role from the cached team info, setting the advice toggle to match. It then sends one
 * batched request for the active guild total and a server constant, and waits for both to answer
 * before waiting for the navigator character's skeleton to load. The role stored in myGuildStatus
 * and the open-member flag then decide what each click handler does. The advice button starts or
 * stops a talk scene that uses that character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using TMPro;
using WebAPICommon;


public class UIDialogGuildInformationTop : UIDialog
{
    /// <summary>
    /// Player's role in a guild; Init sets it once, and the click handlers branch on it, so while
    /// it is still NONE the search-member and create-guild handlers do nothing.
    /// </summary>
    private enum eMyGuildStatus
    {
        NONE = 0,
        GUILD_MEMBER,       // メンバー
        GUILD_MASTER,       // マスター
        GUILD_SUBMASTER,    // サブマスター
        NO_GUILD,           // ギルド未加入
    };


    /** 一覧切り替え列挙 */
    [SerializeField]
    UICompositeToggle cToggleSubTitleName = null;

    [SerializeField]
    UILabel labelSubTitleGuildName;

    [SerializeField]
    UISprite spriteTitleArrow;

    [SerializeField]
    UICompositeToggle cToggleScoutButton = null;

    [SerializeField]
    UILabel labelScoutStatus = null;

    [SerializeField]
    UICompositeToggle cToggleScoutHasFlg = null;

    [SerializeField]
    UICompositeToggle cToggleMemberWantedButton = null;

    [SerializeField]
    UILabel labelWantedStatus = null;

    [SerializeField]
    UICompositeToggle cToggleMemberHasFlg = null;

    [SerializeField]
    UIButtonTween buttonScoutFromGuild = null;

    [SerializeField]
    UITexture textureCreateGuild = null;

    [SerializeField]
    UITexture textureSearchGuild = null;

    [SerializeField]
    UITexture textureSearchMember = null;

    //ギルド申請オブジェクト
    [SerializeField]
    UIBadge BadgeReqGuild = null;

    [SerializeField]
    TextMeshPro tmTotalGuildNum = null;


    /// <summary>
    /// Invoked after the base back-button handling; leaving it null is allowed.
    /// </summary>
    public Action Callback;

    Boolean connectFin = false;

    /// <summary>
    /// Values written to Toggle_AdviceBtn.indexValue in Init: MASTER for a master or sub-master,
    /// NONE for a plain member, and MEMBER for a player with no guild.
    /// </summary>
    public enum TOGGLE_INDEX_ADVICE
    {
        NONE = 0,
        MASTER,
        MEMBER
    }

    //連携先誘いかた未登録判定用
    private bool m_isOpenMember = false;

    private eMyGuildStatus myGuildStatus = eMyGuildStatus.NONE;

    // 会話データ関連
    [SerializeField, Header("Talk")]
    private UIToggleGroup toggleGroupAdvice = null;
    [SerializeField]
    private GameObject TalkHideObj = null;
    [SerializeField]
    private GameObject TalkShowObj = null;
    [SerializeField]
    private GameObject SkipButton = null;
    [SerializeField]
    private float talkMoveTime = 0.3f;
    [SerializeField]
    private float talkMoveX = -150.0f;
    [SerializeField]
    private UIPartsTalkCharaEx NaviChara = null;
    [SerializeField]
    private GameObject TalkStartObj = null;
    // 人数見るアニメーション
    [SerializeField]
    private UITransition transitionGuildNum = null;

    // 誘われたら参加ダイアログのプロフをセットするためにレスポンスを保持
    private uTeamUserRecruitData recruitData = null;

    // 演出関連
    [SerializeField]
    private UITransition transitionFadeInBG = null;
    [SerializeField]
    private UITransition transitionGuildLogo = null;
    [SerializeField]
    private UIPanel panelTransition = null;


    [SerializeField]
    UICompositeToggle Toggle_ChangeBtn = null;
    [SerializeField]
    UICompositeToggle Toggle_Title = null;

    [SerializeField]
    UICompositeToggle Toggle_AdviceBtn = null;

    /// <summary>
    /// Whether the advice talk panel is showing; Init clears it and OnClick_Advice flips it.
    /// </summary>
    private bool m_isNoahAdvice = false;

    protected override IEnumerator Init()
    {
        m_isNoahAdvice = false;

        // The talk master loads before anything else so that OnClick_Advice can later start talks
        // from this event id.
        yield return RsUtil.StartCoroutineSafe(this, TalkManager.Instance.LoadTalkMasterAsync("evt_talk_guild_information_001", null));

        int accessNum = 0;
        int accessCompletionNum = 0;


        //自分の立場
        if (masterDataManager.Instance.UserTeamInfo != null && masterDataManager.Instance.UserTeamInfo.teamData != null)
        {
            int userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
            uTeamInfo userInfo = masterDataManager.Instance.UserTeamInfo;
            if (userInfo.IsUserGuildMaster(userId) == true)
            {
                myGuildStatus = eMyGuildStatus.GUILD_MASTER;
                if (Toggle_AdviceBtn != null) Toggle_AdviceBtn.indexValue = (int)TOGGLE_INDEX_ADVICE.MASTER;
            }
            else if (userInfo.IsUserSubGuildMaster(userId) == true)
            {
                myGuildStatus = eMyGuildStatus.GUILD_SUBMASTER;
                if (Toggle_AdviceBtn != null) Toggle_AdviceBtn.indexValue = (int)TOGGLE_INDEX_ADVICE.MASTER;
            }
            else
            {
                myGuildStatus = eMyGuildStatus.GUILD_MEMBER;
                if (Toggle_AdviceBtn != null) Toggle_AdviceBtn.indexValue = (int)TOGGLE_INDEX_ADVICE.NONE;
            }
        }
        else
        {
            myGuildStatus = eMyGuildStatus.NO_GUILD;
            if (Toggle_AdviceBtn != null) Toggle_AdviceBtn.indexValue = (int)TOGGLE_INDEX_ADVICE.MEMBER;
        }

        // Both flags are set only inside the Access callbacks; the loop below polls isApi once per
        // frame.
        bool isApi = false;
        bool isError = false;


        // Both requests go in one list so a single Access call sends them. Their results are read
        // afterwards from masterDataManager rather than from the callback argument.
        List<APIRequestBase> apilist = new List<APIRequestBase>();



        // ギルド総数
        APIRequestTeamTotalNum api = new APIRequestTeamTotalNum();
        apilist.Add(api);

        // ギルドメンバー検索オープン仕様区分
        APIRequestDatabaseUnityConstList constListRequest = new APIRequestDatabaseUnityConstList();
        constListRequest.unityKeyList = new List<string>();
        constListRequest.unityKeyList.Add("guildInfoSearchMemberOpenMember");
        apilist.Add(constListRequest);

        APIAgent.Instance.Access<uTeamActiveCount>(apilist,
            (_result) =>
            {
                // The count comes from the TeamTotalNum cache that the request fills, not from
                // _result.
                tmTotalGuildNum.text = string.Format("{0}", masterDataManager.Instance.TeamTotalNum.activeNum);

                isApi = true;
            },
            (err) =>
            {
                isApi = true;
                isError = true;
            });


        // Loops until one of the two callbacks has run.
        while (!isApi)
            yield return null;

        // On error, Init stops here, so the open-member flag stays at its last value and the
        // skeleton wait is skipped.
        if (isError)
        {
            InitFailed();
            yield break;
        }

        // Cleared before parsing. For example, a unityValue of "1" gives true, while "0", "2", an
        // unparsable string or a null response all give false.
        m_isOpenMember = false;

        uDataBaseUnityConstData response = masterDataManager.Instance.DataBaseUnityConst.guildInfoSearchMemberOpenMember;

        if (response != null)
        {
            int openValue = 0;
            if (int.TryParse(response.unityValue, out openValue) == true)
            {
                m_isOpenMember = openValue == 1;
            }
        }

        // The navigator character must be loaded before the dialog finishes Init, because
        // OnClick_Advice registers it with the talk manager. One more frame is yielded afterwards.
        while (!NaviChara.IsSkeletonLoaded)
        {
            yield return null;
        }
        yield return null;
    }

    protected override void OnShown()
    {
        base.OnShown();
    }

    protected override void OnHideNextShownBefore()
    {
        base.OnHideNextShownBefore();

        // Destroys the talk when another dialog takes over, so the talk window does not stay over
        // it.
        TalkManager.Instance.DestroyTalk();
    }



    /** 戻る時の設定　オーバーライドして使ってください */
    public override void OnClick_BackButton()
    {
        // The base back handling runs first, then the optional caller hook.
        base.OnClick_BackButton();

        if (Callback != null)
        {
            Callback();
        }
    }


    //------------------------
    //各ダイアログ表示用
    //------------------------

    //おすすめギルド検索
    private void OnClick_RecommendGuild()
    {
        // The shared guildWork flag and IsNewGuild are set in opposite pairs: a recommended search
        // sets true and false, and a new-guild search sets false and true.
        masterDataManager.guildWork.isRecommendSearch = true;
        UIDialogGuildSearchResult dialog =  RsGUIManager.ReqDialog<UIDialogGuildSearchResult>(
            "Guild/UIDialogGuildSearchResult"
            , true
            , null
            );
        dialog.IsNewGuild = false;
    }

    //新設ギルド検索
    private void OnClick_NewGuild()
    {
        masterDataManager.guildWork.isRecommendSearch = false;
        UIDialogGuildSearchResult dialog =  RsGUIManager.ReqDialog<UIDialogGuildSearchResult>(
            "Guild/UIDialogGuildSearchResult"
            , true
            , null
            );
        dialog.IsNewGuild = true;
    }

    //ギルド探す
    private void OnClick_SearchGuild()
    {
        RsGUIManager.ReqDialog(
            "Guild/UIDialogGuildInfoSearchGuild"
            , true
            , null);
    }

    //メンバー探す
    private void OnClick_SearchMember()
    {
        // Players with no guild get a message. Plain members open the popup with IsMember set only
        // when m_isOpenMember is true, and otherwise get a message. Masters and sub-masters open
        // the popup without setting IsMember.
        switch (myGuildStatus)
        {
            case eMyGuildStatus.NO_GUILD:
                UIDialogMsg.ShowDialog(string.Empty, "ギルドに所属していない方は\nギルドメンバーを探せません", UIDialog.CommandType.OK, (int x) => { });
                break;

            case eMyGuildStatus.GUILD_MEMBER:
                if (m_isOpenMember == false)
                {
                    UIDialogMsg.ShowDialog(string.Empty, "ギルド管理権限がない場合\nギルドメンバーを探せません", UIDialog.CommandType.OK, (int x) => { });
                }
                else
                {
                    UIDialogGuildInfoSearchMemberPopup popup = RsGUIManager.ReqDialog<UIDialogGuildInfoSearchMemberPopup>(
                        "Guild/UIDialogGuildInfoSearchMemberPopup"
                        , true
                        , null
                        );

                    popup.IsMember = true;
                }
                break;

            case eMyGuildStatus.GUILD_MASTER:
            case eMyGuildStatus.GUILD_SUBMASTER:
                UIDialogGuildInfoSearchMemberPopup searchPopup = RsGUIManager.ReqDialog<UIDialogGuildInfoSearchMemberPopup>(
                    "Guild/UIDialogGuildInfoSearchMemberPopup"
                    , true
                    , null
                    );
                break;
        }
    }

    //ギルド立ち上げ
    private void OnClick_CreateGuild()
    {
        // Only a player with no guild can open the creation dialog. FinishGuildMake is passed as
        // its completion callback, and every other role gets a message.
        switch (myGuildStatus)
        {
            case eMyGuildStatus.NO_GUILD:
                UIDialogGuildMake popup = RsGUIManager.ReqDialog<UIDialogGuildMake>("Guild/UIDialogGuildMake");
                popup.Boot(false, FinishGuildMake);
                break;

            case eMyGuildStatus.GUILD_MEMBER:
            case eMyGuildStatus.GUILD_MASTER:
            case eMyGuildStatus.GUILD_SUBMASTER:
                string message = "所属しているギルドがあるため\nギルドを立ち上げられません\n\n※ギルドを立ち上げるには今のギルドを\n脱退する必要があります";
                UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, (int x) => { });
                break;
        }
    }

    // ギルド作成完了後処理
    private void FinishGuildMake()
    {
        // After creation, refetches the player's team info. On success it switches to the guild
        // top screen; on error nothing more happens.
        bool connectResult = false;

        APIRequestTeamInfo api = new APIRequestTeamInfo();
        api.userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        APIAgent.Instance.Access<uTeamInfo>(
            api
            , (res) =>
            {
                RsGUIManager.ReqScreen("Guild/UIScreenGuildTop");
            }
            , (e) =>
            {
                connectResult = false;
            });
    }

    //スカウト依頼
    private void OnClick_ScoutButton(UICompositeToggle _v)
    {
        // The scout edit dialog is opened with the shared target id set to the player's own id.
        masterDataManager.guildWork.TargetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        RsGUIManager.ReqDialog("Guild/UIDialogGuildInfoScoutEdit"
            , true
            , null);
    }

    //スカウトのリスト表示
    private void OnClick_ScoutListButton()
    {
        RsGUIManager.ReqDialog(
            "Other/UIDialogProfileSolicitingFromGuild"
            , true
            , null
            );
    }

    //説明
    private void OnClick_Help()
    {
        // The help page is given as a relative path that the web view dialog opens.
        UIDialogWebView.ShowDialog("ギルド案内所"
            , "help/HelpView/?helpId=6&isWebViewLaunch=1&id=section24"
            , UIDialog.CommandType.OK
            , null
            , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
            , false
            );
    }

    private void OnClick_Advice()
    {
        // The flag flips first, and the hide and show objects and both toggles then mirror its new
        // value.
        m_isNoahAdvice = !m_isNoahAdvice;
        if(TalkHideObj != null)
        {
            TalkHideObj.SetActive(!m_isNoahAdvice);
        }
        if(TalkShowObj != null)
        {
            TalkShowObj.SetActive(m_isNoahAdvice);
        }
        if (Toggle_ChangeBtn != null)
            Toggle_ChangeBtn.booleanValue = m_isNoahAdvice;
        if (Toggle_Title != null)
            Toggle_Title.booleanValue = m_isNoahAdvice;
        if (m_isNoahAdvice == true)
        {
            // Range with int bounds excludes the upper bound, so randomNum is 0 to 3 and the talk
            // id is one of INIT_1 to INIT_4.
            int randomNum = UnityEngine.Random.Range(0, 4);

            string startTalkId = "INIT_" + (randomNum + 1);

            // Any running talk is reset and closed before the event, character and window type are
            // configured. Collisions are disabled and the depth is adjusted only after StartTalk.
            TalkManager.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
            TalkManager.Instance.CloseTalk();
            TalkManager.Instance.SetEventData(gameObject.transform, "evt_talk_guild_information_001");
            TalkManager.Instance.AddTalkCharaEx(NaviChara, "NOAH");
            TalkManager.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);
            TalkManager.Instance.StartTalk(startTalkId, (int x) => { }
                , TalkCommand.POSITION.GUILD_INFO
                , TalkManager.REMAIN_TYPE.NO_COLLIDER_EX);
            TalkManager.Instance.DisableAllColisiton();
            TalkManager.Instance.SetDepthFromGuildInformation();
        }
        else
        {
            // Turning advice off closes the talk through ResetCloseTalk.
            TalkManager.Instance.ResetCloseTalk();
        }
    }
    private void OnClick_TalkAdviceEnd()
    {
        // Closes the talk with the RESET remain type and restores the hidden and shown objects. It
        // does not touch m_isNoahAdvice or the two toggles.
        TalkManager.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
        TalkManager.Instance.CloseTalk();
        if (TalkHideObj != null)
        {
            TalkHideObj.SetActive(true);
        }
        if (TalkShowObj != null)
        {
            TalkShowObj.SetActive(false);
        }
    }

    //コイン園へ
    private void OnClick_CoinPark()
    {
        RsGUIManager.ReqDialog(
            "Town/UIDialogToWaGuildCoin"
            , true
            , null);
    }

    //ギルド入会は怖くない
    private void OnClick_GuildJoinScary()
    {
        // These help handlers share the title, command type and parts type, and differ only in the
        // page query parameter.
        UIDialogWebView.ShowDialog("ノアが解決"
            , "simpleView/Index?page=NoahInfoGuildJoinScary&isWebViewLaunch=1"
            , UIDialog.CommandType.OK
            , null
            , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
            , false
            );
    }

    //退会の方法について
    private void OnClick_Withdrawal()
    {
        UIDialogWebView.ShowDialog("ノアが解決"
            , "simpleView/Index?page=NoahInfoWithdrawal&isWebViewLaunch=1"
            , UIDialog.CommandType.OK
            , null
            , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
            , false
            );
    }

    //プレイヤーからギルドを立ち上げるには
    private void OnClick_GuildLaunch()
    {
        UIDialogWebView.ShowDialog("ノアが解決"
            , "simpleView/Index?page=NoahInfoGuildLaunch&isWebViewLaunch=1"
            , UIDialog.CommandType.OK
            , null
            , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
            , false
            );
    }

    //ギルドにスカウトされても異ギルドに入らない
    private void OnClick_DifferentJoinGuild()
    {
        UIDialogWebView.ShowDialog("ノアが解決"
            , "simpleView/Index?page=NoahInfoDifferentJoinGuild&isWebViewLaunch=1"
            , UIDialog.CommandType.OK
            , null
            , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
            , false
            );
    }

    //ギルド異動依頼(スカウト)について
    private void OnClick_ScoutGuildTransfers()
    {
        UIDialogWebView.ShowDialog("ノアが解決"
            , "simpleView/Index?page=NoahInfoScoutGuildTransfers&isWebViewLaunch=1"
            , UIDialog.CommandType.OK
            , null
            , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
            , false
            );
    }

    //ギルド入りのプレイヤーから退会する方法
    private void OnClick_WithdrawalMethod()
    {
        UIDialogWebView.ShowDialog("ノアが解決"
            , "simpleView/Index?page=NoahInfoWithdrawalMethod&isWebViewLaunch=1"
            , UIDialog.CommandType.OK
            , null
            , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
            , false
            );
    }

    //自ギルドを立ち上げるには
    private void OnClick_SelfGuildLaunch()
    {
        UIDialogWebView.ShowDialog("ノアが解決"
            , "simpleView/Index?page=NoahInfoSelfGuildLaunch&isWebViewLaunch=1"
            , UIDialog.CommandType.OK
            , null
            , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
            , false
            );
    }

    //ギルドメンバーが活動していない
    private void OnClick_NoahInfoMemberInactive()
    {
        UIDialogWebView.ShowDialog("ノアが解決"
            , "simpleView/Index?page=NoahInfoMemberInactive&isWebViewLaunch=1"
            , UIDialog.CommandType.OK
            , null
            , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
            , false
            );
    }

    //メンバーが働きすぎだから休ませたい
    private void OnClick_MemberWorkHard()
    {
        UIDialogWebView.ShowDialog("ノアが解決"
            , "simpleView/Index?page=NoahInfoMemberWorkHard&isWebViewLaunch=1"
            , UIDialog.CommandType.OK
            , null
            , UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
            , false
            );
    }

    //所属ギルドにより異動
    private void OnClickToGuild()
    {
        // 申請中
        if (masterDataManager.Instance.UserStatus.playerInfo.requestingTeamId > 0)
        {
            // A pending application, meaning a requestingTeamId above 0, takes priority, so its
            // team's profile is shown. Otherwise the current team is used, which needs
            // UserTeamInfo.teamData to be non-null.
            masterDataManager.guildWork.GuildData.teamId = masterDataManager.Instance.UserStatus.playerInfo.requestingTeamId;
        }
        else
        {
            masterDataManager.guildWork.GuildData.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
        }
        // The shared guildWork state is set before the profile dialog is requested.
        masterDataManager.guildWork.IsVisitLeave = true;

        RsGUIManager.ReqDialog("Guild/UIDialogGuildProfile", true, null);
    }
}
