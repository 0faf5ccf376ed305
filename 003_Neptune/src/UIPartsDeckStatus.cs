/*
 * Deck status panel that holds the deck's buttons and kind, and switches its toggles on request.
 */
using UnityEngine;

public class UIPartsDeckStatus : UIViewDeckSummary {

	public UIButtonTween ButtonChangeName;
	public UIButtonTween ButtonAutoEquip;
	public UIButtonTween ButtonSkill;

	public uUserCardDeck.DECK_KIND DeckKind;
    public uUserCardDeckSet.DECK_NUM DeckNum;

	public UICompositeToggle toggleSwitchBg;

    public int statusIndex;

    [SerializeField]
	private UICompositeToggle toggleEquipNow;

	[SerializeField]
	private UILabel labelDeckName;

    public UICompositeToggle toggleSwitchDeckNameEdit; //0=>通常表機 1=名前変更時表示

    public void SetEquipNow(bool _v)
	{
		toggleEquipNow.booleanValue = _v;
		//ここはちょっと余裕を持たせて（名前の長さで二行表示になったりするので）仮で大きめに。
		if (_v) {
			// The deck name label moves to a different local position depending on whether the
			// equip-now mark is shown.
			RsUtil.SetLocalPos(labelDeckName.gameObject.transform, 	-160);
		} else {
			RsUtil.SetLocalPos(labelDeckName.gameObject.transform, 	-240);
		}
	}

	/// <summary>
	/// DeckKind must be set before this is called; ATTACK gives true and every other kind gives
	/// false.
	/// </summary>
	public void SetBg()
	{
		if (DeckKind == uUserCardDeck.DECK_KIND.ATTACK) {
			toggleSwitchBg.booleanValue = true;
		}
		else {
			toggleSwitchBg.booleanValue = false;
		}
	}

    public void SetNameEdit(bool NameEdit) {
        toggleSwitchDeckNameEdit.booleanValue = NameEdit;
    }
}
