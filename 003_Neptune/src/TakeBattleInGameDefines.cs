/// <summary>
/// Names of the battle take's in-game slots.
/// </summary>
public static class TakeBattleInGameDefines
{
	/// <summary>
	/// The slots of the battle take's SpineHolder.SkeletonAnimation list: the player character is
	/// 0 and the skill scene's extra characters 6 to 8, as AnimatorTakeBattle fills them; the
	/// raid boss, the two chain characters, the enemy and the attribute effect lie between.
	/// </summary>
	public enum BodyState
	{
		chara = 0,
		raid = 1,
		chain01 = 2,
		chain02 = 3,
		enemy = 4,
		attribute = 5,
		sp2 = 6,
		sp3 = 7,
		unique = 8,
	}
}
