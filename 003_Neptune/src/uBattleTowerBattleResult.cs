/// <summary>
/// Carries the attack, defense and overall outcomes of a tower battle, plus an effect id for each
/// side.
/// </summary>
public class uBattleTowerBattleResult : APIResponseBase
{
	public enum eResult
	{
		None,
		Win,
		Lose,
		Draw,
		Invalid,
		Null
	}

	/// <summary>
	/// Effect values step by ten, ordered from an overwhelming loss up to an overwhelming win.
	/// </summary>
	public enum eResultEffect
	{
		None,
		OverwhelmLose = 10,
		NormalLose = 20,
		NormalWin = 30,
		OverwhelmWin = 40
	}

	public uBattleTowerBattleResult.eResult attack;
	public uBattleTowerBattleResult.eResult defense;
	public uBattleTowerBattleResult.eResult total;
	public uBattleTowerBattleResult.eResultEffect attackEffectId;
	public uBattleTowerBattleResult.eResultEffect defenseEffectId;
}
