/// <summary>
/// マッチング時間情報
/// </summary>
public class uGuildbattleMatchingLimit : response_BASE
{
	/// <summary>
	/// Both values are kept as packed integers and are not parsed here.
	/// </summary>
	public int matchingStart;	// マッチング開始日時分
	public int matchingEnd;	// マッチング結果表示日時分
}
