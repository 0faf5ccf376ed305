/*
 * Shows a deck's detail dialog with two tabs. The type-bonus tab lays out 15 card icons and totals
 * the bonus each matching card earns from the current job avatar; the skill tab lists the deck
 * cards that carry a skill. Init picks the job and avatar, fills the header views and labels, then
 * runs DeckInit to build the icon grid and DeckRefresh to fill it, while the tab handlers rebuild
 * either view through co_ChangeTab. Both builders refill m_targetList, the widgets canvas2
 * animates, and set m_isInitialized when done. Deck category and kind live in the shared deck edit
 * data rather than in this dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogDeckDetail : UIDialog
{
    /// <summary>
    /// デッキ詳細種別
    /// </summary>
    public enum DECK_DETAIL_TYPE
    {
        /// <summary>
        /// Each value is cast to int and written to the tab and window toggles' indexValue, so this
        /// numbering selects the toggle state.
        /// </summary>
        TYPE_BONUS = 0,
        SKILL_INFO,
    }

    /// <summary>
    /// Animates the whole dialog: CanvasIn at the start of Init, FadeIn in co_ShownCanvasAnim.
    /// </summary>
    [SerializeField]
    private UICanvasWidgetBase canvas;      // アニメーション再生対象Canvas

    /// <summary>
    /// Animates whatever widgets m_targetList holds, which it receives at index 0; it is brought in
    /// or faded in only when that list is non-empty.
    /// </summary>
    [SerializeField]
    private UICanvasWidgetBase canvas2;      // アニメーション再生対象Canvas
    /// <summary>
    /// Faded out and back in around each tab switch in co_ChangeTab while the tab content is
    /// rebuilt.
    /// </summary>
    [SerializeField]
    private UICanvasWidgetBase canvas3;      // アニメーション再生対象Canvas

    [SerializeField]
    private UIViewDeckSummary m_ViewDeckSummary;

    [SerializeField]
    private UIViewMyJobSummary m_ViewMyJobSummary;
    
    [SerializeField]
    private UIViewBattleStatusSummary m_ViewBattleStatusSummary;

    [SerializeField]
    private TMPro.TextMeshPro tmAllPowerValue;

    /// <summary>
    /// Init sets it true for an attack deck and false otherwise; toggleStatusKindSkin follows the
    /// same rule.
    /// </summary>
    [SerializeField]
    private UICompositeToggle toggleHeaderKindSkin;

    [SerializeField]
    private UICompositeToggle toggleStatusKindSkin;

    /// <summary>
    /// toggleTypeTab and toggleTypeWindow take DeckDetailType as their index; co_ChangeTab sets the
    /// window one again after the content is rebuilt.
    /// </summary>
    [SerializeField]
    private UICompositeToggle toggleTypeTab;

    [SerializeField]
    private UICompositeToggle toggleTypeWindow;

    // カードアイコンを並るグリッド
    [SerializeField]
    private UIGrid gridDeck;

    /// <summary>
    /// DeckInit attaches its onIconLongPress entries to every icon's long-press callback, with the
    /// icon as the parameter; without a trigger, icons get no long-press handling.
    /// </summary>
    [SerializeField]
    private UIPageTrigger trigger;

    /// <summary>
    /// Parent of the skill list items built in CreateCardSkillList.
    /// </summary>
    [SerializeField]
    private UITable tableSkill;
    /// <summary>
    /// スクロールビュー
    /// </summary>
    [SerializeField]
    private UIScrollView scrollSkill;

    // アバター所持数
    [SerializeField]
    private UILabel labelHaveAvatarNum;
    // タイプボーナス：詳細テキスト
    [SerializeField]
    private UILabel labelTypeBonusText;
    // 物攻物防テキスト
    [SerializeField]
    private UILabel labelPhisicalBonusTitle;
    // 魔攻魔防テキスト
    [SerializeField]
    private UILabel labelMagicalBonusTitle;
    // 物攻物防テキスト
    [SerializeField]
    private UILabel labelPhisicalBonusNum;
    // 魔攻魔防テキスト
    [SerializeField]
    private UILabel labelMagicalBonusNum;
    // スキル無しテキスト
    [SerializeField]
    private GameObject Go_LabelSkillNone;

    /// <summary>
    /// DeckRefresh starts it at 15 and subtracts one for each hidden slot. For example, 5 cards and
    /// 10 empty slots with an equip limit of 8 hide slots 8 to 14, leaving 8.
    /// </summary>
    private int lastCardIndex = 0;
    /// <summary>
    /// Together with DeckKind, selects which deck getUserCardDeck returns in DeckRefresh and
    /// CreateCardSkillList.
    /// </summary>
    public uUserCardDeckSet.DECK_NUM DeckNum = uUserCardDeckSet.DECK_NUM.REGULAR_1;
    /// <summary>
    /// Selects the tab shown; the tab click handlers set it before co_ChangeTab reads it.
    /// </summary>
    public DECK_DETAIL_TYPE DeckDetailType = DECK_DETAIL_TYPE.TYPE_BONUS;
    /// <summary>
    /// Backed by statusWork.deckEditData, so other code reading that data sees the same value.
    /// Setting REGULAR or COLOSSEUM also copies that category's attack and defense deck numbers
    /// from UserCardDeckInfo into the edit data; any other value leaves those numbers unchanged.
    /// </summary>
    public uUserCardDeckSet.DECK_CATEGORY DeckCategory
    {
        get
        {
            return masterDataManager.statusWork.deckEditData.SelectingDeckCategory;
        }
        set
        {
            masterDataManager.statusWork.deckEditData.SelectingDeckCategory = value;

            if (value == uUserCardDeckSet.DECK_CATEGORY.REGULAR)
            {
                masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum
                    = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
                masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum
                    = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;
            }
            else if (value == uUserCardDeckSet.DECK_CATEGORY.COLOSSEUM)
            {
                masterDataManager.statusWork.deckEditData.SelectingAttackDeckNum
                    = masterDataManager.Instance.UserCardDeckInfo.battleTowerAttackDeckNum;
                masterDataManager.statusWork.deckEditData.SelectingDefenseDeckNum
                    = masterDataManager.Instance.UserCardDeckInfo.battleTowerDefenseDeckNum;
            }
        }
    }
    /// <summary>
    /// Attack or defense deck, stored in the shared deck edit data. It drives the labels, toggles
    /// and equip limit, and is cast to CardData.eCardKind by numeric value, so both enums must
    /// share numbering.
    /// </summary>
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

    /// <summary>
    /// カードアイコンリスト
    /// </summary>
    public List<UIPartsCardIcon> cardIconList = new List<UIPartsCardIcon>();

    /// <summary>
    /// 初期化済みフラグ
    /// </summary>
    private bool m_isInitialized = false;

    private int m_JobId;
    private int m_JobAvatarId;
    private JobData m_JobData;
	private JobAvatarData m_AvatarData;

    private bool m_isTabChange = false;

    /// <summary>
    /// Widgets handed to canvas2 for its in and fade animation: all 15 icons after DeckInit, or at
    /// most the first six skill items after CreateCardSkillList. Each builder clears it first.
    /// </summary>
    private List<UIWidget> m_targetList = new List<UIWidget>();
    /// <summary>
    /// CreateCardSkillList sets this when it finishes; co_ChangeTab clears it and polls it, because
    /// that builder is started without being awaited.
    /// </summary>
    private bool m_isCompListCreate = false;

    protected override IEnumerator Init()
    {
        // Cleared here and set again at the end of DeckRefresh; the wait loop below depends on it.
        m_isInitialized = false;


        //アニメーション関係
        canvas.CanvasIn();

        // TYPE_NORMAL reads the normal job and its avatar; every other mode reads the colosseum
        // job and its pvpAvatarId.
        if (masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_NORMAL)
        {
            m_JobId = masterDataManager.Instance.UserJob.jobId;
            m_JobAvatarId = masterDataManager.Instance.UserJob.jobAvatarId;
        }
        else
        {
            m_JobId = masterDataManager.Instance.UserJobColosseum.jobId;
            m_JobAvatarId = masterDataManager.Instance.UserJobColosseum.pvpAvatarId;
        }

        // The avatar id must resolve to data, since m_AvatarData is dereferenced later in Init and
        // in DeckRefresh.
        m_JobData = masterDataManager.Instance.GetJobData(m_JobId);
        m_AvatarData = masterDataManager.Instance.GetJobAvatarData(m_JobAvatarId);

        if (m_ViewMyJobSummary != null)
        {
            m_ViewMyJobSummary.SetJobAndAvatarId(m_JobId, m_JobAvatarId);
        }

        if (m_ViewBattleStatusSummary != null)
        {
            m_ViewBattleStatusSummary.JobId = m_JobId;
            m_ViewBattleStatusSummary.AvatarId = m_JobAvatarId;
        }

        if (toggleHeaderKindSkin != null)
        {
            toggleHeaderKindSkin.booleanValue = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
        }

        if (toggleStatusKindSkin != null)
        {
            toggleStatusKindSkin.booleanValue = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK);
        }

        if (toggleTypeTab != null)
        {
            toggleTypeTab.indexValue = (int)DeckDetailType;
        }

        if (toggleTypeWindow != null)
        {
            toggleTypeWindow.indexValue = (int)DeckDetailType;
        }

        if (labelPhisicalBonusTitle != null)
        {
            labelPhisicalBonusTitle.text = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "物攻" : "物防";
        }

        if (labelMagicalBonusTitle != null)
        {
            labelMagicalBonusTitle.text = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "魔攻" : "魔防";
        }

        //-----ビューページに反映-ここから-----------------
        //アバター所持数データ
        uJobAvatarListData eJobData = masterDataManager.Instance.GetUserJobAvatarListData(m_JobId);
        //キャラチェンジアバター（消滅／最終転職以外は除く）
        List<int> m_JobAvatarIdList = new List<int>();
        //キャラチェンジアバター
        List<JobAvatarData> m_JobAvatarDataList = masterDataManager.Instance.GetUserAvatarDataAllFromJobId(m_JobId);
        //キャラチェンジアバター（消滅／最終転職以外は除く）
        int m_JobAvatarCnt = 0;
        // Counts the job's avatars whose CharaAvatarFlg is false; that count feeds AvatarTypeBonus
        // below, and DeckRefresh repeats the same count for BonusValue.
        if ((m_JobAvatarDataList != null) && (m_JobAvatarDataList.Count > 0))
        {
            foreach (var row in m_JobAvatarDataList)
            {
                if (row.CharaAvatarFlg == false)
                {
                    m_JobAvatarCnt += 1;
                    m_JobAvatarIdList.Add(row.JobAvatarId);
                }
            }
        }
        //所持数に反映
        if (labelHaveAvatarNum != null)
        {
            // Shows the size of the user's avatar list for the job, not the filtered count
            // computed above.
            labelHaveAvatarNum.text = eJobData.jobAvatarIdList.Count.ToString();
        }

        //タイプボーナス（名称、予備欄確保）
        double m_lBonusNum = m_AvatarData.AvatarTypeBonus((CardData.eCardType)m_AvatarData.JobAvatarType, (CardData.eCardKind)DeckKind, 0, m_JobAvatarCnt);
        LogHelper.Log("dev_log @@@@@ bonus_num : " + m_lBonusNum);
        //タイプボーナス（テキスト）
        string _tempText1 = string.Empty;
        string _tempText2 = string.Empty;
        if (m_lBonusNum > 0)
        {
          _tempText1 = ((CardData.eCardType)m_AvatarData.JobAvatarType).GetAlias() + "タイプ";
          _tempText2 = (DeckKind == uUserCardDeck.DECK_KIND.ATTACK) ? "武器の攻撃力アップ" : "防具の防御力アップ";
        }
        if (labelTypeBonusText != null)
        {
          labelTypeBonusText.text =_tempText1 + _tempText2;
        }

        // DeckInit must finish before DeckRefresh, because DeckRefresh indexes all 15 entries of
        // cardIconList.
        yield return RsUtil.StartCoroutineSafe(this, DeckInit());

        DeckRefresh();

        // DeckRefresh sets the flag before it returns, so this loop does not wait after the call
        // above.
        while (m_isInitialized == false)
            yield return null;

        m_isTabChange = false;

        // canvas2 gets targets and is brought in only when the grid produced widgets, matching the
        // check in co_ShownCanvasAnim.
        if (m_targetList.Count > 0)
        {
            canvas2.AddTargetList(0, m_targetList);
            canvas2.CanvasIn();
        }
    }

    protected override void OnShown()
    {
        // The equip-deck tutorial talk runs only for the regular category and only when
        // CheckBootSubTutorial returns true; the talk's end callback reports the sub-tutorial as
        // finished.
        if (DeckCategory == uUserCardDeckSet.DECK_CATEGORY.REGULAR)
        {
            // チュートリアル：ステータス画面／クラス情報／装備
            if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.STATUS_EQUIP_DECK) == true)
            {
                // 会話の設定
                RsSingleton<TalkManager>.Instance.ResetCloseTalk();
                RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");

                RsSingleton<TalkManager>.Instance.StartTalk(
                    "TALK_SUB_STATUS_EQUIP_DECK",
                    (x) =>
                    {
                        RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.STATUS_EQUIP_DECK, () => { });
                    });
            }
        }
        // Started whether or not the tutorial ran.
        RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
    }

    private IEnumerator co_ShownCanvasAnim()
    {
        // canvas2 fades only after canvas has finished fading, and only if it has targets.
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

        if (m_targetList.Count > 0)
        {
            RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
        }
    }

    /// <summary>
    /// Destroys the grid's old icons, then creates 15 fresh ones with indexes 0 to 14 and no label,
    /// each added to cardIconList and m_targetList in slot order. Recreating them also brings back
    /// any icons DeckRefresh hid earlier.
    /// </summary>
    private IEnumerator DeckInit()
    {
        // カードアイコンをリセットして再生成
        foreach (Transform _child in gridDeck.GetChildList())
        {
            GameObject.Destroy(_child.gameObject);
        }
        cardIconList.Clear();
        m_targetList.Clear();

        for (int _count = 0; _count < 15; _count++)
        {
            UIPartsCardIcon _icon = RsGUIManager.CreateUI<UIPartsCardIcon>("UIPartsCardIcon", gridDeck.gameObject);
            _icon.Index = _count;
            _icon.IsLabel = false;

            cardIconList.Add(_icon);
            m_targetList.Add(_icon.GetComponent<UIWidget>());

            if(trigger)
            {
                foreach (var onIconLongPress in trigger.onIconLongPress)
                {
                    // Each entry becomes a new EventDelegate bound to the same target and method
                    // with this icon as its argument, so the handler receives the icon that was
                    // pressed.
                    EventDelegate.Add(
                        _icon.Button.CallbackOnLongPress,
                        new EventDelegate(onIconLongPress.target, onIconLongPress.methodName, _icon)
                    );
                }
            }
        }

        gridDeck.Reposition();

        yield return null;
    }

    /// <summary>
    /// Fills the 15 icons from the selected deck and marks cards whose type matches the avatar's
    /// type and whose kind matches the deck kind with their bonus. It writes the physical and magic
    /// totals to the labels and ends by setting m_isInitialized.
    /// </summary>
    private void DeckRefresh()
    {
        uUserCardDeck _deck = null;

        CardData.eCardType eJobAvatarType = (CardData.eCardType) m_AvatarData.JobAvatarType;
        CardData.eCardKind eCardKind = (CardData.eCardKind)DeckKind;


        _deck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(DeckNum, DeckKind);
        m_ViewDeckSummary.SetDeckData(_deck);

        lastCardIndex = 15;

        // Moves nulls toward the end while keeping the list length: Remove drops the first null
        // and Add appends one. For example, [A, null, B] becomes [A, B, null] at count 1. This
        // edits the cards list of the deck object returned above.
        for (int count = 0; count < _deck.cards.Count; count++)
        {
            if (_deck.cards[count] == null)
            {
                _deck.cards.Remove(_deck.cards[count]);
                _deck.cards.Add(null);
            }
        }

        uJobListData eJobData = masterDataManager.Instance.GetUserJobData(m_JobId);
        JobAvatarData eAvatarData = masterDataManager.Instance.GetJobAvatarData(m_JobAvatarId);

        //コネクト ユーザー/キャラチェンジアバター
        List<JobAvatarData> m_lPVP = masterDataManager.Instance.GetUserAvatarDataAllFromJobId(m_JobId);

        //キャラチェンジアバター数
        int m_lAvaterNum = 0;

        //N:ユーザーデータ値0以上
        if ((m_lPVP != null) && (m_lPVP.Count > 0))
        {
            foreach (var row in m_lPVP)
            {
                if (row.CharaAvatarFlg == false)
                {
                    //キャラチェンジアバター数
                    m_lAvaterNum += 1;
                }
            }
        }

        int totalPhysical = 0;
        int totalMagic = 0;
        int totalPower = 0;
        // Walks 15 slots, matching the icons created in DeckInit.
        for (int count = 0; count < 15; count++)
        {
            uUserCard _card;
            CardData _cardData;
            int _userCardId;
            UIPartsCardIcon cardIcon = cardIconList[count];

            // Slots past the end of the card list are only reset, never hidden.
            if (_deck == null || count >= _deck.cards.Count)
            {
                cardIcon.ResetParamSmall();
                continue;
            }

            // An empty slot gets UserCardId 0, which OnLongPress_Icon ignores. Empty slots at or
            // beyond the player's weapon or armor equip count are hidden; for example, on an
            // attack deck with weaponEquipNum 8, empty slots 8 to 14 are hidden and empty slots
            // below 8 stay visible as blanks.
            if (_deck.cards[count] == null)
            {
                cardIcon.UserCardId = 0;
                cardIcon.ResetParamSmall();

                // アバターが所持する武器枠
                int equipNum = 0;
                if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK)
                {
                    equipNum = masterDataManager.Instance.UserStatus.playerInfo.weaponEquipNum;
                }
                else
                {
                    equipNum = masterDataManager.Instance.UserStatus.playerInfo.armorEquipNum;
                }

                if (count >= equipNum)
                {
                    cardIconList[count].gameObject.SetActive(false);
                    lastCardIndex--;
                }
                continue;
            }

            _userCardId = _deck.cards[count].userCardId;
            cardIcon.UserCardId = _userCardId;

            bool isMain = false;
            uUserCard _uUserCard = masterDataManager.Instance.GetUserCard(cardIcon.UserCardId);
            if (_uUserCard != null)
            {
                isMain = _uUserCard.IsLeader;
            }
            // The main marker comes from the user card's IsLeader; a user card that is not found
            // leaves it false.
            cardIcon.IsMainIcon = isMain;

            _cardData = masterDataManager.Instance.GetCardData(_deck.cards[count].cardId);

            // Only cards of the avatar's type and of the deck's kind earn a bonus; all other cards
            // are unmarked with an empty string.
            if (_cardData.CardTypeId == eJobAvatarType && _cardData.CardKindId == eCardKind)
            {
                _card = masterDataManager.Instance.GetUserCard(_userCardId);

                int nAddPower = 0;
                int nAddPhysical = 0;
                int nAddMagic = 0;

                // Physical and magic bonuses are computed separately from the card's values, using
                // the job level, avatar type, card kind and the avatar count above. Their sum is
                // shown on the icon through GetSign.
                nAddPhysical += eAvatarData.BonusValue(_card.physicalValue, eJobData.level, eJobAvatarType, eCardKind, m_lAvaterNum);
                nAddMagic += eAvatarData.BonusValue(_card.magicValue, eJobData.level, eJobAvatarType, eCardKind, m_lAvaterNum);
                nAddPower += nAddPhysical + nAddMagic;

                cardIcon.SetSelectedSp(true, GetSign(nAddPower));

                totalPower += nAddPower;
                totalPhysical += nAddPhysical;
                totalMagic += nAddMagic;
            }
            else
            {
                cardIcon.SetSelectedSp(false, string.Empty);
            }
        }

        if (labelPhisicalBonusNum != null)
        {
          // Group-separated with a leading plus; for example, 12345 shows as +12,345 under a
          // culture that groups with commas.
          labelPhisicalBonusNum.text = string.Format("+{0:#,0}", totalPhysical);
        }

        if (labelMagicalBonusNum != null)
        {
          labelMagicalBonusNum.text = string.Format("+{0:#,0}", totalMagic);
        }

        // Repositions the grid after slots may have been hidden above.
        gridDeck.Reposition();

        m_isInitialized = true;
    }

    /// <summary>
    /// ブーストプラス編集
    /// </summary>
    /// <param name="Num">ブースト値</param>
    /// <returns>編集済みブースト</returns>
    private string GetSign(int Num)
    {
        
        // ブーストがプラスだったときはその前に+の記号をつける
        //ブースト値プラス
        if (Num > 0) 
        {
            return "[00ffff]+" + Num.ToString();
        }

        // ブーストがマイナスだったときはその前に-の記号をつける
        //ブースト値マイナス
        if (Num < 0)
        {
            return "[ff0000]" + Num.ToString();
        }

        // プラスマイナスがついていないブーストだったとき
        return "[d2d2d2]±" + Num.ToString();
    }

    /// <summary>
    /// Rebuilds the skill tab in order: it clears the old items, waits a frame, and creates one
    /// item for each of the first 15 slots whose card has a cardSkillId above 0. It then
    /// repositions the table, toggles the no-skill label, resets the scroll and sets both
    /// completion flags.
    /// </summary>
    private IEnumerator CreateCardSkillList()
    {
        LogHelper.Log("dev_log @@@@@ ListCount : " + tableSkill.GetChildList().Count);

        foreach (var _child in tableSkill.GetChildList())
        {
            // Reparenting first removes each item from tableSkill at once, since Unity's Destroy
            // takes effect only at the end of the frame; the later Reposition and child count then
            // skip the old items.
            _child.parent = this.gameObject.transform;
            GameObject.Destroy(_child.gameObject);
        }
        m_targetList.Clear();
        yield return null;

        LogHelper.Log("dev_log @@@@@ ListCount : " + tableSkill.GetChildList().Count);

        //攻撃カード情報の再生成
        uUserCardDeck _deck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(DeckNum, DeckKind);

        // Same null compaction as in DeckRefresh, so items follow the deck's card order with empty
        // slots moved back.
        for(int i = 0; i < _deck.cards.Count; i++)
        {
            if (_deck.cards[i] == null)
            {
                _deck.cards.Remove(_deck.cards[i]);
                _deck.cards.Add(null);
            }
        }

        int _count = 0;
        for (int i = 0; i < 15; i++)
        {
            if (_deck != null && i < _deck.cards.Count && _deck.cards[i] != null && _deck.cards[i].cardSkillId > 0)
            {
                var _item = RsGUIManager.CreateUI<UIPartsCardSkillListItem>("UIPartsCardSkillListItem", tableSkill.gameObject);
                _item.UserCardId = _deck.cards[i].userCardId;

                // canvas2 animates only the first six items; later ones are created but not added.
                // For example, 8 skill cards give 8 items and 6 targets.
                if (_count < 6)
                {
                    m_targetList.Add(_item.GetComponent<UIWidget>());
                }

                _count += 1;
            }
        }

        yield return null;

        tableSkill.Reposition();
        if (Go_LabelSkillNone != null)
        {
            // The first item is always added to m_targetList, so the list is empty only when no
            // item was created; the no-skill label therefore shows only for a deck without skill
            // cards.
            if (m_targetList.Count > 0)
            {
                Go_LabelSkillNone.SetActive(false);
            }
            else
            {
                Go_LabelSkillNone.SetActive(true);
            }
        }
        scrollSkill.ResetPosition();

        m_isInitialized = true;
        m_isCompListCreate = true;
    }

    /// <summary>
    /// Reached through the trigger delegates wired in DeckInit; empty slots carry UserCardId 0 and
    /// are ignored.
    /// </summary>
    private void OnLongPress_Icon(UIPartsCardIcon icon)
    {
        if (icon == null)
        {
            return;
        }
        if (icon.UserCardId == 0)
        {
            return;
        }

        LogHelper.Log("OnLongPress_Icon userCardId=" + icon.UserCardId);

        // Stored in the shared smith work before the card detail dialog is requested, so the id is
        // already set when that dialog opens.
        masterDataManager.smithWork.CurrentUserCardId = icon.UserCardId;

        RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", true);
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    void OnClick_TypeBonusHelp()
    {
        // Opens the help image dialog with the single image path below and touch type CIRCLE.
        var dialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true);
        var imagePathList = new List<string>()
        {
            "Images/Help/ST_Status_22"
        };
        bool isFinish = false;
        dialog.Boot(() => { isFinish = true; }, imagePathList, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
    }

    void OnClick_SkillLevelHelp()
    {
        // Same as OnClick_TypeBonusHelp, but with the skill-level help image.
        var dialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true);
        var imagePathList = new List<string>()
        {
            "Images/Help/ST_Status_21"
        };
        bool isFinish = false;
        dialog.Boot(() => { isFinish = true; }, imagePathList, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
    }

    /// <summary>
    /// The tab handlers update the tab toggle at once, then co_ChangeTab swaps the window content.
    /// </summary>
    void OnClick_ChangeTabSkill()
    {
        DeckDetailType = DECK_DETAIL_TYPE.SKILL_INFO;
        if (toggleTypeTab != null)
        {
            toggleTypeTab.indexValue = (int)DeckDetailType;
        }
        OnChangeTab();
    }
    void OnClick_ChangeTabType()
    {
        DeckDetailType = DECK_DETAIL_TYPE.TYPE_BONUS;
        if (toggleTypeTab != null)
        {
            toggleTypeTab.indexValue = (int)DeckDetailType;
        }
        OnChangeTab();
    }

    void OnChangeTab()
    {
        RsUtil.StartCoroutineSafe(this, co_ChangeTab());
    }

    /// <summary>
    /// Fades canvas3 out, waits two frames, rebuilds the content of the chosen tab and points
    /// canvas2 at the new m_targetList. It then brings canvas3 back in and fades it in, animating
    /// canvas2 only when there are targets.
    /// </summary>
    IEnumerator co_ChangeTab()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas3.FadeOut());
        canvas3.CanvasOut();
        yield return null;

        yield return null;

        if (toggleTypeWindow != null)
        {
            toggleTypeWindow.indexValue = (int)DeckDetailType;
        }

        if (DeckDetailType == DECK_DETAIL_TYPE.SKILL_INFO)
        {
            m_isCompListCreate = false;
            RsUtil.StartCoroutineSafe(this, CreateCardSkillList());
            // CreateCardSkillList runs as its own coroutine, so the flag is polled until it
            // finishes.
            while (m_isCompListCreate == false)
                yield return null;
        }
        else if (DeckDetailType == DECK_DETAIL_TYPE.TYPE_BONUS)
        {
            // カードアイコンをリセットして再生成
            yield return RsUtil.StartCoroutineSafe(this, DeckInit());
            DeckRefresh();
        }

        yield return null;

        // Cleared before adding, so canvas2 does not keep the previous tab's widgets, which the
        // rebuild destroyed.
        canvas2.ClearTargetList();
        if (m_targetList.Count > 0)
        {
            canvas2.AddTargetList(0, m_targetList);
        }

        canvas3.CanvasIn();
        yield return null;
        if (toggleTypeWindow != null)
        {
            // The window toggle is activated and set again after canvas3 comes back in.
            toggleTypeWindow.gameObject.SetActive(true);
            toggleTypeWindow.indexValue = (int)DeckDetailType;
        }

        if (m_targetList.Count > 0)
        {
            canvas2.CanvasIn();
        }

        yield return RsUtil.StartCoroutineSafe(this, canvas3.FadeIn());

        if (m_targetList.Count > 0)
        {
            RsUtil.StartCoroutineSafe(this, canvas2.FadeIn());
        }
    }
}
