/// <summary>
/// 武具の並び替え種別. The order is the one of the smith sort menu, which stores it as an int.
/// </summary>
public enum SelectedSortType
{
	TypeGet = 0,	// 入手順
	TypeRare,		// レアリティ
	TypeLv,			// レベル
	TypeCost,		// コスト
	TypeTotal,		// 総合値
	TypePhisical,	// 物理
	TypeMagic,		// 魔法
	TypeSkillLv,	// スキルレベル
	TypeLimit,		// 限界突破
	TypeMana,		// マナ
}
