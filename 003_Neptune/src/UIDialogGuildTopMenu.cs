/*
 * Runs the guild top menu dialog. Init picks the starting tab from the grand prix state, reads
 * whether guild ranking is open, and restyles the tabs when a special grand prix is displayed.
 * OnShown then fades the canvas in and may start the guild sub-tutorial. Many button handlers open
 * a child dialog or web page, and several fade this menu out while the child is up and fade it
 * back in through ShowAnimOnly when the child closes. Callback is the shared exit hook: the back
 * path invokes it after fading out, but some handlers hand it to their child and clear it here. A
 * separate shop list request decides the sale banner and sets IsBoot when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MasterDataTable;

public class UIDialogGuildTopMenu : UIDialog
{
    /// <summary>
    /// Selects the visible tab set: index 0 is the plain guild battle tab, 1 the normal grand prix
    /// and 2 the special one; OnClick_BattleDetail reads this index to choose which grand prix info
    /// to pass on.
    /// </summary>
    [SerializeField]
    UICompositeToggle Toggle_ActiveTab ;
    
    /// <summary>
    /// Turned on only when the matched product still has exchanges left; the shop list success and
    /// error handlers both write it.
    /// </summary>
    [SerializeField]
    UICompositeToggle toggleSaleBanner;
    
    [SerializeField]
	UICanvasWidgetBase canvas;

    //ギルバトイベント差替用
    [Header("ギルバトイベント差替用")]

    [SerializeField]
	UITexture Texture_TabBtn1;

    [SerializeField] 
    UITexture Texture_TabBtn2;

    [SerializeField]
    UITexture Texture_TabBtn3;

    [SerializeField] 
    UISprite Sprite_TabBtn;

    [SerializeField]
    UISprite Sprite_TabBg;

    [SerializeField] 
    UITexture Texture_DetailBtn;

    /// <summary>
    /// Init sets this toggle and Toggle_SpecialGPXClose2 true when no special grand prix is
    /// displayed and false when one is, without checking either for null, so both have to be
    /// assigned.
    /// </summary>
    [SerializeField]
	UICompositeToggle Toggle_SpecialGPXClose1;

    [SerializeField] 
    UICompositeToggle Toggle_SpecialGPXClose2;

    [SerializeField] 
    UILabel   Label_EventName;
    
    /// <summary>
    /// Stays false until a shop list request finishes, on success or on error; it is public, so
    /// other code can read it to see whether the banner state has been decided.
    /// </summary>
    public bool IsBoot = false;

    public bool IsSubTuto = false;
    //WEBへのリンクが全てないので、コールバックで呼び出す事にした
    public System.Action Callback = null;
    
	/// <summary>
	/// Not invoked here; OnClick_GuildManagement passes it on to the guild master menu.
	/// </summary>
	public System.Action ReloadCallback = null;
    
    /// <summary>
    /// Product entry matched by cbSuccessForShopList; OnClick_CampaignBanner places it in shopWork
    /// for the exchange detail dialog.
    /// </summary>
    uShopListProductList m_productList;
    
    /// <summary>
    /// Exchange id looked up among the exchange shop's products and passed to the exchange detail
    /// dialog.
    /// </summary>
    private int m_shopExchangeId = -1;
    /// <summary>
    /// True only when the ranking constant parses as exactly 1; decides whether OnClick_Ranking
    /// opens the ranking or a closed message.
    /// </summary>
    private bool m_isRankingOpen = false;
    /// <summary>
    /// Guard against opening the ranking twice; set on click and cleared by the close callback of
    /// whichever dialog the click opened.
    /// </summary>
    private bool m_isClick = false;
    
    /// <summary>
    /// 初期化
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator Init()
    {
        // Cleared on each Init so a guard left set from an earlier showing cannot block the
        // ranking button.
        m_isClick = false;
        // Tab choice: a running special grand prix gives 2, any other running grand prix gives 1,
        // and no grand prix gives 0.
        if (masterDataManager.Instance.UserGrandPrixBaseInfo.InGrandPrix)
        {
            if (masterDataManager.Instance.UserGrandPrixBaseInfo.InSpecialGrandPrix)
            {	
                Toggle_ActiveTab.indexValue = 2;
            }
            else
            {
                Toggle_ActiveTab.indexValue = 1;
            }
        }
        else
        {
            Toggle_ActiveTab.indexValue = 0;
        }

        // Only brings the canvas in; the fade-in itself runs later from OnShown.
        canvas.CanvasIn();

        m_isRankingOpen = false;
	    
        uDataBaseUnityConstData response = masterDataManager.Instance.DataBaseUnityConst.rankingOpenGuild;
        if (response != null)
        {
            int n;
            // A missing entry, text that fails to parse or any integer other than 1 keeps ranking
            // closed; for example "1" opens it while "0" or "abc" do not.
            if (int.TryParse(response.unityValue, out n))
            {
                if (n == 1)
                {
                    m_isRankingOpen = true;
                }
            }
        }
        
        // Event restyling runs only when a special grand prix should be displayed; it clears both
        // close toggles and skins each assigned widget for the event type.
        if (masterDataManager.Instance.UserGrandPrixBaseInfo.DisplaySpecialGrandPrix)
        {
            Toggle_SpecialGPXClose1.booleanValue = false;
            Toggle_SpecialGPXClose2.booleanValue = false;  

            // Falls back to event type 0 when the special info is missing, so every resource
            // lookup below still gets a value.
            int eventType = 0;
            if (masterDataManager.Instance.UserGrandPrixBaseInfo.special != null)
            {
                eventType = masterDataManager.Instance.UserGrandPrixBaseInfo.special.eventType;
            }

            // Unity's object truth test skips unassigned widgets; the material loads are
            // asynchronous, so each texture changes when its callback fires, which may be after
            // Init has finished.
            if (Texture_TabBtn1)
            {
                RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(
                    GVGEventResources.GuildMenuTabBtn(eventType),
                    (pTargetAsset) => Texture_TabBtn1.material = pTargetAsset);
            }
            if (Texture_TabBtn2)
            {
                RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(
                    GVGEventResources.GuildMenuTabBtn(eventType),
                    (pTargetAsset) => Texture_TabBtn2.material = pTargetAsset);
            }
            if (Texture_TabBtn3)
            {
                RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(
                    GVGEventResources.GuildMenuTabBtn(eventType),
                    (pTargetAsset) => Texture_TabBtn3.material = pTargetAsset);
            }
            // Colors, unlike materials, are applied at once from the same event type.
            if (Sprite_TabBtn)
            {
                Sprite_TabBtn.color = GVGEventResources.GuildMenuTabColor(eventType);
            }
            if (Sprite_TabBg)
            {
                Sprite_TabBg.color = GVGEventResources.GuildMenuTabColor(eventType);
            }
            if (Texture_DetailBtn)
            {
                RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(
                    GVGEventResources.GuildMenuDetailBtn(eventType),
                    (pTargetAsset) => Texture_DetailBtn.material = pTargetAsset);
            }
            if (Label_EventName)
            {
                Label_EventName.text = GVGEventResources.EventName(eventType);
            }
        }
        else
        {
            Toggle_SpecialGPXClose1.booleanValue = true;
            Toggle_SpecialGPXClose2.booleanValue = true;
        }

        yield break;
    }

    /// <summary>
    /// ショップリスト単体取得
    /// </summary>
    private Coroutine CheckBannerType()
    {
        // Sends one hidden shop list request with shop type 2 and a one-entry id list holding 9,
        // returning the coroutine so a caller can wait on it; the response object is ignored and
        // each outcome goes to its own handler.
        List<APIRequestBase> param = new List<APIRequestBase>();
        APIRequestShopList request = new APIRequestShopList();
        request.shopType = 2;
        List<object> idlist = new List<object>();
        idlist.Add(9);
        request.shopIdList = idlist;
        param.Add(request);
        return APIAgent.Instance.AccessHidden<uShopList>(param, (uShopList res) =>
        {
            cbSuccessForShopList();
        },
        (APIError e) =>
        {
            cbErrorForShopList();
        }
            );
    }

    /// <summary>
    /// 通信成功
    /// </summary>
    private void cbSuccessForShopList()
    {
        LogHelper.Log("dev_log @@@@@ m_shopExchangeId : " + m_shopExchangeId);
        // Products are read from the master data's exchange shop rather than from the response
        // object.
        uShopListData shop_list = masterDataManager.Instance.GetShopListDataExchange();
        LogHelper.Log("dev_log @@@@@ shop_list.shopId : " + shop_list.shopId);
        // Walks the products until the first one whose nonzero shopExchangeId equals
        // m_shopExchangeId, then stops.
        foreach (uShopListProductList productlist in shop_list.productList)
        {
            LogHelper.Log("dev_log @@@@@ productlist.shopExchangeId : " + productlist.shopExchangeId);
            if (productlist.shopExchangeId != 0)
            {
                if (productlist.shopExchangeId == m_shopExchangeId)
                {
                    m_productList = productlist;
                    LogHelper.Log("dev_log @@@@@ productlist.exchangeCnt : " + productlist.exchangeCnt);
                    LogHelper.Log("dev_log @@@@@ productlist.exchangeLimit : " + productlist.exchangeLimit);
                    break;
                }
            }
        }

        if (toggleSaleBanner)
        {
            // Example: exchangeCnt 2 with exchangeLimit 3 shows the banner; 3 of 3, or no matched
            // product, hides it.
            if (m_productList != null && m_productList.exchangeCnt < m_productList.exchangeLimit)
            {
                toggleSaleBanner.booleanValue = true;
            }
            else
            {
                toggleSaleBanner.booleanValue = false;
            }
        }

        // Set last, after the banner state is decided.
        IsBoot = true;
    }

    private void cbErrorForShopList()
    {
        // On failure the banner is hidden and IsBoot is still set, so code reading it is not left
        // waiting.
        toggleSaleBanner.booleanValue = false;
        IsBoot = true;
    }

    protected override void OnShown()
    {
        // Auto play starts before the base show and is finished at the end of StartInitAnim,
        // bracketing the fade-in and the tutorial start.
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        base.OnShown();

        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }
	
	private IEnumerator StartInitAnim()
    {
        // The sub-tutorial check runs only after the fade-in completes; one more frame passes
        // before auto play ends.
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
        checkSubTutorial();
        yield return null;

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }
	
	private void checkSubTutorial()
	{
		// Only on a sub-tutorial visit, with the talk anchored to this dialog's transform. Guild
		// masters get the master script, and when it ends the sub-tutorial end is reported and the
		// guild master guidance page opens; other members get the member script and only the end
		// report.
		if(IsSubTuto)
		{
            //サブチュートリアルに再挑戦時、吹き出しを再度開けるようにクローズを掛けておく
            RsSingleton<TalkManager>.Instance.ResetCloseTalk();
            
			RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_tutorial_001");

            if (masterDataManager.Instance.UserTeamInfo.IsGuildMaster)
            {
                RsSingleton<TalkManager>.Instance.StartTalk(
                    "TALK_SUB_GUILD_MENU_MASTER_001",
                    (int x) =>
                    {
                        RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(
                            TutorialManager.SUB_TUTORIAL_ID.GUILD_TOP,
                            () => { });
                        UIDialogWebView.ShowDialog(string.Empty, "simpleView/Index?page=GuidanceGuildMaster&isWebViewLaunch=1", UIDialog.CommandType.OK, (int x2) => { }, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
                    },
                    TalkCommand.POSITION.LOBBY);
            }
            else
            {
                RsSingleton<TalkManager>.Instance.StartTalk(
                    "TALK_SUB_GUILD_MENU_MEMBER_001",
                    (int x) =>
                    {
                        RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(
                            TutorialManager.SUB_TUTORIAL_ID.GUILD_TOP,
                            () => { });
                    },
                    TalkCommand.POSITION.LOBBY);
            }
		}
	}

    public override void OnClick_BackButton()
    {
        RsUtil.StartCoroutineSafe(this, EndHideAnim());
    }
	
	private IEnumerator EndHideAnim()
    {
        // Fades out fully and waits a frame before the base back handling; Callback runs after
        // that, and only if no child dialog took it.
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

        yield return null;
		
		base.OnClick_BackButton();

        if(Callback != null)
        {
            Callback();
        }
    }
	
	/// <summary>
	/// Fades this menu in without closing it, used when a child dialog closes; the coroutine calls
	/// CanvasIn again before fading, since the hide path fades the canvas out.
	/// </summary>
	private void ShowAnimOnly()
	{
		RsUtil.StartCoroutineSafe(this, co_ShowAnimOnly());
	}
	
	private IEnumerator co_ShowAnimOnly()
	{
        canvas.CanvasIn();
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}
	
	/// <summary>
	/// Fades this menu out without closing it, so a child dialog can take its place.
	/// </summary>
	private void HideAnimOnly()
	{
		RsUtil.StartCoroutineSafe(this, co_HideAnimOnly());
	}
	
	private IEnumerator co_HideAnimOnly()
	{
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
	}

    /// <summary>
    /// バトル詳細
    /// </summary>
    private void OnClick_BattleDetail()
    {
        // The ids stay 0 on tab 0; tab 1 reads the normal grand prix info and tab 2 the special
        // one.
        int grandprixId = 0;
        int eventType = 0;
        int guildbattleScheduleId = 0;

        if (Toggle_ActiveTab.indexValue == 1)
        {
            grandprixId = masterDataManager.Instance.UserGrandPrixBaseInfo.normal.grandprixEventId;
            eventType = masterDataManager.Instance.UserGrandPrixBaseInfo.normal.eventType;
            guildbattleScheduleId = masterDataManager.Instance.UserGrandPrixBaseInfo.normal.guildbattleScheduleId;
        }
        else
        if (Toggle_ActiveTab.indexValue == 2)
        {
            grandprixId = masterDataManager.Instance.UserGrandPrixBaseInfo.special.grandprixEventId;
            eventType = masterDataManager.Instance.UserGrandPrixBaseInfo.special.eventType;
            guildbattleScheduleId = masterDataManager.Instance.UserGrandPrixBaseInfo.special.guildbattleScheduleId;
        }

        // The history list fades this menu out once it is shown, through EndShowCallback, and
        // fades it back in when it closes.
        UIDialogGVGTeamHistoryList dgl = RsGUIManager.ReqDialog<UIDialogGVGTeamHistoryList>("Guild/UIDialogGVGTeamHistoryList", true, (int x) =>
        {
            ShowAnimOnly();
        });
        dgl.EndShowCallback = HideAnimOnly;
        // Callback moves to the history list; clearing it here stops this menu's back path from
        // invoking it a second time.
        dgl.Callback = Callback;
        dgl.guildbattleScheduleId = guildbattleScheduleId;
        // True for either grand prix tab, false on the plain guild battle tab.
        dgl.IsGrandPrix = (Toggle_ActiveTab.indexValue == 1 || Toggle_ActiveTab.indexValue == 2);
        dgl.GrandprixEventId = grandprixId;
        dgl.GrandprixEventType = eventType;
        dgl.IsSetOther = true;
        if(Callback != null)
        {
            Callback = null;
        }
    }

    private void OnClick_Ranking()
    {
        // Ignores repeated clicks until the dialog opened by the first click closes.
        if (m_isClick == true)
        {
            return;
        }

        m_isClick = true;

        // When ranking is closed, a message is shown instead and its close callback releases the
        // guard.
        if (!m_isRankingOpen)
        {
            SimpleMessageData sdata = masterDataManager.Instance.GetSimpleMessageForKey("GUILD_RANKING_CLOSE");
            UIDialogMsg.ShowDialog(string.Empty, sdata.Message, UIDialog.CommandType.OK,(int x)=>
            {
                m_isClick = false;
            });
        }
        else
        {
            UIDialogCommonRanking dglr = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking",true, (int x) =>
            {
                m_isClick = false;
            });
            
            //ランキングを1000位まで表示する処理
            if (masterDataManager.Instance.GuildRankingChangeUI == 1)
            {
                dglr.RankingType = UIDialogCommonRanking.eRankingType.GvgGuildTotal1000;
            }
            else
            {
                dglr.RankingType = UIDialogCommonRanking.eRankingType.GvgGuildTotal;
            }
             
        }

        
        
    }

    /// <summary>
    /// GVG累計ポイントランキング
    /// </summary>
    private void OnClick_RankingGvgGrandPrixTotal()
    {   
        // Both total ranking buttons use the same ranking type and differ only in which grand prix
        // info, normal or special, they pass.
        UIDialogCommonRanking dglr = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking", true);
        dglr.RankingType = UIDialogCommonRanking.eRankingType.GvgGrandPrixTotal;
        dglr.GrandPrixBaseInfo = masterDataManager.Instance.UserGrandPrixBaseInfo.normal;
    }

    private void OnClick_RankingGvgSpecialGrandPrixTotal()
    {
        UIDialogCommonRanking dglr = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking", true);
        dglr.RankingType = UIDialogCommonRanking.eRankingType.GvgGrandPrixTotal;
        dglr.GrandPrixBaseInfo = masterDataManager.Instance.UserGrandPrixBaseInfo.special;
    }


    /// <summary>
    /// 勝利報酬
    /// </summary>
    private void OnClick_VictoryReward() 
    {
        UIDialogWebView.ShowDialog("勝利報酬", "simpleView/Index?page=GuildBattleReward&isWebViewLaunch=1", UIDialog.CommandType.OK, null);
    }

    /// <summary>
    /// 順位報酬（グランプリ）
    /// </summary>
    private void OnClick_GpxCupReward() 
    {
        // The event id defaults to 0 when normal info is missing; for example id 12 builds
        // page=GuildGrandPrixRankingReward&eventId=12&isWebViewLaunch=1.
        int grandPrixId = 0;
        if(masterDataManager.Instance.UserGrandPrixBaseInfo.normal != null)
        {
            grandPrixId = masterDataManager.Instance.UserGrandPrixBaseInfo.normal.grandprixEventId;
        }

		UIDialogWebView.ShowDialog("グランプリカップ報酬", "simpleView/Index?page=GuildGrandPrixRankingReward&eventId=" + grandPrixId + "&isWebViewLaunch=1", UIDialog.CommandType.OK, null);
    }

	private void OnClick_SpecialGpxCupReward()
	{
        // Same reward page keyed by the special event id and titled with the event name plus the
        // cup suffix; without special info the id stays 0 and no event name is added.
        int grandPrixId = 0;
		string eventName = string.Empty;
		if(masterDataManager.Instance.UserGrandPrixBaseInfo.special != null)
        {
            grandPrixId = masterDataManager.Instance.UserGrandPrixBaseInfo.special.grandprixEventId;
            eventName = GVGEventResources.EventName(masterDataManager.Instance.UserGrandPrixBaseInfo.special.eventType) + "カップ";
        }
		UIDialogWebView.ShowDialog(eventName + "報酬", 
                                   "simpleView/Index?page=GuildGrandPrixRankingReward&eventId=" + grandPrixId + "&isWebViewLaunch=1", 
                                   UIDialog.CommandType.OK, null);
	}

	private void OnClick_GVGDetail()
	{
        UIDialogGuildBattleDetail dlg = RsGUIManager.ReqDialog<UIDialogGuildBattleDetail>(
            "Guild/UIDialogGuildBattleDetail", true
            );
	}

    /// <summary>
    /// グランプリ大会情報
    /// </summary>
    private void OnClick_GrandPrixDetail()
    {
        // Opens the detail dialog only while a normal grand prix is running, booting it with the
        // schedule id and event type; otherwise shows a waiting message.
        if (masterDataManager.Instance.UserGrandPrixBaseInfo.InNormalGrandPrix)
        {
            UIDialogGuildGrandPrixDetail dlg = RsGUIManager.ReqDialog<UIDialogGuildGrandPrixDetail>(
            "Guild/UIDialogGuildGrandPrixDetail", true
            );

            uGrandPrixBaseInfo grandPrixInfo = masterDataManager.Instance.UserGrandPrixBaseInfo.normal;
            dlg.Boot(grandPrixInfo.guildbattleScheduleId, grandPrixInfo.eventType);
        }
        else
        {
            UIDialogMsg.ShowDialog(string.Empty, "グランプリカップ開催まで\nしばらくお待ち下さい");
        }
    }

    private void OnClick_SpecialGrandPrixDetail()
    {
        // Special counterpart of OnClick_GrandPrixDetail; its waiting message is prefixed with the
        // event name when special info exists.
        if (masterDataManager.Instance.UserGrandPrixBaseInfo.InSpecialGrandPrix)
        {
            UIDialogGuildGrandPrixDetail dlg = RsGUIManager.ReqDialog<UIDialogGuildGrandPrixDetail>(
            "Guild/UIDialogGuildGrandPrixDetail", true
            );

            uGrandPrixBaseInfo grandPrixInfo = masterDataManager.Instance.UserGrandPrixBaseInfo.special;
            dlg.Boot(grandPrixInfo.guildbattleScheduleId, grandPrixInfo.eventType);
        }
        else
        {
            string eventName = string.Empty;
            if (masterDataManager.Instance.UserGrandPrixBaseInfo.special != null)
            {
                eventName = GVGEventResources.EventName(masterDataManager.Instance.UserGrandPrixBaseInfo.special.eventType) + "カップ";
            }
            UIDialogMsg.ShowDialog(string.Empty, eventName + "開催まで\nしばらくお待ち下さい");
        }
    }

    /// <summary>
    /// ギルドとは
    /// </summary>
    private void OnClick_Help()
    {
        UIDialogWebView.ShowDialog("ギルドとは", "help/HelpView/?helpId=6&isWebViewLaunch=1", UIDialog.CommandType.OK, null);
    }

    /// <summary>
    /// グランプリカップとは
    /// </summary>
    private void OnClick_GpxCupTowa()
    {
        // The event id defaults to 0 when normal info is missing, and goes into the explanation
        // page query.
        int grandPrixId = 0;
        if(masterDataManager.Instance.UserGrandPrixBaseInfo.normal != null)
        {
            grandPrixId = masterDataManager.Instance.UserGrandPrixBaseInfo.normal.grandprixEventId;
        }

        UIDialogWebView.ShowDialog("グランプリカップとは", 
                                   "simpleView/Index?page=WhatsGrandPrixCup&eventId=" + grandPrixId + "&isWebViewLaunch=1", 
                                   UIDialog.CommandType.OK, null);
    }

	private void OnClick_SpecialGpxCupTowa()
	{
        // Special counterpart of OnClick_GpxCupTowa, titled with the event name plus the cup
        // suffix when special info exists.
        int grandPrixId = 0;
		string eventName = string.Empty;
        if(masterDataManager.Instance.UserGrandPrixBaseInfo.special != null)
        {
            grandPrixId = masterDataManager.Instance.UserGrandPrixBaseInfo.special.grandprixEventId;
            eventName = GVGEventResources.EventName(masterDataManager.Instance.UserGrandPrixBaseInfo.special.eventType) + "カップ";
        }

        UIDialogWebView.ShowDialog(eventName + "とは",
                                   "simpleView/Index?page=WhatsGrandPrixCup&eventId=" + grandPrixId + "&isWebViewLaunch=1",
                                   UIDialog.CommandType.OK, null);
	}

    /// <summary>
    /// ギルド指南
    /// </summary>
    private void OnClick_Guide()
    {
        UIDialogWebView.ShowDialog("ギルドバトル完全攻略", "simpleView/Index?page=GuildBattleCompleteCapture&isWebViewLaunch=1", UIDialog.CommandType.OK, null);
    }

    /// <summary>
    /// グランプリカップ指南
    /// </summary>
    private void OnClick_Gpx()
    {
        UIDialogWebView.ShowDialog("グランプリカップ完全攻略", "simpleView/Index?page=GrandPrixCupCompleteCapture&isWebViewLaunch=1", UIDialog.CommandType.OK, null);
    }

    private void OnClick_GuildRankHelp()
    {
        RsGUIManager.ReqDialog("Guild/UIDialogGuildRankList", true);
    }

    /// <summary>
    /// ギルドの経営
    /// </summary>
    private void OnClick_GuildManagement()
    {
        // Same hand-off as the battle history: the master menu receives Callback and this copy is
        // cleared, while ReloadCallback is shared without clearing; this menu fades out when the
        // child reports its init and back in when it closes.
        UIDialogGuildMasterMenu dgl = RsGUIManager.ReqDialog<UIDialogGuildMasterMenu>("Guild/UIDialogGuildMasterMenu", true, (int x) =>
        {
            ShowAnimOnly();
        });

        dgl.Callback = Callback;
        if(Callback != null)Callback = null;
        dgl.ReloadCallback = ReloadCallback;
        dgl.InitCallback = () =>{
            HideAnimOnly();
        };
    }

    private void OnClick_GuildPostLilst()
    {
        RsGUIManager.ReqDialog("Guild/UIDialogGuildPostList", true);
    }

    private void Onclick_GUildMittion()
    {
        RsGUIManager.ReqDialog("Guild/UIDialogGuildMission", true);
    }

    /// <summary>
    /// 情報局
    /// </summary>
    private void OnClick_GuildInfoTop()
    {
        // This menu fades out right away rather than on a child callback, and Callback is handed
        // over but not cleared here.
        UIDialogGuildInformationTop dgl = RsGUIManager.ReqDialog<UIDialogGuildInformationTop>("Guild/UIDialogGuildInformationTop", true, (int x) =>
        {
            ShowAnimOnly();
        });
        dgl.Callback = Callback;
        HideAnimOnly();
    }

    /// <summary>
    /// ギルドマスターの手引き
    /// </summary>
    private void OnClick_GuidanceGuildMaster()
    {
        UIDialogWebView.ShowDialog(
            "ギルドマスターの手引き", 
            "simpleView/Index?page=GuidanceGuildMaster&isWebViewLaunch=1", 
            UIDialog.CommandType.OK, null);
    }

    /// <summary>
    /// ギルドのおしらせ
    /// </summary>
    private void OnClick_Notice()
    {
        RsGUIManager.ReqDialog("UIDialogGuildNotes", true);
    }

	private void OnClick_CampaignBanner()
	{
		// The matched product goes into the shared shopWork before the exchange detail dialog
		// opens, and the dialog receives m_shopExchangeId; the product is null if nothing has been
		// matched.
		masterDataManager.shopWork.ProductList = m_productList;
		UIDialogExchangeDetailItemSetNew dglg = RsGUIManager.ReqDialog<UIDialogExchangeDetailItemSetNew>("Exchange/UIDialogExchangeDetailItemSetNew", true, (int a) => 
		{
		});
		dglg.ShopExchangeId = m_shopExchangeId;
	}

    private void OnClick_GvgTab()
    {
        // The tab buttons only switch the index; OnClick_BattleDetail reads it later.
        Toggle_ActiveTab.indexValue = 0;
    }

    private void OnClick_GpxTab()
    {
        Toggle_ActiveTab.indexValue = 1;
    }
    
    private void OnClick_SpecialTab()
    {
        Toggle_ActiveTab.indexValue = 2;
    }
    
    /// <summary>
    /// グランプリカップ週間履歴
    /// </summary>
    private void OnClick_WeeklyHistory()
    {
        UIDialogGVGWeeklyTeamHistoryList dgl = RsGUIManager.ReqDialog<UIDialogGVGWeeklyTeamHistoryList>("Guild/UIDialogGVGWeeklyTeamHistoryList", true);
    }
}
