/// <summary>
/// One ability at a position in a user ability deck, with its lock flag.
/// </summary>
public class uAbilityListSingle : APIResponseBase
{
	public int userAbilityDeckId;
	public int position;
	public int abilityId;
	public int lockFlg;
}
