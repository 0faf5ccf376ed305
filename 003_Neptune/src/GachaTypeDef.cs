/// <summary>
/// ガチャテーマIDの定義
/// </summary>
public enum GachaTypeDef
{
	MONSTER_SUBJUGATION = 6,	// レイドガチャ(魔物掃討)
}
