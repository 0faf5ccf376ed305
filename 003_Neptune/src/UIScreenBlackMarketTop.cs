using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenBlackMarketTop : UIScreen
{

    [SerializeField]
    private UIBadge badgeMarket;
    [SerializeField]
    GameObject TalkHideObj;
    [SerializeField]
    GameObject SkipButton;

    [SerializeField]
    UIPartsTalkCharaEx NaviChara;
    [SerializeField]
    GameObject TalkButton;

    [HideInInspector]
    public bool MoveShop = false;
    [HideInInspector]
    public bool isFromQuest = false;

    private UIPartsPocoSystem pocoSys;
    private UIPartsCommonBack commonBack;

    [SerializeField]
    private UICanvasWidgetBase canvasAnim;
    [SerializeField]
    private UICanvasWidgetBase canvasAnim2;
    [SerializeField]
    private UICanvasWidgetBase canvasLogo;

    bool isInitTalk = false;
    [SerializeField] private GameObject objFooter;


    [SerializeField] private GameObject Go_New_Market;
    [SerializeField] private GameObject Go_New_Ticket;
    [SerializeField] private GameObject Go_TicketButton;
    [SerializeField] private GameObject Go_ButtonSpace;

    [SerializeField] UITable Table_Button;

    [SerializeField] private UICompositeToggle Toggle_LimitBadge;


    private bool m_isClick = false;

    #region Unity

    protected override IEnumerator Init()
    {
        m_isClick = false;

        //Logoキャンバス有効化
        canvasLogo.gameObject.SetActive(true);

        //Logoキャンバスイン
        canvasLogo.CanvasIn();

        //トークボタン非表示
        TalkButton.SetActive(false);

        //BGM再生
        SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM015);

        yield return null;

        if (MoveShop)
        {
            OnClick_LimitShop();
        }

        List<APIRequestBase> req = new List<APIRequestBase>();

        List<object> shopIdList = new List<object>();
        shopIdList.Add(eShopId.SPECIAL_EXCHANGE);
        shopIdList.Add(eShopId.BLACK_MARKET);
        shopIdList.Add(eShopId.EXCHANGE_TICKET);

        var reqList = new APIRequestShopList();
        reqList.shopType = (int)eShopType.EXCHANGE;
        reqList.shopIdList = shopIdList;
        req.Add(reqList);

        APIRequestShopNewInformation reqSNI = new APIRequestShopNewInformation();
        reqSNI.placeIds = new List<object>();
        reqSNI.placeIds.Add(eShopPlace.BLACK_MARKET);
        reqSNI.placeIds.Add(eShopPlace.EXCHANGE_TICKET);
        req.Add(reqSNI);

        var reqTicket = new APIRequestDatabaseUnityConstList();
        reqTicket.unityKeyList = new List<string>();
        reqTicket.unityKeyList.Add("shopExchangeResetWeekSeparateNum");
        reqTicket.unityKeyList.Add("shopExchangeResetDaySeparateNum");
        reqTicket.unityKeyList.Add("ExchangeTicketShopList");
        reqTicket.unityKeyList.Add("ExchangeTicketShopOpen");
        req.Add(reqTicket);

        yield return APIAgent.Instance.Access<uShopList>(req, (uShopList res) =>
        {
            // closeShopを考慮してshopIdで探す
            RsSingleton<UISupporter>.Instance.BlackMarketItem = res.exchange.Find(x => x.shopId == eShopId.SPECIAL_EXCHANGE);
            RsSingleton<UISupporter>.Instance.BlackMarketSet = res.exchange.Find(x => x.shopId == eShopId.BLACK_MARKET);
            RsSingleton<UISupporter>.Instance.BlackMarketTicket = res.exchange.Find(x => x.shopId == eShopId.EXCHANGE_TICKET);

        }, (APIError e) =>
        {
            // Error
        });

        pocoSys = UIPartsPocoSystem.Create(objFooter);
        commonBack = UIPartsCommonBack.Create(objFooter);

        bool IsOpen = false;
#if DEBUG
        if (masterDataManager.Instance.DataBaseUnityConst != null
            && masterDataManager.Instance.DataBaseUnityConst.ExchangeTicketShopOpen != null
            && !string.IsNullOrEmpty(masterDataManager.Instance.DataBaseUnityConst.ExchangeTicketShopOpen.unityValue))
        {
            int _open = 0;
            if (int.TryParse(masterDataManager.Instance.DataBaseUnityConst.ExchangeTicketShopOpen.unityValue, out _open))
            {
                LogHelper.Log("dev_log _____ _open : " + _open);
                IsOpen = (_open == 1) ? true : false;
            }
        }
#endif
        LogHelper.Log("dev_log _____ _isOpen : " + IsOpen);
        if (Go_TicketButton != null)
        {
            Go_TicketButton.SetActive(IsOpen);
        }

        if (Go_ButtonSpace != null)
        {
            Go_ButtonSpace.SetActive(!IsOpen);
        }

        yield return null;

        if (Table_Button != null)
        {
            Table_Button.Reposition();
        }

        #region 絵姿バッジ

        int _isMarketNew = 0;
        int _isTicketNew = 0;
        foreach (uShopNewInformationData _data in masterDataManager.Instance.ShopNewInformation.placeList)
        {
            if (_data.place == eShopPlace.BLACK_MARKET)
            {
                _isMarketNew = _data.isNew;
            }
            else if (_data.place == eShopPlace.EXCHANGE_TICKET)
            {
                _isTicketNew = _data.isNew;
            }
        }

        if (Go_New_Market != null)
            Go_New_Market.SetActive(_isMarketNew == ValueDefine.VALUE_01);

        if (Go_New_Ticket != null)
            Go_New_Ticket.SetActive(_isTicketNew == ValueDefine.VALUE_01);

        #endregion

        #region 限定交換券ポーコ

        if (Toggle_LimitBadge != null)
        {
            Toggle_LimitBadge.booleanValue = !(RsSingleton<UISupporter>.Instance.GetExchangeTicketLimitItemId() == 0);
        }

        #endregion

        //トークマスター読み込み
        yield return StartCoroutine(RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_blackmarket_001"));

        if (RsSingleton<TutorialManager>.Instance.CheckBlackMarketRelease() == false)
        {
            //キャラ生成
            GUIMain.LoadCharaDefaultAsync(NaviChara, false);
            NaviChara.gameObject.SetActive(false);

            //フェイス非表示
            RsGUIManager.HideFace(false, UIFace.FACE_TYPE.Footer);
        }
        else if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.BLACK_MARKET))
        {
            //キャラ生成
            GUIMain.LoadCharaDefaultAsync(NaviChara, false);
        }

        yield return null;

        canvasAnim.CanvasIn();
        canvasAnim2.CanvasIn();
    }

    protected override void OnShown()
    {
        base.OnShown();

        UIDialogLoadingBarrier.HideDialog(0f, false);

        if (RsSingleton<TutorialManager>.Instance.CheckBlackMarketRelease() && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.BLACK_MARKET))
        {
            canvasLogo.CanvasOut();

            RsUtil.StartCoroutineSafe(this, checkSubTutorial());
        }
        else if (!isBacked)
        {
            RsUtil.StartCoroutineSafe(this, FadeLogo());
        }
        else
        {
            canvasLogo.CanvasOut();

            RsUtil.StartCoroutineSafe(this, checkSubTutorial());
        }
    }

    IEnumerator FadeLogo()
    {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

        yield return RsUtil.StartCoroutineSafe(this, canvasLogo.FadeIn(true));

        yield return new WaitForSeconds(1f);

        yield return RsUtil.StartCoroutineSafe(this, canvasLogo.FadeOut(true, false));
        canvasLogo.CanvasOut();

        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);

        RsUtil.StartCoroutineSafe(this, checkSubTutorial());
    }

    IEnumerator checkSubTutorial()
    {
        if (RsSingleton<TutorialManager>.Instance.CheckBlackMarketRelease() == false)
        {
            TownLockTalk();
        }
        else if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.BLACK_MARKET))
        {
            SubTutorialTalk();
        }
        else
        {
            yield return RsUtil.StartCoroutineSafe(this, StartInitAnim());

            InitTalk();
        }
    }

    IEnumerator StartInitAnim()
    {
        RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));

        yield return RsUtil.StartCoroutineSafe(this, canvasAnim2.FadeIn(false));

        yield return new WaitForSeconds(0.4f);
    }

    protected override void OnHideNextShownBefore()
    {
        base.OnHideNextShownBefore();

        RsSingleton<TalkManager>.Instance.DestroyTalk();
    }

    protected override void OnFocusIn()
    {
        base.OnFocusIn();

        badgeMarket.num = masterDataManager.Instance.Mypage.userNewsCountList.newMarketItem;

        if (pocoSys != null)
        {
            pocoSys.ProcInit();
        }

        if (Toggle_LimitBadge != null)
        {
            Toggle_LimitBadge.booleanValue = !(RsSingleton<UISupporter>.Instance.GetExchangeTicketLimitItemId() == 0);
        }
    }

    #endregion Unity

    #region API



    void AccessShopList()
    {
        List<object> shopIdList = new List<object>();
        shopIdList.Add(eShopId.SPECIAL_EXCHANGE);

        APIRequestShopList request = new APIRequestShopList();
        request.shopType = (int)eShopType.EXCHANGE;
        request.shopIdList = shopIdList;

        APIAgent.Instance.Access<uShopList>(request, (uShopList res) =>
        {
        }, (APIError e) => { });
    }

    #endregion API

    #region OnClick_Button

    public override void OnClick_BackButton()
    {
        if (isFromQuest == true)
        {
            //クエストスタートからの遷移はボタンを反応させない
            return;
        }

        UIDialogLoadingBarrier.ShowDialog(0);

        base.OnClick_BackButton();
    }

    void OnClick_LimitShop()
    {
        RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketItemBuyList");
    }

    void OnClick_Recipe()
    {
        RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketRecipeTop");
    }

    void OnClick_Exchange()
    {
        RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketItemExchangeList");
    }

    void OnClick_ItemExchange()
    {
        RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketItemExchange");
    }

    /// <summary>
    /// 絵姿交換へ遷移
    /// 新着情報API利用
    /// </summary>
    private void OnClick_Market()
    {
        if (m_isClick) { return; }
        m_isClick = true;

        if (Go_New_Market.activeSelf)
        {
            APIRequestShopNewInformationUpdate _request = new APIRequestShopNewInformationUpdate();
            _request.placeId = string.Empty + eShopPlace.BLACK_MARKET;

            APIAgent.Instance.Access<APIResponseShopNewInformationUpdate>(_request, (APIResponseShopNewInformationUpdate res) =>
            {
                if (res.result != 0)
                {
                    Go_New_Market.SetActive(false);
                    RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketMarket", true, (int x) =>
                    {
                        m_isClick = false;
                    });
                }
                else
                {
                    m_isClick = false;
                }
            }, (APIError e) =>
            {
                m_isClick = false;
            });
        }
        else
        {
            RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketMarket", true, (int x) =>
            {
                m_isClick = false;
            });
        }
    }

    /// <summary>
    /// 交換券交換へ遷移
    /// 新着情報API利用
    /// </summary>
    private void OnClick_Ticket()
    {
        if (m_isClick) { return; }
        m_isClick = true;

        if (Go_New_Ticket.activeSelf)
        {
            APIRequestShopNewInformationUpdate _request = new APIRequestShopNewInformationUpdate();
            _request.placeId = string.Empty + eShopPlace.EXCHANGE_TICKET;

            APIAgent.Instance.Access<APIResponseShopNewInformationUpdate>(_request, (APIResponseShopNewInformationUpdate res) =>
            {
                if (res.result != 0)
                {
                    Go_New_Ticket.SetActive(false);
                    RsGUIManager.ReqDialog("BlackMarket/UIDialogExchangeTicket", true, (int x) =>
                    {
                        m_isClick = false;
                    });
                }
                else
                {
                    m_isClick = false;
                }
            }, (APIError e) =>
            {
                m_isClick = false;
            });
        }
        else
        {
            RsGUIManager.ReqDialog("BlackMarket/UIDialogExchangeTicket", true, (int x) =>
            {
                m_isClick = false;
            });
        }
    }

    private void OnClick_Help()
    {
        UIDialogWebView.ShowDialog(
            "ヘルプ",   // タイトル 
            "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section10",
            UIDialog.CommandType.OK,
            null,
            UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
        );
    }

    private void OnClick_Talk()
    {
        StartTalk("START", null);
    }

    #endregion OnClick_Button

    void StartTalk(string TalkKey, System.Action Callback = null)
    {
        //トーク初期化
        RsSingleton<TalkManager>.Instance.ResetCloseTalk();

        //シーン設定
        RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_blackmarket_001");

        //キャラ
        RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "RODRI");

        //スキップボタンを設定
        RsSingleton<TalkManager>.Instance.SetSkipButton(SkipButton);

        //トーク開始
        RsSingleton<TalkManager>.Instance.StartTalk(TalkKey, (x) =>
        {
            EndTalk();

            if (Callback != null)
            {
                Callback();
            }
        }, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET, true);

        if (TalkHideObj != null)
        {
            //非表示
            TalkHideObj.SetActive(false);
        }
    }

    void EndTalk(bool Anim = true)
    {
        if (TalkHideObj != null)
        {
            //表示
            TalkHideObj.SetActive(true);
        }
    }

    void InitTalk()
    {
        if (!isBacked)
        {
            int rand = Random.Range(0, 4);
            string talkName = "INIT_" + (rand + 1);
            RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
            RsSingleton<TalkManager>.Instance.CloseTalk(false, false);

            //シーン設定
            RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_blackmarket_001");

            //キャラ
            RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "RODRI");

            RsSingleton<TalkManager>.Instance.SetTalkEndErase(true);
            RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);

            //トーク開始
            RsSingleton<TalkManager>.Instance.StartTalk(talkName, (x) =>
            {
                TalkButton.SetActive(true);
            }, TalkCommand.POSITION.BLACK_MARKET, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, false, true);
            RsSingleton<TalkManager>.Instance.DisableAllColisiton();
        }
    }

    void SubTutorialTalk()
    {
        //トーク初期化
        RsSingleton<TalkManager>.Instance.ResetCloseTalk();

        //シーン設定
        RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_tutorial_001");

        //キャラ
        RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "RODRI");

        //トーク開始
        RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_BLACK_MARKET_001", (x) =>
        {
            EndTalk();

            var tutorialId = TutorialManager.SUB_TUTORIAL_ID.BLACK_MARKET;
            RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(tutorialId, () =>
            {
                TalkButton.SetActive(true);

                RsUtil.StartCoroutineSafe(this, StartInitAnim());
            });
        },
        TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET, true);

        if (TalkHideObj != null)
        {
            //非表示
            TalkHideObj.SetActive(false);
        }
    }

    void TownLockTalk()
    {
        // トーク中は非表示
        TalkHideObj.SetActive(false);
        NaviChara.gameObject.SetActive(false);

        RsGUIManager.HideFace(false, UIFace.FACE_TYPE.Footer);
        RsSingleton<TalkManager>.Instance.ResetCloseTalk();

        RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_tutorial_001");
        RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);
        RsSingleton<TalkManager>.Instance.StartTalk("TALK_BLACK_MARKET_LOCK_MESSAGE", (x) =>
        {
            base.OnClick_BackButton();
        },
        TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET, true);
    }
}
