/*
 * Shows the currently equipped deck of whichever kind, attack or defence, the deck edit status has
 * selected, as a summary plus up to 15 card icons. It also offers buttons to open the auto-equip
 * dialog or the deck screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIDialogDeckEquipNow : UIDialog {
	[SerializeField] UIViewDeckSummary deckSummary;
    [SerializeField] UICompositeToggle toggleKind;
	uUserCardDeck targetDeckData = null;

    [SerializeField] UITable tableCards;

    protected override IEnumerator Init() {
		uUserCardDeckSet.DECK_NUM attack_deck = masterDataManager.Instance.UserCardDeckInfo.attackDeckNum;
		uUserCardDeckSet.DECK_NUM defense_deck = masterDataManager.Instance.UserCardDeckInfo.defenseDeckNum;

		if(masterDataManager.statusWork.deckEditData.SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK ){
			targetDeckData = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(attack_deck, uUserCardDeck.DECK_KIND.ATTACK);
			deckSummary.SetDeckData(targetDeckData);
            toggleKind.booleanValue = true;
		} else {
			targetDeckData = masterDataManager.Instance.UserCardDeckInfo.getUserCardDeck(defense_deck , uUserCardDeck.DECK_KIND.DEFENSE);
			deckSummary.SetDeckData(targetDeckData);
			toggleKind.booleanValue = false;
		}

		// NULL要素を除外
		for (int i = 0; i < targetDeckData.cards.Count; i++) {
			if (targetDeckData.cards [i] == null) {
				targetDeckData.cards.Remove (targetDeckData.cards [i]);
                targetDeckData.cards.Add(null);
			}
		}

		//カードスロットの描画
		for (int i = 0; i < 15; i++) {
			if (targetDeckData != null && i < targetDeckData.cards.Count && targetDeckData.cards [i] != null) {
				var icon = RsGUIManager.CreateUI<UIPartsCardIcon>("UIPartsCardIcon", tableCards.gameObject);
				icon.UserCardId = targetDeckData.cards [i].userCardId;
				icon.gameObject.transform.localScale = new Vector3 (0.93f, 0.93f, 0.93f);
			}
		}

        // Asks the table to lay out the newly added icons.
        tableCards.repositionNow = true;
        yield break;
    }

	void OnClick_ChangeAutoDeck(){
		RsGUIManager.ReqDialog("UIDialogAutoEquipment");
	}
    void OnClick_ChangeDeck() {
        // Opens the deck screen in the REGULAR category through its init callback.
        Action<UIScreenDeckTop> procInit= (screen)=>{
			screen.DeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
		};
		RsGUIManager.ReqScreen<UIScreenDeckTop>("UIScreenDeckTop", _callBackT: procInit);
    }
}
