/*
 * Shows one card's detail panel and lets the player lock or unlock that card. The panel is a
 * UIPartsCardDetailStatus created once under the pos widget. The CardId or UserCardId setters,
 * Init, or Boot start it in a mode chosen by process type. The setters read IsAutoBoot,
 * IsNoUseAnim, IsUseIcons and IsSelf when they run, so those flags must be set first. The lock
 * icon's click runs OnClick_Favorite, then AccessCardLock, then OnSuccess_CardLock, which redraws
 * the icon and raises UpadateStatus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogCardDetail : UIDialog {

	[SerializeField]
	UIViewCardEnhanceSummary partsCardSummary;
	[SerializeField]
	UISprite spriteBg;
	UIPartsCardDetailStatus detailStatus;
	[SerializeField]
	UICanvasWidgetBase canvas;
	[SerializeField]
	UIWidget pos;
	public bool IsSelf = false;
 
	[SerializeField]
	BoxCollider	Btn_Back;


	int cardId = 0;
	/// <summary>
	/// Values of zero or below are ignored and cardId keeps its old value. With IsAutoBoot, the
	/// panel boots by master card id. If it reports an owned weapon, assigning UserCardId runs that
	/// setter too, which boots the panel again by user card id.
	/// </summary>
	public int CardId {
		set {
			if( value > 0 ){
				cardId = value;
				CreateDetailStatus();
				if ( IsAutoBoot ) {
					partsCardSummary = detailStatus.BootAsSmithByCardId( value, IsNoUseAnim, IsUseIcons, true );
					if ( detailStatus.isOwnWepon )
					{
						UserCardId = detailStatus.userCardId;
					}
				}
			}
		}
		get{ return cardId; }
	}

	int userCardId = 0;
	/// <summary>
	/// Unlike CardId, this setter takes any value, zero included, and always makes sure the panel
	/// exists.
	/// </summary>
	public int UserCardId {
		set{
			userCardId = value;
			CreateDetailStatus();
			if ( IsAutoBoot ) {
				partsCardSummary = detailStatus.BootAsSmith( value, IsNoUseAnim, IsUseIcons, true );
			}
			if ( IsSelf )
			{
				detailStatus.MaskCardButton( false );
			}
		}
		get{ return userCardId; }
	}

	/// <summary>
	/// The panel is created only once and shared by both setters and Init, so whichever of them
	/// runs first creates it.
	/// </summary>
	void CreateDetailStatus()
	{
		if( detailStatus == null )
		{
			detailStatus = RsGUIManager.CreateUI<UIPartsCardDetailStatus>( "UIPartsCardDetailStatus", pos.gameObject, true );
		}
	}

	bool isNoUseAnim = true;
	public bool IsNoUseAnim {
		set{ isNoUseAnim = value; }
		get { return isNoUseAnim; }
	}

	bool isUseBg = true;
	public bool IsUseBg {
		set{ isUseBg = value; }
		get { return isUseBg; }
	}
	
	bool isUseIcons = true;
	public bool IsUseIcons {
		set{ isUseIcons = value; }
		get { return isUseIcons; }
	}

	bool isAutoBoot = true;
	public bool IsAutoBoot {
		set{ isAutoBoot = value; }
		get { return isAutoBoot; }
	}
	bool isAutoBootOut = false;
	public bool IsAutoBootOut {
		set{ isAutoBootOut = value; }
		get { return isAutoBootOut; }
	}

	uShopListProductList m_product;
	public uShopListProductList ExchangeProduct
	{
		set{ m_product = value; }
		get{ return m_product; }
	}

	/// <summary>
	/// Booting from smithWork's current user card happens only if no setter created the panel
	/// earlier, so a setter's setup is kept. The favorite handler and status callback are
	/// registered on every Init.
	/// </summary>
	protected override IEnumerator Init(){

		if( detailStatus == null )
		{
			detailStatus = RsGUIManager.CreateUI<UIPartsCardDetailStatus>( "UIPartsCardDetailStatus", pos.gameObject, true );
			if ( IsAutoBoot )
			{
				userCardId = masterDataManager.smithWork.CurrentUserCardId;
				partsCardSummary = detailStatus.BootAsSmith( masterDataManager.smithWork.CurrentUserCardId, IsNoUseAnim, IsUseIcons, true );
			}
		}

		EventDelegate.Add( detailStatus.buttonLockIcon.CallbackOnClick , new EventDelegate( this, "OnClick_Favorite" ) );
		detailStatus.MainSetCallback = UpadateStatus;

		if ( !IsUseBg )
		{
			spriteBg.gameObject.SetActive( false );
		}

		// CanvasIn runs one frame after the panel is set up.
		yield return null;		
		canvas.CanvasIn();
			
		yield break;
	}

	protected override void OnShown ()
	{
		base.OnShown ();
		RsUtil.StartCoroutineSafe( this, StartInitAnim() );
	}
	
	IEnumerator StartInitAnim(){
		yield return RsUtil.StartCoroutineSafe( this, canvas.FadeIn (true) );
		yield break;
	}

	/// <summary>
	/// Has no getter, and does nothing while the panel does not exist yet.
	/// </summary>
	public bool isLockIcon
	{
		set{
			if( detailStatus )
			{
				if ( value )
				{
					detailStatus.buttonLockIcon.gameObject.SetActive( true );
				}
				else
				{
					detailStatus.buttonLockIcon.gameObject.SetActive( false );
				}
			}
		}
	}


	/// <summary>
	/// Records the process type globally before switching on it. Types not listed only record the
	/// type.
	/// </summary>
	public void Boot(masterDataManager.ProcessType Type)
	{
		if( detailStatus == null )
		{
			return;
		}

		masterDataManager.Instance.CurrentCardInventoryType = Type;

		switch ( Type ) {
			
			case masterDataManager.ProcessType.None:
					detailStatus.BootAsGacha( CardId);
				break;
			
			case masterDataManager.ProcessType.RaidOpCardDetailStatus:
					detailStatus.BootAsRaidOp( CardId);
				break;

			case masterDataManager.ProcessType.Enhance:
			case masterDataManager.ProcessType.SkillEnhance:
			case masterDataManager.ProcessType.LimitBreak:
			case masterDataManager.ProcessType.LimitBreakMaterial:
				
				// CardId wins over UserCardId. If both are zero, nothing is booted.
				if( CardId > 0){
					detailStatus.BootAsSmithByCardId( CardId, IsNoUseAnim, IsUseIcons, true );
				}else{
					if( UserCardId > 0 ){
						detailStatus.BootAsSmith( UserCardId, IsNoUseAnim, IsUseIcons, true );
					}
				}
				break;
			
			// The exchange modes hide the equip icon and disable the Back collider, so closing
			// goes only through the OnClick_BackButton callback handed to the panel.
			case masterDataManager.ProcessType.RainbowOrbExchange:
					detailStatus.BootAsRainbowOrb( ExchangeProduct, OnClick_BackButton );
					detailStatus.spriteEquipIcon.gameObject.SetActive(false);
					Btn_Back.enabled=false;
				break;

			case masterDataManager.ProcessType.TicketExchange:
					detailStatus.BootAsExchangeTicket( ExchangeProduct, OnClick_BackButton );
					detailStatus.spriteEquipIcon.gameObject.SetActive(false);
					Btn_Back.enabled=false;
				break;

			// The tutorial actions are copied to the panel here, so they must be assigned before
			// Boot.
			case masterDataManager.ProcessType.TutorialGacha:
					detailStatus.BootAsTutorialGacha( CardId, OnClick_BackButton );
					detailStatus.tutorialGachaAgain = tutorialGachaAgain;
					detailStatus.tutorialGachaOK = tutorialGachaOK;
					Btn_Back.enabled=false;
				break;
		}
	}


	/// <summary>
	/// outFlg is never reset, so only the first back request closes the dialog. With IsAutoBootOut,
	/// the base close waits for the panel's BootOut callback.
	/// </summary>
	bool outFlg = false;
	public override void OnClick_BackButton(){
		if( outFlg == false ){
			outFlg = true;
			if ( IsAutoBootOut ) {
				detailStatus.BootOut (()=> {
					base.OnClick_BackButton ();
				});
			}else{
				base.OnClick_BackButton ();
			}

		}
	}

	/// <summary>
	/// tapFlg ignores repeated lock taps until a response or the unlock prompt clears it.
	/// </summary>
	bool tapFlg = false;
	void OnClick_Favorite () 
	{
		if ( tapFlg != true )
		{
			tapFlg = true;
		}
		else
		{
			return;
		}

		//ロック変更依頼
		APIAccessParameter param = new APIAccessParameter();
		param.m_nBaseCard 		= UserCardId;

		// StatusFlg 0, 1, 4, 5 or 13 requests a lock (1), and any other value requests an unlock
		// (0). For example, StatusFlg 2 gives 0, which leads to the confirmation prompt.
		if (partsCardSummary.StatusFlg == 0 ||
			partsCardSummary.StatusFlg == 1 ||
			partsCardSummary.StatusFlg == 4 ||
			partsCardSummary.StatusFlg == 5 || 
			partsCardSummary.StatusFlg == 13
		    )
		{
			param.m_nCardLockFlg 	= 1;
		}
		else
		{
			param.m_nCardLockFlg 	= 0;
		}

		if (param.m_nCardLockFlg == 0)
		{
			// Cleared before the prompt, since the player may cancel it and no response would then
			// arrive. Confirming calls AccessCardLock.
			this.tapFlg = false;

			UISupporter.ReqValidateMsg("CARD_UNLOCK", () => AccessCardLock(param), null, string.Empty);
		}
		else
		{
			this.AccessCardLock(param);
		}
	}

	private void AccessCardLock(APIAccessParameter param)
	{
		APIRequestCardLock Request = new APIRequestCardLock();
		Request.userCardId = param.m_nBaseCard;
		Request.lockFlg = param.m_nCardLockFlg;
		APIAgent.Instance.Access<APIResponseCardLock>(Request,
		                                              (APIResponseCardLock res) => { OnSuccess_CardLock(); },
		                                              (APIError error) => { OnFaild_CardLock(); }
		);
	}

	/// <summary>
	/// Reads the card again from the cached user data, points the summary at it, and sets the lock
	/// icon from IsFavorite.
	/// </summary>
	void OnSuccess_CardLock () 
	{
		tapFlg = false;
		uUserCard uCard = masterDataManager.Instance.GetUserCard( UserCardId );
		partsCardSummary.UserCardId = UserCardId;
		detailStatus.SetLockIcon( uCard.IsFavorite );

		if ( UpadateStatus != null ) {
			UpadateStatus ();
		}
	}
	/// <summary>
	/// A failed request takes the same refresh path, so tapFlg is cleared and the icon shows the
	/// cached state.
	/// </summary>
	void OnFaild_CardLock () 
	{
		OnSuccess_CardLock();
	}

	public System.Action UpadateStatus;

	/// <summary>
	/// Swaps 0 with 2 and 1 with 3, returning true only when moving to 2 or 3. Other values stay as
	/// they are and return false.
	/// </summary>
	bool StatusChangeLock()
	{
		switch ( partsCardSummary.StatusFlg ) {
		case 0:
			partsCardSummary.StatusFlg = 2;
			return true;
		case 1:
			partsCardSummary.StatusFlg = 3;
			return true;
		case 2:
			partsCardSummary.StatusFlg = 0;
			return false;
		case 3:
			partsCardSummary.StatusFlg = 1;
			return false;
		default:
			return false;
		}
	}


	public System.Action tutorialGachaAgain;
	public System.Action tutorialGachaOK;
}
