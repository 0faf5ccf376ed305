/*
 * Shows one ability deck's status card, whose refresh runs entirely when abilityType is assigned.
 * DeckKind must be set before that assignment because the setter reads it.
 */
using UnityEngine;

public class UIPartsMatStatus : MonoBehaviour
{
	public UIButtonTween ButtonChangeName;
	[SerializeField]	UICompositeToggle		toggleEquipNow	= null;
	public UICompositeToggle	toggleSwitchBg;
	public UITable tableMatIconTable;

	public AbilityData.eType						DeckKind;
	public int								statusIndex;
	public UILabel matDeckName;
	public UICompositeToggle	toggleSwitchDeckNameEdit;

	uAbilityTypeList _abilityType;

	public uAbilityTypeList abilityType {
		get {
			return _abilityType;
		}
		set {
			_abilityType = value;

			matDeckName.text = _abilityType.DeckName;
			int deckId;
			// Action decks switch the background toggle on and compare against the main Action
			// deck id; all other kinds use the Support main deck.
			if (DeckKind == AbilityData.eType.Action) {
				toggleSwitchBg.booleanValue = true;
				deckId = masterDataManager.Instance.GetUserAbilityDeckIdMain( AbilityData.eType.Action );

			} else {
				toggleSwitchBg.booleanValue = false;
				deckId = masterDataManager.Instance.GetUserAbilityDeckIdMain( AbilityData.eType.Support );
			}
			//コロシアムデッキ選択時は切り替えない
			if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum) {
				toggleEquipNow.booleanValue = false;
				toggleEquipNow.GetComponent<TweenUI> ().enabled = false;
				toggleSwitchDeckNameEdit.booleanValue = false;
			} else {
				// The equipped highlight and its tween are on only when this deck's number equals
				// the user's main deck id for the kind.
				if (deckId == _abilityType.deckNum) {
					toggleEquipNow.booleanValue = true;
					toggleEquipNow.GetComponent<TweenUI> ().enabled = true;
				} else {
					toggleEquipNow.booleanValue = false;
					toggleEquipNow.GetComponent<TweenUI> ().enabled = false;
				}
				toggleSwitchDeckNameEdit.booleanValue = true;
			}
		}
	}
}
