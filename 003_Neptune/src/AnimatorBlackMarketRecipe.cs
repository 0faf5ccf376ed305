/// <summary>
/// Good-item flag and R-to-SSR rarity for a black-market recipe.
/// </summary>
public class AnimatorBlackMarketRecipe {

	public bool IsGoodItem = false;
	// レアリティタイプ
	public RarityType Rarity;
	
	public enum RarityType{
		R = 1,
		RR = 2,
		SR = 3,
		SSR = 4,
	}
}
