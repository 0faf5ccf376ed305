/// <summary>
/// 通知カテゴリ情報クラス.
/// </summary>
public class uCategoryData : APIResponseBase
{
	/// <summary>
	/// 検索種別.
	/// </summary>
	public int findType;
	/// <summary>
	/// 更新頻度タイプ.
	/// </summary>
	public int updateType;
	/// <summary>
	/// 表示優先度.
	/// </summary>
	public int priority;
	/// <summary>
	/// メッセージ通知ID.
	/// </summary>
	public int notificationId;
	/// <summary>
	/// 通知カテゴリメッセージ.
	/// </summary>
	public string message;
	/// <summary>
	/// リダイレクト情報.
	/// </summary>
	public int redirectId;
}
