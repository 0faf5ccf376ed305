/// <summary>
/// たら個展ボーナス情報クラス.
/// </summary>
public class uLoginBonusListData : APIResponseBase
{
	/// <summary>
	/// たら個展ボーナスID.
	/// </summary>
	public int loginBonusId;

	/// <summary>
	/// グループID.
	/// </summary>
	public int groupId;

	/// <summary>
	/// グループ名.
	/// </summary>
	public string groupName;

	/// <summary>
	/// 0: 未配布 1: 配布準備中 2: 配布済み
	/// </summary>
	public int status;
}
