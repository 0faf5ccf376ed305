/// <summary>
/// ガチャ種別 (GachaThemeData.GachaCategory)
/// </summary>
public static class GachaCategory
{
	public const int SpecialSlotJobGacha = 17;	// 特別スロット職ガチャ
}
