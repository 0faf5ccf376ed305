/// <summary>
/// 最初と最後のクエストIDを返すクラス
/// </summary>
public class uMineLoopQuestId : APIResponseBase
{
	/// <summary>最初のクエストID</summary>
	public int firstQuestId;
	/// <summary>最後のクエストID</summary>
	public int lastQuestId;
}
