/*
 * Holds attack and defense deck cards with before, after, fixed and subtracted values for each
 * side, plus per-side result values.
 */
using System.Collections.Generic;

public class uBattleTowerBattleUserDeck : APIResponseBase
{
	public List<uBattleDeckData> attackDeck;
	public List<uBattleDeckData> defenseDeck;
	public int attackBefore;
	public int attackAfter;
	public int attackFix;
	public int attackSubValue;
	public int defenseBefore;
	public int defenseAfter;
	public int defenseFix;
	public int defenseSubValue;
	public uRaidbossAttackResultValues attackValues;
	public uRaidbossAttackResultValues defenseValues;

	public override void DumpLog()
	{
		base.DumpLog();
	}
}
