/// <summary>
/// Per-attribute amounts: fire, ice, thunder, shine and dark.
/// </summary>
public class uBattleUpDownAttributeData : APIResponseBase
{
	public int fire;
	public int ice;
	public int thunder;
	public int shine;
	public int dark;
}
