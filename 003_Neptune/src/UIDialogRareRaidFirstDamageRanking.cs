/*
 * Shows a rare raid ranking dialog that works in one of three modes: damage, point or guild
 * damage. A caller must call SetData first: it stores the first ranking page, fills the user's own
 * row and builds the list rows. Init waits for SetData, then loads the header image for the mode
 * and fills the league name and event period. Paging and the "around me" button set reqOffset and
 * call CallApi, which fetches another page and rebuilds the rows through createListData. Each
 * rebuild takes a generation number, so an older rebuild stops once a newer one has started.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogRareRaidFirstDamageRanking : UIDialog
{
    private class ItemData
    {
        public int jobAvatarId;
        public int rankingNum;
        public string nickname;
        public string rankname;
        public int totalWinNum;
        public int rankingPointSum;

        public ItemData(int _jobAvatarId, int _rankingNum, 
                        string _nickname, string _rankname, 
                        int _totalWinNum, int _rankingPointSum)
        {
            jobAvatarId = _jobAvatarId;
            rankingNum = _rankingNum;
            nickname = _nickname;
            rankname = _rankname;
            totalWinNum = _totalWinNum;
            rankingPointSum = _rankingPointSum;
        }
    }

    /// <summary>
    /// Chooses the ranking shown. The same value picks the header image, the API request, the row
    /// layout, which list is read (rankingTeamList for GUILD_DAMAGE, rankingList otherwise) and the
    /// code sent to the reward page.
    /// </summary>
    public enum eRankingType
    {
        [RsEnumAlias("ダメージランキング")]
        DAMAGE = 1, //レアレイド　ダメージ

        [RsEnumAlias("Ptランキング")]
        PT = 2, //レアレイド　Pt

        [RsEnumAlias("ギルドダメージランキング")]
        GUILD_DAMAGE = 3, //レアレイド　ギルドダメージ
    }
    public eRankingType rankingType;

    /// <summary>
    /// Sets the rows per page. It is also the step between request offsets, so page n starts at
    /// offset (n - 1) * 30 + 1.
    /// </summary>
    private const int PAGE_NUM_MAX = 30;

    #region SerialiseField
    [SerializeField]
    private UITexture	textureHeadImg;
    [SerializeField]
    private UITexture textureBgImg;
	[SerializeField]
	private UILabel LabelLeagueOpenTime1;
    [SerializeField]
    private UILabel LabelLeagueOpenTime2;
    [SerializeField]
    private UILabel LabelRecalculating;
    [SerializeField]
    private UICanvasWidgetBase canvasWidget;
    #endregion

    //SerializeField
    public UIPanel m_Scroll;
    // 週間ダメージ	
    public UILabel m_Label_Aggregate;
    // ランキング表示停止時
    public GameObject m_Obj_RankingOpen;
    // 表示用table	
    public UITable table;
    // ページング
    public UILabel m_Label_PageCurrent;
    public UILabel m_Label_PageMax;
    public UILabel m_Label_PageAll;
    // スクロールビュー
    public UIScrollView m_ScrollView;
    public UICenterOnChild m_ScrollCenter;
    // 参加リーグ
    public UILabel m_Label_JoinLeague;
    // リーグ名
    public UILabel m_Label_LeagueName;
    // 順位
    public UILabel m_Label_RankNum;
    // ユーザーネーム
    public UILabel m_Label_UserName;
    // タイム
    public UILabel m_Label_Damage;
    public UILabel m_Label_DamageStr;
    // ユーザーアイコン
    public UITexture m_Texture_Avatar;
    // 表示アイテムリスト
    private List<UIPartsRareRaidFirstDamageRanking> m_RankingItemList;
    // 街間ランキング戦歴
    private List<uRankingBattleTowerPointData> m_ScheduleList;
    // 表示データリスト
    private List<ItemData> m_ItemDataList;
    // TextureList
    private Texture[] m_TextureList;
    // 現在のページ
    private int m_CurrentPage;
    // 最大ページ
    private int m_MaxPage;
    // ユーザーのランキング
    private int m_UserRanking;
    // ユーザー周辺を表示しているフラグ
    private bool m_IsScrollUserAround;
    // ランキング戻る用　現在GET中のランキング番号
    private int m_CurrentRanking;

    public UIWidget widgetNowOpen;
    public UISprite spriteButtonArround;
    public UIWidget widgetLeague;

    private UIPartsPocoSystem poco;
    private UIPartsCommonBack commonBack;

    private int leagueId;
    private int eventId;
    private int userRank;
    private int userScore;
    private int reqOffset;

    private List<uRaidbossRankingData> rankingList;
    private List<uRaidbossRankingTeamData> rankingTeamList;

    int raidId = 1;

    List<UIWidget> widgetList = new List<UIWidget>();
    #region public
    // 所属アバターID.
    public int jobAvatarId;

    // 順位.
    public int rankingNum;

    // ニックネーム.
    public string nickname;

    // ランク名称.
    public string rankname;

    // 総取得回数.
    public int totalWinNum;

    // ランキングポイント合計.
    public int rankingPointSum;
    #endregion public

    // セットされたか判定
    bool isSetFin;
    // 一覧作成の世代番号
    private int m_ListBuildId;
    public UIDialogRareRaidFirstDamageRanking() { }

    /// <summary>
    /// Sets which dialog the back button returns to from the current screen's name, or from whether
    /// the event top dialog exists. Then it closes the drawer named ParentRanking if one is found.
    /// The coroutine holds at the loop below until SetData sets isSetFin, because rankingType is
    /// not known before that.
    /// </summary>
    protected override IEnumerator Init()
    {
        canvasWidget.CanvasIn();

        commonBack = UIPartsCommonBack.Create(this);
        commonBack.isDialog = true;
        commonBack.isDialogBack = true;
        switch (RsGUIManager.currentScreen2.name)
        {
            case "Quest/UIScreenRaidTop":
                commonBack.backDialog = 9;
                break;
            default:
                if (GameObject.Find("QuestUI/UIDialogRareRaidEventTop") != null)
                {
                    commonBack.backDialog = 22;
                }
                else
                {
                    commonBack.backDialog = 5;
                }

                break;
        }
        //ランキングが開いてたら閉じる
        GameObject dragdrawer = GameObject.Find("ParentRanking");
        if (dragdrawer != null)
        {
            UIDragDrawer myDrag = dragdrawer.GetComponent<UIDragDrawer>();
            myDrag.Opened = false;
        }

        while (!isSetFin)
        {
            yield return null;
        }

        // The header image differs by mode. The coroutine waits for the load, so the league info
        // request starts only after the image callback has run.
        switch(rankingType)
        {
            case eRankingType.DAMAGE:
                yield return RsSingleton<RsAssetManager>.Instance.LoadRareRaidDamageRankImageAsync(raidId, (Texture2D x) =>
                {
                    this.textureHeadImg.mainTexture = x;
                });
                break;
            case eRankingType.PT:
                yield return RsSingleton<RsAssetManager>.Instance.LoadRareRaidPtRankImageAsync(raidId, (Texture2D x) =>
                {
                    this.textureHeadImg.mainTexture = x;
                });
                break;
            case eRankingType.GUILD_DAMAGE:
                yield return RsSingleton<RsAssetManager>.Instance.LoadRareRaidGuildRankImageAsync(raidId, (Texture2D x) =>
                {
                    this.textureHeadImg.mainTexture = x;
                });
                break;
        }
        var requestRareRaidLeagueInfo = new APIRequestRaidbossRareLeagueInfo();
        yield return APIAgent.Instance.Access<uRareRaidLeagueInfo>(
            requestRareRaidLeagueInfo,
            (uRareRaidLeagueInfo res) =>
            {
                // The response argument is not read. The event and league ids come from
                // masterDataManager, and the reward page link needs them later.
                eventId = masterDataManager.Instance.RareRaidLeagueInfo.eventId;
                leagueId = masterDataManager.Instance.RareRaidLeagueInfo.leagueId;

                RareRaidbossEventData eventData = masterDataManager.Instance.GetRaidbossEventData(masterDataManager.Instance.RareRaidLeagueInfo.eventId);

                var startDate = System.DateTime.Parse(eventData.StartTime);
                var endDate = System.DateTime.Parse(eventData.EndTime);

                RareRaidbossLeagueData leaguedata = masterDataManager.Instance.GetRaidbossLeagueDataLeagueId(masterDataManager.Instance.RareRaidLeagueInfo.leagueId);

                //GUILDの画像セットが違うので
                if(rankingType != eRankingType.GUILD_DAMAGE)
                {
                    if (masterDataManager.Instance.RareRaidbossLeagueAssign != null)
                    {
                        this.m_Label_LeagueName.text = leaguedata.RareRaidbossLeagueName;
                        this.m_Label_LeagueName.text += "リーグ";
                    }

                    this.m_Label_JoinLeague.text = leaguedata.RareRaidbossLeagueName;
                    LabelLeagueOpenTime1.text = string.Format("開催期間{0}/{1}/{2}〜{3}/{4}/{5}",
                                                              startDate.Year, startDate.Month, startDate.Day,
                                                              endDate.Year, endDate.Month, endDate.Day);
                }
                else
                {
                    widgetLeague.gameObject.SetActive(false);
                    LabelLeagueOpenTime2.text = string.Format("開催期間{0}/{1}/{2}〜{3}/{4}/{5}",
                                                              startDate.Year, startDate.Month, startDate.Day,
                                                              endDate.Year, endDate.Month, endDate.Day);
                }

            },
            (APIError e) =>
            {
            });

        poco = UIPartsPocoSystem.Create(this);
        yield break;
    }

    /// <summary>
    /// Requests the page that starts at reqOffset, so the caller must set reqOffset first. Each
    /// success callback reads the new page from masterDataManager rather than from res. It then
    /// turns the offset back into a page number and starts a rebuild. createListData adds rows to
    /// m_RankingItemList, so SetData must already have run.
    /// </summary>
    public void CallApi()
    {
        var aPIParam = new APIAccessParameter();
        switch (rankingType)
        {
            case eRankingType.DAMAGE:
                var requestRareRaidFirstDamageRanking = new APIRequestRaidbossRareFirstDamageRanking();
                requestRareRaidFirstDamageRanking.offset = reqOffset;

                APIAgent.Instance.Access<uRareRaidFirstDamageRanking>(
                    requestRareRaidFirstDamageRanking,
                   (uRareRaidFirstDamageRanking res) =>
                   {
                       _dataMaterial = masterDataManager.Instance.RareRaidFirstDamageRanking;

                       rankingList = _dataMaterial.rareRaidFirstDamageRanking;
                       // Turns the offset back into a page number. For example, offset 61 gives 61
                       // / 30 = 2, plus one is page 3. Offset 1 gives page 1. The maximum page now
                       // comes from the server's pageCount, which replaces the estimate made in
                       // SetItemDataList.
                       m_CurrentPage = reqOffset / PAGE_NUM_MAX;
                       m_CurrentPage++;
                       m_MaxPage = _dataMaterial.pageCount;
                       RsUtil.StartCoroutineSafe(this, createListData());
                   },
                   (APIError e) =>
                   {
                   });

                break;
            case eRankingType.PT:
                LogHelper.Log("=========offset: "+reqOffset);
                var requestRareRaidPointRanking = new APIRequestRaidbossRarePointRanking();
                requestRareRaidPointRanking.offset = reqOffset;

                APIAgent.Instance.Access<uRareRaidFirstDamageRanking>(
                    requestRareRaidPointRanking,
                   (uRareRaidFirstDamageRanking res) =>
                   {
                       // Point mode sends its own request but reads into the same rankingList that
                       // damage mode uses.
                       _dataMaterial = masterDataManager.Instance.RareRaidPointRanking;

                       rankingList = _dataMaterial.rareRaidPointRanking;

                       m_CurrentPage = reqOffset / PAGE_NUM_MAX;
                       m_CurrentPage++;
                       m_MaxPage = _dataMaterial.pageCount;

                        LogHelper.Log("=========count: " + rankingList.Count);
                       RsUtil.StartCoroutineSafe(this, createListData());
                   },
                   (APIError e) =>
                   {
                   });
                break;
            case eRankingType.GUILD_DAMAGE:
                var requestRareRaidGuildRanking = new APIRequestRaidbossRareGuildRanking();
                requestRareRaidGuildRanking.offset = reqOffset;

                APIAgent.Instance.Access<uRareRaidFirstDamageRanking>(
                    requestRareRaidGuildRanking,
                   (uRareRaidFirstDamageRanking res) =>
                   {
                       _dataMaterial = masterDataManager.Instance.RareRaidGuildDamageRanking;

                       // Guild mode fills rankingTeamList, and createListData reads that list for
                       // GUILD_DAMAGE.
                       rankingTeamList = _dataMaterial.rareRaidTeamFirstDamageRanking;

                       m_CurrentPage = reqOffset / PAGE_NUM_MAX;
                       m_CurrentPage++;
                       m_MaxPage = _dataMaterial.pageCount;
                       RsUtil.StartCoroutineSafe(this, createListData());
                   },
                   (APIError e) =>
                   {
                   });
                break;
        }

        
    }

    // データ取得用.
    private uRareRaidFirstDamageRanking _dataMaterial;

    /// <summary>
    /// The entry point that callers use. rankingType must be set before SetItemDataList, because
    /// that method picks its fields by type. Setting isSetFin releases the wait in Init. The item
    /// list is created only once, so later calls keep adding to the same list.
    /// </summary>
    public void SetData(uRareRaidFirstDamageRanking ranking, eRankingType rankType)
    {
        _dataMaterial = ranking;
        rankingType = rankType;
        isSetFin = true;

        if (m_RankingItemList == null)
        {
            m_RankingItemList = new List<UIPartsRareRaidFirstDamageRanking>();
        }

        SetItemDataList();

        RsUtil.StartCoroutineSafe(this, createListData());
    }

    private IEnumerator createListData()
    {
        // Raises the generation number. Any rebuild still running from an earlier page request
        // sees the mismatch after its next wait and stops. The old rows and the fade targets are
        // cleared before the new ones are built.
        int buildId = ++m_ListBuildId;
        foreach (Transform child in table.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        widgetList.Clear();
        canvasWidget.ClearTargetList(0,true);

        int forCount;

        if(rankingType == eRankingType.GUILD_DAMAGE)
        {
            forCount = rankingTeamList.Count;
        }
        else
        {
            forCount = rankingList.Count;
        }

        // An empty page shows the recalculating label. This method only turns that label on.
        if (forCount <= 0 && LabelRecalculating != null)
        {
            LabelRecalculating.gameObject.SetActive(true);
        }

        // The table stays hidden while rows are created, then is shown and repositioned once after
        // the loop, so rows appear together.
        table.gameObject.SetActive(false);
        for (int i = 0; i < forCount; i++)
        {
            var matListObj = RsGUIManager.CreateUI<UIPartsRareRaidFirstDamageRanking>("Quest/UIPartsRareRaidFirstDamageRanking", table.gameObject, true);
            matListObj.name = matListObj + "_" + i;

            // Only the first eight rows are registered with the canvas widget, so only those take
            // part in the fade-in below.
            if(i <8)
            {
                widgetList.Add(matListObj.GetComponent<UIWidget>());
            }
            matListObj.SetLayout(rankingType);
            if (rankingType == eRankingType.GUILD_DAMAGE)
            {
                matListObj.SetRankingNo(rankingTeamList[i].rank);
                matListObj.m_Label_UserName.text = rankingTeamList[i].teamData.teamName;
                matListObj.clickId = rankingTeamList[i].teamData.teamId;
            }
            else
            {
                matListObj.SetRankingNo(rankingList[i].rank);
                matListObj.m_Label_UserName.text = rankingList[i].userData.nickname;
                matListObj.clickId = rankingList[i].userData.userId;
            }

            // The icon id comes from the job avatar for player rankings and from the team avatar
            // for guild rankings. The score goes to the damage label, except in point mode, where
            // it goes to the point label.
            var avatarId = 0;
            switch (rankingType)
            {
                case eRankingType.DAMAGE:
                    matListObj.m_Label_Damage.text = string.Format("{0:N0}ダメージ", rankingList[i].score);
                    avatarId = rankingList[i].jobData.jobAvatarId;
                    break;
                case eRankingType.PT:
                    matListObj.m_Label_Point.text = string.Format("{0:N0}", rankingList[i].score);
                    matListObj.m_Label_Damage.text = string.Format("戦闘力{0:N0}", 191919);
                    avatarId = rankingList[i].jobData.jobAvatarId;
                    break;
                case eRankingType.GUILD_DAMAGE:
                    avatarId = rankingTeamList[i].teamData.teamAvatar;
                    matListObj.m_Label_Damage.text = string.Format("{0:N0}ダメージ", rankingTeamList[i].score);
                    break;
            }

            // Waits for each row's icon before it creates the next row. A page of 30 rows
            // therefore finishes only after 30 sequential loads.
            yield return RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(
                avatarId, (Texture2D x) =>
                {
                    matListObj.m_Texture_Avatar.mainTexture = x;
                });

            // A newer rebuild has already destroyed the table's children and cleared the lists, so
            // this older run must stop adding to them.
            if (buildId != m_ListBuildId)
            {
                yield break;
            }
            m_RankingItemList.Add(matListObj);
        }
        table.gameObject.SetActive(true);
        table.Reposition();

        m_ScrollView.ResetPosition();

        // The fade targets are added, then one frame passes before the fade starts. The generation
        // is checked again so that a superseded run does not fade in the wrong rows.
        canvasWidget.AddTargetList(0, widgetList,null,null);
        yield return null;
        if (buildId != m_ListBuildId)
        {
            yield break;
        }
        RsUtil.StartCoroutineSafe(this, canvasWidget.FadeIn(true));
        yield return null;
        // Shows "current/max", for example "3/5", using the page numbers set by SetItemDataList or
        // by the CallApi callback.
        m_Label_PageAll.text = string.Format("{0}/{1}", m_CurrentPage, m_MaxPage);
    }

    /// <summary>
    /// Fills the user's own row and the first page from _dataMaterial. The maximum page is an
    /// estimate: rankCount / 30 + 1, so 45 entries give 2 pages.
    /// </summary>
    public void SetItemDataList()
    {
            rankingList = new List<uRaidbossRankingData>();
            rankingTeamList = new List<uRaidbossRankingTeamData>();

            m_CurrentPage = 1;

        switch (rankingType)
        {
            case eRankingType.DAMAGE:
                rankingList = _dataMaterial.rareRaidFirstDamageRanking;
                m_MaxPage = (_dataMaterial.rankCount / PAGE_NUM_MAX) + 1;
                userRank        = _dataMaterial.userFirstDamageRank.rank;
                userScore       = _dataMaterial.userFirstDamageRank.score;
                m_Label_DamageStr.text = "ダメージ";
                break;
            case eRankingType.PT:
                rankingList = _dataMaterial.rareRaidPointRanking;
                m_MaxPage = (_dataMaterial.rankCount / PAGE_NUM_MAX) + 1;
                userRank        = _dataMaterial.userRaidPointRank.rank;
                userScore       = _dataMaterial.userRaidPointRank.score;
                m_Label_DamageStr.text = "Pt";
                break;
            case eRankingType.GUILD_DAMAGE:
                rankingTeamList = _dataMaterial.rareRaidTeamFirstDamageRanking;
                m_MaxPage = (_dataMaterial.rankCount / PAGE_NUM_MAX) + 1;
                userRank        = _dataMaterial.teamFirstDamageRank.rank;
                userScore       = _dataMaterial.teamFirstDamageRank.score;
                m_Label_DamageStr.text = "ダメージ";
                break;
        }
            
            // 順位
        if(userRank > 0)
        {
            m_Label_RankNum.text = string.Format("{0:#,0}位", userRank);
        }
        else
        {
            m_Label_RankNum.text = string.Empty;
            spriteButtonArround.gameObject.SetActive(false);
        }
            // タイム
        if(userScore > 0)
        {
            m_Label_Damage.text = string.Format("{0:#,0}", userScore);
        }
        else
        {
            m_Label_Damage.text = "未参加";
            m_Label_DamageStr.gameObject.SetActive(false);
        }


        // Guild mode shows the user's team name and its master avatar. Without team data it shows
        // the unaffiliated text and the player's own avatar. The icon loads here are started
        // without being waited on.
        if (rankingType == eRankingType.GUILD_DAMAGE)
        {
            if (masterDataManager.Instance.UserTeamInfo != null && masterDataManager.Instance.UserTeamInfo.teamData != null)
            {
                m_Label_UserName.text = masterDataManager.Instance.UserTeamInfo.teamData.teamName;
                RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(masterDataManager.Instance.UserTeamInfo.TeamMasterAvatar, (Texture2D x) =>
                    {
                        m_Texture_Avatar.mainTexture = x;
                    });
            }
            else
            {
                m_Label_UserName.text = "無所属";
                RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(masterDataManager.Instance.UserStatus.playerInfo.jobData.jobAvatarId, (Texture2D x) =>
                    {
                        m_Texture_Avatar.mainTexture = x;
                    });
            }
        }
        else
        {
            m_Label_UserName.text = masterDataManager.Instance.UserStatus.playerInfo.nickname;
            RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(masterDataManager.Instance.UserStatus.playerInfo.jobData.jobAvatarId, (Texture2D x) =>
                    {
                        m_Texture_Avatar.mainTexture = x;
                    });
        }
        // scrollPanel深い
        m_Scroll.depth = this.GetComponent<UIPanel>().depth - 1;
        // フラグ
        m_IsScrollUserAround = false;

        // The open-event widget is shown only when a league assignment exists and its event data
        // is found. Otherwise the widget is hidden and the scroll view is moved to local y 55.
        if(masterDataManager.Instance.RareRaidbossLeagueAssign != null && masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueData != null)
        {

            RareRaidbossEventData data = masterDataManager.Instance.GetRaidbossEventData(masterDataManager.Instance.RareRaidbossLeagueAssign.rareRaidbossLeagueData.RareRaidbossEventId);
            if(data != null)
            {
                widgetNowOpen.gameObject.SetActive(true);

                var startDate = System.DateTime.Parse(data.StartTime);
                var endDate = System.DateTime.Parse(data.EndTime);
            }
            else
            {
                widgetNowOpen.gameObject.SetActive(false);
                RsUtil.SetLocalPosY(m_ScrollView.transform,55f);
            }
        }
        else
        {
            widgetNowOpen.gameObject.SetActive(false);
            RsUtil.SetLocalPosY(m_ScrollView.transform,55f);
        }
    }


    private void SetItemData()
    {
    }
    // ページ上へ
    public void OnClick_PagePrev()
    {
        // Does nothing on page 1. Otherwise it steps back one page and requests from the first row
        // of that page. For example, page 3 to page 2 gives offset 31.
        if (m_CurrentPage - 1 < 1)
        {
            return;
        }
        m_CurrentPage--;
        reqOffset = (m_CurrentPage - 1) * PAGE_NUM_MAX + 1;
        CallApi();
    }
    // ページ下へ
    public void OnClick_PageNext()
    {
        // Does nothing on the last page. The new offset turns back into the same page number when
        // CallApi's callback divides it by 30.
        if (m_CurrentPage + 1 > m_MaxPage)
        {
            return;
        }
        m_CurrentPage++;
        reqOffset = (m_CurrentPage - 1) * PAGE_NUM_MAX + 1;
        CallApi();
    }

    // 集計期間.
    public void OnClick_Period()
    {
    }

    // 参加リーグ.
    public void Onclick_League()
    {
    }

    // ヘルプ
    public void OnClick_Help()
    {
        UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=2&isWebViewLaunch=1&id=section18");
    }
    // 自分のランキング周辺を表示する
    public void OnClick_UserAroundRanking()
    {
        // Starts the request five ranks above the user. Rank 47 gives offset 42, which CallApi
        // reports as page 2. Rank 3 gives -2, which is clamped to 1.
        reqOffset = userRank -5;

        if(reqOffset <= 1)
        {
            reqOffset = 1;
        }
        CallApi();
    }

    // タワースケジュール情報受け取り
    public void ScheduleToBack(List<int> dummy, uRankingBattleTowerPointData schedule)
    {
    }

    /// <summary>
    /// Turns the mode into the type code for the reward page. The codes do not follow the enum
    /// values: DAMAGE sends 2 and PT sends 1. The event and league ids come from Init's league info
    /// callback and stay zero until it succeeds.
    /// </summary>
    private void OnClick_Reward()
    {
        string rankingTypeStr = string.Empty;

        switch (rankingType)
        {
            case eRankingType.DAMAGE:
                rankingTypeStr = "2";
                break;
            case eRankingType.PT:
                rankingTypeStr = "1";
                break;
            case eRankingType.GUILD_DAMAGE:
                rankingTypeStr = "3";
                break;
        }

        string webViewUrl = string.Format("rareRaidboss/RankingReward/?type={0}&eventId={1}&leagueId={2}",rankingTypeStr,eventId,leagueId);
            UIDialogWebView.ShowDialog("ヘルプ", webViewUrl);
        
    }
}
