/// <summary>
/// カード一覧の並び替え種別. The sort dialog compares it with its stored int.
/// </summary>
public enum CardSortType
{
	TYPE_CLASS_NUM_DESC,
	TYPE_GET_DATE_DESC,
	TYPE_COST_DESC,
	TYPE_PROMOTION_DESC,
	TYPE_GROW_STEP_DESC,
	TYPE_SELL_RESALE_DESC,
	TYPE_FIGHTING_POWER_DESC,
	TYPE_PAD,
	TYPE_MAT,
	TYPE_RARITY_DESC,
}
