/// <summary>
/// ゲーム共通の定義. The rarities are bit positions of the card filters, from the commonest up;
/// an attribute filter of ALL (0) lets every attribute through.
/// </summary>
public static class GameDefine
{
	public const int RARITY_CO = 0;
	public const int RARITY_C = 1;
	public const int RARITY_UC = 2;
	public const int RARITY_R = 3;

	public enum Attribute
	{
		ALL = 0,
	}
}
