/*
 * Stores the card id and hands it to the card summary view, which renders the card.
 */
using UnityEngine;

public class UIPartsGachaAttributeDetailItem : UIParts
{
	public int cardId;

	[SerializeField] private UIViewCardSummary cardSummary;

	public UISprite spriteLine;

	public void SetView(int cardId)
	{
		this.cardId = cardId;
		CardData cardData = masterDataManager.Instance.GetCardData(cardId);

		cardSummary.CardId = cardId;
	}
}
