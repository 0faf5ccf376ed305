/// <summary>
/// Game constants.
/// </summary>
public class Constants
{
	/// <summary>
	/// Asset categories of presents and prices: crystals (value 1 red, 2 blue) are category 11,
	/// masterDataManager.eAssetCategory.STAR_PIECE.
	/// </summary>
	public enum PresentCategory
	{
		INGAME_MONEY = (int)masterDataManager.eAssetCategory.STAR_PIECE,
	}
}
