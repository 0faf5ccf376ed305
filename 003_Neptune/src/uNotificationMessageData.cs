/// <summary>
/// メッセージ情報クラス.
/// </summary>
public class uNotificationMessageData : APIResponseBase
{
	/// <summary>
	/// 通知カテゴリ情報.
	/// </summary>
	public uCategoryData category;

	/// <summary>
	/// 通知情報.
	/// </summary>
	public uNotificationData notification;
}
