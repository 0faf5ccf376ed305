/// <summary>
/// 週ごとに設定されているルールデータ
/// </summary>
public class uRuleListData : APIResponseBase
{
	/// <summary>
	/// One rule per week; type is a plain int rather than a flag.
	/// </summary>
	public int week;        // int 週
	public string str;
	public int type;        // int ルール
}
