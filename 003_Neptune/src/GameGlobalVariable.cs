/// <summary>
/// The sort kinds that the card and orb sorts cast their stored int to.
/// </summary>
public class GameGlobalVariable
{
	public enum SelectedSortType
	{
		TypeGet = 0,
		TypeRare,
		TypeLv,
		TypeCost,
		TypeTotal,
		TypePhisical,
		TypeMagic,
		TypeSkillLv,
		TypeLimit,
		TypeMana,
	}

	public enum SelectedOrbSortType
	{
		TypeGet = 0,
		TypeCost,
		TypePhisicalAtk,
		TypeMagicAtk,
		TypePhisicalDef,
		TypeMagicDef,
		TypeTotal,
	}
}
