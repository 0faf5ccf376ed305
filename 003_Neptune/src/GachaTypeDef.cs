/// <summary>
/// ガチャテーマIDの定義
/// </summary>
public enum GachaTypeDef
{
	MONSTER_SUBJUGATION = GachaThemeData.THEME_ID_RAID,	// レイドガチャ(魔物掃討)
}
