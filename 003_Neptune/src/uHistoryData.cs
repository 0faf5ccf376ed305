/// <summary>
/// ギルバトル履歴データ
/// </summary>
public class uHistoryData : APIResponseBase
{
	/// <summary>
	/// Result kept as a raw int here, not as the enum used elsewhere.
	/// </summary>
	public int guildbattleResult;
	public int eventPoint;
}
