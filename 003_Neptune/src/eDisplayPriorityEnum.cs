/// <summary>
/// バナーの表示場所 (displayPlaceBit)
/// </summary>
public enum eDisplayPriorityEnum
{
	AP_BP_STOCK = 1 << 8,	// AP・BP回復ダイアログ
}
