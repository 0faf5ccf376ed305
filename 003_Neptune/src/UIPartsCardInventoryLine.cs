/*
 * Fills one row of card icons in a card inventory or deck-edit screen. Initialize builds the icons
 * once under the grid and wires page-trigger click and long-press handlers to each. SetCards has
 * to run Initialize before its coroutine reads m_list by index. The coroutine then sets each slot
 * from the user card list, marking cards active, selected, equipped or maxed by
 * masterDataManager's current process type and card kind, and finally passes each icon to
 * IconSingle for deck-edit marks. StatusFlgChanged, IconRefresh and the selection setters later
 * adjust the same icons in place without rebuilding them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIPartsCardInventoryLine : MonoBehaviour
{
	/// <summary>カード在庫を保持しているダイアログ(より上位の概念)</summary>
	[SerializeField] private UIDialogCommonCardInventory	ParentInventory;
	/// <summary>カード在庫を保持しているダイアログ(より上位の概念、デッキ編成画面用)</summary>
	[SerializeField] private UIPartsDeckEdit	ParentInventory2;

	[SerializeField] public UIGrid				grid;
	[SerializeField] private UnityEngine.Object					iconprefab;

	/// <summary>
	/// Icons per row, counting the remove-icon slot when IsRemoveIcon is set; see ItemPerPageNum.
	/// </summary>
	public int ItemPerPage = 5;

	/// <summary>
	/// Built by Initialize and set to null in OnDestroy. SetSelectIcons, SetSelectFrame,
	/// StatusFlgChanged and IconRefresh loop over it without a null check, so they rely on SetCards
	/// having built it.
	/// </summary>
	[NonSerialized] public List<UIPartsCardIcon> m_list;

	public List<EventDelegate> OnValueChanged = new List<EventDelegate>();

	/// <summary>
	/// Created by Initialize only when IsRemoveIcon is true.
	/// </summary>
	public UIPartsDeckRemove	deckRemoveIcon;
	public bool					IsRemoveIcon;

	/// <summary>
	/// Read by IconSingle in ALL edit mode. SetActivateIcons changes it, and the change shows only
	/// on the next IconSingle pass.
	/// </summary>
	public bool					IsPossibleSelect = true;

	private bool changed;

	public enum InventoryScene
	{
		None = 0,

		SmithLimitBreak = 1,
	}

    private void Awake()
	{
	}

    /// <summary>
    /// Number of card icons actually built and filled. With IsRemoveIcon one slot goes to the
    /// remove icon, so an ItemPerPage of 5 gives 4 card icons.
    /// </summary>
    private int ItemPerPageNum
    {
        get
        {
            if( IsRemoveIcon)
            {
                return ItemPerPage -1;
            }
            return ItemPerPage;
        }
    }

	/// <summary>
	/// Does its work only while m_list is null, so repeated SetCards calls reuse the same icons.
	/// Changing ItemPerPage or IsRemoveIcon afterwards does not resize the row.
	/// </summary>
	private void Initialize()
	{
		if( null == m_list)
		{
			// The remove icon is created before any card icon, so it is the first child added to
			// the grid.
			if( IsRemoveIcon)
			{
				LogHelper.Log("dev_log ======== deckRemoveIcon CREATE");
                this.deckRemoveIcon = RsGUIManager.CreateUI<UIPartsDeckRemove>("UIPartsDeckRemove", grid.gameObject, true);
				this.deckRemoveIcon.name = "removeIcon";
			}

			// Optional component on the same object; when it is absent the icons get no click or
			// long-press handlers here.
			UIPageTrigger pageTrigger = GetComponent<UIPageTrigger>();

			m_list = new List<UIPartsCardIcon>();
			for( int i = 0; i < ItemPerPageNum; i++)
			{
                UIPartsCardIcon icon = RsGUIManager.CreateUI<UIPartsCardIcon>("UIPartsCardIcon", grid.gameObject, true);
				icon.gameObject.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);

				icon.name = string.Format("UIPartsCardIcon[{0}]", i);
				m_list.Add( icon);

				//テキストサイズの調整
				icon.RefleshIcon();

                
                if (pageTrigger)
                {
                    foreach (var onIconClick in pageTrigger.onIconClick)
                    {
                        // Each handler is a new EventDelegate on the trigger's target and method,
                        // with the icon as its argument, so the receiver learns which icon was
                        // tapped.
                        EventDelegate.Add(icon.Button.CallbackOnClick, new EventDelegate(onIconClick.target, onIconClick.methodName, icon));
                    }

                    foreach (var onIconLongPress in pageTrigger.onIconLongPress)
                    {
                        EventDelegate.Add(icon.Button.CallbackOnLongPress, new EventDelegate(onIconLongPress.target, onIconLongPress.methodName, icon));
                    }

                }
			}

			// Lays out the children once all of them have been added.
			grid.Reposition();
		}
	}

	/// <summary>
	/// Blanks every built icon and turns off its button tween; does nothing before Initialize.
	/// </summary>
	public void ResetCards()
	{
		if( null != m_list)
		{						
			foreach( UIPartsCardIcon icon in m_list)
			{
				icon.ResetParam();
				icon.RefleshIcon();

				UISupporter.SetEnableButtonTween(icon.Button, false);
			}
		}
	}

    /// <summary>
    /// Initialize must come first because the coroutine indexes m_list from 0 to ItemPerPageNum-1.
    /// The coroutine is started on masterDataManager.Instance rather than on this component.
    /// </summary>
    public void SetCards(List<uUserCard> userCardList)
    {
        Initialize();
        RsUtil.StartCoroutineSafe(masterDataManager.Instance, SetCardsCoroutine(userCardList));
	}

    private IEnumerator SetCardsCoroutine(List<uUserCard> userCardList)
    {
		// Deck used to flag equipped cards: the deck being edited in DeckEdit, otherwise the
		// current attack or defense deck, chosen by card kind.
		uUserCardDeck equipedDeck = null;

        if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.DeckEdit)
        {
            equipedDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(masterDataManager.statusWork.deckEditData.SelectingDeckNum, masterDataManager.statusWork.deckEditData.SelectingDeckKind);
        }
        else if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
        {
			equipedDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck( masterDataManager.Instance.UserCardDeckInfo.attackDeckNum, uUserCardDeck.DECK_KIND.ATTACK);
        }
		else
		{
			equipedDeck = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck( masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum, uUserCardDeck.DECK_KIND.DEFENSE);
		}


		for (int i = 0; i < ItemPerPageNum; ++i)
		{
            UIPartsCardIcon icon = m_list[i];


			// Slots past the end of the list are hidden, and all slots are hidden when the list is
			// null; for example, 3 cards in a 5-slot row leave slots 3 and 4 inactive.
			if( null == userCardList || i >= userCardList.Count)
			{
                icon.gameObject.SetActive(false);
                continue;
            }
			icon.gameObject.SetActive(true);
			UISupporter.SetEnableButtonTween(icon.Button, true);

			if( masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
			{
				icon.iconType = (SelectedSortType)masterDataManager.attackCardSortTargetSort;
			}
			else
			{
				icon.iconType = (SelectedSortType)masterDataManager.defenseCardSortTargetSort;
			}

			icon.UserCardId = userCardList[i].userCardId;
			icon.name = "card" + i + "(" + icon.UserCardId + ")";
			icon.FrameSelected = false;
			icon.Actived = true;

			bool _isLeader = false;
			_isLeader = userCardList[i].IsLeader;
			icon.IsMainIcon = _isLeader;

			// On enhance screens a skill card is disabled only when both level and skill level are
			// at max, and is only marked when one of them is. A card without a skill is disabled
			// once its level reaches MaxLevel.
			if( masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.SkillEnhance || masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Enhance)
			{
				CardData enHanceCardData = masterDataManager.Instance.GetCardData( userCardList[i].cardId);

				icon.Actived = true;

				if(enHanceCardData.CardSkillId > 0)
				{
					if( userCardList[i].cardSkillLevel >= CardData.LastSkillLevel && userCardList[i].level >= enHanceCardData.MaxLevel)
					{
						icon.Actived = false;
						icon.SetLvSkillLvMax();
					}
					else if( userCardList[i].level >= enHanceCardData.MaxLevel)
					{
						icon.SetLvMax();
					}
					else if( userCardList[i].cardSkillLevel >= CardData.LastSkillLevel)
					{
						icon.SetSkillLvMax();
					}
				}
				else if( userCardList[i].level >= enHanceCardData.MaxLevel)
				{
					icon.Actived = false;
					icon.SetLvMax();
				}
			}
			else if( masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak)
			{
				CardData limitCardData = masterDataManager.Instance.GetCardData( userCardList[i].cardId);

				// SpecialEvolutionFlgがtrueの進化不可能カードはレアに限らず強化不可
				if( icon.SpecialEvolutionFlg)
				{
					icon.Actived = false;
				}
				else if( limitCardData.EvolutionStep == limitCardData.LastEvolutionStep)
				{
					icon.IsLastEvolutionStep = true;
					icon.Actived = !limitCardData.KiraFlg;
					icon.SetLimitMax();
				}
				else
				{
					icon.Actived = true;
				}
			}
			else if( masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreakMaterial)
			{
				CardData limitCardData = masterDataManager.Instance.GetCardData( userCardList[i].cardId);

				if( 0 != icon.StatusFlg)
				{
					icon.Actived = false;
				}

				if( masterDataManager.smithWork.SelectedUserCardIdList.Count > 0 && masterDataManager.smithWork.SelectedUserCardIdList.Contains(icon.UserCardId) == true)
				{
					icon.FrameSelected = true;
				}

				uUserCard _baseCard = masterDataManager.smithWork.CurrentUserCardData;
				CardData _baseCardData = masterDataManager.Instance.GetCardData( _baseCard.cardId);

				//進化最終ステップで煌でないのは選択不可
				if( (_baseCardData.EvolutionStep == _baseCardData.LastEvolutionStep) && (!limitCardData.KiraFlg) )
				{
					icon.Actived = false;
				}

				icon.IsLastEvolutionStep = false;
			}
			else if( masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Decomposition)
			{
				if( 0 != icon.StatusFlg)
				{
					icon.Actived = false;
				}

				if( icon.SpecialEvolutionFlg)
				{
					icon.Actived = false;
				}

				if(RsSingleton<SmithWork>.Instance.IsRareUnder1)
				{
					if( (userCardList[i].statusFlgs == 0) && masterDataManager.smithWork.SelectedUserCardIdList.Contains(icon.UserCardId) == true)
					{
						icon.FrameSelected = true;
					}
				}
				else
				{
					if( masterDataManager.smithWork.SelectedUserCardIdList.Contains(icon.UserCardId) == true)
					{
						icon.FrameSelected = true;
					}
				}
			}


			// Decomposition takes the equipped mark from the card itself. Other screens check
			// membership in equipedDeck and leave the mark untouched when no deck was found.
			if(masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Decomposition)
			{
				icon.SetWorkDeckEquipedOnly(userCardList[i].isEquip);
			}
			else if( null != equipedDeck)
			{
				if( equipedDeck.userCardIdList.Contains(icon.UserCardId))
				{
					icon.SetWorkDeckEquipedOnly(true);
				}
				else
				{
					icon.SetWorkDeckEquipedOnly(false);
				}
			}


			icon.SetProtected(userCardList[i].statusFlgs.HasFlag(uUserCard.eStatusFlgs.favo));

			// Outside Decomposition the frame follows the parent's current card, overwriting any
			// earlier framing; if both parents are set, ParentInventory2 decides.
			if (icon.UserCardId > 0 && masterDataManager.Instance.CurrentCardInventoryType != masterDataManager.ProcessType.Decomposition)
			{
				if( null != ParentInventory)
				{
					icon.FrameSelected = (icon.UserCardId == ParentInventory.CurrentUserCardId);
				}

				if( null != ParentInventory2)
				{
					icon.FrameSelected = (icon.UserCardId == ParentInventory2.CurrentUserCardId);
				}
			}

			// Deck-edit marks are applied last so they override the settings above.
			IconSingle(icon);
		}
        yield break;
    }

	/// <summary>
	/// Only icons whose frame differs from _flag are visited. A null _userCardIdList switches every
	/// icon to _flag, while a list limits the change to those IDs. FindAll returns a separate list,
	/// so setting FrameSelected does not disturb the loop.
	/// </summary>
	public void SetSelectIcons(bool _flag,List<int> _userCardIdList = null)
	{
        foreach (UIPartsCardIcon icon in this.m_list.FindAll(x => x.FrameSelected != _flag))
		{
            if (!icon) continue;
			if(_userCardIdList == null || _userCardIdList.Contains(icon.UserCardId))
				icon.FrameSelected = _flag;
		}
	}

	/// <summary>
	/// Unlike SetSelectIcons, every icon is set: listed IDs get _flag and all others get the
	/// opposite. A null list gives every icon !_flag.
	/// </summary>
	public void SetSelectFrame(bool _flag,List<int> _userCardIdList = null)
	{
		foreach( UIPartsCardIcon icon in m_list)
		{
			if( null == icon)
			{
				continue;
			}

			if(_userCardIdList != null && _userCardIdList.Contains(icon.UserCardId)){
				icon.FrameSelected = _flag;
			} else {
				icon.FrameSelected = !_flag;
			}
		}
	}

	/// <summary>
	/// Re-reads the user card behind each visible icon so lock, leader and favourite marks follow
	/// changes made elsewhere. Icons whose card is no longer found are skipped.
	/// </summary>
	public void StatusFlgChanged()
	{
		foreach( UIPartsCardIcon icon in m_list)
		{
			if( null == icon)
			{
				continue;
			}

			if( !icon.gameObject.activeSelf)
			{
				continue;
			}

            uUserCard userCard = masterDataManager.Instance.GetUserCard(icon.UserCardId);
			if( null == userCard)
			{
				continue;
			}

            icon.StatusFlg              = (int)userCard.statusFlgs;
            icon.IsMainIcon             = userCard.IsLeader;

			icon.SetProtected(userCard.statusFlgs.HasFlag(uUserCard.eStatusFlgs.favo));

			// Only material and decomposition screens change selectability here: a flagged or
			// special-evolution card is disabled and deselected, and an unflagged one is
			// re-enabled. Other process types keep their Actived value.
			if( 0 != icon.StatusFlg || icon.SpecialEvolutionFlg)
			{
				switch (masterDataManager.Instance.CurrentCardInventoryType)
				{
					case masterDataManager.ProcessType.LimitBreakMaterial:
					case masterDataManager.ProcessType.Decomposition:
						icon.Actived = false;
						icon.FrameSelected = false;
						break;
				}

			}
			else
			{
				switch (masterDataManager.Instance.CurrentCardInventoryType)
				{
					case masterDataManager.ProcessType.LimitBreakMaterial:
					case masterDataManager.ProcessType.Decomposition:
						icon.Actived = true;
						break;
				}
			}
		}
	}

	/// <summary>
	/// Clears every button callback, including those added from UIPageTrigger, after releasing icon
	/// resources. Nulling m_list means a later Initialize would build a fresh row.
	/// </summary>
	private void OnDestroy()
	{
		if( null != m_list)
		{
			foreach( UIPartsCardIcon icon in m_list)
			{
				icon.DestroyResources();

				// 確実に消す
				icon.Button.CallbackOnClick.Clear();
				icon.Button.CallbackOnLongPress.Clear();
				icon.Button.CallbackOnPress.Clear();
			}
		}

		m_list = null;
	}

	public void Show()
	{
		GetComponent<UIWidget>().alpha = 1.0f;
	}

	/// <summary>
	/// Sets alpha to one 8-bit step above zero instead of zero; Show restores full opacity.
	/// </summary>
	public void Hide()
	{
		GetComponent<UIWidget>().alpha = 1.0f / 255.0f;
	}

	/// <summary>
	/// Returns at once when ParentInventory2 is not set or the icon is hidden, so only the
	/// deck-edit screen gets these marks.
	/// </summary>
	private void IconSingle(UIPartsCardIcon icon)
	{
		// -------------------------------------------------------------
		// 独自の装飾を行う
		// -------------------------------------------------------------
		UIPartsDeckEdit iv = ParentInventory2;

		if (null == iv)
		{
			return;
		}

		if (icon.gameObject.activeSelf == false)
		{
			return;
		}
		CardData card = masterDataManager.Instance.GetCardData(icon.CardId);

        // In SINGLE edit the frame is on exactly when the icon is the parent's current card.
        if (masterDataManager.statusWork.deckEditData.EditType == DeckEditData.Type.SINGLE)
		{
			// 現在IDと等しいときのみアクティベート
            if (iv.CurrentUserCardId == icon.UserCardId)
            {
				if( false == icon.FrameSelected)
				{
					icon.FrameSelected = true;
                }
            }
            else
            {
				if( true == icon.FrameSelected)
				{
					icon.FrameSelected = false;
                }
            }
        }

		// Leader and favourite marks are refreshed from the stored user card, and are skipped when
		// that card is not found.
		if (iv.WorkDeck != null)
		{
            bool contains = iv.WorkDeck.Contains(icon.UserCardId);

			bool isMainIcon = false;
            uUserCard userCard = masterDataManager.Instance.GetUserCard(icon.UserCardId);
			if (userCard != null)
			{
				isMainIcon = userCard.IsLeader;
			}
			icon.IsMainIcon = isMainIcon;

			if (userCard != null)
			{
				icon.SetProtected(userCard.statusFlgs.HasFlag(uUserCard.eStatusFlgs.favo));
			}

            if (masterDataManager.statusWork.deckEditData.EditType == DeckEditData.Type.ALL)
			{
                icon.SetWorkDeckSelectEquiped(false);
                
					icon.SetWorkDeckEquiped(false);

					{
					// Cost shortage applies only to cards not already in the work deck that CanAdd
					// rejects.
					bool cost = (contains == false && iv.WorkDeck.CanAdd(icon.UserCardId) == false);

					icon.SetCostShortage(cost);


					bool deckFind = false;
					// Scans deck slots, skipping IDs of zero or less. A match at slot index i
					// records DeckCardIdx = i + 1, so a card in the third slot (i = 2) shows 3.
					for (int i = 0; i < iv.WorkDeck.userCardIdList.Count; ++i)
					{
						if( iv.WorkDeck.userCardIdList[i] > 0)
						{
							if (icon.UserCardId == iv.WorkDeck.userCardIdList[i])
							{
								icon.DeckCardIdx = i + 1;

								icon.ActivedOnly = false;
								icon.FrameSelected = true;

								deckFind = true;
							}
							else if (this.IsPossibleSelect && !icon.FrameSelected)
							{
								icon.DeckCardIdx = -1;

								icon.ActivedOnly = !cost;
							}
							else
							{
								icon.ActivedOnly = false;
							}
						}

						if( !icon.FrameSelected)
						{
							icon.DeckCardIdx = -1;
						}
					}

					// A card not found in the deck ends with no index, no frame and ActivedOnly
					// true, whatever the loop set.
					if( !deckFind)
					{
						icon.DeckCardIdx = -1;
						icon.FrameSelected = false;
						icon.ActivedOnly = true;
					}
				}
            }
            else if (masterDataManager.statusWork.deckEditData.EditType == DeckEditData.Type.SINGLE)
            {
                // The card the single slot held by default gets the select-equipped mark. Any
                // other card is checked for cost as if it were swapped in for that card.
                if (iv.defaultSingleTargetUserCardId == icon.UserCardId)
                {
                    icon.SetWorkDeckSelectEquiped(true);
                }
                else
                {
                    icon.SetWorkDeckSelectEquiped(false);

                    bool cost = (contains == false && iv.WorkDeck.CanAddIfExchange(iv.defaultSingleTargetUserCardId, icon.UserCardId) == false);

                    icon.SetCostShortage(cost);

                    icon.SetWorkDeckEquiped(contains);
                }

				// SINGLE mode never shows a slot number.
				icon.DeckCardIdx = -1;
            }
		}

		// Same sort-type choice as in SetCardsCoroutine, so IconRefresh also updates it.
		if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
		{
			icon.iconType = (SelectedSortType)masterDataManager.attackCardSortTargetSort;
		}
		else
		{
			icon.iconType = (SelectedSortType)masterDataManager.defenseCardSortTargetSort;
		}
	}

	/// <summary>
	/// Reapplies IconSingle to every icon without reloading card data, for example after the work
	/// deck changes; m_list must already be built.
	/// </summary>
	public void IconRefresh()
	{
		LogHelper.Log(">@>@>@>@> IconRefresh - currentEquipPage : " + masterDataManager.statusWork.currentEquipPage);
		LogHelper.Log(">@>@>@>@> IconRefresh - EditType : " + masterDataManager.statusWork.deckEditData.EditType);
		foreach( UIPartsCardIcon icon in m_list)
		{
			IconSingle(icon);
		}
	}


	/// <summary>
	/// Only stores the flag; IconRefresh makes it visible.
	/// </summary>
	public void SetActivateIcons(bool _flag)
	{
		IsPossibleSelect = _flag;
	}
}
