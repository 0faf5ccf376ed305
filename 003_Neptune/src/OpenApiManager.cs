/// <summary>
/// Ids the server's status data uses.
/// </summary>
public class OpenApiManager
{
	public enum StatusAssetCategoryId
	{
		/// <summary>
		/// The reward that raises a deck's cost limit; the quest end shows its count as
		/// masterDataManager.eAssetCategory.DECK_COST, so it takes that id.
		/// </summary>
		AddBattlestyleDeckCost = 26,
	}
}
