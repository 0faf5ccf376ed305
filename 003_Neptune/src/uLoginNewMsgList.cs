using System.Collections.Generic;

/// <summary>
/// メッセージ情報一覧クラス.
/// </summary>
public class uLoginNewMsgList : APIResponseBase
{
	/// <summary>
	/// メッセージ情報リスト.
	/// </summary>
	public List<uNotificationMessageData> notificationMessage;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Stored first, then logged through the shared reference, which is this same object.
		masterDataManager.Instance.LoginNewMsgList = this;
		masterDataManager.Instance.LoginNewMsgList.DumpLog();
	}
}
