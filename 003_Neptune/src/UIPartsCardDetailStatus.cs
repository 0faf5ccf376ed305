/*
 * Card detail panel started in one of several modes: smithing by user card or by card id, gacha
 * result, tutorial gacha, raid operation turn, and exchange of a shop product for orbs or tickets.
 * Each boot method shows the matching view, sets the lock and leader toggles or the exchange
 * confirmation, stores a completion Callback when one is given, asks UILayoutOrder to relayout and
 * mostly plays the entry animation through BootIn. Button handlers then act on that stored state:
 * m_product for exchanges, userCardId for the leader request, and Callback, which is run and then
 * cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class UIPartsCardDetailStatus : MonoBehaviour
{
    [SerializeField]
    public GameObject smith;
    [SerializeField]
    private UIViewCardEnhanceSummary smithSkill;
    [SerializeField]
    private UIViewCardEnhanceSummary smithNoSkill;
    [SerializeField]
    private UIViewCardSummary gacha;
    [SerializeField]
    public GameObject spriteArms;


    // lockアイコン
    [SerializeField]private UICompositeToggle Toggle_SubIcon;
    [SerializeField]private UITable tableSubIcon;
    public UIButtonTween buttonLockIcon;
    [SerializeField]private UICompositeToggle Toggle_LockIcon;

    public UISprite spriteEquipIcon;            // 二刀流中表示アイコン
    public UITable tableIcons;

    [SerializeField]
    private UICompositeToggle Toggle_SetLeaderBtn;


    public bool isOwnWepon = false;             // smithモードの時自分の武器か
    public int userCardId = 0;                  // smithモードのカードID

    [SerializeField] private GameObject newIconGacha;
    [SerializeField] GameObject[] CardShineEffects;

    [SerializeField] public UIWidget widgetBlack;

    [SerializeField] GameObject armorNote;  //防具重複警告

    [SerializeField] GameObject mainCardButton;

    [SerializeField] GameObject tutorialGachaConfirm;

    [SerializeField] UICompositeToggle Toggle_orbExchangeConfirm;
    [SerializeField] UILabel Label_HaveOrb;
    [SerializeField] UILabel Label_NeedOrb;
    [SerializeField] UILabel Label_HaveOrbNone;
    [SerializeField] UILabel Label_NeedOrbNone;

    [SerializeField] UICompositeToggle Toggle_ticketExchangeConfirm;
    [SerializeField] UILabel Label_HaveTicket;
    [SerializeField] UILabel Label_NeedTicket;
    [SerializeField] UILabel Label_HaveTicketNone;
    [SerializeField] UILabel Label_NeedTicketNone;

    [SerializeField] GameObject Go_StatusChange;
    [SerializeField] UICompositeToggle Toggle_StatusChange;
    [SerializeField] BoxCollider Btn_StatusChange;
    [SerializeField] UICanvasWidgetBase canvasStatus;
    /// <summary>
    /// Product from the last exchange boot; the exchange handlers read its first acquire entry and
    /// its first need entry.
    /// </summary>
    uShopListProductList m_product = null;
    /// <summary>
    /// Completion action shared by the tutorial and exchange modes; each handler that runs it sets
    /// it to null afterwards so it fires at most once per boot.
    /// </summary>
    System.Action Callback = null;

    public Action tutorialGachaAgain;
    public Action tutorialGachaOK;
    public Action MainSetCallback;

    /// <summary>
    /// Set by both smith boots and not cleared in this class, so after a smith boot BootIn no
    /// longer changes the new-card badge.
    /// </summary>
    bool m_isSmith = false;

    /// <summary>
    /// カードボタン制御
    /// </summary>
    /// <param name="flag"></param>
    public void MaskCardButton( bool flag )
    {
        // The flag shows or hides the main card button directly; a missing button is skipped.
        if ( mainCardButton != null )
        {
            mainCardButton.SetActive(flag);
        }
    }

    /// <summary>
    /// 装備アイコンフラグ制御
    /// </summary>
    /// <param name="flag"></param>
    public void EquipIcon( bool flag )
    {
        if ( tableIcons != null )
        {
            tableIcons.gameObject.SetActive(flag);
        }
    }

    /// <summary>
    /// 鍛錬モードで開始
    /// </summary>
    public UIViewCardEnhanceSummary BootAsSmith( int userCardId, bool isNoUseAnim = false, bool isUseIcons = true, bool isDispNote = true )
    {
        // Finds the owned card, picks the skill or no-skill summary by whether the card's skill id
        // is above zero, and returns the one it filled; lock and leader toggles come from the user
        // card. The smith view and icon table are already switched before the lookup, so a missing
        // card returns null with them in that state. BootIn is not called here, so no entry
        // animation plays.
        m_isSmith = true;
        this.userCardId = userCardId;
        smith.gameObject.SetActive(true);
        if ( tableIcons != null && isUseIcons == false )
        {
            tableIcons.gameObject.SetActive(false);
        }
        newIconGacha.SetActive(false);

        

        var userCard = masterDataManager.Instance.GetUserCard( userCardId );

        if ( userCard == null )
        {
            return null;
        }

        var cardData = masterDataManager.Instance.GetCardData( userCard.cardId );
        var isSkill = cardData.CardSkillId > 0;

        smithSkill.gameObject.SetActive( isSkill );
        smithNoSkill.gameObject.SetActive( !isSkill );


        armorNote.SetActive( isDispNote );

        SetLockIcon( userCard.IsFavorite );
        SetLeaderBtn( userCard.IsLeader );

        if ( isSkill == true)
        {
            smithSkill.UserCardId = userCardId;
            return smithSkill;
        }
        else
        {
            smithNoSkill.UserCardId = userCardId;
            UILayoutOrder.StartAdjustLayoutCoroutine( this.gameObject );
            return smithNoSkill;
        }
    }


    /// <summary>
    /// Works from a master card id: the user card comes from GetSpecialUserCardBySeriesId for the
    /// card's series, and the toggles, the summaries' user card id, isOwnWepon and userCardId are
    /// set only when the logged-in user id equals the profile's TargetUserId; otherwise both
    /// toggles are hidden. The summary's CardId is set either way, and BootIn runs unless
    /// isNoUseAnim is true.
    /// </summary>
    public UIViewCardEnhanceSummary BootAsSmithByCardId( int cardId, bool isNoUseAnim = false, bool isUseIcons = true, bool isDispNote = true )
    {
        m_isSmith = true;
        gacha.gameObject.SetActive(false);
        smith.gameObject.SetActive(true);
        if ( tableIcons != null && isUseIcons == false )
        {
            tableIcons.gameObject.SetActive(false);
        }
        newIconGacha.SetActive(false);

        var cardData = masterDataManager.Instance.GetCardData(cardId);
        var card = masterDataManager.Instance.GetSpecialUserCardBySeriesId(cardData.CardSeriesId);
        var isSkill = (cardData != null && cardData.CardSkillId > 0);

        smithSkill.gameObject.SetActive( isSkill );
        smithNoSkill.gameObject.SetActive( !isSkill );

        armorNote.SetActive(isDispNote);

        if ( masterDataManager.Instance.UserStatus != null && masterDataManager.profileWork != null &&
            masterDataManager.Instance.UserStatus.playerInfo.userId == masterDataManager.profileWork.TargetUserId )
        {
            Toggle_LockIcon.gameObject.SetActive( true );
            Toggle_SetLeaderBtn.gameObject.SetActive( true );

            SetLockIcon( card.IsFavorite );
            SetLeaderBtn( card.IsLeader );
            smithSkill.UserCardId = card.userCardId;
            smithNoSkill.UserCardId = card.userCardId;
            isOwnWepon = true;
            userCardId = card.userCardId;
        }
        else
        {
            Toggle_LockIcon.gameObject.SetActive( false );
            Toggle_SetLeaderBtn.gameObject.SetActive( false );
        }
        
        UILayoutOrder.StartAdjustLayoutCoroutine(this.gameObject);

        if (isSkill)
        {
            smithSkill.CardId = cardId;
			if(!isNoUseAnim) {
				BootIn();
			}
            return smithSkill;
        }
        else
        {
            smithNoSkill.CardId = cardId;
			if(!isNoUseAnim) {
				BootIn();
			}
			return smithNoSkill;
        }

    }

    /// <summary>
    /// ガチャで開始
    /// </summary>
    public void BootAsGacha(int cardId)
    {
        // Gacha mode shows the plain summary by card id and hides the smith view, lock button,
        // icon table and main card button; m_isSmith is left as it is, and BootIn uses it to
        // decide the new-card badge.
        gacha.gameObject.SetActive(true);
        gacha.CardId = cardId;
        smith.gameObject.SetActive(false);
        buttonLockIcon.gameObject.SetActive(false);

        if ( tableIcons != null )
        {
            tableIcons.gameObject.SetActive(false);
        }

        if ( mainCardButton != null )
        {
            mainCardButton.SetActive(false);
        }

        UILayoutOrder.StartAdjustLayoutCoroutine(this.gameObject);

        BootIn();
    }

	/// <summary>
	/// Gacha display plus the tutorial confirm buttons; the stored callback is run by
	/// OnClick_TutorialGachaOK only after tutorialGachaOK has run.
	/// </summary>
	public void BootAsTutorialGacha( int cardId, Action _callback )
	{
		gacha.gameObject.SetActive(true);
		gacha.CardId = cardId;
		buttonLockIcon.gameObject.SetActive(false);

		if ( tableIcons != null )
		{
			tableIcons.gameObject.SetActive(false);
		}

		if ( mainCardButton != null )
		{
			mainCardButton.SetActive(false);
		}

        tutorialGachaConfirm.SetActive( true );
        armorNote.SetActive( false );

        Callback = _callback;


		UILayoutOrder.StartAdjustLayoutCoroutine(this.gameObject);

		BootIn();
	}




    /// <summary>
    /// レイドオペレーションターンで開始
    /// </summary>
    public void BootAsRaidOp( int cardId )
    {
        // Only the summary and the smith view are switched here; icons and buttons keep whatever
        // state they already had.
        gacha.gameObject.SetActive( true );
        gacha.CardId = cardId;
        smith.gameObject.SetActive( false );

        UILayoutOrder.StartAdjustLayoutCoroutine( this.gameObject );

        BootIn();
    }


    /// <summary>
    /// 虹オーブ交換可能カードで開始
    /// </summary>
    public void BootAsRainbowOrb( uShopListProductList _product, System.Action _callback )
    {
        // The card shown is the product's first acquire entry and the price is its first need
        // entry, so both lists need at least one element. The held count is item 30's itemLife, or
        // 0 when the user has no such item. Example: holding 1200 with a price of 1000 sets the
        // toggle true and fills the have and need labels; holding 0 sets it false and fills the
        // None labels.
        gacha.gameObject.SetActive( true );
        gacha.CardId = _product.acquireList[ 0 ].assetValue;
        armorNote.SetActive( false );

        Toggle_orbExchangeConfirm.gameObject.SetActive( true );

        Toggle_LockIcon.gameObject.SetActive( false );
        Toggle_SetLeaderBtn.gameObject.SetActive( false );

        m_product = _product;

        uUserItemListData item = masterDataManager.Instance.GetUserItem(30);

        int haveOrbNum = 0;
        if( item != null )
        {
            haveOrbNum = item.itemLife;
        }

        int needOrbNum = _product.needList[ 0 ].assetNum;


        if ( haveOrbNum >= needOrbNum )
        {
            Toggle_orbExchangeConfirm.booleanValue = true;
            if( Label_HaveOrb != null )
            {
                Label_HaveOrb.text = string.Format( "{0:#,###}", haveOrbNum );
            }

            if( Label_NeedOrb != null )
            {
                Label_NeedOrb.text = string.Format( "{0:#,###}", needOrbNum );
            }

        }
        else
        {
            Toggle_orbExchangeConfirm.booleanValue = false;
            if ( Label_HaveOrbNone != null )
            {
                // The "#,###" format turns 0 into an empty string, so zero is written out
                // explicitly.
                if(haveOrbNum == 0)
                {
                    Label_HaveOrbNone.text = "0";
                }
                else
                {
                    Label_HaveOrbNone.text = string.Format( "{0:#,###}", haveOrbNum );
                }
            }

            if ( Label_NeedOrbNone != null )
            {
                Label_NeedOrbNone.text = string.Format( "{0:#,###}", needOrbNum );
            }
        }

        Callback = _callback;

        UILayoutOrder.StartAdjustLayoutCoroutine( this.gameObject );

        BootIn();
    }

    /// <summary>
    /// 交換券交換可能カードで開始
    /// </summary>
    public void BootAsExchangeTicket( uShopListProductList _product, System.Action _callback )
    {
        // Same flow as the orb mode, but for the ticket item whose id UISupporter supplies, and
        // the status change button is also shown and enabled. A null or empty needList counts as a
        // price of one ticket, so holding none sets the toggle false and the None labels to "0"
        // and "1".
        gacha.gameObject.SetActive( true );
        gacha.CardId = _product.acquireList[ 0 ].assetValue;
        armorNote.SetActive( false );

        Toggle_ticketExchangeConfirm.gameObject.SetActive( true );
        Go_StatusChange.SetActive( true );
        Btn_StatusChange.enabled = true;

        Toggle_LockIcon.gameObject.SetActive( false );
        Toggle_SetLeaderBtn.gameObject.SetActive( false );

        m_product = _product;

        uUserItemListData item = masterDataManager.Instance.GetUserItem( RsSingleton<UISupporter>.Instance.ExchangeTicketItemId );

        int haveNum = 0;
        if( item != null ) {
            haveNum = item.itemLife;
        }

        int needNum = 0;

        if ( _product.needList != null && _product.needList.Count > 0 ) {
            needNum = _product.needList[ 0 ].assetNum;
        } else {
            needNum = 1;
        }



        if ( haveNum >= needNum ) {
            Toggle_ticketExchangeConfirm.booleanValue = true;
            if( Label_HaveTicket != null ) {
                Label_HaveTicket.text = string.Format( "{0:#,###}", haveNum );
            }

            if( Label_NeedTicket != null ) {
                Label_NeedTicket.text = string.Format( "{0:#,###}", needNum );
            }

        }
        else {
            Toggle_ticketExchangeConfirm.booleanValue = false;
            if ( Label_HaveTicketNone != null ) {
                if(haveNum == 0) {
                    Label_HaveTicketNone.text = "0";
                } else {
                    Label_HaveTicketNone.text = string.Format( "{0:#,###}", haveNum );
                }
            }

            if ( Label_NeedTicketNone != null ) {
                Label_NeedTicketNone.text = string.Format( "{0:#,###}", needNum );
            }
        }

        Callback = _callback;

        UILayoutOrder.StartAdjustLayoutCoroutine( this.gameObject );

        BootIn();
    }



	/// <summary>
	/// Hides every shine effect, then hands the closing animation and the given callback to the
	/// UIAnimationCardDetailStatus on the same GameObject, which must be present. The parameter
	/// shadows the Callback field, which stays unchanged.
	/// </summary>
	public void BootOut( System.Action Callback )
	{
        foreach(GameObject go in CardShineEffects)
        {
            go.SetActive(false);
        }
        UIAnimationCardDetailStatus animBootOut = this.gameObject.GetComponent<UIAnimationCardDetailStatus>();
        animBootOut.Callback = Callback;
        animBootOut.BootOut();
    }

    /// <summary>
    /// 起動
    /// </summary>
    public void BootIn()
    {
        // Outside smith mode the new-card badge follows AnimationGachaData.useNewIcon; the smith
        // boots turn the badge off themselves. The entry animation comes from the sibling
        // UIAnimationCardDetailStatus component.
        LogHelper.Log("suzuki_log !!!!! BootIn");
        if ( m_isSmith == false )
        {
            if ( masterDataManager.AnimationGachaData.useNewIcon )
            {
                newIconGacha.SetActive(true);
            }
            else
            {
                newIconGacha.SetActive(false);
            }
        }

        UIAnimationCardDetailStatus animBoot = this.gameObject.GetComponent<UIAnimationCardDetailStatus>();
        animBoot.Boot();
    }

    /// <summary>
    /// ロックアイコンの状態を設定
    /// </summary>
    public void SetLockIcon( bool _lock )
    {
        // A missing toggle is skipped, so callers need not check it.
        if( Toggle_LockIcon )
        {
            Toggle_LockIcon.booleanValue = _lock;
        }
    }
    
    /// <summary>
    /// The toggle value is inverted: a card that is already the leader sets it false, and any other
    /// card sets it true.
    /// </summary>
    public void SetLeaderBtn( bool _leader )
    {
        LogHelper.LogWarning("SetLeaderBtn _leader = " + _leader);
        if ( Toggle_SetLeaderBtn )
        {
            LogHelper.LogWarning("SetLeaderBtn _leader = " + _leader + "  gogo");
            Toggle_SetLeaderBtn.booleanValue = !_leader;
        }
        
    }
    
    void OnClick_TutorialGachaAgain()
    {
        if( tutorialGachaAgain != null ) { tutorialGachaAgain(); }
    }

    /// <summary>
    /// Callback runs only when tutorialGachaOK is set and always after it, then is cleared so a
    /// second press does not run it again.
    /// </summary>
    void OnClick_TutorialGachaOK()
    {
        if( tutorialGachaOK != null )
        {
            tutorialGachaOK();
            if( Callback != null )
            {
                Callback();
                Callback = null;
            }
        }
    }


    /// <summary>
    /// オーブ交換ボタン
    /// </summary>
    void OnClick_OrbExchange()
    {
        // With enough orbs the confirm dialog receives m_product and the stored Callback, which is
        // not cleared here; with too few, only a message dialog with an empty handler appears.
        if( Toggle_orbExchangeConfirm.booleanValue )
        {
            UIDialogOrbExchangeConfirm dialog = RsGUIManager.ReqDialog<UIDialogOrbExchangeConfirm>( "MonsterSubjugation/UIDialogOrbExchangeConfirm" );
            dialog.ExchangeProduct = m_product;
            dialog.Callback = Callback;
        }
        else
        {
            UIDialogMsg.ShowDialog( string.Empty, "虹のオーブが不足しています", UIDialog.CommandType.OK, (x) =>
            {
            } );
        }
    }

    /// <summary>
    /// オーブ交換キャンセルボタン
    /// </summary>
    void OnClick_OrbExchangeCancel()
    {
        // Cancel runs the stored Callback once and clears it; when it is already null nothing else
        // happens.
        LogHelper.Log("OnClick_OrbExchangeCancel CallBack is NULL:" + (Callback == null));
        if( Callback != null )
        {
            Callback();
            Callback = null;
        }
    }

    /// <summary>
    /// Exchanges one unit of the product's first acquire entry; on success it refreshes user
    /// status, card list and item list in one call, then runs Callback once and shows the
    /// completion message. The connecting indicator is forced on with the loading dialog off, and
    /// HideAPILoad restores both on every exit. A failed exchange still runs Callback; a failed
    /// refresh does not.
    /// </summary>
    void OnClick_TicketExchange() {
        if(Toggle_ticketExchangeConfirm.booleanValue ) {

            APIAgent.Instance.ForceShowConnectingIndicator();
            APIAgent.Instance.ShowLoadingDialog = false;

            APIRequestShopExchange req = new APIRequestShopExchange();
            req.shopExchangeId = m_product.acquireList[0].shopExchangeId;
            // Uses the first need entry when there is one; BootAsExchangeTicket treats an empty
            // needList as one ticket, the single-price exchange, pattern 1.
            if ( m_product.needList != null && m_product.needList.Count > 0 ) {
                req.pattern = m_product.needList[0].pattern;
            } else {
                req.pattern = 1;
            }
            req.exchangeCnt = 1;
            APIAgent.Instance.Access<uRewardList>( req, ( res ) => {

                List<APIRequestBase> requestlist = new List<APIRequestBase>();
                requestlist.Add( new APIRequestUserStatus() );
                requestlist.Add( new APIRequestCardList() );
                requestlist.Add( new APIRequestItemList() );

                APIAgent.Instance.Access<uUserStatus>( requestlist, ( res2 ) => {
   
                    if( Callback != null ) {
                        Callback();
                        Callback = null;
                    }
                    UIDialogMsg.ShowDialog(string.Empty,"交換が完了しました\n※プレゼントボックスに送られました"
                                        ,string.Empty, UIDialog.CommandType.OK, (x) => { } );
                    HideAPILoad();

				}, ( e2 ) => {
                    HideAPILoad();

				});
			}, ( e ) => {
                HideAPILoad();
                if ( Callback != null ) {
                    Callback();
                    Callback = null;
                }
            });
        }
        else {
            UIDialogMsg.ShowDialog( string.Empty, "引換券が不足しています", UIDialog.CommandType.OK, (x) => { }) ;
        }
    }

    void OnClick_TicketExchangeCancel() {
        if( Callback != null ) {
            Callback();
            Callback = null;
        }
    }

    /// <summary>
    /// Reverses the two settings made before the exchange request, in the opposite order.
    /// </summary>
    void HideAPILoad() {
        APIAgent.Instance.ShowLoadingDialog = true;
        APIAgent.Instance.ForceHideConnectingIndicator();
    }

    /// <summary>
    /// The card list is requested together with the leader change, so OnSuccess_SetCardLeader can
    /// read the updated IsLeader from the card data. Errors leave the button as it was.
    /// </summary>
    void OnClick_Leader()
    {
        List<APIRequestBase> requestlist = new List<APIRequestBase>();

        APIRequestCardLeader req = new APIRequestCardLeader();
        req.userCardId =  this.userCardId;
        
        requestlist.Add( req );
        requestlist.Add( new APIRequestCardList() );


        APIAgent.Instance.Access<APIResponseCardLeader>( requestlist, ( res ) =>
        {
            OnSuccess_SetCardLeader();
        }, ( e ) =>
        {
            
        } );
    }

    /// <summary>
    /// MainSetCallback runs before the button refresh, and the button state is read back from the
    /// stored user card rather than from the response.
    /// </summary>
    void OnSuccess_SetCardLeader()
    {
        if ( MainSetCallback != null )
        {
            MainSetCallback();
        }
        
        var userCard = masterDataManager.Instance.GetUserCard( userCardId );
        SetLeaderBtn( userCard.IsLeader );
    }

    void OnClick_ChangeStatus() {
        if( Toggle_StatusChange.booleanValue ) {
            RsUtil.StartCoroutineSafe( this, ChangeStatusCoroutine() );
        }
        else {
            RsUtil.StartCoroutineSafe( this, ChangeStatusCoroutine() );
        }

    }

    /// <summary>
    /// Fades the status canvas out, flips the toggle while it is hidden, then brings the canvas
    /// back and fades it in, so the switch is not seen mid-change. Each fade is awaited as a nested
    /// coroutine, keeping the steps in order, and auto play brackets the whole sequence.
    /// </summary>
    IEnumerator ChangeStatusCoroutine() {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        yield return RsUtil.StartCoroutineSafe( this, canvasStatus.FadeOut( false, false ) );
        Toggle_StatusChange.booleanValue = !Toggle_StatusChange.booleanValue;
        canvasStatus.CanvasIn();
        yield return RsUtil.StartCoroutineSafe( this, canvasStatus.FadeIn( false ) );

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }


}
