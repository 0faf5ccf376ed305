/// <summary>
/// ユーザー情報クラス.
/// </summary>
public class uMetalRushRankingUserData : APIResponseBase
{
	/// <summary>
	/// ユーザーニックネーム.
	/// </summary>
	public string nickname;

	/// <summary>
	/// ユーザー概要.
	/// </summary>
	public string description;

	/// <summary>
	/// ユーザージョブ情報.
	/// </summary>
	public uJobListData jobData;
}
