/// <summary>
/// ランキング/チームに載る個人情報
/// </summary>
public class uGUserStatus : APIResponseBase
{
	/// <summary>
	/// Job stats as sent; no values are derived here.
	/// </summary>
	public int userJobId;    // 現在の職業ID
	public int jobId;            // 職業ID
	public int level;            // JobLevel
	public int exp;                // JobExp
	public int equipFlg;    // 職業装備フラグ
	public int jobAvatarId;
}
