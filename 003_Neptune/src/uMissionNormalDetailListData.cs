/// <summary>
/// 通常ミッション詳細情報クラス.
/// </summary>
public class uMissionNormalDetailListData : APIResponseBase
{
	/// <summary>
	/// ミッション状態.
	/// </summary>
	public enum STATUS
	{
		/// <summary>
		/// Order gives the server codes 0, 1 and 2.
		/// </summary>
		NOT_CLEAR,
		CLEAR,
		RECEIVE,
		LOCK,
	}

	/// <summary>
	/// 通常ミッションID.
	/// </summary>
	public int normalMissionId;
	/// <summary>
	/// 通常ミッションカテゴリID.
	/// </summary>
	public int normalMissionCategoryId;
	/// <summary>
	/// ミッション名称.
	/// </summary>
	public string missionName;
	/// <summary>
	/// ミッション詳細説明.
	/// </summary>
	public string description;
	/// <summary>
	/// レベル.
	/// </summary>
	public int level;
	/// <summary>
	/// クリアに必要な達成度
	/// </summary>
	public int needValue;
	/// <summary>
	/// ユーザー達成度.
	/// </summary>
	public int actionValue;
	/// <summary>
	/// ミッション状態.
	/// </summary>
	public STATUS status;
	/// <summary>
	/// アセットカテゴリID.
	/// </summary>
	public int assetCategoryId;
	/// <summary>
	/// アセット値.
	/// </summary>
	public int assetValue;
	/// <summary>
	/// アセット数.
	/// </summary>
	public int assetNum;

}
