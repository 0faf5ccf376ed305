/// <summary>
/// Per-card-type amounts: soldier, wizard, gale and mechanic.
/// </summary>
public class uBattleUpDownCardTypeData : APIResponseBase
{
	public int soldier;
	public int wizard;
	public int gale;
	public int mechanic;
}
