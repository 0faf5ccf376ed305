/*
 * Runs the deck-editing screen for one attack or defense deck: the player's cards are laid out
 * five per row in a table view, and taps either pick a card for one slot (SINGLE edit) or toggle
 * cards in and out of the deck (ALL edit). InitUI must run first. It reads the job, both decks and
 * the ability data, clones the stored TargetDeck into workDeck, and starts CreateCardList, which
 * orders userCardList and rebuilds the table through the row callbacks. Icon taps, reset and
 * auto-equip change only workDeck, m_equipNumber and the total-power label. OnClick_OK or the
 * remove button copy the result back and send it through the chained requests in CommandDeckEdit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// InitUI registers this component as TableView.Listener, after which the table obtains and
/// recycles its rows through NumberOfCell, CellForRowAtIndexPath and CellRemove.
/// </summary>
public class UIPartsDeckEdit : MonoBehaviour, UITableViewListener
{
    [SerializeField]
    private UIWidget widgetReaction;
    [SerializeField]
    private UITableViewWrapper TableView;
    [SerializeField]
    private UIPartsCardInventoryLine PartsPrefab;

    [SerializeField]
    private UIPanel scrollViewPanel;
    [SerializeField]
    private UIScrollView scrollView;

    [SerializeField]
    private UIScreenDeckTop ParentScreen;

    [SerializeField]
    private UICompositeToggle cToggleDeckEditType;

    [SerializeField]
    private UIViewCardSummary viewCardSummaryBefore;
    [SerializeField]
    private UIViewCardSummary viewCardSummaryAfter;
    [SerializeField]
    private UICompositeToggle cToggleCardBefore;
    [SerializeField]
    private UICompositeToggle cToggleCardAfter;

    [SerializeField]
    private UICompositeToggle cToggleDeckTitle;
    [SerializeField]
    private UICompositeToggle cToggleDeckCost;
    [SerializeField]
    private UILabel labelCostNum;
    [SerializeField]
    private UILabel labelCostMax;

    [SerializeField]
    private UICompositeToggle cToggleHeader;
    [SerializeField]
    private UICompositeToggle cToggleStatus;
    [SerializeField]
    private UICompositeToggle cToggleSeparate;

    [SerializeField]
    private UIViewDeckSummary deckSummary;

    [SerializeField]
    private TMPro.TextMeshPro tmAllPowerValue;

    [SerializeField]
    private UILabel labelSelectNum;
    [SerializeField]
    private UILabel labelSelectMax;
    [SerializeField]
    public UICompositeToggle buttonOK;
    
    /// <summary>
    /// In SINGLE edit this holds the card that was in the slot when the screen opened, taken from
    /// deckEditData in InitUI. While it is above zero, the table gains an extra leading slot for
    /// the remove icon, which shifts every card one position right. It stays 0 in ALL edit.
    /// </summary>
    public int defaultSingleTargetUserCardId = 0;

    [SerializeField]
    private List<UILabel> labelSortType;
    [SerializeField]
    public UICanvasWidgetBase CanvasEdit;

    /// <summary>
    /// Holds the cards equipped in workDeck first, followed by the rest of the sorted inventory.
    /// CreateCardList builds it; until then it is null and NumberOfCell reports zero rows.
    /// </summary>
    private List<uUserCard> userCardList = null;
    private int currentUserCardId = 0;

    private ValueMisc valueMisc;

    public System.Action BackCallback;

    /// <summary>
    /// Only InitUI's bulk-page branch, reset, auto-equip and bulk icon taps set or change these
    /// counters. m_equipNumberMax is assigned only in that bulk-page branch.
    /// </summary>
    private int m_equipNumber;    // 現在装備している数
    private int m_equipNumberMax; // 以上装備できる数

    private int m_jobId = 0;
    private int m_jobAvatarId = 0;

    private uJobListData UserJobData;
    private JobAvatarData avatarData;
    /// <summary>
    /// These deck numbers identify the stored attack and defense decks; one of them is the deck
    /// being edited, depending on DeckKind.
    /// </summary>
    private uUserCardDeckSet.DECK_NUM attack_deck_num;
    private uUserCardDeckSet.DECK_NUM defense_deck_num;
    /// <summary>
    /// Both decks feed valueMisc's total. After each change, the deck that matches DeckKind is
    /// swapped for workDeck and the other is fetched again from UserCardDeckInfo, so the total
    /// reflects pending edits.
    /// </summary>
    private uUserCardDeck UserCardDeckDataAttack;
    private uUserCardDeck UserCardDeckDataDefense;
    private CollectionUserAbility current_ability;

    /// <summary>
    /// Stops icon-click coroutines from overlapping. OnClick_Icon sets it, and co_WaitIconClick,
    /// InitUI and CreateCardList clear it.
    /// </summary>
    private bool m_isClickIcon = false;
    /// <summary>
    /// カード一覧の生成
    /// </summary>
    /// <returns></returns>
    // カード一覧の生成
    public int NumberOfCell()
    {
        // Each row holds five cards, so the row count is the ceiling of the card count divided by
        // 5. In SINGLE edit one extra slot is counted for the remove icon: 14 cards with a default
        // card give (15/5)+0 = 3 rows, and 13 cards give (14/5)+1 = 3 rows.
        if(userCardList == null)
        {
            return 0;
        }
        else if(defaultSingleTargetUserCardId > 0)
        {
            //戻すカードを追加
            return (userCardList.Count+1) / 5 + ((userCardList.Count+1) % 5 > 0 ? 1 : 0);
        }
        else
        {
            // Without the remove slot, 12 cards give 12/5 + 1 = 3 rows and 10 cards give exactly
            // 2.
            return userCardList.Count / 5 + (userCardList.Count % 5 > 0 ? 1 : 0);
        }
    }
    /// <summary>
    /// Produces the row object for one index. The line is reused from the table's pool or
    /// instantiated from PartsPrefab, filled with up to five cards and shown; indexes outside
    /// 0..NumberOfCell()-1 yield null.
    /// </summary>
    public GameObject CellForRowAtIndexPath(int index)
    {
        Debug.LogWarning("CellForRowAtIndexPath(" + index + ") list=" + userCardList.Count);

        if (userCardList == null)
        {
            return null;
        }
        else if (NumberOfCell() <= index)
        {
            return null;
        }
        else if (index < 0)
        {
            return null;
        }

        UIPartsCardInventoryLine parts = null;
        // Row 0 is always newly instantiated and never taken from the pool, which matches
        // CellRemove destroying row 0 instead of pooling it.
        if (TableView.HasPooledObj() && index != 0)
        {
            GameObject obj = TableView.GetPooledObj();
            obj.SetActive(true);
            parts = obj.GetComponent<UIPartsCardInventoryLine>();
        }
        else
        {
            parts = Instantiate(PartsPrefab) as UIPartsCardInventoryLine;
        }

        //戻すカードを追加
        if(defaultSingleTargetUserCardId > 0)
        {
            //戻すカードを追加
            if( index == 0)
            {
                // Row 0 becomes the remove-icon row and receives a copy of the whole list, since
                // GetRange returns a new list.
                parts.IsRemoveIcon = true;
                int paramCnt = userCardList.Count;
                parts.SetCards(userCardList.GetRange(0, paramCnt));
                 

            }
            else
            {
                //装備はずし
                parts.IsRemoveIcon = false;
                // The remove slot occupies position 0, so row i starts at card (i*5)-1. With 12
                // cards, row 1 takes cards 4..8 because 9 <= 12. Row 2 starts at 9, and 14 > 12
                // gives 12%5+1 = 3 cards, namely 9..11.
                int paramCnt = (index * 5) + 4 <= userCardList.Count ? 5 : (userCardList.Count % 5) +1 ;
                parts.SetCards(userCardList.GetRange((index * 5) -1, paramCnt));
            }
        }
        else
        {
            parts.IsRemoveIcon = false;
            // With 12 cards, row 2 starts at 10, and 15 > 12 gives 12%5 = 2 cards. When the count
            // is a multiple of 5, the last row passes the first test, so the modulo branch never
            // yields 0 for a valid row.
            int paramCnt = (index * 5) + 5 <= userCardList.Count ? 5 : (userCardList.Count % 5);
            parts.SetCards(userCardList.GetRange(index * 5, paramCnt));
        }

        // Show runs only after SetCards, so the line displays the cards it was just given.
        parts.Show();

        return parts.gameObject;
    }

    public void CellRemove(int index, GameObject obj)
    {
        // Clearing the cards before pooling keeps a recycled line from showing old cards until
        // CellForRowAtIndexPath fills it again.
        UIPartsCardInventoryLine parts = obj.GetComponent<UIPartsCardInventoryLine>();
        parts.ResetCards();

        if (index == 0)
        {
            // Row 0 is destroyed instead of pooled, so the remove-button handler that
            // CreateCardList attaches to row 0 never travels with a pooled line to another row.
            Destroy(obj);
        }
        else
        {
            TableView.AddObjToPool(obj);
        }
    }

    public uUserCardDeckSet.DECK_CATEGORY DeckCategory
    {
        get
        {
            // The selected category, kind and sort type live in
            // masterDataManager.statusWork.deckEditData rather than on this component, so they
            // outlive it and are the values InitUI reads on entry.
            return masterDataManager.statusWork.deckEditData.SelectingDeckCategory;
        }
        set
        {
            masterDataManager.statusWork.deckEditData.SelectingDeckCategory = value;
        }
    }

    public uUserCardDeck.DECK_KIND DeckKind
    {
        get
        {
            return masterDataManager.statusWork.deckEditData.SelectingDeckKind;
        }
        set
        {
            masterDataManager.statusWork.deckEditData.SelectingDeckKind = value;
        }
    }

    public SelectedSortType DisplayParamType
    {
        get
        {
            return masterDataManager.statusWork.deckEditData.DeckDisplayParamType;
        }
        set
        {
           masterDataManager.statusWork.deckEditData.DeckDisplayParamType = value;
        }
    }

    /// <summary>
    /// Maps the deck kind to the matching card kind for the sort label text; any kind other than
    /// ATTACK or DEFENSE gives NONE.
    /// </summary>
    public static CardData.eCardKind DeckKind2CardKind(uUserCardDeck.DECK_KIND deckKind)
    {
        if (deckKind == uUserCardDeck.DECK_KIND.ATTACK)
        {
            return CardData.eCardKind.ATTACK;
        }
        else if (deckKind == uUserCardDeck.DECK_KIND.DEFENSE )
        {
            return CardData.eCardKind.DEFENSE;
        }
        return CardData.eCardKind.NONE;
    }
    
    public int CurrentUserCardId
    {
        get
        {
            return currentUserCardId;
        }

        set
        {
            // The setter does more than store the id: it pushes it into the after-summary view and
            // shows or hides the after-card panel.
            LogHelper.Log("CurrentUserCardId value : " + value);
            currentUserCardId = value;
            // The after panel is shown only for a positive id that GetUserCard resolves. A zero,
            // negative or unknown id hides it.
            if (currentUserCardId > 0)
            {
                // The summary view is checked with Unity's object test because it may be
                // unassigned, whereas cToggleCardAfter is used without a check and must be
                // assigned.
                if(viewCardSummaryAfter)
                {
                    viewCardSummaryAfter.UserCardId = CurrentUserCardId;
                }

                uUserCard work = masterDataManager.Instance.GetUserCard(currentUserCardId);
                if (work != null)
                {
                    cToggleCardAfter.booleanValue = true;
                }
                else
                {
                    cToggleCardAfter.booleanValue = false;
                }
            }
            else
            {
                cToggleCardAfter.booleanValue = false;
            }
        }
    }

    public void SetSelectedCard(int userCardId)
    {
        // Every visible line gets a selection frame listing only this one card, so any previous
        // selection is replaced.
        foreach (Transform trans in TableView.GetChildList())
        {
            UIPartsCardInventoryLine _parts = trans.GetComponent<UIPartsCardInventoryLine>();
            _parts.SetSelectFrame(true, new List<int>() { userCardId });
        }

        // The property setter is used instead of the field so that the after-summary updates as
        // well.
        CurrentUserCardId = userCardId;
    }

    public IEnumerator InitUI()
    {
        // The listener is set before anything can trigger TableView.Rebuild, so the table's first
        // queries reach this component.
        TableView.Listener = this;

        CanvasEdit.CanvasIn();

        LogHelper.Log("dev_log @@@@@ DeckCategory : " + this.DeckCategory);
        LogHelper.Log("dev_log @@@@@ DeckKind : " + this.DeckKind);

        masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.DeckEdit;

        //--------------------------
        // ジョブ情報取得
        //--------------------------
        if (DeckCategory == uUserCardDeckSet.DECK_CATEGORY.REGULAR)
        {
            // Regular decks use the normal job and avatar; any other category uses the colosseum
            // job and its pvpAvatarId.
            m_jobId = masterDataManager.Instance.UserJob.jobId;
            m_jobAvatarId = masterDataManager.Instance.UserJob.jobAvatarId;
        }
        else
        {
            m_jobId = masterDataManager.Instance.UserJobColosseum.jobId;
            m_jobAvatarId = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;
        }

        //--------------------------
        // デッキ情報取得
        //--------------------------
        if (this.DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
        {
            // When the attack deck is being edited, SelectingDeckNum is its number and the defense
            // number comes from SelectingDefenseDeckNum. The else branch mirrors this, and both
            // decks are fetched because the total power needs both.
            attack_deck_num = masterDataManager.statusWork.deckEditData.SelectingDeckNum;
            defense_deck_num = masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum;
            UserCardDeckDataAttack = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attack_deck_num, uUserCardDeck.DECK_KIND.ATTACK);
            UserCardDeckDataDefense = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defense_deck_num, uUserCardDeck.DECK_KIND.DEFENSE);
        }
        else
        {
            attack_deck_num = masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum;
            defense_deck_num = masterDataManager.statusWork.deckEditData.SelectingDeckNum;
            UserCardDeckDataAttack = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attack_deck_num, uUserCardDeck.DECK_KIND.ATTACK);
            UserCardDeckDataDefense = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defense_deck_num, uUserCardDeck.DECK_KIND.DEFENSE);
        }

        //--------------------------
        // 能力情報取得
        //--------------------------
        current_ability = new CollectionUserAbility();

        // The ability set follows the same regular or colosseum split as the job.
        if (DeckCategory == uUserCardDeckSet.DECK_CATEGORY.REGULAR)
        {
            current_ability = masterDataManager.Instance.getCurrentUserAbility(uAbilityDeck.eDeckCategory.Regular);
        }
        else
        {
            current_ability = masterDataManager.Instance.getCurrentUserAbility(uAbilityDeck.eDeckCategory.Colosseum);
        }

        // The job and avatar data fetched here are kept in fields because reset and every icon tap
        // recompute the total from them.
        UserJobData = masterDataManager.Instance.GetUserJobData(m_jobId);
        avatarData = masterDataManager.Instance.GetJobAvatarData(m_jobAvatarId);

        // valueMisc is built once here and refilled through SetValue after each change; totalValue
        // is what the power label displays.
        valueMisc = APIResponseBase.CreateInstance<ValueMisc>();
        valueMisc.SetValue(ValueMisc.ValueType.Total, UserJobData, avatarData, UserCardDeckDataAttack, UserCardDeckDataDefense, current_ability);

        //デッキ
        TargetDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, this.DeckKind);

        // CurrentCardInventoryKind chosen here later decides deckType 1 or 2 in CommandDeckEdit,
        // and the sort type is restored from the stored per-kind setting.
        if (this.DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
        {
            masterDataManager.Instance.CurrentCardInventoryKind = CardData.eCardKind.ATTACK;
            masterDataManager.smithWork.selectedSortType = (SelectedSortType)masterDataManager.attackCardSortTargetSort;
        }
        else
        {
            masterDataManager.Instance.CurrentCardInventoryKind = CardData.eCardKind.DEFENSE;
            masterDataManager.smithWork.selectedSortType = (SelectedSortType)masterDataManager.defenseCardSortTargetSort;
        }

        //ページ切り替え
		bool threeTag = false;
        // The edit-type toggle index chooses the layout: 1 for the single-edit page and 2 for the
        // bulk page. Each page sets its own clipping window for the scroll panel.
        if (masterDataManager.statusWork.currentEquipPage == StatusWork.eEquipPage.PAGE_EDIT)
        {
            cToggleDeckEditType.indexValue = 1;
            scrollViewPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
            scrollViewPanel.clipOffset=new Vector2(0f,-140f) ;
            scrollViewPanel.clipRange = new Vector4(1f,0f,640f,560f) ;
            cToggleCardAfter.booleanValue = false;

            // The deck title and cost indicators are shown only when the attack deck is edited.
            if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
            {
                cToggleDeckTitle.booleanValue = true;
                cToggleDeckCost.booleanValue = true;
            }
            else
            {
                cToggleDeckTitle.booleanValue = false;
                cToggleDeckCost.booleanValue = false;
            }
			threeTag = true;
        }
        else if (masterDataManager.statusWork.currentEquipPage == StatusWork.eEquipPage.PAGE_BULK)
        {
            cToggleDeckEditType.indexValue = 2;
            scrollViewPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
            scrollViewPanel.clipOffset = new Vector2(0f, -68f);
            scrollViewPanel.clipRange = new Vector4(1f, 0f, 640f, 720f);
            // The summary first shows the stored deck; later updates pass workDeck instead.
            deckSummary.SetDeckData(TargetDeck);

            if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
            {
                cToggleHeader.booleanValue = true;
                cToggleStatus.booleanValue = true;
                cToggleSeparate.booleanValue = true;
            }
            else
            {
                cToggleHeader.booleanValue = false;
                cToggleStatus.booleanValue = false;
                cToggleSeparate.booleanValue = false;
            }

            // The "#,0" format inserts group separators, so 1234567 appears as 1,234,567 under an
            // English or invariant culture.
            tmAllPowerValue.text = string.Format("{0:#,0}", valueMisc.totalValue);

            // The current count is taken from the stored deck. The limit is the player's weapon
            // slot count for attack decks and the armor slot count otherwise.
            m_equipNumber = TargetDeck.EquipedNumber;
            m_equipNumberMax = (TargetDeck.deckKind == uUserCardDeck.DECK_KIND.ATTACK)
                ? masterDataManager.Instance.UserStatus.playerInfo.weaponEquipNum
                : masterDataManager.Instance.UserStatus.playerInfo.armorEquipNum;

            if (labelSelectNum != null)
            {
                labelSelectNum.text = m_equipNumber.ToString();
            }
            if (labelSelectMax != null)
            {
                labelSelectMax.text = m_equipNumberMax.ToString();
            }
			threeTag = true;
        }

        // Waits one frame before reading the edit type and building the list.
        yield return null;

        // ALL edit has no original slot card. SINGLE edit copies the slot's card into both
        // SingleTargetUserCardId, the current choice, and defaultSingleTargetUserCardId, the
        // original that later comparisons use.
        if (masterDataManager.statusWork.deckEditData.EditType == DeckEditData.Type.ALL)
        {
            defaultSingleTargetUserCardId = 0;
        }
        else if (masterDataManager.statusWork.deckEditData.EditType == DeckEditData.Type.SINGLE)
        {
            SingleTargetUserCardId = masterDataManager.statusWork.deckEditData.SingleTargetUserCardId;
            defaultSingleTargetUserCardId = masterDataManager.statusWork.deckEditData.SingleTargetUserCardId;
            // The before-card panel is shown only when a before view exists and the slot actually
            // held a card.
            if (viewCardSummaryBefore)
            {
                if(defaultSingleTargetUserCardId > 0){
                    cToggleCardBefore.booleanValue = true;
                    viewCardSummaryBefore.UserCardId = defaultSingleTargetUserCardId;
                }
                else
                {
                    cToggleCardBefore.booleanValue = false;
                }
            }
        }
        // The cost labels are filled only when a stored deck was found and the labels are
        // assigned.
        if (TargetDeck != null)
        {
            if (labelCostNum != null)
            {
                labelCostNum.text = TargetDeck.deckCost.ToString();
            }
            if (labelCostMax != null)
            {
                labelCostMax.text = TargetDeck.DeckCostMax.ToString();
            }
        }
        //装備にかかるワーク
        workDeck = (uUserCardDeck)TargetDeck.Clone();
        // All edits go to a clone, so the stored deck stays untouched until OnClick_OK or the
        // remove button commits. The main card id is slot 0's card, or 0 when slot 0 is empty.
        workDeckMainUsercardId = workDeck.cards[0] != null ? workDeck.cards[0].userCardId : 0 ;

        // This starts CreateCardList as a separate coroutine; InitUI continues without waiting for
        // the table to finish building.
        RestructCardList();

        yield return null;

        // The click guard is cleared and OK stays disabled until a tap, reset or selection enables
        // it.
        m_isClickIcon = false;

        buttonOK.booleanValue = false;

        if (labelSortType != null && labelSortType.Count > 0)
        {
            foreach (UILabel _label in labelSortType)
            {
                // Every assigned sort label shows the same text for the current card kind.
                _label.text = masterDataManager.smithWork.selectedSortTypeStr(DeckKind2CardKind(this.DeckKind));
            }
        }
        
        foreach(int _cardId in workDeck.userCardIdList)
        {
            LogHelper.Log(">@>@>@>@> INIT _cardId : " + _cardId);
        }

        //2018-11-19 1st_back_button 切り替え
        ParentScreen.Switch1stBackButton();

        // The fade-in is started by coroutine name, which is why it sits in its own parameterless
        // method.
        RsUtil.StartCoroutineSafe(this, "co_CanvasEditFadeIn", null);
    }

    private IEnumerator co_CanvasEditFadeIn()
    {
        // Waits for the canvas fade-in to complete.
        yield return RsUtil.StartCoroutineSafe(this, CanvasEdit.FadeIn(false));
    }

    public void ResetToggle()
	{
        // Index 0 is neither the single-edit layout (1) nor the bulk layout (2) that InitUI
        // chooses.
        cToggleDeckEditType.indexValue = 0;
    }

    /// <summary>
    /// workDeck is the working copy that every edit touches. Auto-equip replaces it with a new
    /// instance, so other code should read it through the field or WorkDeck rather than keep a
    /// reference.
    /// </summary>
    private uUserCardDeck workDeck = null;
    public uUserCardDeck WorkDeck { get { return workDeck; } }


    /// <summary>
    /// Set once in InitUI from workDeck's first slot.
    /// </summary>
    public int workDeckMainUsercardId=0;
    /// <summary>
    /// The stored deck read from UserCardDeckInfo. This component reads it for display and cloning
    /// only; changes reach it through CopyWork2Deck.
    /// </summary>
    public uUserCardDeck TargetDeck = null;

    /// <summary>
    /// The card currently chosen for the slot in SINGLE edit. It starts equal to the original and
    /// changes on each accepted tap.
    /// </summary>
    public int SingleTargetUserCardId = 0;
    /// <summary>
    /// True when the chosen card was already in workDeck and the slot had an original card.
    /// OnClick_OK uses it to decide whether the original is unset first.
    /// </summary>
    bool isExchange = false;
    /// <summary>
    /// The position of an already-equipped chosen card within workDeck.userCardIdList, or -1 until
    /// one is chosen.
    /// </summary>
    private int exchangeSelectIndex = -1;

    public void IconRefresh()
    {
        Debug.LogWarning("UIpartsDeckEdit.IconRefresh()");

        foreach (Transform trans in TableView.GetChildList())
        {
            UIPartsCardInventoryLine _parts = trans.GetComponent<UIPartsCardInventoryLine>();
            // Children without the line component are skipped instead of throwing.
            if (_parts == null) continue;
            _parts.IconRefresh();
        }
    }

    public void RestructCardList()
    {
        // Fire-and-forget: callers continue before the list and table are rebuilt.
        RsUtil.StartCoroutineSafe(this, CreateCardList());
    }
    public IEnumerator CreateCardList()
    {
        List<uUserCard> ___userCardList = null;
        //装備順に並び変えして使う
        List<uUserCard> __userCardList = new List<uUserCard>();
        // The equipped cards come first, kept in the sorted inventory order. With sorted cards
        // [A,B,C,D] and workDeck holding C and A, the result is [A,C,B,D].
        ___userCardList = this.DeckKind == uUserCardDeck.DECK_KIND.ATTACK ? masterDataManager.userAttackCardListSort : masterDataManager.userDefenseCardListSort;
        ___userCardList = ___userCardList.FindAll(x => workDeck.userCardIdList.Contains(x.userCardId) == true);

        //一覧カード格納
        __userCardList.AddRange(___userCardList);
        // FindAll returned a new list, so Clear empties only that copy and leaves
        // masterDataManager's sorted list intact.
        ___userCardList.Clear();

        ___userCardList = this.DeckKind == uUserCardDeck.DECK_KIND.ATTACK ? masterDataManager.userAttackCardListSort : masterDataManager.userDefenseCardListSort;
        // The second pass takes the cards that are not in workDeck, again in sorted order, and
        // appends them after the equipped ones.
        ___userCardList = ___userCardList.FindAll(x =>
        {
            return workDeck.userCardIdList.Contains(x.userCardId) == false;
        });

        __userCardList.AddRange(___userCardList);

        int listCount = __userCardList == null ? 0 : __userCardList.Count;

        // The field must be assigned before Rebuild, because the table's row callbacks read
        // userCardList.
        userCardList = __userCardList;

        LogHelper.Log("dev_log !!!!! this.userCardList.Count : " + this.userCardList.Count);

        if(widgetReaction)
        {
            // The reaction widget stays hidden while the table rebuilds and is re-enabled and
            // re-anchored afterwards.
            widgetReaction.gameObject.SetActive(false);

            // 1F分待たないとたまにUIPanelが変に表示される。
            yield return null;
            yield return null;
        }

        // Waits for the rebuild to finish, so row 0 exists when the remove icon is configured
        // next.
        yield return TableView.Rebuild();

        if (masterDataManager.statusWork.deckEditData.EditType == DeckEditData.Type.SINGLE)
        {
            if (defaultSingleTargetUserCardId > 0)
            {
                // Row 0 is the remove-icon row in this mode; its remove button is turned on and
                // wired by method name to OnClick_CardRemoveButton.
                var trans = TableView.GetChildList()[0];
                UIPartsCardInventoryLine _parts = trans.GetComponent<UIPartsCardInventoryLine>();
                _parts.deckRemoveIcon.toggleRemoveButton.booleanValue = true;
                EventDelegate.Add(_parts.deckRemoveIcon.buttonRemove.CallbackOnClick,new EventDelegate(this,"OnClick_CardRemoveButton"));
            }

        }

        if (scrollView != null)
        {
            // Scrolls back to the start, since the list order may have changed.
            scrollView.ResetPosition();
        }

        yield return null;
        yield return null;

        if(widgetReaction)
        {
            widgetReaction.gameObject.SetActive(true);
            // Anchors are reset after reactivation so the widget lays out against the rebuilt
            // table.
            widgetReaction.ResetAnchors();
        }
        
        // 1F分待たないとたまにUIPanelが変に表示される。
        yield return null;
        yield return null;

        foreach (Transform trans in TableView.GetChildList())
        {
            UIPartsCardInventoryLine _parts = trans.GetComponent<UIPartsCardInventoryLine>();
            // Icons are activated for selection only while the deck is below its equip limit;
            // every line is refreshed either way.
            if (m_equipNumber < m_equipNumberMax)
            {
                _parts.SetActivateIcons(true);
            }
            _parts.IconRefresh();
        }

        // Clears the click guard once the rebuilt rows are live.
        m_isClickIcon = false;
    }

    /// <summary>
    /// 指定会のオフセット分から指定行分持ってくる
    /// </summary>
    /// <param name="offset">オフセット</param>
    /// <param name="limit">リミット</param>
    /// <returns>切り出したリスト</returns>
    public List<uUserCard> GetCardList(int offset, int limit)
    {
        // Returns a copy of up to limit cards starting at offset, or null when there is no list or
        // the offset is at or past the end.
        if (userCardList == null)
        {
            return null;
        }
        if (offset >= userCardList.Count)
        {
            return null;
        }
        // The limit is clamped to what remains: with 12 cards, offset 10 and limit 5, 15 >= 12
        // sets limit to 2, so cards 10 and 11 are returned.
        if (offset+limit >= userCardList.Count)
        {
            limit = userCardList.Count - offset;
        }
        uUserCard[] arg = new uUserCard[limit];
        userCardList.CopyTo(offset, arg, 0, limit);
        List<uUserCard> res = new List<uUserCard>(arg);

        return res;
    }

    //戻る
    public void OnClick_BackButton()
    {
    }
    //
    //登録
    //
    private void OnClick_OK()
    {
        // SINGLE edit commits the chosen card into the slot index recorded in deckEditData before
        // the minimum check. When the chosen card was not already in the deck, the original card
        // is unset first.
        if (masterDataManager.statusWork.deckEditData.EditType == DeckEditData.Type.SINGLE)
        {
            LogHelper.Log("=========case 0");

            if (isExchange)
            {
                LogHelper.Log("======case 1");
                LogHelper.Log("====select index: "+ masterDataManager.statusWork.deckEditData.SingleTargetIndex);
                LogHelper.Log("====exchange index: " + exchangeSelectIndex);
                LogHelper.Log("====singleTargetUserCardId: " + SingleTargetUserCardId);
                LogHelper.Log("====defaultSingleTargetUserCardId: " + defaultSingleTargetUserCardId);

                workDeck.AddUserCard(SingleTargetUserCardId, masterDataManager.statusWork.deckEditData.SingleTargetIndex);
            }
            else
            {
                LogHelper.Log("======case 2");
                LogHelper.Log("=====default single cardid: " + defaultSingleTargetUserCardId);
                LogHelper.Log("====singleTargetUserCardId: " + SingleTargetUserCardId);
                LogHelper.Log("====select index: "+ masterDataManager.statusWork.deckEditData.SingleTargetIndex);

                workDeck.unsetUserCard(defaultSingleTargetUserCardId);
                workDeck.AddUserCard(SingleTargetUserCardId, masterDataManager.statusWork.deckEditData.SingleTargetIndex);
            }


        }
        //最低１個必要
        bool isSetCard = false;
        // Slots holding 0 or less count as empty; the deck needs at least one positive id.
        foreach(int _cardId in workDeck.userCardIdList)
        {
            if (_cardId > 0)
            {
                isSetCard = true;
                break;
            }
        }
        // An empty deck shows a message and returns, so nothing is copied or sent.
        if (!isSetCard)
        {
            //戦士用
            if (this.DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
            {
                UIDialogMsg.ShowDialog(string.Empty, "最低1つの武具を装備してください", UIDialog.CommandType.OK);
            }
            //サマナー用
            else if (this.DeckKind == uUserCardDeck.DECK_KIND.DEFENSE)
            {
                UIDialogMsg.ShowDialog(string.Empty, "最低1つの武具を装備してください", UIDialog.CommandType.OK);
            }
            return;
        }

        // The working deck is written into the stored deck. CommandDeckEdit runs only if
        // UserCardDeckInfo.Dirty is true afterwards; otherwise OK sends nothing.
        masterDataManager.Instance.UserCardDeckInfo.CopyWork2Deck(
            masterDataManager.statusWork.deckEditData.SelectingDeckNum, this.DeckKind, workDeck);
        if (masterDataManager.Instance.UserCardDeckInfo.Dirty)
        {
            CommandDeckEdit();
        }
    }
    //
    //リセット
    //
    private void OnClick_Reset()
    {
        // Reset does nothing in SINGLE edit.
        if (masterDataManager.statusWork.deckEditData.EditType == DeckEditData.Type.SINGLE)
        {
            return;
        }
        else if (masterDataManager.statusWork.deckEditData.EditType == DeckEditData.Type.ALL)
        {
            LogHelper.Log("dev_log @@@@@ Reset");
            // After the reset, the summary, both decks and the total power are recomputed in the
            // same way as after an icon tap.
            workDeck.Reset();
            deckSummary.SetDeckData(workDeck);

            if (this.DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
            {
                UserCardDeckDataAttack = workDeck;
                UserCardDeckDataDefense = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defense_deck_num, uUserCardDeck.DECK_KIND.DEFENSE);
            }
            else
            {
                UserCardDeckDataAttack = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attack_deck_num, uUserCardDeck.DECK_KIND.ATTACK);
                UserCardDeckDataDefense = workDeck;
            }
            valueMisc.SetValue(ValueMisc.ValueType.Total, UserJobData, avatarData, UserCardDeckDataAttack, UserCardDeckDataDefense, current_ability);
            tmAllPowerValue.text = string.Format("{0:#,0}", valueMisc.totalValue);
        }

        // The count is read again from workDeck, since the reset may change how many cards are
        // equipped.
        m_equipNumber = workDeck.EquipedNumber;
        if (labelSelectNum != null)
        {
            labelSelectNum.text = m_equipNumber.ToString();
        }

        // Refreshes the icons so their equipped marks match the reset deck.
        IconRefresh();

        // OK is enabled after a reset, even if the deck ends up unchanged.
        buttonOK.booleanValue = true;
    }

    //
    //オートスキル装着
    //
    private void OnClick_AutoEquip()
    {
        // The dialog's result returns through OnCallback_AutoEquipDialog.
        UIDialogAutoEquipment autoEquipment = RsGUIManager.ReqDialog<UIDialogAutoEquipment>("UIDialogAutoEquipment", false, new System.Action<int>(OnCallback_AutoEquipDialog));
    }

    /// <summary>
    /// Auto-equip replaces the working deck with a new deck built from the auto list. The previous
    /// working deck is discarded, and the equip count and its label are taken from the new deck
    /// before the list is rebuilt.
    /// </summary>
    private void OnCallback_AutoEquipDialog(int _v) {
        // The new deck comes from CreateInstance and UpdateInstanceExternal before its kind and
        // cards are set.
        uUserCardDeck deck = APIResponseBase.CreateInstance<uUserCardDeck>();
        deck.UpdateInstanceExternal();
        deck.deckKind = this.DeckKind;
        deck.setUserCardList(masterDataManager.userCardListAuto);
        workDeck = deck;
        m_equipNumber = workDeck.EquipedNumber;
        if (labelSelectNum != null)
        {
            labelSelectNum.text = m_equipNumber.ToString();
        }
        // Rebuilding puts the auto-chosen cards at the top of the list.
        RestructCardList();
    }

    private void OnClick_Sort()
    {
        //ダイアログチェンジ
        RsGUIManager.ReqDialog("UIDialogCardCommonSort", false, ChangeSortType);
    }

    // 保有スキル一覧
    private void OnClick_SkillListView()
    {
        UIDialogSkillListView dialog = RsGUIManager.ReqDialog<UIDialogSkillListView>("Deck/UIDialogSkillListView", true, null);
        // The dialog receives workDeck, so it shows the pending deck rather than the stored one.
        dialog.SetData(workDeck);
    }
    ///
    /// UIPartsCardInventoryLineで使うアイコンビューが持つ　UIButtonメッセージのコールバック
    /// 
    private void OnClick_Icon(UIPartsCardIcon icon)
    {
        //超連続だからここで回避
        if (m_isClickIcon)
        {
            // Taps that arrive while an earlier tap's coroutine is still running are dropped.
            return;
        }
        // The guard is set before the coroutine starts and cleared by co_WaitIconClick when the
        // coroutine ends.
        m_isClickIcon = true;

        RsUtil.StartCoroutineSafe(this, co_WaitIconClick(icon));
    }

    private void OnPress_Icon(UIPartsCardIcon icon)
    {
        LogHelper.Log("OnPress_Icon" + icon.CardId);
    }

    private IEnumerator co_WaitIconClick(UIPartsCardIcon icon)
    {
        // Waits for the whole tap handling, including its frame yields, before allowing the next
        // tap.
        yield return RsUtil.StartCoroutineSafe(this, co_OnClick_Icon(icon));

        m_isClickIcon = false;
    }
    
    private IEnumerator co_OnClick_Icon(UIPartsCardIcon icon)
    {
        LogHelper.Log("===========OnClick_Icon : " + icon.gameObject.name);

        // Set only when a bulk tap at the equip limit hits an unequipped card; in that case
        // nothing changed and the icon refresh is skipped.
        bool _isNone = false;

        if (masterDataManager.statusWork.deckEditData.EditType == DeckEditData.Type.SINGLE)
        {
            LogHelper.Log("=========== AAAAA");
            // In SINGLE edit, taps on the original card, on icons not marked ActivedOnly, or on
            // the card already chosen change nothing.
            if (defaultSingleTargetUserCardId == icon.UserCardId)
            {
                yield break;
            }

            if (! icon.ActivedOnly)
            {
                yield break;
            }
            if(SingleTargetUserCardId == icon.UserCardId)
            {
                LogHelper.Log("===========2回同じ物が選択");
                yield break;
            }

            // Plays the set sound and waits a frame, then marks the selection and updates the
            // after-summary through SetSelectedCard.
            SoundManager.SePlay(SoundManager.SE_ID._ui_armor_set, 1f, false);
            yield return null;
            SetSelectedCard(icon.UserCardId);

                //既に設定済み = 交換である
            if(workDeck.Contains(icon.UserCardId)){
                // A card already in the deck counts as an exchange only when the slot had an
                // original card; with an empty slot it is a plain choice.
                if (defaultSingleTargetUserCardId > 0)
                {
                    isExchange = true;
                    SingleTargetUserCardId = icon.UserCardId;

                    exchangeSelectIndex = workDeck.userCardIdList.IndexOf(icon.UserCardId);
                    LogHelper.Log("=======defaultSingleTargetUserCardId");
                }
                else
                {
                    LogHelper.Log("========変更ではない");
                    isExchange = false;
                    SingleTargetUserCardId = icon.UserCardId;

                    exchangeSelectIndex = workDeck.userCardIdList.IndexOf(icon.UserCardId);
                }
            }
            else
            {
                LogHelper.Log("========セット ");
                isExchange = false;
                // For a card not yet in the deck, the smith work's current card is also set to it.
                masterDataManager.smithWork.CurrentUserCardId = icon.UserCardId;
                SingleTargetUserCardId = icon.UserCardId;
            }


            // OK needs a real card that is within cost and differs from the original.
            if (SingleTargetUserCardId != 0 && !icon.isCostOver && SingleTargetUserCardId != defaultSingleTargetUserCardId)
            {
                buttonOK.booleanValue = true;
            }
            else
            {
                buttonOK.booleanValue = false;
            }
        }
        else
        {
            LogHelper.Log("dev_log =========== BBBBB : " + m_equipNumber);
            LogHelper.Log("dev_log =========== BBBBB : " + m_equipNumberMax);

            // Below the limit, a tap toggles the card: unequipped icons (DeckCardIdx -1) are added
            // and equipped ones are removed.
            if (m_equipNumber < m_equipNumberMax)
            {
                LogHelper.Log("dev_log @@@@@ icon.DeckCardIdx : " + icon.DeckCardIdx);

                // 装備していないと判定
                if (icon.DeckCardIdx == -1)
                {
                    // If workDeck refuses the card, the accept sound plays and the tap ends with
                    // no change.
                    bool isOver = workDeck.CanAdd(icon.UserCardId) == false ;
                    if( isOver == true)
                    {
                        SoundManager.SePlay(SoundManager.SE_ID._ACCEPT, 1f, false);
                        yield break;
                    }


                    // 残りコストがあれば装備
                    SoundManager.SePlay(SoundManager.SE_ID._ui_armor_set, 1f, false);
                    yield return null;
                    // Index -1 is passed when adding in bulk rather than a specific slot.
                    workDeck.AddUserCard(icon.UserCardId, -1);

                    deckSummary.SetDeckData(workDeck);
                    if (this.DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
                    {
                        UserCardDeckDataAttack = workDeck;
                        UserCardDeckDataDefense = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defense_deck_num, uUserCardDeck.DECK_KIND.DEFENSE);
                    }
                    else
                    {
                        UserCardDeckDataAttack = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attack_deck_num, uUserCardDeck.DECK_KIND.ATTACK);
                        UserCardDeckDataDefense = workDeck;
                    }
                    // With workDeck in place of the edited kind's deck, the total power shows the
                    // pending deck.
                    valueMisc.SetValue(ValueMisc.ValueType.Total, UserJobData, avatarData, UserCardDeckDataAttack, UserCardDeckDataDefense, current_ability);
                    tmAllPowerValue.text = string.Format("{0:#,0}", valueMisc.totalValue);

                    m_equipNumber++;

                    if (labelSelectNum != null)
                    {
                        labelSelectNum.text = m_equipNumber.ToString();
                    }

                    // Any value other than -1 marks the icon as equipped for the next tap; the new
                    // count is stored there.
                    icon.DeckCardIdx = m_equipNumber;
                    icon.ActivedOnly = false;
                    icon.FrameSelected = true;
                }
                else
                {
                    SoundManager.SePlay(SoundManager.SE_ID._ACCEPT, 1f, false);
                    yield return null;
                    // Removing restores the icon to unequipped (-1, active, unframed) and lowers
                    // the count by one.
                    workDeck.RemoveUserCard(icon.UserCardId);

                    deckSummary.SetDeckData(workDeck);
                    if (this.DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
                    {
                        UserCardDeckDataAttack = workDeck;
                        UserCardDeckDataDefense = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defense_deck_num, uUserCardDeck.DECK_KIND.DEFENSE);
                    }
                    else
                    {
                        UserCardDeckDataAttack = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attack_deck_num, uUserCardDeck.DECK_KIND.ATTACK);
                        UserCardDeckDataDefense = workDeck;
                    }
                    valueMisc.SetValue(ValueMisc.ValueType.Total, UserJobData, avatarData, UserCardDeckDataAttack, UserCardDeckDataDefense, current_ability);
                    tmAllPowerValue.text = string.Format("{0:#,0}", valueMisc.totalValue);

                    icon.DeckCardIdx = -1;
                    icon.ActivedOnly = true;
                    icon.FrameSelected = false;

                    m_equipNumber -= 1;
                    if (labelSelectNum != null)
                    {
                        labelSelectNum.text = m_equipNumber.ToString();
                    }
                }
            }
            else
            {
                // At the limit, only removal is possible. With a limit of 5 and 5 equipped,
                // tapping an equipped card drops the count to 4, which allows additions again;
                // tapping an unequipped card changes nothing.
                SoundManager.SePlay(SoundManager.SE_ID._ACCEPT, 1f, false);
                yield return null;
                if (icon.DeckCardIdx != -1)
                {
                    workDeck.RemoveUserCard(icon.UserCardId);

                    deckSummary.SetDeckData(workDeck);
                    if (this.DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
                    {
                        UserCardDeckDataAttack = workDeck;
                        UserCardDeckDataDefense = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defense_deck_num, uUserCardDeck.DECK_KIND.DEFENSE);
                    }
                    else
                    {
                        UserCardDeckDataAttack = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attack_deck_num, uUserCardDeck.DECK_KIND.ATTACK);
                        UserCardDeckDataDefense = workDeck;
                    }
                    valueMisc.SetValue(ValueMisc.ValueType.Total, UserJobData, avatarData, UserCardDeckDataAttack, UserCardDeckDataDefense, current_ability);
                    tmAllPowerValue.text = string.Format("{0:#,0}", valueMisc.totalValue);

                    icon.DeckCardIdx = -1;
                    icon.ActivedOnly = true;
                    icon.FrameSelected = false;

                    m_equipNumber -= 1;
                    if (labelSelectNum != null)
                    {
                        labelSelectNum.text = m_equipNumber.ToString();
                    }
                }
                else
                {
                    _isNone = true;
                }
            }

            LogHelper.Log("dev_log @@@@@ m_equipNumber : " + m_equipNumber);
        }

        if (!_isNone)
        {
            // All lines are refreshed so their activation matches the new count.
            IconRefresh();
        }

        // Every path that did not yield break, in either mode, reaches this step, so the final OK
        // state is set here from icon.isCostOver.
        if (icon.isCostOver == false)
        {
            buttonOK.booleanValue = true;
        }
        else
        {
            buttonOK.booleanValue = false;
        }
    }

    private void OnLongPress_Icon(UIPartsCardIcon icon)
    {
        LogHelper.Log("OnLongPress_Icon" + icon.CardId);
        // The long-pressed card becomes the smith work's current card before the detail dialog
        // opens; icons are refreshed when the dialog calls back.
        masterDataManager.smithWork.CurrentUserCardId = icon.UserCardId;

        SoundManager.SePlay(SoundManager.SE_ID._se_panel_in, 1f, false);

        UIDialogCardDetail dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", true, (_v) =>
        {
            IconRefresh();
        });
    }

    private void OnCategoryChange(int category)
    {
        LogHelper.Log("OnCategoryChange" + category);

        // Category numbers are offset by one against eCardKind, so category 0 selects the kind
        // whose underlying value is 1.
        masterDataManager.Instance.CurrentCardInventoryKind = (CardData.eCardKind)(category + 1);
        RestructCardList();
    }

    /// <summary>
    /// [スキル一覧]
    /// 左側のスキル一覧をダイアログ表示します
    /// </summary>
    private void OnClick_SkillDetailBefore()
    {

        // The skill dialog is opened after the smith work's current card is set to the original
        // slot card.
        masterDataManager.smithWork.CurrentUserCardId = defaultSingleTargetUserCardId;
        RsGUIManager.ReqDialog("Smith/UIDialogSmithOnlySkillDetail", true);
    }

    /// <summary>
    /// [スキル一覧]
    /// 右側一覧をダイアログ表示します
    /// </summary>
    private void OnClick_SkillDetailAfter()
    {
        // The right-hand dialog uses the card currently shown in the after-summary.
        masterDataManager.smithWork.CurrentUserCardId = viewCardSummaryAfter.UserCardId;
        RsGUIManager.ReqDialog("Smith/UIDialogSmithOnlySkillDetail", true);
    }

    /// <summary>
    /// ソートの並び順が変更されたとき呼ばれる
    /// </summary>
    public void ChangeSortType(int _v)
    {
        // The sort dialog's callback runs the refresh as a coroutine.
        RsUtil.StartCoroutineSafe(this, co_ChangeSortType( _v) );
    }

    IEnumerator co_ChangeSortType(int _v)
    {
        // Four frames pass before the new sort text is read and the list rebuilt.
        yield return null;
        yield return null;
        yield return null;
        yield return null;

        if (labelSortType != null && labelSortType.Count > 0)
        {
            foreach (UILabel _label in labelSortType)
            {
                _label.text = masterDataManager.smithWork.selectedSortTypeStr(DeckKind2CardKind(this.DeckKind));
            }
        }

        // The list is rebuilt in the new order before the connecting indicator is hidden.
        RestructCardList();

        //通信中アイコンはオフ
        APIAgent.Instance.HideConnectingIndicator();

        yield break;
    }

    private void SetHeaderViewAndAdjustScrollViewSize()
    {
    }

    private void OnClick_DetailButton()
    {
        // Opens the card detail dialog; its callback does nothing.
        RsGUIManager.ReqDialog("UIDialogCardDetail", false, OnCallbackDetailDialog);
    }
    private void OnCallbackDetailDialog(int v) { }

    //
    //help
    //
    private void OnClick_WhatsEquipButton()
    {
        // Opens the help page in a web-view dialog that has an OK command.
        UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=3&isWebViewLaunch=1&id=section02", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    }


    //
    //装備から外すボタン
    //
    private void OnClick_CardRemoveButton()
    {
        // The last equipped card cannot be removed, which is the same at-least-one rule that
        // OnClick_OK enforces.
        if(workDeck.EquipedNumber == 1)
        {
            UIDialogMsg.ShowDialog(string.Empty, "これ以上装備から武具を\n外すことは出来ません", UIDialog.CommandType.OK);
        }
        else
        {
            // The dialog reports 1 for yes. Only then is the original card unset from workDeck and
            // the deck marked dirty and sent.
            UIDialogMsg.ShowDialog(string.Empty, "装備から外しますか？", UIDialog.CommandType.YesNo, (x) =>
            {
                //YES
                if (x == 1)
                {
                    LogHelper.Log("dev_log @@@@@ defaultSingleTargetUserCardId : " + defaultSingleTargetUserCardId);

                    // The requests in CommandDeckEdit read workDeck's id list, so this removal is
                    // sent without a CopyWork2Deck step.
                    workDeck.unsetUserCard(defaultSingleTargetUserCardId);

                    masterDataManager.Instance.UserCardDeckInfo.Dirty = true;
                    CommandDeckEdit();
                }
            });
        }
    }

    //
    //装備
    //
    private void CommandDeckEdit()
    {
        // The indicator is forced on and the loading dialog suppressed for the whole chain; the
        // success and failure handlers restore both.
        APIAgent.Instance.ForceShowConnectingIndicator(0f, 0f);
        APIAgent.Instance.ShowLoadingDialog = false;

        // The access parameter supplies the deck numbers for the normal decks and the battle tower
        // decks.
        APIAccessParameter param = masterDataManager.Instance.UserCardDeckInfo.CreateAccessParameter(false, false);

        // Modes other than normal use the PvP use-deck request and the battle tower deck numbers;
        // normal mode uses the normal request and deck numbers. deckType 1 means attack and 2
        // means defense in both.
        if (masterDataManager.statusWork.currentSelectMode != StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            // APIRequest の対象とする値を設定
            APIRequestUseDeckChangePvP request = new APIRequestUseDeckChangePvP();
            if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
            {
                request.deckType = 1;
                request.deckNum = param.m_nBattleTowerAttackDeckNum;
            }
            else if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.DEFENSE)
            {
                request.deckType = 2;
                request.deckNum = param.m_nBattleTowerDefenseDeckNum;
            }

            // The chain runs in three steps: select the deck, send workDeck's id list as the deck
            // contents, then reload status, mission count, cards and decks. SuccessCommandDeckEdit
            // runs only after the last step, and FailedCommandDeckEdit is attached to the first
            // step.
            APIAgent.Instance.Access<APIResponseBase>(request,
                (_res1) =>
                {
                    List<APIRequestBase> requestList = new List<APIRequestBase>();


                    // APIRequest の対象とする値を設定
                    APIRequestDeckEdit _request = new APIRequestDeckEdit();
                    _request.deckList = workDeck.userCardIdList;

                    if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
                    {
                        _request.deckType = 1;
                        _request.deckNum = param.m_nBattleTowerAttackDeckNum;
                    }
                    else if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.DEFENSE)
                    {
                        _request.deckType = 2;
                        _request.deckNum = param.m_nBattleTowerDefenseDeckNum;
                    }

                    requestList.Add(_request);


                    APIAgent.Instance.Access<APIResponseBase>(requestList
                        , (_res) =>
                        {
                            // A new list is built for the refresh step, so the edit request is not
                            // sent a second time.
                            requestList = new List<APIRequestBase>();

                            requestList.Add(new APIRequestUserStatus());
                            requestList.Add(new APIRequestMissionNormalClearCount());
                            requestList.Add(new APIRequestCardList());
                            requestList.Add(new APIRequestCardDeckList());

                            APIAgent.Instance.Access<uUserStatus>(requestList
                                , (_res2) =>
                                {
                                    SuccessCommandDeckEdit();
                                }
                                , (_error) =>
                                {
                                }
                            );
                        }
                        , (e) =>
                        {
                        }
                    );
                }
                , (_error) =>
                {
                    FailedCommandDeckEdit();
                }
            );
        }
        else
        {
            // The normal-mode branch follows the same three steps with the regular deck numbers.
            APIRequestUseDeckChangeNormal request = new APIRequestUseDeckChangeNormal();

            if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
            {
                request.deckType = 1;
                request.deckNum = param.m_nAttackDeckNum;
            }
            else if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.DEFENSE)
            {
                request.deckType = 2;
                request.deckNum = param.m_nDefenseDeckNum;
            }

            APIAgent.Instance.Access<APIResponseBase>(request,
                (_res1) =>
                {
                    List<APIRequestBase> requestList = new List<APIRequestBase>();
                    // APIRequest の対象とする値を設定
                    APIRequestDeckEdit _request = new APIRequestDeckEdit();
                    _request.deckList = workDeck.userCardIdList;

                    if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
                    {
                        _request.deckType = 1;
                        _request.deckNum = param.m_nAttackDeckNum;
                    }
                    else if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.DEFENSE)
                    {
                        _request.deckType = 2;
                        _request.deckNum = param.m_nDefenseDeckNum;
                    }

                    requestList.Add(_request);

                    APIAgent.Instance.Access<APIResponseBase>(requestList
                        , (_res) =>
                        {
                            requestList = new List<APIRequestBase> ();

                            requestList.Add(new APIRequestUserStatus());
                            requestList.Add(new APIRequestMissionNormalClearCount());
                            requestList.Add(new APIRequestCardList());
                            requestList.Add(new APIRequestCardDeckList());

                            APIAgent.Instance.Access<uUserStatus>(requestList
                                , (_res2) =>
                                {
                                    SuccessCommandDeckEdit();
                                }
                                , (_error) =>
                                {
                                }
                            );
                        }
                        , (e) =>
                        {
                        }
                    );
                }
                , (e) =>
                {
                    FailedCommandDeckEdit();
                }
            );
        }
    }

    //
    //装備失敗後の処理
    private void FailedCommandDeckEdit()
    {
        // Restores the loading-dialog setting and hides the indicator that CommandDeckEdit forced
        // on, then reports the failure.
        APIAgent.Instance.ShowLoadingDialog = true;
        APIAgent.Instance.ForceHideConnectingIndicator();

        UIDialogMsg.ShowDialog(string.Empty, "装備の変更に失敗しました", UIDialog.CommandType.OK);
    }

    //
    //装備成功後の処理
    private void SuccessCommandDeckEdit()
    {
        APIAgent.Instance.ShowLoadingDialog = true;
        //通信中アイコンをオフ
        APIAgent.Instance.ForceHideConnectingIndicator();

        // Clearing Dirty records that the stored deck now matches what was sent.
        masterDataManager.Instance.UserCardDeckInfo.Dirty = false;

        //戻って一覧更新
        if (BackCallback != null)
        {
            // The callback is cleared after it is invoked, so a later success cannot fire it
            // again.
            BackCallback();
            BackCallback = null;
        }

        // The OK button is hidden after a successful save.
        buttonOK.gameObject.SetActive(false);

        //装備完了を表示
        UIDialogMsg.ShowDialog(string.Empty, "装備を変更しました", UIDialog.CommandType.OK, (_v) =>
        {
        });
    }

    public void LockChanged(int _userCardId)
    {
    }
}
