/// <summary>
/// Deck values named by the quest rewards that add deck cost.
/// </summary>
public class DeckDataManager
{
	/// <summary>
	/// The battle style a deck cost reward raises, numbered as uUserCardDeck.DECK_KIND.
	/// </summary>
	public enum BattlestyleId
	{
		Attack = (int)uUserCardDeck.DECK_KIND.ATTACK,
		Defense = (int)uUserCardDeck.DECK_KIND.DEFENSE,
	}
}
