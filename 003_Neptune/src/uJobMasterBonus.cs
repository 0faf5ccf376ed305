/// <summary>
/// Holds four master bonus values, numbered one to four.
/// </summary>
public class uJobMasterBonus : APIResponseBase
{
	public int masterBonus1;
	public int masterBonus2;
	public int masterBonus3;
	public int masterBonus4;
}
