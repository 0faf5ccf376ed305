/// <summary>
/// Ids of the decks' battle styles.
/// </summary>
public class DeckDataManager
{
	/// <summary>
	/// No server code names these; they take the numbers of uUserCardDeck.DECK_KIND.
	/// </summary>
	public enum BattlestyleId
	{
		Attack	= 1,
		Defense	= 2,
	}
}
