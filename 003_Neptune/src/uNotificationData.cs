/// <summary>
/// 通知情報クラス.
/// </summary>
public class uNotificationData : APIResponseBase
{
	/// <summary>
	/// ユーザーID.
	/// </summary>
	public int userId;
	/// <summary>
	/// メッセージ通知ID.
	/// </summary>
	public int notificationId;
	/// <summary>
	/// 件数.
	/// </summary>
	public int count;
	/// <summary>
	/// 更新日時.
	/// </summary>
	public string updateTime;
}
