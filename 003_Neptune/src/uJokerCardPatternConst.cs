/// <summary>
/// ジョーカー定数
/// </summary>
public class uJokerCardPatternConst : response_BASE
{
	/// <summary>
	/// ジョーカ屋敷3アイテム金庫パターン配信数
	/// </summary>
	public int jokerConst;
}
