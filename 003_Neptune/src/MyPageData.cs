/// <summary>
/// マイページのデータ
/// </summary>
public class MyPageData
{
	/// <summary>
	/// 消すバッジ (NEWマーク) の種類 (APIRequestUserDeleteBadge.type)
	/// </summary>
	public enum NewMarkType
	{
		NewMarket = 1,	// ブラックマーケットの新着商品
	}
}
