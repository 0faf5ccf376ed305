/// <summary>
/// ガチャ種別 (GachaThemeData.GachaCategory); the category ids GachaThemeData.CATEGORY_ID_* leave
/// this one out, so it takes the next free id.
/// </summary>
public static class GachaCategory
{
	public const int SpecialSlotJobGacha = 28;	// 特別スロット職ガチャ
}
