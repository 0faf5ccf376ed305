using System.Collections.Generic;

/// <summary>
/// マイページデータ格納クラス.
/// </summary>
public class uMypage : APIResponseBase
{
	/// <summary>
	/// お知らせ件数.
	/// </summary>
	public uMypageUserNewsCountList userNewsCountList;

	/// <summary>
	/// お知らせ情報リスト.
	/// </summary>
	public List<uInfoData> infoList;

	/// <summary>
	/// ユーザ情報.
	/// </summary>
	public uUserInfo userInfo;

	/// <summary>
	/// メッセージ情報.
	/// </summary>
	public uMessageData message;

	/// <summary>
	/// 入場コントロール情報リスト.
	/// </summary>
	public List<uAccessCntlStatList> accessControlStatusList;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// The whole home page reply replaces the previous one.
		masterDataManager.Instance.Mypage = this;
	}
}
