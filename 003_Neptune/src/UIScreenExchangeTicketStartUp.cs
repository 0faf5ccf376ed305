/*
 * Shows the exchange-ticket dialog as a standalone screen. OnAwake sends one batched request for
 * the ticket shop's new-information flag and two unity constants, and either callback sets
 * m_isInitApi. Init waits on that flag, fails the screen on error, otherwise starts background
 * music and clears the shop's new flag with a hidden update request. OnShown then requests the
 * dialog one frame later and, when fromScreen is Gacha, wires its common back button to open a
 * gacha screen built from gachaThemes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIScreenExchangeTicketStartUp : UIScreen
{

    /// <summary>
    /// Set by both the success and the error callback, so Init moves on whichever way the request
    /// ends; m_isApiError tells the two apart.
    /// </summary>
    bool m_isInitApi = false;
    bool m_isApiError = false;
    public int indexCommonBack = 0;
    public UIDialogExchangeTicket.FromScreen fromScreen = UIDialogExchangeTicket.FromScreen.GachaTop;
    public List<APIResponseGachaTheme> gachaThemes = new List<APIResponseGachaTheme>();

    protected override void OnAwake()
    {
        base.OnAwake();

        m_isInitApi = false;
        m_isApiError = false;

        List<APIRequestBase> req = new List<APIRequestBase>();

        APIRequestShopNewInformation reqSNI = new APIRequestShopNewInformation();
        reqSNI.placeIds = new List<object>();
        reqSNI.placeIds.Add(eShopPlace.EXCHANGE_TICKET);
        req.Add(reqSNI);

        var reqTicket = new APIRequestDatabaseUnityConstList();
        reqTicket.unityKeyList = new List<string>();
        reqTicket.unityKeyList.Add("ExchangeTicketShopList");
        reqTicket.unityKeyList.Add("ExchangeTicketShopOpen");
        req.Add(reqTicket);

        APIAgent.Instance.Access<uShopNewInformation>(req, (uShopNewInformation res) =>
        {
            m_isInitApi = true;
            m_isApiError = false;

        }, (APIError e) =>
        {
            m_isInitApi = true;
            m_isApiError = true;
        });
    }

    protected override IEnumerator Init()
    {
        // Polls once per frame; if neither callback ever runs, Init never finishes.
        while (!m_isInitApi)
        {
            yield return null;
        }

        if (m_isApiError)
        {
            InitFailed();
            yield break;
        }

        //BGM再生
        SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM015);

        yield return null;

        #region 新着情報解除

        //交換券
        int _isTicket = 0;
        // Only the first EXCHANGE_TICKET entry is read; with no such entry _isTicket stays 0 and
        // no update request is sent.
        foreach (uShopNewInformationData _data in masterDataManager.Instance.ShopNewInformation.placeList)
        {
            if (_data.place == eShopPlace.EXCHANGE_TICKET)
            {
                _isTicket = _data.isNew;
                break;
            }
        }

        if (_isTicket == ValueDefine.VALUE_01)
        {
            APIRequestShopNewInformationUpdate _request = new APIRequestShopNewInformationUpdate();
            _request.placeId = string.Empty + eShopPlace.EXCHANGE_TICKET;

            yield return APIAgent.Instance.AccessHidden<APIResponseShopNewInformationUpdate>(_request, (APIResponseShopNewInformationUpdate res) =>
            {
            }, (APIError e) =>
            {
            });
        }

        #endregion
    }

    protected override void OnShown()
    {
        base.OnShown();

        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    IEnumerator StartInitAnim()
    {
        yield return null;

        UIDialogExchangeTicket _dialog = RsGUIManager.ReqDialog<UIDialogExchangeTicket>("BlackMarket/UIDialogExchangeTicket", true, (x) =>
        {
        });
        _dialog.fromScreen = this.fromScreen;
        // Only the Gacha origin gets a custom back action, placed at indexCommonBack; other
        // origins just pass fromScreen to the dialog.
        if (this.fromScreen == UIDialogExchangeTicket.FromScreen.Gacha)
        {
            _dialog.SetCommonBackButton(() =>
            {
                // With an empty theme list, the back action only switches the dialog's fromScreen
                // to GachaTop and requests no screen.
                if (gachaThemes.Count == 0)
                {
                    _dialog.fromScreen = UIDialogExchangeTicket.FromScreen.GachaTop;
                }
                else
                {
                    // The target screen name comes from the first theme: its DisplayData3 is
                    // matched against screenid in MasterGuiScreenList.
                    var TargetGachaTheme = gachaThemes[0];
                    GachaThemeData ThemeData = masterDataManager.Instance.GetGachaThemeData(TargetGachaTheme.gachaThemeId);
                    GuiScreenData guiScreenData = masterDataManager.Instance.MasterGuiScreenList.Find((GuiScreenData x) => x.screenid == ThemeData.DisplayData3);
                    Action<UIScreenGachaBase> onInitScreen = delegate (UIScreenGachaBase screen)
                    {
                        // Each clone overwrites the previous one, so for themes A and B the screen
                        // ends with a clone of B, while categorySubId still comes from A.
                        foreach (var gachaTheme in gachaThemes)
                        {
                            screen.gachaTheme = gachaTheme.Clone();
                        }
                        //カテゴリサブを設定
                        screen.categorySubId = ThemeData.DisplayData4;
                    };

                    //スクリーンに遷移
                    RsGUIManager.ReqScreen<UIScreenGachaBase>(guiScreenData.screenname, true, false, false, onInitScreen);
                }
            }, indexCommonBack);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
