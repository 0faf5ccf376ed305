/// <summary>
/// The user's raid boss state.
/// </summary>
public class uUserRaidInfo
{
	/// <summary>
	/// Values of isAnyRaidbossAppear. Already is 0: UIScreenQuestBattle.SetRaidAppearInfo makes the
	/// same check against 0 where the tutorial screen names Already.
	/// </summary>
	public enum eAnyRaidbossAppear
	{
		Already = 0,
	}
}
