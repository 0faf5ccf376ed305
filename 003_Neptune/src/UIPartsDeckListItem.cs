/*
 * A deck list entry that, after the base summary is applied, turns its background toggle on only
 * when the deck kind being selected for editing is ATTACK.
 */
using UnityEngine;

public class UIPartsDeckListItem : UIViewDeckSummary
{
	[SerializeField]
	private UICompositeToggle toggleBg;		// バックグランドトグル

	/// <summary>
	/// 現在編集してるデッキバックグランド
	/// </summary>
	public UISprite spriteCurrent;


	public UIButtonTween buttonSelect;

	public UICompositeToggle toggleIconNormal;
	public UICompositeToggle toggleIconPvP;

	protected override void ApplyParam(uUserCardDeck deck = null)
	{
		base.ApplyParam(deck);
		if (toggleBg) {
			toggleBg.booleanValue = (masterDataManager.statusWork.deckEditData.SelectingDeckKind == uUserCardDeck.DECK_KIND.ATTACK);
		}
	}
}
