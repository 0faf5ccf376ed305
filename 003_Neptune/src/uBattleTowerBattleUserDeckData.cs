/// <summary>
/// One battle deck card with skill data, a skill-fired flag and bonus damage; its empty
/// UpdateInstance skips the base version.
/// </summary>
public class uBattleTowerBattleUserDeckData : APIResponseBase
{
	public int userCardId;
	public int cardId;
	public int cardSkillId;
	public int cardSkillLevel;
	public bool skillActivateFlg;
	public int plusDamage;

	protected override void UpdateInstance()
	{
	}

	public override void DumpLog()
	{
		base.DumpLog();
	}
}
