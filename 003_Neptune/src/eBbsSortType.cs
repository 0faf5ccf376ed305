/// <summary>
/// 掲示板メッセージの絞り込み種別.
/// </summary>
public enum eBbsSortType
{
	All = 0,
	Original,
	Other,
}
