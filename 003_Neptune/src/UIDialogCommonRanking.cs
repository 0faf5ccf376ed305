/*
 * Shows one of the twelve eRankingType rankings in a pooled, paged table view inside a dialog.
 * Init picks a startup path by RankingType, and PrepareUI and ChangeRanking build a
 * UIPartsRankingBase strategy that supplies every API request. Each foreground response goes
 * through OnSuccess_GuildRankingApi into CoSuccess_GuildRankingApi, which sets the player's own
 * rank, filters the rows, rebuilds the table and starts the entry animations. AccessBackGround
 * adds further pages whenever the table view asks for them. The tab, near-me, league and event
 * handlers either rebuild the strategy or change its filters, then call RefreshRanking. Init does
 * not finish until the first list response sets m_isInit.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// ギルド＞ランキング
/// </summary>
public class UIDialogCommonRanking : UIDialog,
    UITableViewListener
{
    /// <summary>
    /// Row cap that ChangeRanking hands to TableView.SetListMaxNum for GvgGuildTotal,
    /// GvgGuildWeekly, GvgGuildTotal1000 and GvgGrandPrixTotal; every other kind keeps
    /// RANKING_MAX_OTHER_GUILD.
    /// </summary>
    private const int RANKING_MAX_GUILD = 1000;
    /// <summary>
    /// Default row cap in ChangeRanking. It is also the limit Init passes to
    /// TableView.EnableBackGroundAccess for every ranking kind, including the guild kinds whose
    /// list cap is 1000.
    /// </summary>
    private const int RANKING_MAX_OTHER_GUILD = 10000;
    private const int DELETELISTCNT_LIMIT = 6;

    /// <summary>
    /// Selects the ranking shown. Besides choosing the strategy in ChangeRanking, it decides how
    /// the player's own row is found: GvgGuildTotal, GvgGuildWeekly, RaidGuildDamage,
    /// GvgGuildTotal1000 and GvgGrandPrixTotal compare team ids, and the other seven compare user
    /// ids (see IsSelf and GetTeamOrUserId).
    /// </summary>
    public enum eRankingType
    {
        GvgGuildTotal,
        GvgGuildWeekly,
        GvgPersonalAllPt,
        GvgPersonalSupportPt,
        RaidGuildDamage,
        RaidPersonalDamage,
        RaidPersonalPt,
        PvpPersonalPt,
        MetalRushPt,
        GvgGuildTotal1000,
        GvgGrandPrixTotal,
        MetalRushDamage,
    }
    /// <summary>
    /// Read by Init to choose its startup path and by nearly every handler below. The two Gvg tab
    /// handlers overwrite it and then rebuild the strategy through ChangeRanking.
    /// </summary>
    public eRankingType RankingType;

    /// <summary>
    /// If RankingType is GvgGrandPrixTotal and this is still null at Init, it is filled from the
    /// current grand prix info. It then feeds the period label and the
    /// UIPartsRankingGVGGrandPrixTotal strategy.
    /// </summary>
    public uGrandPrixBaseInfo GrandPrixBaseInfo;

    /// <summary>
    /// Init brings canvas in and StartInitAnim fades it in. In CoSuccess_GuildRankingApi, canvas2
    /// receives the first table rows for the default ranking and canvas3 receives them for every
    /// other load. canvasNoGuild hosts the panel shown when the player has no guild.
    /// </summary>
    [UnityEngine.SerializeField]
    private UICanvasWidgetBase canvas;
    [UnityEngine.SerializeField]
    private UICanvasWidgetBase canvas2;
    [UnityEngine.SerializeField]
    private UICanvasWidgetBase canvas3;
    [UnityEngine.SerializeField]
    private UICanvasWidgetBase canvas4;
    [UnityEngine.SerializeField]
    private UICanvasWidgetBase canvasNoGuild;
    /// <summary>
    /// ChangeRanking gives Toggle_Header and Toggle_Footer an indexValue for each kind.
    /// Toggle_FooterBtn starts at index 2 on first open of the weekly, 1000 and grand prix kinds;
    /// OnClick_NearMyTeam turns 2 into 1 and OnClick_RefreashRanking turns 1 back into 2.
    /// </summary>
    [UnityEngine.SerializeField]
    private UICompositeToggle Toggle_Header;
    [UnityEngine.SerializeField]
    private UICompositeToggle Toggle_Footer;
    [UnityEngine.SerializeField]
    private UICompositeToggle Toggle_FooterBtn;

    /// <summary>
    /// ListForTableView, below, holds the rows behind the table. Each list response replaces it,
    /// background pages extend it, and ValidateTableView filters it in place. It is null before the
    /// first response, and NumberOfCell and CellForRowAtIndexPath treat that as an empty list.
    /// </summary>
    [UnityEngine.HeaderAttribute("Scroll")]

    List<APIResponseCommonRankingGuildItem> ListForTableView = null;

    /// <summary>
    /// Init makes this dialog the table's listener. The table then gets its row count and cells
    /// from NumberOfCell and CellForRowAtIndexPath, and returns removed cells through CellRemove
    /// for pooling.
    /// </summary>
    [UnityEngine.SerializeField]
    private UITableViewWrapper TableView;        // リストテーブル

    [UnityEngine.SerializeField]
    private UIScrollView scroll;
    /// <summary>
    /// Candidate targets for the scroll panel's top anchor. AdjustScrollAnchor picks one for each
    /// ranking kind, so the list starts below that kind's header area.
    /// </summary>
    [UnityEngine.SerializeField]
    private UIWidget ScrollAnchorShort;
    [UnityEngine.SerializeField]
    private UIWidget ScrollAnchorMiddle;
    [UnityEngine.SerializeField]
    private UIWidget ScrollAnchorLong;
    [UnityEngine.SerializeField]
    private UIWidget ScrollAnchorVeryLong;
    /// <summary>
    /// In AdjustScrollAnchor, ScrollBottomAnchorShort becomes the panel's bottom anchor for the
    /// weekly, 1000 and grand prix kinds.
    /// </summary>
    [UnityEngine.SerializeField]
    private UIWidget ScrollBottomAnchorShort;
    [UnityEngine.SerializeField]
    private UIWidget ScrollBottomAnchorLong;

    /// <summary>
    /// Hidden while CoSuccess_GuildRankingApi rebuilds the table and shown again afterwards. Its
    /// anchors are refreshed whenever AdjustScrollAnchor moves the scroll panel.
    /// </summary>
    [UnityEngine.SerializeField]
    private UIWidget ScrollReaction;
    /// <summary>
    /// Turned on when the rebuilt table has no child rows, and off otherwise.
    /// </summary>
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject Label_Nothing;
    /// <summary>
    /// Panel object for players without a guild. It is hidden on first open of the guild kinds that
    /// use the footer button, shown by co_WaitFadeInNoGuild and hidden again by
    /// co_WaitFadeOutNoGuild.
    /// </summary>
    [UnityEngine.SerializeField]
    private UnityEngine.GameObject Go_NoGuild;

#region Gvg(Guild)

    [UnityEngine.HeaderAttribute("Gvg(Guild)")]
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingGuildHeader MyInfo_GvgGuild;
    public UIPartsCommonRankingGuildHeader get_MyInfo_GvgGuild
    {
        get
        {
            return MyInfo_GvgGuild;
        }
    }
    [UnityEngine.SerializeField]
    private UICompositeToggle Toggle_MyInfo_GvgGuild;
    public UICompositeToggle get_Toggle_MyInfo_GvgGuild
    {
        get
        {
            return Toggle_MyInfo_GvgGuild;
        }
    }
    /// <summary>
    /// Flipped by OnClick_GvgGuildTab: false selects GvgGuildTotal and true selects GvgGuildWeekly.
    /// </summary>
    [UnityEngine.SerializeField]
    private UICompositeToggle Toggle_GvgGuildTab;
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingHeaderWeeklyTime Weekly_GvgGuild_Time;
    public UIPartsCommonRankingHeaderWeeklyTime get_Weekly_GvgGuild_Time
    {
        get
        {
            return Weekly_GvgGuild_Time;
        }
    }
    [UnityEngine.SerializeField]
    private UILabel label_GvgGuild_Header;
    [UnityEngine.SerializeField]
    private UILabel label_GvgGuildTotal_Header;
    [UnityEngine.SerializeField]
    private UILabel label_GvgGuildTotal_Footer;
    [UnityEngine.SerializeField]
    private UILabel label_GvgGrandPrixTotal_Header;
    [UnityEngine.SerializeField]
    private UITexture texture_GvgGrandPrixTotal_Header;

#endregion

#region Gvg(Weekly)

    [UnityEngine.HeaderAttribute("Gvg(Weekly)")]
    [UnityEngine.SerializeField]
    private UILabel label_GvgGuildWeekly_Header;
    /// <summary>
    /// Given to UIPartsRankingGVGTotalWeek. OnSearch_EventId reads its valueIndex as the refine
    /// value for GvgGuildWeekly.
    /// </summary>
    [UnityEngine.SerializeField]
    private UICustomPopupList popupList_GvgGuildWeekly;

#endregion

#region Gvg(Personal)
    /// <summary>
    /// OnSearch_League sets its indexValue to the Gvg personal popup's valueIndex minus one, so
    /// valueIndex 1 shows index 0.
    /// </summary>
    [UnityEngine.SerializeField]
    private UICompositeToggle toggle_League_GvgGuild;

    /// <summary>
    /// Does nothing when the toggle is not assigned. After a non-default load,
    /// CoSuccess_GuildRankingApi calls it with false for GvgPersonalAllPt and true for
    /// GvgPersonalSupportPt.
    /// </summary>
    public void SetToggleHeaderLabelGvgGuildPersonal(bool isSupport)
    {
        if (toggle_HeaderLabel_GvgPersonal)
        {
            toggle_HeaderLabel_GvgPersonal.booleanValue = isSupport;
        }
    }

    [UnityEngine.HeaderAttribute("Gvg(Personal)")]
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingGuildHeader MyInfo_GvgParsonal;
    public UIPartsCommonRankingGuildHeader get_MyInfo_GvgParsonal
    {
        get
        {
            return MyInfo_GvgParsonal;
        }
    }
    [UnityEngine.SerializeField]
    private UICompositeToggle Toggle_MyInfo_GvgPersonal;
    public UICompositeToggle get_Toggle_MyInfo_GvgParsonal
    {
        get
        {
            return Toggle_MyInfo_GvgPersonal;
        }
    }
    /// <summary>
    /// Flipped by OnClick_GvgPersonalTab: false selects GvgPersonalAllPt and true selects
    /// GvgPersonalSupportPt.
    /// </summary>
    [UnityEngine.SerializeField]
    private UICompositeToggle Toggle_GvgPersonalTab;
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingHeaderWeeklyTime Weekly_GvgParsonal_Time;
    public UIPartsCommonRankingHeaderWeeklyTime get_Weekly_GvgParsonal_Time
    {
        get
        {
            return Weekly_GvgParsonal_Time;
        }
    }
    [UnityEngine.SerializeField]
    private UICompositeToggle toggle_HeaderLabel_GvgPersonal;
    /// <summary>
    /// OnSearch_League reads its valueIndex as the league for both Gvg personal kinds.
    /// </summary>
    [UnityEngine.SerializeField]
    private UICustomPopupList popupList_GvgPersonal;

#endregion

#region RareRaidDamage(Personal)

    [UnityEngine.HeaderAttribute("RareRaidDamage(Personal)")]
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingGuildHeader MyInfo_RaidDamage;
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingHeaderWeeklyTime Weekly_RareRaidDamage_Time;
    [UnityEngine.SerializeField]
    private UILabel Label_RareRaidDamageName;
    /// <summary>
    /// League and event popups for RaidPersonalDamage. Both go to the strategy, and OnSearch_League
    /// and OnSearch_EventId read their valueIndex. CoSearch_EventId rebuilds the league list when a
    /// new event is chosen.
    /// </summary>
    [UnityEngine.SerializeField]
    private UICustomPopupList popupList_League_RaidPersonal;
    [UnityEngine.SerializeField]
    private UICustomPopupList popupList_EventId_RaidPersonal;
    [UnityEngine.SerializeField]
    private UITexture texture_RareRaidDamage_Bg;

#endregion

#region RareRaidGuildDamage(Guild)

    [UnityEngine.HeaderAttribute("RareRaidGuildDamage(Guild)")]
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingGuildHeader MyInfo_RaidGuildDamage;
    [UnityEngine.SerializeField]
    private UICompositeToggle Toggle_MyInfo_RaidGuild;
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingHeaderWeeklyTime Weekly_RareRaidGuildDamage_Time;
    [UnityEngine.SerializeField]
    private UILabel Label_RareRaidGuildDamageName;
    /// <summary>
    /// Event popup for RaidGuildDamage. This kind has no league popup, so CoSearch_EventId rebuilds
    /// no league list for it.
    /// </summary>
    [UnityEngine.SerializeField]
    private UICustomPopupList popupList_EventId_RaidGuild;
    [UnityEngine.SerializeField]
    private UITexture texture_RareRaidGuildDamage_Bg;

#endregion

#region RareRaidPt(Personal)

    [UnityEngine.HeaderAttribute("RareRaidPt(Personal)")]
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingGuildHeader MyInfo_RaidPtDamage;
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingHeaderWeeklyTime Weekly_RareRaidPt_Time;
    [UnityEngine.SerializeField]
    private UILabel Label_RareRaidPtName;
    /// <summary>
    /// Same roles as the RaidPersonalDamage popups, used for RaidPersonalPt.
    /// </summary>
    [UnityEngine.SerializeField]
    private UICustomPopupList popupList_League_RaidPtPersonal;
    [UnityEngine.SerializeField]
    private UICustomPopupList popupList_EventId_RaidPtPersonal;

#endregion

#region PvpPt(Personal)

    [UnityEngine.HeaderAttribute("PvpPt(Personal)")]
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingGuildHeader MyInfo_PvpPt;
    public UIPartsCommonRankingGuildHeader get_MyInfo_PvpPt
    {
        get
        {
            return MyInfo_PvpPt;
        }
    }
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingHeaderWeeklyTime Weekly_PvpPt_Time;
    public UIPartsCommonRankingHeaderWeeklyTime get_Weekly_PvpPt_Time
    {
        get
        {
            return Weekly_PvpPt_Time;
        }
    }
    /// <summary>
    /// For PvpPersonalPt, OnSearch_EventId sends this popup's valueIndex as the refine event id.
    /// </summary>
    [UnityEngine.SerializeField]
    private UICustomPopupList popupList_League_PvpPersonal;

#endregion

#region EventMetal

	[UnityEngine.HeaderAttribute("EventMetal")]
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingGuildHeader MyInfo_MetalRushPt;
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingHeaderWeeklyTime Weekly_MetalRushPt_Time;
    /// <summary>
    /// CoSearch_EventId makes its valueIndex the WorldId of the UIPartsRankingMetalPt strategy.
    /// </summary>
    [UnityEngine.SerializeField]
    private UICustomPopupList popupList_MetalRush_timePersonal;

#endregion

#region EventRaidDamage(Personal)

    [UnityEngine.HeaderAttribute("EventRaidDamage(Personal)")]
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingGuildHeader MyInfo_EventRaidDamage;
    [UnityEngine.SerializeField]
    private UIPartsCommonRankingHeaderWeeklyTime Weekly_EventRaidDamage_Time;
    /// <summary>
    /// Used by MetalRushDamage. CoSearch_EventId makes its valueIndex the
    /// UIPartsRankingEventRaidDamage WorldId.
    /// </summary>
    [UnityEngine.SerializeField]
    private UICustomPopupList popupList_WorldId_RaidPersonal;

#endregion

#region etc

    [UnityEngine.HeaderAttribute("Etc")]
    [UnityEngine.SerializeField]
    private UICompositeToggle toggleListTabUpper;
    /// <summary>
    /// Left and right list tabs. The Active lists carry each tab's highlight state:
    /// OnClick_RefreashRanking highlights the left tab and OnClick_NearMyTeam highlights the right
    /// one.
    /// </summary>
    [UnityEngine.SerializeField]
    private List<UICompositeToggle> toggleTabL;
    [UnityEngine.SerializeField]
    private List<UICompositeToggle> toggleTabLActive;
    [UnityEngine.SerializeField]
    private List<UICompositeToggle> toggleTabR;
    [UnityEngine.SerializeField]
    private List<UICompositeToggle> toggleTabRActive;
    [UnityEngine.SerializeField]
    private UICustomPopupList Sort_Button;
    public UICustomPopupList get_Sort_Button
    {
        get
        {
            return Sort_Button;
        }
    }

    /// <summary>
    /// Writes the same caption to every left tab: the 1000 caption for GvgGuildTotal, and the 10000
    /// caption for the raid kinds and MetalRushDamage. Other kinds do not call this and keep
    /// whatever caption was set last.
    /// </summary>
    private void SetToggleTabL(bool isRareRaid)
    {
        string label = "トップ1000";
        if (isRareRaid)
        {
            label = "トップ10000";
        }
        foreach (UICompositeToggle toggle in toggleTabL)
        {
            UISupporter.SetToggleLabel(toggle, label);
        }
    }

    private void SetToggleTabLActive(bool isActive)
    {
        foreach (UICompositeToggle toggle in toggleTabLActive)
        {
            toggle.booleanValue = isActive;
        }
    }

    /// <summary>
    /// toggleTabR stores the inverse of the argument: enabling writes false and disabling writes
    /// true. Disabling also makes the left tab active and pushes DISABLE to the right-tab
    /// highlight. That resolves to HIDEEN, because toggleTabR[0] is now true.
    /// </summary>
    public void SetEnableTabR(bool isEnable)
    {
        foreach (UICompositeToggle toggle in toggleTabR)
        {
            toggle.booleanValue = !isEnable;
        }
        if (!isEnable)
        {
            SetToggleTabLActive(true);
            SetToggleTabRActive(TOGGLE_TAB_R_ACTIVE.DISABLE);
        }
    }

    /// <summary>
    /// Writes one state index to every right-tab highlight. When the first right tab is flagged
    /// disabled, the request is replaced with HIDEEN. For example, OnClick_NearMyTeam asks for
    /// ACTIVE (0) but gets 1 if SetEnableTabR(false) ran earlier. Reading element 0 requires
    /// toggleTabR to have at least one entry.
    /// </summary>
    private void SetToggleTabRActive(TOGGLE_TAB_R_ACTIVE toggle)
    {
        int index = (int)toggle;
        if (toggleTabR[0].booleanValue)
        {
            index = (int)TOGGLE_TAB_R_ACTIVE.HIDEEN;
        }
        foreach (UICompositeToggle tab in toggleTabRActive)
        {
            tab.indexValue = index;
        }
    }

    /// <summary>
    /// These values are written straight into indexValue, so their numbers must match the toggle's
    /// state order.
    /// </summary>
    private enum TOGGLE_TAB_R_ACTIVE
    {
        ACTIVE = 0,
        HIDEEN = 1,
        DISABLE = 2,
    }

    /// <summary>
    /// Set from the history ranking response in Init and in CoSearch_EventId. It keeps its old
    /// value when the response has no progress data.
    /// </summary>
    public int raidbossId = 0;
    private int _m_LeagueId = 0;
    /// <summary>
    /// Every assignment is clamped to at least 1: assigning 0 or -3 stores 1, and assigning 4
    /// stores 4. Init and CoSearch_EventId assign it from the raid event info or from the history
    /// response.
    /// </summary>
    private int m_LeagueId
    {
        get
        {
            return this._m_LeagueId;
        }
        set
        {
            this._m_LeagueId = Mathf.Max(value, 1);
        }
    }
	/// <summary>
	/// Public pass-through, so writes from outside get the same floor of 1.
	/// </summary>
	public int get_LeagueId
	{
		get
		{
			return this.m_LeagueId;
		}
		set
		{
			this.m_LeagueId = value;
		}
	}

    public UIScrollView get_Scroll
    {
        get
        {
            return scroll;
        }
    }
    public UICanvasWidgetBase get_canvas2
    {
        get
        {
            return canvas2;
        }
    }
    public UICanvasWidgetBase get_canvas3
    {
        get
        {
            return canvas3;
        }
    }
    public UICanvasWidgetBase get_canvas4
    {
        get
        {
            return canvas4;
        }
    }

    /// <summary>
    /// RANKING_FIRST is the row count of every foreground list request. RANKING_ADD and
    /// RANKING_OFFSET_START_ACCESS_BG are handed to the table view's background paging in Init,
    /// together with AccessBackGround.
    /// </summary>
    private static readonly int RANKING_FIRST = 20;
    private static readonly int RANKING_OFFSET_START_ACCESS_BG = 100;
    private static readonly int RANKING_ADD = 200;

    /// <summary>
    /// RefreshRanking clears these, along with m_DeleteListCnt, when there is no scroll-add mode
    /// and the top list rather than near-me is requested.
    /// </summary>
    private int m_RankingAddOffset = 0;
    private int m_RankingAddOffsetDown = 0;
    private int m_RankingAddOffsetUp = 0;
    private int m_RankingAddOffsetLimitBuf = 0;

    private enum eAddRankingType
    {
        NONE,
        DOWN,
        UP,
    };
    /// <summary>
    /// Starts as NONE and is only ever assigned NONE in this class. With NONE and isNearMe false,
    /// RefreshRanking resets the offsets; with NONE, RankingRequest adds the marquee request and
    /// sends the batch.
    /// </summary>
    private eAddRankingType m_RankingScrollAddType;

    private int m_MyRankingListOffset = 0;

    private int m_DeleteListCnt = 0;

    bool m_IsUserType = false;

    /// <summary>
    /// Strategy built by ChangeRanking for the current kind. It supplies the list, own-info,
    /// marquee and item-count requests, and holds the near-me, default-ranking, refine and own-rank
    /// state. Rebuilding it on a tab change or refresh starts that state over.
    /// </summary>
    UIPartsRankingBase m_RankingBase;

    /// <summary>
    /// Filled by PrepareUI after ChangeRanking; m_MyTeamId is -1 when IsJoinGuild is false. Both go
    /// into the own-info request and are compared in IsSelf.
    /// </summary>
    private int m_MyUserId = 0;
    private int m_MyTeamId = 0;

    /// <summary>
    /// Current rare raid event id, taken from Init's first batch. ChangeRanking reads it when
    /// building the raid strategies, so Init must set it before calling PrepareUI.
    /// </summary>
    public int eventIdMax = 0;
    /// <summary>
    /// CoSearch_EventId resets this to 0 when a new raid event is picked.
    /// </summary>
    public int nowRefineLeagueId = 0;

    private int _nowRefineEventId = 0;

    public int nowRefineEventId
    {
        get
        {
            return this._nowRefineEventId;
        }
        set
        {
            this._nowRefineEventId = value;
        }
    }

    /// <summary>
    /// Passed to the table view's background paging as the count of rows already loaded. It reads
    /// ListForTableView without a null check, so a list must already be present.
    /// </summary>
    public int GetNowListCount()
    {
        return this.ListForTableView.Count;
    }

    //--------------------------------------------------------------
    private IEnumerator PrepareUI()
    {
        // The strategy and header toggles must exist before the anchors are adjusted and before
        // Init builds any request from m_RankingBase, so ChangeRanking runs first and is waited
        // on.
        yield return StartCoroutine_Auto(ChangeRanking(true));

        AdjustScrollAnchor();

        // ユーザー
        m_MyUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;

        // チーム
        m_MyTeamId = -1;
        // The ids are set only after ChangeRanking, so the strategy constructors do not see them.
        // Init builds the own-info request after this method returns.
        if (IsJoinGuild() == true)
        {
            m_MyTeamId = (int)masterDataManager.Instance.UserTeamInfo.teamData.teamId;
        }
    }

    /// <summary>
    /// Sets up the tabs and labels, resolves raid event and league data for the raid kinds, builds
    /// the strategy and sends the first list batch. It then waits until CoSuccess_GuildRankingApi
    /// sets m_isInit; if no list response arrives, this coroutine keeps waiting.
    /// </summary>
    protected override IEnumerator Init()
    {
        Debug.LogWarning("@@@@@ Boot");

        // Starts with the left tab highlighted and the right tab disabled, matching the top-list
        // view loaded below.
        SetToggleTabLActive(true);
        SetToggleTabRActive(TOGGLE_TAB_R_ACTIVE.DISABLE);

        if (this.label_GvgGuild_Header)
        {
            this.label_GvgGuild_Header.text = masterDataManager.Instance.MessageForKey("RANKING_GUILD_HEAD_TEXT");
        }
        if (this.label_GvgGuildTotal_Header)
        {
            this.label_GvgGuildTotal_Header.text = masterDataManager.Instance.MessageForKey("RANKING_GUILDTOTAL_HEAD_TEXT");
        }
        if (this.label_GvgGuildTotal_Footer)
        {
            if (this.RankingType == eRankingType.GvgGrandPrixTotal)
            {
				this.label_GvgGuildTotal_Footer.text = masterDataManager.Instance.MessageForKey("RANKING_GRANDPRIX_FOOT_TEXT");
            }
            else
            {
                this.label_GvgGuildTotal_Footer.text = masterDataManager.Instance.MessageForKey("RANKING_GUILDTOTAL_FOOT_TEXT");
            }
        }
        if (this.label_GvgGuildWeekly_Header)
        {
            this.label_GvgGuildWeekly_Header.text = masterDataManager.Instance.MessageForKey("RANKING_GUILD_WEEKLY_HEADER");
        }

        // Only fills GrandPrixBaseInfo when it was left unset; a value assigned beforehand is
        // kept.
        if (this.RankingType == eRankingType.GvgGrandPrixTotal && this.GrandPrixBaseInfo == null)
        {
            this.GrandPrixBaseInfo = masterDataManager.Instance.UserGrandPrixBaseInfo.CurrentInfo;
        }

        // The period label shows the start and end times without the year. It is left unchanged
        // when either the label or the info is missing.
        if (this.label_GvgGrandPrixTotal_Header != null && this.GrandPrixBaseInfo != null)
        {
			this.label_GvgGrandPrixTotal_Header.text = "開催期間 " + UISupporter.GetDateStringNoYear(this.GrandPrixBaseInfo.ExecStartTime) + " 〜 " + UISupporter.GetDateStringNoYear(this.GrandPrixBaseInfo.ExecEndTime);
		}

		// ランキングスクロール.
        TableView.Listener = this;

        // Default league comes from the rare raid event info, or is 1 when that info is absent.
        // The raid branch below may overwrite it from the history response.
        m_LeagueId = (masterDataManager.Instance.RareRaidbossEventInfo != null) ? masterDataManager.Instance.RareRaidbossEventInfo.rareRaidbossLeagueId : 1;

        m_RankingBase = null;

        m_isSortReset = false;
        m_isInit = false;

        // Sets the loading indicator's ignore-hide flag; the first list response later calls
        // SetForceHide.
        UIDialogLoadingConnect.SetIgnoreHide(true);

        // The raid kinds need the current event first. The time, current event and event info are
        // fetched in one batch, and the success callback copies the event id into both the local
        // variable and eventIdMax.
        if ((this.RankingType == eRankingType.RaidGuildDamage) || (this.RankingType == eRankingType.RaidPersonalDamage) || (this.RankingType == eRankingType.RaidPersonalPt))
        {
            // 赤プラレイドイベント取得
            List<APIRequestBase> requestList = new List<APIRequestBase>();
            requestList.Add(new APIRequestSystemGetTime());
            requestList.Add(new APIRequestRaidbossRareEventCurrent());
            requestList.Add(new APIRequestRaidbossRareEventInfo());

            int eventId = 0;
            yield return APIAgent.Instance.Access<uTime>(requestList, (uTime res) =>
                {
                    eventId = masterDataManager.Instance.RaidbossRareEventCurrent.eventId;
                    this.eventIdMax = eventId;
                }, (APIError x) =>
                {
                });

            // An event id of 0, whether no event is current or the batch failed, skips the history
            // lookup and leaves m_LeagueId and raidbossId unchanged.
            if (eventId != 0)
            {
                APIRequestRaidbossOpenHistoryRanking req = new APIRequestRaidbossOpenHistoryRanking();
                req.eventId = eventId;
                yield return APIAgent.Instance.AccessHidden<APIResponseRaidbossOpenHistoryRanking>(req, (APIResponseRaidbossOpenHistoryRanking res) =>
                {
                    m_LeagueId = res.leagueId;
                    if (res.progressData != null)
                    {
                        raidbossId = res.progressData.raidbossId;
                    }
                }, (APIError e) =>
                {
                });
            }

            // The raid branch sends no list request here. Once PrepareUI has built the strategy
            // and ids, OnSuccess_RareRaidRankingApi calls RefreshRanking, which sends it through
            // RankingRequest.
            yield return StartCoroutine_Auto(PrepareUI());

            OnSuccess_RareRaidRankingApi();
        }
        else
        {
            // PVPPt
            if (RankingType == eRankingType.PvpPersonalPt)
            {
                //--------------------
                // ランキングスタートフラグ
                APIRequestDatabaseUnityAssign databaseUnityAssign = new APIRequestDatabaseUnityAssign();
                // PvpPersonalPt first sends a database-assign request with this key and waits for
                // it; its result is not used here.
                databaseUnityAssign.unityKey = "pvpRankingStart";
                yield return APIAgent.Instance.Access<uDataBaseUnityAssign>(databaseUnityAssign, (uDataBaseUnityAssign res) =>
                    {
                    },
                    (APIError e) =>
                    {
                    });
            }

            // After PrepareUI, the strategy and ids exist, so the first page (offset 0,
            // RANKING_FIRST rows), the own-info request and the marquee request can be built. If
            // the strategy returns null for one of them, it is left out of the batch.
            yield return StartCoroutine_Auto(PrepareUI());

            //--------------------
            List<APIRequestBase> requestList = new List<APIRequestBase>();
            APIRequestBase request = null;

            //--------------------
            // ランキングリスト取得 
            request = m_RankingBase.RankingApi(0, RANKING_FIRST);
            if (request != null)
            {
                requestList.Add(request);
            }

            //--------------------
            // 自分のチーム情報
            request = m_RankingBase.RankingMyInfoApi(m_MyUserId, m_MyTeamId);
            if (request != null)
            {
                requestList.Add(request);
            }

            //--------------------
            // マーキー
            request = m_RankingBase.MarqueeApi();
            if (request != null)
            {
                requestList.Add(request);
            }

            //--------------------	
            m_RankingBase.SetIsNearMe(false);

            // The top list is requested with near-me off, and the answer goes through
            // OnSuccess_GuildRankingApi like every later foreground load.
            yield return APIAgent.Instance.Access<APIResponseCommonRankingGuild>(requestList, OnSuccess_GuildRankingApi, (APIError x) => 
                {
                });
        }

        // Both branches enable background paging once the first request has gone out. The table
        // view calls AccessBackGround, reads GetNowListCount, and uses RANKING_ADD,
        // RANKING_OFFSET_START_ACCESS_BG and RANKING_MAX_OTHER_GUILD.
        TableView.EnableBackGroundAccess(AccessBackGround, GetNowListCount, RANKING_ADD, RANKING_OFFSET_START_ACCESS_BG, RANKING_MAX_OTHER_GUILD);

        canvas.CanvasIn();
        // m_isInit is cleared earlier in Init and set only at the end of
        // CoSuccess_GuildRankingApi, so this loop holds Init until the first list is built.
        while (m_isInit == false)
        {
            yield return null;
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// テーブルビューウィジェット
    /// </summary>

#region tableviewsource
    public int NumberOfCell()
    {
        if (ListForTableView == null)
        {
            return 0;
        }
        return ListForTableView.Count;
    }

    /// <summary>
    /// 受け渡しタイプ
    /// </summary>
    /// <value>The type of the now apply.</value>
    private UIPartsCommonRankingGuild.eApplyType NowApplyType
    {
        // Maps RankingType to the row display mode passed to UIPartsCommonRankingGuild.ApplyParam.
        // Every enum member has a case; a value outside the enum falls back to GUILD_TOTAL.
        get
        {
            UIPartsCommonRankingGuild.eApplyType applyType = UIPartsCommonRankingGuild.eApplyType.GUILD_TOTAL;

            switch ( RankingType )
            {
            case eRankingType.GvgGuildTotal:
                applyType = UIPartsCommonRankingGuild.eApplyType.GUILD_TOTAL;
                break;
            case eRankingType.GvgGuildWeekly:
                applyType = UIPartsCommonRankingGuild.eApplyType.GUILD_WEEK;
                break;
            case eRankingType.GvgPersonalAllPt:
                applyType = UIPartsCommonRankingGuild.eApplyType.GUILD_ATTACK;
                break;
            case eRankingType.GvgPersonalSupportPt:
                applyType = UIPartsCommonRankingGuild.eApplyType.GUILD_SUPPORT;
                break;
            case eRankingType.RaidGuildDamage:
                applyType = UIPartsCommonRankingGuild.eApplyType.RARERAID_GUILD;
                break;
            case eRankingType.RaidPersonalDamage:
                applyType = UIPartsCommonRankingGuild.eApplyType.RARERAID_PERSONAL;
                break;
            case eRankingType.RaidPersonalPt:
                applyType = UIPartsCommonRankingGuild.eApplyType.RARERAID_SUBJUGATION;
                break;
            case eRankingType.PvpPersonalPt:
                applyType = UIPartsCommonRankingGuild.eApplyType.PVP;
                break;
            case eRankingType.MetalRushPt:
                applyType = UIPartsCommonRankingGuild.eApplyType.METAL_PT;
                break;
            case eRankingType.GvgGuildTotal1000:
                applyType = UIPartsCommonRankingGuild.eApplyType.GVG_GUILD_TOTAL;
                break;
            case eRankingType.MetalRushDamage:
                applyType = UIPartsCommonRankingGuild.eApplyType.METAL_DAMAGE;
                break;
            case eRankingType.GvgGrandPrixTotal:
                applyType = UIPartsCommonRankingGuild.eApplyType.GVG_GRANDPRIX_TOTAL;
                break;
            default:
                break;
            }

            return applyType;

        }
    }

    /// <summary>
    /// 本人かどうか
    /// </summary>
    /// <returns><c>true</c>, if self was ised, <c>false</c> otherwise.</returns>
    /// <param name="item">Item.</param>
    private bool IsSelf( APIResponseCommonRankingGuildItem item )
    {
        // Marks the player's own row: team kinds compare teamId with m_MyTeamId, and user kinds
        // compare userId with m_MyUserId. With m_MyTeamId at -1 (no guild), only a row whose
        // teamId is -1 would match.
        switch ( RankingType )
        {
        case eRankingType.GvgGuildTotal:
        case eRankingType.GvgGuildWeekly:
        case eRankingType.RaidGuildDamage:
        case eRankingType.GvgGuildTotal1000:
        case eRankingType.GvgGrandPrixTotal:
            return item.teamId == m_MyTeamId;

        case eRankingType.GvgPersonalAllPt:
        case eRankingType.GvgPersonalSupportPt:
        case eRankingType.RaidPersonalDamage:
        case eRankingType.RaidPersonalPt:
        case eRankingType.PvpPersonalPt:
        case eRankingType.MetalRushPt:
        case eRankingType.MetalRushDamage:
            return item.userId == m_MyUserId;

        default:
            break;
        }
        return false;
    }

    /// <summary>
    /// Uses the same grouping as IsSelf, so the id passed to a row is the field compared there. A
    /// RankingType outside the enum gives 0.
    /// </summary>
    private int GetTeamOrUserId( APIResponseCommonRankingGuildItem item )
    {
        switch ( RankingType )
        {
        case eRankingType.GvgGuildTotal:
        case eRankingType.GvgGuildWeekly:
        case eRankingType.RaidGuildDamage:
        case eRankingType.GvgGuildTotal1000:
        case eRankingType.GvgGrandPrixTotal:
            return item.teamId;

        case eRankingType.GvgPersonalAllPt:
        case eRankingType.GvgPersonalSupportPt:
        case eRankingType.RaidPersonalDamage:
        case eRankingType.RaidPersonalPt:
        case eRankingType.PvpPersonalPt:
        case eRankingType.MetalRushPt:
        case eRankingType.MetalRushDamage:
            return item.userId;

        default:
            break;
        }
        return 0;
    }

    public GameObject CellForRowAtIndexPath(int index )
    {
        // Returns null when no list is loaded or the index is outside 0..Count-1, so the table
        // view can ask beyond the loaded rows without an exception.
        if (ListForTableView == null)
        {
            return null;
        }
        if (ListForTableView.Count <= index)
        {
            return null;
        }
        if (index < 0)
        {
            return null;
        }
        UIPartsCommonRankingGuild item = null;

        // Reuses and reactivates a pooled row when one exists, and otherwise creates a new one.
        // CellRemove returns rows to this pool.
        if ( TableView.HasPooledObj () == true )
        {
            GameObject obj = TableView.GetPooledObj ();
            obj.SetActive( true );
            item = obj.GetComponent<UIPartsCommonRankingGuild>();
        }
        else
        {
            item = RsGUIManager.CreateUI<UIPartsCommonRankingGuild>( "UIPartsCommonRankingGuild" );
        }
        
        // Rows are renamed with their current index on every call, because pooled objects move
        // between rows.
        item.name = "UIPartsCommonRankingGuild" + index;
        var param = ListForTableView[index];
        // The id, display mode and own-row flag are recomputed from RankingType on every call, so
        // rows follow the current kind after a tab change.
        item.ApplyParam(param, GetTeamOrUserId(param), NowApplyType, IsSelf(param));
        return item.gameObject;
    }

    public void CellRemove( int index, GameObject obj )
    {
        // Removed cells are pooled instead of destroyed, and CellForRowAtIndexPath takes them back
        // out.
        TableView.AddObjToPool( obj );
    }
#endregion
    //--------------------------------------------------------------
    private IEnumerator ChangeRanking(bool isFirst = false)
    {
        Debug.LogWarning("@@@@@ ChangeRanking");

        // Kinds that do not set a cap keep this 10000 default; the guild kinds override it to
        // 1000.
        int rankingMax = RANKING_MAX_OTHER_GUILD;

        toggleListTabUpper.gameObject.SetActive(true);

        switch (RankingType)
        {
            // Each case sets the header and footer toggle indices, the user-type flag and a fresh
            // strategy. GvgPersonalAllPt and GvgPersonalSupportPt have no case, so they keep the
            // current strategy and the 10000 cap.
            case eRankingType.GvgGuildTotal:
                {
                    toggleListTabUpper.booleanValue = true;
                    rankingMax = RANKING_MAX_GUILD;
                    Toggle_Header.indexValue = 0;
                    Toggle_Footer.indexValue = 0;

                    m_IsUserType = false;
                    m_RankingBase = new UIPartsRankingGVGTotal();

                    SetToggleTabL(false);
                }
                break;
            case eRankingType.GvgGuildWeekly:
                {
                    this.toggleListTabUpper.gameObject.SetActive(false);
                    rankingMax = RANKING_MAX_GUILD;
                    Toggle_Header.indexValue = 7;
                    Toggle_Footer.indexValue = 1;

                    // On first open only, the footer button starts in state 2; OnClick_NearMyTeam
                    // and OnClick_RefreashRanking later swap it between 1 and 2.
                    if (isFirst && Toggle_FooterBtn != null)
                    {
                        Toggle_FooterBtn.indexValue = 2;
                    }

                    m_IsUserType = false;
                    m_RankingBase = new UIPartsRankingGVGTotalWeek(popupList_GvgGuildWeekly); 
                }
                break;
            case eRankingType.RaidGuildDamage:
                {
                    toggleListTabUpper.booleanValue = false;
                    Toggle_Header.indexValue = 2;
                    Toggle_Footer.indexValue = 0;

                    m_IsUserType = false;
                    // The raid strategies receive eventIdMax as it is at this moment, which is why
                    // Init sets it before PrepareUI reaches this point.
                    m_RankingBase = new UIPartsRankingRareRaidGuildDamage(this, MyInfo_RaidGuildDamage, Toggle_MyInfo_RaidGuild, Weekly_RareRaidGuildDamage_Time, Label_RareRaidGuildDamageName, texture_RareRaidGuildDamage_Bg, eventIdMax, popupList_EventId_RaidGuild);

                    SetToggleTabL(true);
                }
                break;
            case eRankingType.RaidPersonalDamage:
                {
                    toggleListTabUpper.booleanValue = false;
                    Toggle_Header.indexValue = 3;
                    Toggle_Footer.indexValue = 0;

                    m_IsUserType = true;
                    m_RankingBase = new UIPartsRankingRareRaidParsonalDamage(this, MyInfo_RaidDamage, Weekly_RareRaidDamage_Time, Label_RareRaidDamageName, texture_RareRaidDamage_Bg, eventIdMax, popupList_League_RaidPersonal, popupList_EventId_RaidPersonal);

                    SetToggleTabL(true);
                }
                break;
            case eRankingType.RaidPersonalPt:
                {
                    toggleListTabUpper.booleanValue = false;
                    Toggle_Header.indexValue = 3;
                    Toggle_Footer.indexValue = 0;

                    m_IsUserType = true;
                    m_RankingBase = new UIPartsRankingRareRaidParsonalPt(this, MyInfo_RaidPtDamage, Weekly_RareRaidPt_Time, Label_RareRaidPtName, eventIdMax, popupList_League_RaidPtPersonal, popupList_EventId_RaidPtPersonal);

                    SetToggleTabL(true);
                }
                break;
            case eRankingType.PvpPersonalPt:
                {
                    toggleListTabUpper.booleanValue = false;
                    Toggle_Header.indexValue = 4;
                    Toggle_Footer.indexValue = 0;

                    m_IsUserType = true;
                    // PvpPersonalPt hides the upper tab after setting it and, unlike the raid
                    // kinds, does not change the left tab caption.
                    m_RankingBase = new UIPartsRankingPvp(popupList_League_PvpPersonal);

                    this.toggleListTabUpper.gameObject.SetActive(false);
                }
                break;
            case eRankingType.MetalRushPt:
                {
                    toggleListTabUpper.booleanValue = false;
                    Toggle_Header.indexValue = 5;
                    Toggle_Footer.indexValue = 0;

                    m_IsUserType = true;
                    m_RankingBase = new UIPartsRankingMetalPt(MyInfo_MetalRushPt, Weekly_MetalRushPt_Time, popupList_MetalRush_timePersonal);
                    // MetalRushPt and MetalRushDamage wait for the strategy's own SetData
                    // coroutine, so its data is ready before SetCommonRanking runs.
                    yield return StartCoroutine_Auto(m_RankingBase.SetData());
                }
                break;
            case eRankingType.GvgGuildTotal1000:
                {
                    this.toggleListTabUpper.gameObject.SetActive(false);
                    rankingMax = RANKING_MAX_GUILD;
                    Toggle_Header.indexValue = 6;
                    Toggle_Footer.indexValue = 1;

                    // The 1000 and grand prix kinds reset the footer button and hide the no-guild
                    // panel only on first open; later rebuilds keep the current state.
                    if (isFirst == true)
                    {
                        if (Toggle_FooterBtn != null)
                        {
                            Toggle_FooterBtn.indexValue = 2;
                        }

                        if (Go_NoGuild != null)
                        {
                            Go_NoGuild.SetActive(false);
                        }
                    }

                    m_IsUserType = false;
                    m_RankingBase = new UIPartsRankingGVGTotal();
                }
                break;
            case eRankingType.MetalRushDamage:
                {
                    toggleListTabUpper.booleanValue = false;
                    Toggle_Header.indexValue = 9;
                    Toggle_Footer.indexValue = 0;
                    m_IsUserType = false;

                    m_RankingBase = new UIPartsRankingEventRaidDamage(
                        this,
                        MyInfo_EventRaidDamage,
                        Weekly_EventRaidDamage_Time,
                        popupList_WorldId_RaidPersonal);
                    yield return StartCoroutine_Auto(m_RankingBase.SetData());
                    SetToggleTabL(true);
                }
                break;
            case eRankingType.GvgGrandPrixTotal:
                {
                    this.toggleListTabUpper.gameObject.SetActive(false);
                    rankingMax = RANKING_MAX_GUILD;
                    Toggle_Header.indexValue = 8;
                    Toggle_Footer.indexValue = 1;

                    if (isFirst == true)
                    {
                        if (Toggle_FooterBtn != null)
                        {
                            Toggle_FooterBtn.indexValue = 2;
                        }

                        if (Go_NoGuild != null)
                        {
                            Go_NoGuild.SetActive(false);
                        }
                    }

                    m_IsUserType = false;
                    m_RankingBase = new UIPartsRankingGVGGrandPrixTotal(GrandPrixBaseInfo, this.texture_GvgGrandPrixTotal_Header);
                }
                break;
            default:
                {
                
                }
                break;
        }

        // Waits one frame before the strategy is linked back to this dialog.
        yield return null;

        // Only the first build, from PrepareUI, is marked default. Handlers mark their rebuilt
        // strategy non-default, which sends the next response's animation to canvas3 instead of
        // canvas2.
        if (isFirst == true)
        {
            m_RankingBase.SetIsDefaultRanking(true);
        }

        // The strategy gets a reference back to this dialog, and the table's row cap is set from
        // rankingMax: for example 1000 for GvgGuildTotal, or 10000 for PvpPersonalPt.
        m_RankingBase.SetCommonRanking( this );

		// ランキング最大数設定
		TableView.SetListMaxNum( rankingMax );
    }

    //--------------------------------------------------------------
    private void AdjustScrollAnchor()
    {
        Debug.LogWarning("@@@@@ AdjustScrollAnchor : " + RankingType);

        // The weekly time header is turned on for GvgGuildTotal and GvgGuildWeekly; other kinds
        // leave it as it is.
        if ((RankingType == eRankingType.GvgGuildTotal) || (RankingType == eRankingType.GvgGuildWeekly))
        {
            Weekly_GvgGuild_Time.gameObject.SetActive(true);
        }
        else if ((RankingType == eRankingType.GvgGuildTotal1000) || (RankingType == eRankingType.GvgGrandPrixTotal))
        {
        }

        // The top anchor target depends on the kind: middle for GvgGuildTotal and the Gvg personal
        // kinds, short for the raid and metal kinds, long for PvP, and very long with a short
        // bottom anchor for the weekly, 1000 and grand prix kinds. Each branch resets the anchors
        // so the panel and ScrollReaction move now.
        if ((RankingType == eRankingType.GvgGuildTotal) || (RankingType == eRankingType.GvgPersonalAllPt) || (RankingType == eRankingType.GvgPersonalSupportPt))
        {
            // GVG
            scroll.panel.topAnchor.target = ScrollAnchorMiddle.transform;
            scroll.panel.topAnchor.absolute = 0;
            scroll.panel.ResetAndUpdateAnchors();
            ScrollReaction.ResetAndUpdateAnchors();
        }
        else if ((RankingType == eRankingType.RaidGuildDamage) || (RankingType == eRankingType.RaidPersonalDamage) || (RankingType == eRankingType.RaidPersonalPt) ||
                (RankingType == eRankingType.MetalRushPt) || (RankingType == eRankingType.MetalRushDamage))
        {
            // RareRaid
            scroll.panel.topAnchor.target = ScrollAnchorShort.transform;
            scroll.panel.topAnchor.absolute = 0;
            scroll.panel.ResetAndUpdateAnchors();
            ScrollReaction.ResetAndUpdateAnchors();
        }
        else if ((RankingType == eRankingType.PvpPersonalPt))
        {
            // PVP
            scroll.panel.topAnchor.target = ScrollAnchorLong.transform;
            scroll.panel.topAnchor.absolute = 0;
            scroll.panel.ResetAndUpdateAnchors();
            ScrollReaction.ResetAndUpdateAnchors();
        }
        else if ((RankingType == eRankingType.GvgGuildWeekly) || (RankingType == eRankingType.GvgGuildTotal1000) || (RankingType == eRankingType.GvgGrandPrixTotal))
        {
            // GvgGuildWeekly
            scroll.panel.topAnchor.target = ScrollAnchorVeryLong.transform;
            scroll.panel.topAnchor.absolute = 0;
            
            // Only these three kinds move the bottom anchor; the others keep the panel's existing
            // bottom anchor.
            scroll.panel.bottomAnchor.target = ScrollBottomAnchorShort.transform;
            scroll.panel.bottomAnchor.absolute = 0;

            scroll.panel.ResetAndUpdateAnchors();
            ScrollReaction.ResetAndUpdateAnchors();
        }

        // After this one reset, the panel updates its anchors only when it is enabled, not every
        // frame.
        scroll.panel.updateAnchors = UIRect.AnchorUpdate.OnEnable;

    }
    //--------------------------------------------------------------
	public void RefreshRanking(bool isNearMe, int offset = 0)
	{
        LogHelper.Log("dbg_log !!!!! RefreshRanking - isNearMe : " + isNearMe);

		// The near-me flag is stored on the strategy before RankingRequest builds requests from
		// it. CoSuccess_GuildRankingApi reads it back to choose the scroll position.
		this.m_RankingBase.SetIsNearMe (isNearMe);
		// Offsets are reset only for a plain top-list refresh; a near-me refresh keeps them.
		if (this.m_RankingScrollAddType == eAddRankingType.NONE && isNearMe == false) {
			m_RankingAddOffset = 0;
			m_RankingAddOffsetDown = 0;
			m_RankingAddOffsetUp = 0;
            m_DeleteListCnt = 0;
		}
		// Background paging is turned off in near-me mode and back on for the top list.
		TableView.SetEnableBackGroundAccess (!isNearMe);
        // The page size is always RANKING_FIRST. The offset is 0 except for the grand prix near-me
        // request from OnClick_NearMyTeam.
        RsUtil.StartCoroutineSafe(this, RankingRequest(offset, RANKING_FIRST));
	}
    //--------------------------------------------------------------
	private void AccessBackGround(int offset, int limit)
	{
		// The table view calls this with the offset and limit of the next page. The table view
		// merges the response rows into ListForTableView, which is then filtered. FinishAccessBg
		// is called on both success and error, so the table view can request again.
		var requestList = new List<APIRequestBase>();
		APIRequestBase request = null;

		// ランキングリスト取得 
		request = this.m_RankingBase.RankingApi(offset, limit);
		if (request != null)
		{
			requestList.Add(request);
		}

		APIAgent.Instance.AccessHiddenForever<APIResponseCommonRankingGuild>
			(requestList
				, (APIResponseCommonRankingGuild res) =>
				{
						ListForTableView = TableView.RebuildListData(ListForTableView, res.ranking);
						ValidateTableView();

						TableView.FinishAccessBg();
                }
				, (APIError x) =>
				{
                        TableView.FinishAccessBg();
                });
	}

    //--------------------------------------------------------------
    private IEnumerator RankingRequest( int offset, int limit )
    {
        // Optional item-count request, sent and awaited before the list request; its response is
        // not read in this method.
        APIRequestBase request = m_RankingBase.RankingItemNum();
        if (request != null)
        {
            List<APIRequestBase> list = new List<APIRequestBase>();
            list.Add(request);

            if (request != null)
            {
                yield return APIAgent.Instance.AccessHiddenForever<APIResponseCommonRankingGuildItemNum>(
                    list
                    , (APIResponseCommonRankingGuildItemNum res) =>
                    {
                    }
                    , (APIError e) =>
                    {
                    });
            }
        }


        // The list page and own-info requests are batched. The marquee request is added and the
        // batch sent only in NONE mode, which is the field's default and the only value this class
        // assigns.
        List<APIRequestBase> requestList = new List<APIRequestBase>();
        APIRequestBase buf = null;

        // ランキングリスト取得 
        buf = m_RankingBase.RankingApi(offset, limit);
        if (buf != null)
        {
            requestList.Add( buf );
        }

        // 自分のチーム情報
        buf = m_RankingBase.RankingMyInfoApi( m_MyUserId, m_MyTeamId );
        if (buf != null)
        {
            requestList.Add(buf);
        }

        if (this.m_RankingScrollAddType != eAddRankingType.NONE)
        {
            //--------------------
            // シミュではマーキー取らないでOK
        }
        else
        {
            //--------------------
            // マーキー
            buf = m_RankingBase.MarqueeApi();
            if (buf != null)
            {
                requestList.Add(buf);
            }

            //--------------------
            APIAgent.Instance.Access<APIResponseCommonRankingGuild>(requestList, OnSuccess_GuildRankingApi, (APIError x) => 
                {
                });
        }
    }

    //--------------------------------------------------------------
    private void OnSuccess_RareRaidRankingApi()
    {
        // The raid kinds load their first list through the same RefreshRanking path the handlers
        // use, with near-me off and offset 0.
        RefreshRanking(false);
    }

    /// <summary>
    /// True until the first list response is handled; that response force-hides the loading
    /// indicator and calls the strategy's OnSuccess_RequestApi once. CoSearch_EventId sets it true
    /// again after a raid event change, so the next response repeats that step.
    /// </summary>
    private bool _isFirstAPI = true;
    public bool isFirstAPI
    {
        get
        {
            Debug.LogWarning("@@@@@ Get isFirstAPI : " + this._isFirstAPI);
            return this._isFirstAPI;
        }
        set
        {
            this._isFirstAPI = value;
            Debug.LogWarning("@@@@@ Set isFirstAPI : " + this._isFirstAPI);
        }
    }

    private void OnSuccess_GuildRankingApi(APIResponseCommonRankingGuild res)
    {
        if (this.isFirstAPI)
        {
            UIDialogLoadingConnect.SetForceHide();
        }
        RsUtil.StartCoroutineSafe(this, CoSuccess_GuildRankingApi(res));
    }

    private void ValidateTableView()
    {
        if (this.RankingType != eRankingType.MetalRushPt)
        {
            // A row is dropped when both ranking and realRank are 0, or when pt is 0. For example,
            // ranking 0, realRank 5 and pt 100 stays, while ranking 3 with pt 0 goes. The list
            // object is filtered in place.
            this.ListForTableView.RemoveAll(x => (x.ranking == 0 && x.realRank == 0) || (x.pt == 0) );
        }
        else
        {
            // MetalRushPt checks point instead of pt and ignores realRank: a row is kept only when
            // both ranking and point are non-zero.
            this.ListForTableView.RemoveAll(x => (x.ranking == 0) || (x.point == 0) );
        }
    }
    //--------------------------------------------------------------
    private IEnumerator CoSuccess_GuildRankingApi(APIResponseCommonRankingGuild res)
    {

        // 非表示
        this.ScrollReaction.gameObject.SetActive(false);

        // 表示するリスト作る
        switch (RankingType)
        {
            // The player's own rank comes from a different source per kind. The Gvg kinds use the
            // last Gvg header response's realRank, and grand prix uses the response's teamOffset
            // plus one (teamOffset 0 gives rank 1). The raid and PvP kinds use the last PvP-point
            // header's rankingNum, and the metal kinds use the first metal rush entry. A missing
            // source leaves the strategy's rank untouched.
            case eRankingType.GvgGuildTotal:
            case eRankingType.GvgGuildWeekly:
            case eRankingType.GvgPersonalAllPt:
            case eRankingType.GvgPersonalSupportPt:
            case eRankingType.GvgGuildTotal1000:
                if (APIResponseCommonRankingGuildHeader.LastResponse != null && APIResponseCommonRankingGuildHeader.LastResponse.rankData != null)
                {
                    int currentRanking = APIResponseCommonRankingGuildHeader.LastResponse.rankData.realRank;
                    m_RankingBase.SetMyRealRank(currentRanking);
                }
                break;
            case eRankingType.GvgGrandPrixTotal:
                if (res != null)
                {
                    this.m_RankingBase.SetMyRealRank(res.teamOffset + 1 );
                }
                break;
            case eRankingType.RaidGuildDamage:
            case eRankingType.RaidPersonalDamage:
            case eRankingType.RaidPersonalPt:
            case eRankingType.PvpPersonalPt:
                if (APIResponseCommonRankingPvpPtHeader.LastResponse != null )
                {
                    int currentRanking = APIResponseCommonRankingPvpPtHeader.LastResponse.rankingNum;
                    m_RankingBase.SetMyRealRank(currentRanking);
                }
                break;
            case eRankingType.MetalRushPt:
                if ( masterDataManager.Instance.MetalRushRankingDataList != null && masterDataManager.Instance.MetalRushRankingDataList.ranking.Count > 0 )
                {
                    int currentRanking = masterDataManager.Instance.MetalRushRankingDataList.ranking[0].ranking;
                    m_RankingBase.SetMyRealRank(currentRanking);
                }
                break;
            case eRankingType.MetalRushDamage:
                {
                    if ( masterDataManager.Instance.MetalRushRankingDataList != null && masterDataManager.Instance.MetalRushRankingDataList.ranking.Count > 0 )
                    {
                        int currentRanking = masterDataManager.Instance.MetalRushRankingDataList.ranking[0].userFirstDamageRank.rank;
                        m_RankingBase.SetMyRealRank(currentRanking);
                    }
                }
                break;
            default:
                break;
        }

        // Only the first response after Init, or after a raid event change, reaches
        // OnSuccess_RequestApi.
        if (this.isFirstAPI)
        {
            m_RankingBase.OnSuccess_RequestApi( res );
            this.isFirstAPI = false;
        }

        // リストクリア
        this.ListForTableView = null;

        // When the response has no ranking list, ListForTableView stays null and the table is not
        // rebuilt.
        if (res.ranking != null)
        {
            this.ListForTableView = res.ranking;

            // Filtering runs before Rebuild, so removed rows never become cells.
            ValidateTableView();

            // 何番目からリストに画面を移動するか--デフォで画面に表示されてる所まで移動する
            // 基本は０ ニアのリクエスト時はする
            int contentPosIndex = 0;

            // Near-me responses scroll to the strategy's GetOffsetShow index; top-list responses
            // start at row 0.
            if (m_RankingBase.GetIsNearMe())
            {
                contentPosIndex = m_RankingBase.GetOffsetShow();
            }

            // リストを作る
            yield return this.TableView.Rebuild(contentPosIndex, true);
        }

        //--------------------
        List<UIWidget> widgetList = new List<UIWidget>();

        // At most the first 8 row widgets are handed to the entry animation.
        foreach (UIWidget widget in TableView.GetWidgetList())
        {
            if (widgetList.Count < 8)
            {
                widgetList.Add(widget);
            }
            else
            {
                break;
            }
        }

        // The default ranking (the first load) goes through canvas2, which StartInitAnim fades in.
        // Every other load uses canvas3, which is faded in further down.
        if (m_RankingBase.GetIsDefaultRanking())
        {
            if (widgetList.Count > 0)
            {
                canvas2.ClearTargetList(0, false);
                canvas2.AddTargetList(0, widgetList, null, null);
                canvas2.CanvasIn();
            }
        }
        else
        {
            if (widgetList.Count > 0)
            {
                canvas3.ClearTargetList(0, false);
                canvas3.AddTargetList(0, widgetList, null, null);
                canvas3.CanvasIn();
            }
        }

        // 再表示
        this.ScrollReaction.gameObject.SetActive(true);

        // Ends the wait loop at the end of Init.
        m_isInit = true;

        // ラベル----
        if (TableView == null)
        {
            if (Label_Nothing != null)
            {
                Label_Nothing.SetActive( true );
            }
        }
        else
        {
            LogHelper.Log("dbg_log @@@@@ get_Table.GetChildList().Count : " + TableView.GetChildList().Count);
            // The no-data label follows the table's child count after the rebuild, so rows removed
            // by ValidateTableView count as absent.
            if (TableView.GetChildList().Count > 0)
            {
                if (Label_Nothing != null)
                {
                    Label_Nothing.SetActive( false );
                }
            }
            else
            {
                if (Label_Nothing != null)
                {
                    Label_Nothing.SetActive( true );
                }
            }
        }

        // アニメーション始め
        if (m_RankingBase.GetIsDefaultRanking())
        {
        }
        else
        {
            // canvas3 fades in only when rows were added to it above.
            if (canvas3.GetTargetListNumOfIndex(0) > 0)
            {
                Debug.LogWarning("@@@@@ OK4");
                RsUtil.StartCoroutineSafe(this, canvas3.FadeIn());

            }
            switch ( RankingType )
            {
            case eRankingType.GvgGuildTotal:
            case eRankingType.GvgGuildWeekly:
                    break;
			// The personal header label is set only on non-default loads.
			case eRankingType.GvgPersonalAllPt:
				this.SetToggleHeaderLabelGvgGuildPersonal (false);
				break;
			case eRankingType.GvgPersonalSupportPt:
				this.SetToggleHeaderLabelGvgGuildPersonal (true);
                    break;
            case eRankingType.GvgGuildTotal1000:
            case eRankingType.GvgGrandPrixTotal:
                    break;
            }
        }

        switch (RankingType)
        {
            case eRankingType.GvgGuildTotal:
            case eRankingType.GvgGuildWeekly:
            case eRankingType.GvgGuildTotal1000:
            case eRankingType.GvgGrandPrixTotal:

                break;
            case eRankingType.RaidGuildDamage:
            case eRankingType.RaidPersonalDamage:
            case eRankingType.RaidPersonalPt:
            case eRankingType.PvpPersonalPt:
                break;
        }

        // After a league or event search, the right tab is shown disabled unless the near-me
        // button was pressed before this response. Both flags are then cleared so the next
        // response starts clean.
        if (isRefreashLeagueOrEvent == true)
        {
            if (isOnClickNearMyTeam == false)
            {
                this.SetToggleTabRActive(TOGGLE_TAB_R_ACTIVE.DISABLE);
            }
        }

        this.isOnClickNearMyTeam = false;
        this.isRefreashLeagueOrEvent = false;

        yield break;
    }

    /// <summary>
    /// 受け渡しタイプ
    /// </summary>
    /// <value>The type of the now apply.</value>
    private UIPartsCommonRankingGuild.eApplyType GetItemApplyType()
    {
        UIPartsCommonRankingGuild.eApplyType applyType = UIPartsCommonRankingGuild.eApplyType.GUILD_TOTAL;
        
        switch ( this.RankingType )
        {
        case eRankingType.GvgGuildTotal:
            applyType = UIPartsCommonRankingGuild.eApplyType.GUILD_TOTAL;
            break;
        case eRankingType.GvgGuildWeekly:
            applyType = UIPartsCommonRankingGuild.eApplyType.GUILD_WEEK;
            break;
        case eRankingType.GvgPersonalAllPt:
            applyType = UIPartsCommonRankingGuild.eApplyType.GUILD_ATTACK;
            break;
        case eRankingType.GvgPersonalSupportPt:
            applyType = UIPartsCommonRankingGuild.eApplyType.GUILD_SUPPORT;
            break;
        case eRankingType.RaidGuildDamage:
            applyType = UIPartsCommonRankingGuild.eApplyType.RARERAID_GUILD;
            break;
        case eRankingType.RaidPersonalDamage:
            applyType = UIPartsCommonRankingGuild.eApplyType.RARERAID_PERSONAL;
            break;
        case eRankingType.RaidPersonalPt:
            applyType = UIPartsCommonRankingGuild.eApplyType.RARERAID_SUBJUGATION;
            break;
        case eRankingType.PvpPersonalPt:
            applyType = UIPartsCommonRankingGuild.eApplyType.PVP;
            break;
        case eRankingType.MetalRushPt:
            applyType = UIPartsCommonRankingGuild.eApplyType.METAL_PT;
            break;
        case eRankingType.GvgGuildTotal1000:
            applyType = UIPartsCommonRankingGuild.eApplyType.GVG_GUILD_TOTAL;
            break;
        case eRankingType.MetalRushDamage:
            applyType = UIPartsCommonRankingGuild.eApplyType.METAL_DAMAGE;
            break;
        case eRankingType.GvgGrandPrixTotal:
            applyType = UIPartsCommonRankingGuild.eApplyType.GVG_GRANDPRIX_TOTAL;
            break;
        default:
            break;
        }

        return applyType;
    }


    /// <summary>
    /// The search handlers pass m_isSortReset as the near-me flag and clear it afterwards; m_isInit
    /// gates the end of Init.
    /// </summary>
    bool m_isSortReset = false;
    bool m_isInit = false;
    //--------------------------------------------------------------
    //--------------------------------------------------------------
    protected override void OnShown()
    {
        // The entry fades start after the base class has handled being shown.
        base.OnShown();

        RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
    }
    private IEnumerator StartInitAnim()
    {
        // canvas fades first; canvas2 follows only if the first response has already given it
        // rows.
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
        if (canvas2.GetTargetListNumOfIndex(0) > 0)
        {
            yield return RsUtil.StartCoroutineSafe(this, canvas2.FadeIn(false));
        }
    }
    //--------------------------------------------------------------
    bool isOnClickNearMyTeam = false;
    public void OnClick_NearMyTeam()
    {
        // This flag stops CoSuccess_GuildRankingApi from disabling the right tab when a league or
        // event search is also pending.
        this.isOnClickNearMyTeam = true;

        this.SetToggleTabLActive(false);
        this.SetToggleTabRActive(TOGGLE_TAB_R_ACTIVE.ACTIVE);

        // オフセット
        int _offset = 0;

        // For the weekly, 1000 and grand prix kinds, the footer button goes from state 2 to 1. A
        // player without a guild gets the no-guild panel instead of a reload.
        switch (RankingType)
        {
        case eRankingType.GvgGuildTotal1000:
        case eRankingType.GvgGrandPrixTotal:
        case eRankingType.GvgGuildWeekly:
            // ボタン復元
            if (Toggle_FooterBtn != null && Toggle_FooterBtn.indexValue == 2)
            {
                Toggle_FooterBtn.indexValue = 1;
            }

            // 所属ギルドがない時
            if (IsJoinGuild() == false)
            {
                RsUtil.StartCoroutineSafe(this, co_WaitFadeInNoGuild());
                return;
            }
            break;
        default:
            break;
        }

        // Only the grand prix kind starts from the strategy's own-rank offset; the other kinds
        // request near-me with offset 0.
        if (RankingType == eRankingType.GvgGrandPrixTotal)
        {
            _offset = this.m_RankingBase.GetMyRankOffset();
            Debug.Log("dbg_log @@@@@ _offset : " + _offset);
        }

        m_RankingScrollAddType = eAddRankingType.NONE;

        // Marking the strategy non-default makes the response animate through canvas3.
        m_RankingBase.SetIsDefaultRanking(false);
        RefreshRanking(true, _offset);
    }

    //----------
    IEnumerator co_WaitFadeInNoGuild()
    {
        // Auto-play is held for the length of the fade and released when it finishes.
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        canvasNoGuild.CanvasIn();
        // The canvas is brought in, and one frame passes before the panel object is turned on and
        // faded in.
        yield return null;

        if (Go_NoGuild != null)
        {
            Go_NoGuild.SetActive(true);
        }
        yield return RsUtil.StartCoroutineSafe(this, canvasNoGuild.FadeIn(false));
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }
    //--------------------------------------------------------------
    private void OnClick_GvgGuildTab()
    {
        bool isChangeable = true;

        // XOR with true inverts the toggle: false becomes true and true becomes false.
        Toggle_GvgGuildTab.booleanValue ^= isChangeable; // トグルすると反転する

        if (Toggle_GvgGuildTab.booleanValue == false)
        {
            RankingType = eRankingType.GvgGuildTotal;
        }
        else
        {
            RankingType = eRankingType.GvgGuildWeekly;
        }

        // The kind changes before co_WaitTabChange1 rebuilds the strategy, which reads
        // RankingType.
        RsUtil.StartCoroutineSafe(this, co_WaitTabChange1());
    }
    //--------------------------------------------------------------
    bool isRefreashLeagueOrEvent = false;
    private void OnClick_RefreashRanking()
    {
        // The reverse of OnClick_NearMyTeam: the left tab is highlighted and the right tab
        // disabled.
        this.SetToggleTabLActive(true); 
        this.SetToggleTabRActive(TOGGLE_TAB_R_ACTIVE.DISABLE);

        // For the weekly, 1000 and grand prix kinds, the footer button returns from state 1 to 2.
        // Without a guild, the no-guild panel fades out and no reload is made.
        switch (RankingType)
        {
        case eRankingType.GvgGuildTotal1000:
        case eRankingType.GvgGrandPrixTotal:
        case eRankingType.GvgGuildWeekly:
            // ボタン復元
            if (Toggle_FooterBtn != null && Toggle_FooterBtn.indexValue == 1)
            {
                Toggle_FooterBtn.indexValue = 2;
            }

            // 所属ギルドがない時
            if (IsJoinGuild() == false)
            {
                RsUtil.StartCoroutineSafe(this, co_WaitFadeOutNoGuild());
                return;
            }
            break;
        default:
            break;
        }

        RsUtil.StartCoroutineSafe(this, co_RefreashRanking());
    }

    //----------
    IEnumerator co_RefreashRanking()
    {
        // The strategy is rebuilt for the same kind, which discards any near-me or refine state it
        // held, and then the top list is requested.
        yield return StartCoroutine_Auto(ChangeRanking());

        m_RankingScrollAddType = eAddRankingType.NONE;

        m_RankingBase.SetIsDefaultRanking(false);
        RefreshRanking(false);
    }

    //----------
    IEnumerator co_WaitFadeOutNoGuild()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        // The panel fades out first; after one more frame the canvas is taken out and the object
        // hidden.
        yield return RsUtil.StartCoroutineSafe(this, canvasNoGuild.FadeOut(false));

        yield return null;
        canvasNoGuild.CanvasOut();
        if (Go_NoGuild != null)
        {
            Go_NoGuild.SetActive(false);
        }

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }
    //--------------------------------------------------------------
    IEnumerator co_WaitTabChange1()
    {
        // Waits for the new strategy before refreshing, because RefreshRanking calls into
        // m_RankingBase straight away.
        yield return StartCoroutine_Auto(ChangeRanking());

        m_RankingScrollAddType = eAddRankingType.NONE;

        m_RankingBase.SetIsDefaultRanking(false);
        RefreshRanking(false);

        yield break;
    }
    //--------------------------------------------------------------
    private void OnClick_GvgPersonalTab()
    {
        bool isChangeable = true;

        // Same inversion as OnClick_GvgGuildTab, here for the personal Gvg kinds.
        Toggle_GvgPersonalTab.booleanValue ^= isChangeable; // トグルすると反転する

        if (Toggle_GvgPersonalTab.booleanValue == false)
        {
            RankingType = eRankingType.GvgPersonalAllPt;
        }
        else
        {
            RankingType = eRankingType.GvgPersonalSupportPt;
        }

        RsUtil.StartCoroutineSafe(this, co_WaitTabChange2());
    }
    //--------------------------------------------------------------
    IEnumerator co_WaitTabChange2()
    {
        yield return StartCoroutine_Auto(ChangeRanking());

        m_RankingScrollAddType = eAddRankingType.NONE;

        m_RankingBase.SetIsDefaultRanking(false);
        RefreshRanking(false);

        yield break;
    }
    //--------------------------------------------------------------
    private void OnClick_ButtonNotes()
    {
        UIDialogGuildRankingNotes dlg = RsGUIManager.ReqDialog<UIDialogGuildRankingNotes>("Guild/UIDialogGuildRankingNotes");
        // The notes dialog is requested first and then given a type. GvgPersonalAllPt and
        // GvgPersonalSupportPt have no case, so its NotesType stays as the dialog sets it.
        switch ( this.RankingType )
        {
        case eRankingType.GvgGuildTotal:
        case eRankingType.GvgGuildTotal1000:
            dlg.NotesType = UIDialogGuildRankingNotes.eNotesType.RANKING_GVGTOTAL;
            break;
        case eRankingType.GvgGuildWeekly:
            dlg.NotesType = UIDialogGuildRankingNotes.eNotesType.RANKING_GVGWEEKLY;
            break;
        case eRankingType.RaidGuildDamage:
            dlg.NotesType = UIDialogGuildRankingNotes.eNotesType.RARERAID_GUILD_DAMAGE;
            break;
        case eRankingType.RaidPersonalDamage:
            dlg.NotesType = UIDialogGuildRankingNotes.eNotesType.RARERAID_PARSONAL_DAMAGE;
            break;
        case eRankingType.RaidPersonalPt:
            dlg.NotesType = UIDialogGuildRankingNotes.eNotesType.RARERAID_PARSONAL_PT;
            break;
        case eRankingType.PvpPersonalPt:
            dlg.NotesType = UIDialogGuildRankingNotes.eNotesType.RARERAID_PVP;
            break;
        case eRankingType.MetalRushPt:
            dlg.NotesType = UIDialogGuildRankingNotes.eNotesType.RANKING_METAL;
            break;
        case eRankingType.MetalRushDamage:
            dlg.NotesType = UIDialogGuildRankingNotes.eNotesType.RANKING_METAL_DAMAGE;
            break;
        case eRankingType.GvgGrandPrixTotal:
            dlg.NotesType = UIDialogGuildRankingNotes.eNotesType.RANKING_GRANDPRIX_TOTAL;
            break;
        default:
            break;
        }
    }
    //--------------------------------------------------------------
    private void OnClick_Help()
    {
        UIDialogWebView.ShowDialog("ランキング上位を狙うには", "help/HelpView/?helpId=13&isWebViewLaunch=1&id=section07", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
    }
    //--------------------------------------------------------------
    private void OnClick_GvgWeeklyReward()
    {
        UIDialogWebView.ShowDialog(
            "ギルド週間ランキング報酬",
            "simpleView/Index?page=GuildWeeklyRankingReward&isWebViewLaunch=1",
            UIDialog.CommandType.OK,
            (int x) => {
            },
            UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
    }
    //--------------------------------------------------------------
    public void OnClick_RaidParsonalDamageReward()
    {
        // RaidPersonalDamage opens the damage reward page; every other kind, RaidPersonalPt
        // included, opens the point reward page under the same title.
        if (RankingType == eRankingType.RaidPersonalDamage)
        {
            UIDialogWebView.ShowDialog(
                "初撃ダメージランキング報酬",
                "rareRaidboss/DamageRankingReward/?isWebViewLaunch=1",
                UIDialog.CommandType.OK,
                null,
                UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
                );
        }
        else
        {
            UIDialogWebView.ShowDialog(
                "初撃ダメージランキング報酬",
                "rareRaidboss/PointRankingReward/?isWebViewLaunch=1",
                UIDialog.CommandType.OK,
                null,
                UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
                );
        }
    }
    //--------------------------------------------------------------
    public void OnClick_RaidGuildDamageReward()
    {
        UIDialogWebView.ShowDialog(
            "初撃ダメージランキング報酬",
            "rareRaidboss/TeamDamageRankingReward/?isWebViewLaunch=1",
            UIDialog.CommandType.OK,
            null,
            UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
            );
    }
    //--------------------------------------------------------------
    public void OnClick_NoGuild()
    {
        RsGUIManager.ReqDialog( "Guild/UIDialogMypageNoGuildData" );
    }

    public void OnClick_MetalRushPoint()
    {
        // The page address comes from the message table rather than being written in code.
        var url = masterDataManager.Instance.MessageForKey("URL_RANKING_METALRUSH_REWARD");
        UIDialogWebView.ShowDialog("メタルラッシュ報酬",
            url,
            UIDialog.CommandType.OK,
            null,
            UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
            );
    }

    public void OnClick_MetalRusDamage()
    {
        var url = masterDataManager.Instance.MessageForKey("URL_RANKING_KINGEGG_REWARD");
        UIDialogWebView.ShowDialog("初撃ダメージランキング報酬",
            url,
            UIDialog.CommandType.OK,
            null,
            UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
            );
    }
    //--------------------------------------------------------------
    private void OnClick_RecommendGuild()
    {
        // The search-mode flag on the shared guild work data is set before the result dialog is
        // requested. IsNewGuild is then set false for recommended guilds and true for new guilds.
        masterDataManager.guildWork.isRecommendSearch = true;
        UIDialogGuildSearchResult dlg = RsGUIManager.ReqDialog<UIDialogGuildSearchResult>("Guild/UIDialogGuildSearchResult");
        dlg.IsNewGuild = false;
    }

    private void OnClick_NewGuild()
    {
        masterDataManager.guildWork.isRecommendSearch = false;
        UIDialogGuildSearchResult dlg = RsGUIManager.ReqDialog<UIDialogGuildSearchResult>("Guild/UIDialogGuildSearchResult");
        dlg.IsNewGuild = true;
    }

    private void OnClick_SearchGuild()
    {
        RsGUIManager.ReqDialog("Guild/UIDialogGuildInfoSearchGuild");
    }

    private void OnClick_CreateGuild()
    {
        UIDialogGuildMake dlg = RsGUIManager.ReqDialog<UIDialogGuildMake>("Guild/UIDialogGuildMake");
        // FinishGuildMake is handed to the guild-making dialog as its completion callback.
        dlg.Boot(false, FinishGuildMake);
    }

    private void FinishGuildMake()
    {

        // Reloads the current player's team info and, on success, switches to the guild top
        // screen. On error nothing happens and the ranking stays open.
        var request = new APIRequestTeamInfo();
        request.userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        APIAgent.Instance.Access<uTeamInfo>(request, (uTeamInfo res) =>
           {
               RsGUIManager.ReqScreen("Guild/UIScreenGuildTop");
           }
            , (APIError e) =>
           {
           }
            );
    }

    private void OnClick_GrandPrixReward()
    {
        UIDialogWebView.ShowDialog(
            string.Empty,
            "simpleView/Index?page=GuildGrandPrixRankingReward&isWebViewLaunch=1",
            UIDialog.CommandType.OK,
            (int x) => {
            },
            UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
    }

    public void OnSearch_League()
    {
        // Does nothing until a strategy exists.
        if (this.m_RankingBase != null)
        {
        this.isRefreashLeagueOrEvent = true;
            LogHelper.Log("dbg_log !!!!! OnSearch_League - RankingType : " + RankingType);

            this.m_RankingBase.SetIsDefaultRanking(false);

            // The league popup's valueIndex becomes the refine league for the raid personal kinds
            // and the Gvg personal kinds; other kinds only reload.
            switch ( this.RankingType)
            {
            case eRankingType.RaidPersonalDamage:
                {
                    int valueIndex = this.popupList_League_RaidPersonal.valueIndex;
                    this.m_RankingBase.SetRefineLeagueId(valueIndex);
                }
                break;
            case eRankingType.RaidPersonalPt:
                {
                    int valueIndex = this.popupList_League_RaidPtPersonal.valueIndex;
                    this.m_RankingBase.SetRefineLeagueId(valueIndex);
                }
                break;
            case eRankingType.GvgPersonalAllPt:
            case eRankingType.GvgPersonalSupportPt:
                {
                    int valueIndex = this.popupList_GvgPersonal.valueIndex;
                    this.m_RankingBase.SetIsDefaultRanking(false);
                    this.m_RankingBase.SetRefineLeagueId(valueIndex);
                    this.toggle_League_GvgGuild.indexValue = (valueIndex - 1);
                }
                break;
            default:
                {
                }
                break;
            }

            m_RankingScrollAddType = eAddRankingType.NONE;
            // Reloads with m_isSortReset as the near-me flag, then clears it.
            RefreshRanking(m_isSortReset);
            m_isSortReset = false;
        }
    }

    public void OnSearch_EventId()
    {
        this.isRefreashLeagueOrEvent = true;
        Debug.LogWarning("@@@@@@@@@ OnSearch_EventId!!!!");
        // Unlike OnSearch_League, this uses m_RankingBase without a null check, so a strategy must
        // already exist.
        this.m_RankingBase.SetIsDefaultRanking(false);

        int valueIndex = 0;
        // Reads the popup that matches the kind. PvpPersonalPt uses its league popup here, and
        // kinds without a case send 0.
        switch (RankingType)
        {
        case eRankingType.RaidPersonalDamage:
            valueIndex = popupList_EventId_RaidPersonal.valueIndex;
            break;
        case eRankingType.RaidPersonalPt:
            valueIndex = popupList_EventId_RaidPtPersonal.valueIndex;
            break;
        case eRankingType.RaidGuildDamage:
            valueIndex = popupList_EventId_RaidGuild.valueIndex;
            break;
        case eRankingType.PvpPersonalPt:
            valueIndex = popupList_League_PvpPersonal.valueIndex;
            break;
        case eRankingType.MetalRushPt:
            valueIndex = popupList_MetalRush_timePersonal.valueIndex;
            break;
        case eRankingType.GvgGuildWeekly:
            valueIndex = popupList_GvgGuildWeekly.valueIndex;
            break;
        case eRankingType.MetalRushDamage:
            valueIndex = this.popupList_WorldId_RaidPersonal.valueIndex;
            break;
        default:
            break;
        }

        // The strategy gets the value first; CoSearch_EventId then uses the same value as an event
        // id or a world id.
        this.m_RankingBase.SetRefineEventId(valueIndex);
        RsUtil.StartCoroutineSafe(this, CoSearch_EventId(valueIndex));
    }

    private IEnumerator CoSearch_EventId(int eventId)
    {
        // The raid kinds fetch the history ranking for the chosen event. Its success handler takes
        // the league, resets nowRefineLeagueId, updates raidbossId and the boss name, and sets
        // isFirstAPI again. A failed request leaves all of that unchanged.
        switch (this.RankingType)
        {
        case eRankingType.RaidGuildDamage:
        case eRankingType.RaidPersonalDamage:
        case eRankingType.RaidPersonalPt:
            APIRequestRaidbossOpenHistoryRanking request = new APIRequestRaidbossOpenHistoryRanking();
            request.eventId = eventId;
            yield return APIAgent.Instance.AccessHidden<APIResponseRaidbossOpenHistoryRanking>(request, (APIResponseRaidbossOpenHistoryRanking res) =>
                {
                    this.m_LeagueId = res.leagueId;
                    this.nowRefineLeagueId = 0;
                    if (res.progressData != null)
                    {
                        this.raidbossId = res.progressData.raidbossId;
                    }
                    this.m_RankingBase.ChangeRaidName();
                    this.isFirstAPI = true;
                }, (APIError e) =>
                {
                });
            break;
        // The metal kinds cast the strategy to the type ChangeRanking built for them and store the
        // value as its WorldId.
        case eRankingType.MetalRushPt:
            ((UIPartsRankingMetalPt)this.m_RankingBase).WorldId = eventId;
            break;
        case eRankingType.MetalRushDamage:
            ((UIPartsRankingEventRaidDamage)this.m_RankingBase).WorldId = eventId;
            break;
        }

        UICustomPopupList popupList = null;
        // Only the raid personal kinds rebuild their league popup for the new event, and they do
        // so after the history request above has finished.
        switch (RankingType)
        {
        case eRankingType.RaidPersonalDamage:
            popupList = this.popupList_League_RaidPersonal;
            break;
        case eRankingType.RaidPersonalPt:
            popupList = this.popupList_League_RaidPtPersonal;
            break;
        }

        if (popupList != null)
        {
            this.m_RankingBase.RebuildCustomPopListForRaidLeague(eventId, popupList);
        }

        this.m_RankingScrollAddType = eAddRankingType.NONE;
        // Reloads with the same near-me flag rule as OnSearch_League.
        RefreshRanking(this.m_isSortReset);
        this.m_isSortReset = false;
    }

    public bool IsJoinGuild()
    {
        // The player counts as in a guild only when both the team info and its teamData are
        // present.
        return masterDataManager.Instance.UserTeamInfo != null &&
               masterDataManager.Instance.UserTeamInfo.teamData != null;
    }
#endregion
}
