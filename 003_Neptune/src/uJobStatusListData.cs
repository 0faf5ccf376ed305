/// <summary>
/// ユーザージョブ状況情報クラス.
/// </summary>
public class uJobStatusListData : APIResponseBase
{
	/// <summary>
	/// クラスステータス情報.
	/// </summary>
	public enum eJobStatus
	{
		/// <summary>
		/// Bit flags, which can be combined in the status field.
		/// </summary>
		NONE = 0,						//		なし
		HAVE_JOB = 1,						//	ジョブ解放済み
		HAVE_AVATAR_ONLY = 2,						//	ジョブアバター解放済み
		SOLD = 4,						//	売却済み
		NO_BUY = 8,                     //  未購入
	}

	/// <summary>
	/// クラスID.
	/// </summary>
	public int jobId{ get; set; }
	/// <summary>
	/// ステータス.
	/// </summary>
	public int status{ get; set; }
	/// <summary>
	/// 作成日時.
	/// </summary>
	public string createTime{ get; set; }
	/// <summary>
	/// 基礎ステータス強化値.
	/// </summary>
	public int level{ get; set; }
	/// <summary>
	/// クラス解放段階.
	/// </summary>
	public int jobRank{ get; set; }

	/// <summary>
	/// ジョブの表示状態 (statusのビットフラグ).
	/// </summary>
	public enum eStatus
	{
		Unveiled = 1,	// 解禁
		Avatar = 2,		// 現在アバター
		Show = 4,		// 探知
	}
}
