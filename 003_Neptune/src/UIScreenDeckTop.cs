/*
 * Drives the deck screen, which moves between a top summary panel and an edit panel used for
 * single-slot or bulk editing. Init takes over the origin flags from the shared statusWork, builds
 * the footer, loads the tutorial talk when needed and fills the top panel.
 * statusWork.currentEquipPage records which page is showing, and the back button and
 * Switch1stBackButton act on it. Each page switch runs as a coroutine that opens with
 * StartAutoPlay and closes with FinishAutoPlay on UISupporter. Deck kind and category live in the
 * shared deckEditData and are copied onto each panel as it is shown.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using Network;


public class UIScreenDeckTop : UIScreen
{
	[SerializeField]
	UICanvasWidgetBase canvas;
	
	[SerializeField]
	GameObject Footer;
	
	[SerializeField]
	private UIPartsDeckTop partsDeckTop;
	
	[SerializeField]
	private UIPartsDeckEdit partsDeckEdit;
	
	/// <summary>
	/// Clicks clear the selection frame on every icon in this list before marking one; OnDestroy
	/// releases each icon's resources and skips null entries.
	/// </summary>
	[SerializeField]
	public List<UIPartsCardIcon> cardIconList = new List<UIPartsCardIcon>();

	[SerializeField]
	private UICompositeToggle sortButtons;

	[SerializeField]
	private UIButtonTween Button_BackDeckSelect;

	/// <summary>
	/// Set in Init from the matching statusWork flags; together with isFromGvg it hides the
	/// deck-select back button on the top page.
	/// </summary>
	public bool isFromRaid = false;
	public bool isFromGvg = false;
			
	public bool isFromQuest = false;
	public bool isFromTop = false;

    /// <summary>
    /// The icon picked for single editing; null means the player picked an empty slot, and
    /// OnClick_DeckEdit then targets lastCardIndex instead.
    /// </summary>
    public UIPartsCardIcon changeTargetIcon = null;

    /// <summary>
    /// Copied from partsDeckTop.LastCardNum after each top-panel init or refresh, and used as the
    /// target slot for bulk edits and for empty-slot edits.
    /// </summary>
    public int lastCardIndex;

    UIPartsPocoSystem	pocoSys = null;
    
    private bool isInit;
   
    
    
	
	/// <summary>
	/// The values match the indices passed to sortButtons.SetIndexValue: 0 on the top page, 1 for
	/// single edit and 2 for bulk.
	/// </summary>
	private enum eSortType : int
	{
		None			= 0,
		Edit			,
		Bulk			,
	};
	
	/// <summary>
	/// The value is stored in the shared deckEditData, not on the screen. Setting REGULAR loads
	/// attackDeckNum and defenseDeckNum into the selecting fields, and COLOSSEUM loads the
	/// battleTower pair. Any other category leaves the selected deck numbers as they were.
	/// </summary>
	public uUserCardDeckSet.DECK_CATEGORY DeckCategory
	{
		get { return masterDataManager.statusWork.deckEditData.SelectingDeckCategory; }
		set
		{
			masterDataManager.statusWork.deckEditData.SelectingDeckCategory = value;
			if (value == uUserCardDeckSet.DECK_CATEGORY.REGULAR) {
				masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
				masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
            } else if (value == uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM) {
				masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum = masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum;
				masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum = masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum;
			}
		}
	}
	
	/// <summary>
	/// Also held in deckEditData, so the panels and dialogs that read the shared data see the same
	/// kind.
	/// </summary>
	public uUserCardDeck.DECK_KIND DeckKind
	{
		get { return masterDataManager.statusWork.deckEditData.SelectingDeckKind; }
		set
		{
			masterDataManager.statusWork.deckEditData.SelectingDeckKind = value;
		}
	}
	
	public static CardData.eCardKind DeckKind2CardKind(uUserCardDeck.DECK_KIND deckKind)
	{
			
		// ATTACK and DEFENSE map across one to one, and any other deck kind gives NONE.
		if (deckKind == uUserCardDeck.DECK_KIND.ATTACK) {
			return CardData.eCardKind.ATTACK;
		} else if (deckKind == uUserCardDeck.DECK_KIND.DEFENSE) {
			return CardData.eCardKind.DEFENSE;
		}
		
		return CardData.eCardKind.NONE;
	}
	/// <summary>
    /// 初期化
    /// </summary>
	protected override IEnumerator Init() {
        // Only the first flag found set is taken over and cleared, checked in the order raid, gvg,
        // top. Clearing it stops a later opening of the screen from a different place from taking
        // on the old origin.
        if (masterDataManager.statusWork.isFromRaid) {
            isFromRaid = true;
            masterDataManager.statusWork.isFromRaid = false;
        } else if (masterDataManager.statusWork.isFromGvg) {
            isFromGvg = true;
            masterDataManager.statusWork.isFromGvg = false;
        } else if (masterDataManager.statusWork.isFromTop) {
            isFromTop = true;
            masterDataManager.statusWork.isFromTop = false;
        }
        pocoSys = UIPartsPocoSystem.Create(Footer, true);

        UIPartsCommonBack commonBack = UIPartsCommonBack.CreateStatusDeck(Footer);
        // The tutorial talk data finishes loading before the top panel starts, and only when this
        // sub-tutorial is booting.
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.STATUS_EQUIP_DECK)) {
            yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_tutorial_001"));
        }

        // This must be set before Switch1stBackButton, which reads the page to decide whether the
        // button is shown.
        masterDataManager.statusWork.currentEquipPage = StatusWork.eEquipPage.PAGE_TOP;
        Switch1stBackButton();
        yield return RsUtil.StartCoroutineSafe(this, partsDeckTop.InitUI());
        // Read only after InitUI has finished, so it reflects the deck as the panel loaded it.
        lastCardIndex = partsDeckTop.LastCardNum;

        partsDeckEdit.gameObject.SetActive(false);
        sortButtons.SetIndexValue(0);

        canvas.CanvasIn();
	}

    protected override void OnShown() {
        base.OnShown();
        // Hides the loading barrier with no delay. The fade-in coroutine is started but not
        // awaited, so OnShown returns at once.
        UIDialogLoadingBarrier.HideDialog(0f, false);
        RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
    }

    private IEnumerator co_ShownCanvasAnim() {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
    }

	/// <summary>
	/// 戻るボタン(左上)
	/// 1st画面＝MyStatusかRaid
	/// 2nd画面＝1st画面
	/// </summary>
	void OnClick_BackButton1st(){
		// On the top page this leaves the screen for where it was opened from. On the edit and
		// bulk pages it returns to the top page instead.
		if (masterDataManager.statusWork.currentEquipPage == StatusWork.eEquipPage.PAGE_TOP) {
            if (isFromRaid) {
                RaidBattleManager.InitRaid();
            } else if (isFromTop) {
                UISupporter.ReqScreenMyPage(null);
                UIScreenMyPage.IsBackToEquip = true;
            } else {
                // The callback runs on the new MyStatus screen and sets its IsBackToEquip. For the
                // top-page origin, a static flag on UIScreenMyPage is set right after the request
                // instead.
                Action<UIScreenMyStatus> _cb = (_myStatus) => { _myStatus.IsBackToEquip = true; };
                RsGUIManager.ReqScreen<UIScreenMyStatus>("UIScreenMyStatus", true, false, false, _cb);
			}
		}else if (masterDataManager.statusWork.currentEquipPage == StatusWork.eEquipPage.PAGE_EDIT) {
            ChangeDeckTopAll();
		}else if (masterDataManager.statusWork.currentEquipPage == StatusWork.eEquipPage.PAGE_BULK) {
            ChangeDeckTopAll();
		}
	}
	
	/// <summary>
	/// カードアイコンをクリック
	/// </summary>
	/// <param name='icon'>
	/// Icon.
	/// </param>
	void OnClick_Icon(UIPartsCardIcon icon){
		// A positive UserCardId marks a filled slot. Zero is treated as an empty slot, and in the
		// tutorial an empty-slot click keeps the current selection and changeTargetIcon.
		if(icon.UserCardId > 0){
            SoundManager.SePlay(SoundManager.SE_ID._ui_armor_cursor);

			changeTargetIcon = icon;
			foreach(UIPartsCardIcon _icon in cardIconList){
				_icon.FrameSelected = false;
			}
			icon.FrameSelected = true;
			uUserCard uCard = masterDataManager.Instance.GetUserCard(icon.UserCardId);
        } else {
            SoundManager.SePlay(SoundManager.SE_ID._ui_armor_cursor);
            LogHelper.Log("=======emptyってこと");

            if (!RsSingleton<TutorialManager>.Instance.IsTutorial) {
                foreach (UIPartsCardIcon _icon in cardIconList) {
                    _icon.FrameSelected = false;
                }
                changeTargetIcon = null;
            }
            
        }

        // OnClick_DeckEdit writes the target slot into deckEditData before the edit coroutine
        // starts. The FinishAutoPlay that matches this call is at the end of co_ChangeDeckEdit.
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        OnClick_DeckEdit();
        RsUtil.StartCoroutineSafe(this, "co_ChangeDeckEdit", null);
    }

    /// <summary>
    /// Shows the edit panel at once, with no fade-out of the top panel; the top panel is hidden
    /// only after the edit panel's InitUI completes.
    /// </summary>
    IEnumerator co_ChangeDeckEdit() {
        partsDeckEdit.gameObject.SetActive(true);
        partsDeckEdit.DeckKind = DeckKind;
        partsDeckEdit.DeckCategory = DeckCategory;
		partsDeckEdit.BackCallback = ChangeDeckTopAll;

        partsDeckEdit.buttonOK.gameObject.SetActive(true);

        // An empty slot passes 0 as the current card.
        if (changeTargetIcon != null) {
            partsDeckEdit.CurrentUserCardId = changeTargetIcon.UserCardId;
        } else {
            partsDeckEdit.CurrentUserCardId = 0;
        }
        
        masterDataManager.statusWork.currentEquipPage = StatusWork.eEquipPage.PAGE_EDIT;
        sortButtons.SetIndexValue(1);
        yield return RsUtil.StartCoroutineSafe(this, partsDeckEdit.InitUI());

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();

        partsDeckTop.gameObject.SetActive(false);
    }

    /// <summary>
    /// The bulk path, unlike a single-slot click, first fades out and removes the top canvas and
    /// waits one frame before it shows the edit panel.
    /// </summary>
    void ChangeDeckEditBulk()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        RsUtil.StartCoroutineSafe(this, "co_ChangeDeckEditBulk", null);
    }
    IEnumerator co_ChangeDeckEditBulk() {
        yield return RsUtil.StartCoroutineSafe(this, partsDeckTop.CanvasTop.FadeOut(false, false));
        partsDeckTop.CanvasTop.CanvasOut();
        yield return null;

        partsDeckEdit.gameObject.SetActive(true);
        partsDeckEdit.DeckKind = DeckKind;
        partsDeckEdit.DeckCategory = DeckCategory;
		partsDeckEdit.BackCallback = ChangeDeckTopAll;
        partsDeckEdit.buttonOK.gameObject.SetActive(true);

       
        // The back button treats PAGE_BULK like PAGE_EDIT and returns with ChangeDeckTopAll.
        masterDataManager.statusWork.currentEquipPage = StatusWork.eEquipPage.PAGE_BULK;
        sortButtons.SetIndexValue(2);
        yield return RsUtil.StartCoroutineSafe(this, partsDeckEdit.InitUI());

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();

        partsDeckTop.gameObject.SetActive(false);
    }

    void ChangeDeckTop()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        RsUtil.StartCoroutineSafe(this, "co_ChangeDeckTop", null);
    }
    /// <summary>
    /// Used after auto-equip. It brings in CanvasNext and calls RefreshUI, while ChangeDeckTopAll
    /// brings in CanvasTop and calls RefreshUIAll after fading out the edit panel.
    /// </summary>
    IEnumerator co_ChangeDeckTop() {
        partsDeckTop.gameObject.SetActive(true);
        partsDeckTop.CanvasNext.CanvasIn();
        partsDeckTop.DeckKind = DeckKind;
        partsDeckTop.DeckCategory = DeckCategory;
        masterDataManager.statusWork.currentEquipPage = StatusWork.eEquipPage.PAGE_TOP;
        yield return RsUtil.StartCoroutineSafe(this, partsDeckTop.RefreshUI());
        lastCardIndex = partsDeckTop.LastCardNum;

        partsDeckEdit.gameObject.SetActive(false);


		// The notice text is cleared as soon as the notice is created, so it is shown only once.
		// The coroutine waits for the notice callback, then one more second, then destroys it;
		// both branches end auto-play.
		if (!RsUtil.IsNullOrEmpty(masterDataManager.statusWork.noticeText)) {
			bool _wait = false;
			UIPartsNotice _parts = UIPartsNotice.CreateForMessage(gameObject
															  , masterDataManager.statusWork.noticeText, () => { _wait = true; }
															  , 0 // default
															  , false // showClose
															  , null // sePath
															  , null);
			masterDataManager.statusWork.noticeText = string.Empty;

			while (!_wait) {
				yield return null;
			}
			yield return new WaitForSeconds(1.0f);
			Destroy(_parts.gameObject);

			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		}else{
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		}
    }
	
	void ChangeDeckTopAll() {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        RsUtil.StartCoroutineSafe(this, "co_ChangeDeckTopAll", null);
	}

    /// <summary>
    /// Runs in reverse order to the edit transitions: fade out and reset the edit panel, hide it
    /// along with its OK button, then show the top panel and refresh it fully before reading
    /// LastCardNum.
    /// </summary>
    IEnumerator co_ChangeDeckTopAll() {
        yield return RsUtil.StartCoroutineSafe(this, partsDeckEdit.CanvasEdit.FadeOut(false, false));
        partsDeckEdit.CanvasEdit.CanvasOut();
        partsDeckEdit.ResetToggle();

        partsDeckEdit.gameObject.SetActive(false);
        partsDeckEdit.buttonOK.gameObject.SetActive(false);
        
        sortButtons.SetIndexValue(0);
        partsDeckTop.gameObject.SetActive(true);
        partsDeckTop.CanvasTop.CanvasIn();
        partsDeckTop.DeckKind = DeckKind;
        partsDeckTop.DeckCategory = DeckCategory;
        masterDataManager.statusWork.currentEquipPage = StatusWork.eEquipPage.PAGE_TOP;
        yield return RsUtil.StartCoroutineSafe(this, partsDeckTop.RefreshUIAll());
        lastCardIndex = partsDeckTop.LastCardNum;

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }
	
	
	public void Switch1stBackButton(){
		// The button is hidden only on the top page when the screen was opened from raid or gvg.
		// For example, a raid origin on the edit page still shows it.
		if(masterDataManager.statusWork.currentEquipPage == StatusWork.eEquipPage.PAGE_TOP && (isFromRaid || isFromGvg)){
			Button_BackDeckSelect.gameObject.SetActive(false);
		}else{
			Button_BackDeckSelect.gameObject.SetActive(true);
		}
	}
	
	 //===============================================================
    //  長押しコールバック
    //===============================================================
    void OnLongPress_Icon(UIPartsCardIcon icon)
    {
		// A null icon or an empty slot, with UserCardId 0, opens no detail dialog.
		if(icon == null){
			return;
		}
		if(icon.UserCardId == 0){
			return;
		}
        LogHelper.Log("OnLongPress_Icon userCardId=" + icon.UserCardId);
        // The card id reaches the detail dialog through smithWork. When the dialog closes, its
        // callback refreshes the card info on the top panel.
        masterDataManager.smithWork.CurrentUserCardId = icon.UserCardId;
        UIDialogCardDetail _dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", true, (x) => { partsDeckTop.RefreshCardInfo(); } );
    }
	
	/// <summary>
	/// デッキ名変更ボタンを押した
	/// </summary>
	void OnClick_RenameButton(){
		UIDialogStatusMyDeckNameEdit _dialog = RsGUIManager.ReqDialog<UIDialogStatusMyDeckNameEdit>("UIDialogStatusMyDeckNameEdit", false, Callback_CloseDeckNameEditDialog);
		_dialog.Initialize();

		// Set after Initialize; when the rename finishes, the top panel's deck summary is
		// refreshed.
		_dialog.EndCallback = cb_EndDeckRename;
	}
	

	/// <summary>
	/// デッキ名変更ダイアログ終了後のコールバック
	/// </summary>
	void cb_EndDeckRename() {
		partsDeckTop.DeckSummaryRefresh();
	}
	
	/// <summary>
	/// スキル一覧のリストを表示
	/// </summary>
	void OnClick_SkillListView(){
		UIDialogInvocationSkillList _skillListDialog = RsGUIManager.ReqDialog<UIDialogInvocationSkillList>("Deck/UIDialogInvocationSkillList", true);
		// The deck is looked up by the selected deck number and the current kind, and the flag
		// passed to SetData is true only for attack decks.
		uUserCardDeck _deck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, DeckKind);
		_skillListDialog.SetData(_deck, DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
	}
	
	
	void OnClick_ChangeDeck(UIButtonTween _v){
		LogHelper.Log(">@>@>@>@> OnClick_ChangeDeck : " + _v.commandValue);
		// Command 11 selects attack and 12 selects defense. Any other value keeps the current
		// kind, yet the inventory kind, sort type and panel update below still run for it.
		switch(_v.commandValue){
			case 11 : DeckKind = uUserCardDeck.DECK_KIND.ATTACK; break;
			case 12 : DeckKind = uUserCardDeck.DECK_KIND.DEFENSE; break;
		}
		if(DeckKind == uUserCardDeck.DECK_KIND.ATTACK){
			masterDataManager.Instance.CurrentCardInventoryKind = CardData.eCardKind.ATTACK;
			masterDataManager.smithWork.selectedSortType = (SelectedSortType)masterDataManager.attackCardSortTargetSort;
		}else{
			masterDataManager.Instance.CurrentCardInventoryKind = CardData.eCardKind.DEFENSE;
			masterDataManager.smithWork.selectedSortType = (SelectedSortType)masterDataManager.defenseCardSortTargetSort;
		}

        partsDeckTop.DeckKind = DeckKind;
		partsDeckTop.ChangeDeckType();
	}


    /// <summary>
	/// デッキ名変更ウインドウを閉じた
	/// </summary>
	void Callback_CloseDeckNameEditDialog(int DeckNum){
		uUserCardDeck _deck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, DeckKind);
	}
	
	/// <summary>
	/// アイテム自動装備ボタンを押した
	/// </summary>
	void OnClick_AutoEquip(){
        UIDialogAutoEquipmentEdit _dialog = RsGUIManager.ReqDialog<UIDialogAutoEquipmentEdit>("Deck/UIDialogAutoEquipmentEdit", true, (x) => { } );
        _dialog.OnDeckChangedCallback = OnCallback_AutoEquipDialog;
	}
	
	/// <summary>
	/// アイテム自動装備ダイアログ後のコールバック
	/// </summary>
	void OnCallback_AutoEquipDialog(){
		// The auto-equip dialog can change the deck, so the top panel is refreshed through
		// ChangeDeckTop.
		uUserCardDeck _deck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, DeckKind);
		ChangeDeckTop();
	}
	
	private void OnClick_DeckEditBulk() {
		LogHelper.Log("=======OnClick_DeckEditBulk 1");
        
        // Bulk edits aim at lastCardIndex with no card id. EditType is set to ALL after the
        // transition coroutine has been started.
        masterDataManager.statusWork.deckEditData.SingleTargetIndex = lastCardIndex;
        masterDataManager.statusWork.deckEditData.SingleTargetUserCardId = 0;

		partsDeckEdit.CurrentUserCardId = 0;
		ChangeDeckEditBulk();
        masterDataManager.statusWork.deckEditData.EditType = DeckEditData.Type.ALL;
	}
	
	private void OnClick_DeckEdit() {
		LogHelper.Log("=======OnClick_DeckEdit 1");

		// A selected icon gives its own slot index and card id. Without one, the edit targets
		// lastCardIndex with card id 0.
		if (changeTargetIcon != null) {
			masterDataManager.statusWork.deckEditData.SingleTargetIndex = changeTargetIcon.Index;
			masterDataManager.statusWork.deckEditData.SingleTargetUserCardId = changeTargetIcon.UserCardId;
		} else {
			LogHelper.Log("=======セットされていない位置にいれようとしている");
            masterDataManager.statusWork.deckEditData.SingleTargetIndex = lastCardIndex;
            masterDataManager.statusWork.deckEditData.SingleTargetUserCardId = 0;
		}
        masterDataManager.statusWork.deckEditData.EditType = DeckEditData.Type.SINGLE;
	}

    private void OnClick_Sort() {
        // ChangeSortType is passed as the dialog's callback.
        RsGUIManager.ReqDialog("UIDialogCardCommonSort", false, ChangeSortType, null, false);
    }

    public void ChangeSortType(int _v) { }


	/// <summary>
	/// メインチュートリアルだった場合の再生を行う
	/// </summary>
	private void StartMainTutorial() {

		// Runs only during the main tutorial. Until the EQUIP_END flag is set it closes any open
		// scene talk and plays the equip talk; after that it moves on to the next scene event.
		if(RsSingleton<TutorialManager>.Instance.IsTutorial) {
			if(!RsSingleton<TutorialManager>.Instance.GetMainTutorialFlag(TutorialManager.MAIN_TUTORIAL_FLAG.EQUIP_END)) {
				TutorialManager.CloseSceneTalk();
				TutorialManager.PlaySceneTalk(gameObject.transform, "TALK_FIRST_EQUIP_ATK_001", (x) => {}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, 0.0f);
			}
			else {
				TutorialManager.NextSceneEvent(true, () => { }, true);
			}
		}

	}


    private void OnClick_TypeCorrection() {
	    UIDialogStatusTypeCorrection dialog = RsGUIManager.ReqDialog<UIDialogStatusTypeCorrection>("UIDialogStatusTypeCorrection", true);
		// Only REGULAR uses UserJob. Every other category is sent as COLOSSEUM and uses
		// UserJobColosseum and its pvpAvatarId.
		if (DeckCategory == uUserCardDeckSet.DECK_CATEGORY.REGULAR) {
			dialog.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
			dialog.DeckKind = DeckKind;
			dialog.JobId = masterDataManager.Instance.UserJob.jobId;
			dialog.JobAvatarId = masterDataManager.Instance.UserJob.jobAvatarId;
		} else {
			dialog.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM;
			dialog.DeckKind = DeckKind;
			dialog.JobId = masterDataManager.Instance.UserJobColosseum.jobId;
			dialog.JobAvatarId = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;
		}
    }
	
	void OnClick_HelpButton(){
        UIDialogWebView.ShowDialog( "ヘルプ", "help/HelpView/?helpId=3&isWebViewLaunch=1&id=section05",UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	protected override void OnDestroy() {
		// Null entries, such as icons already destroyed, are skipped; base.OnDestroy runs after
		// every icon has been handled.
		foreach (UIPartsCardIcon icon in cardIconList) {
			if(icon == null){
				continue;
			}
			icon.DestroyResources();
		}
		
		base.OnDestroy();
	}

}
