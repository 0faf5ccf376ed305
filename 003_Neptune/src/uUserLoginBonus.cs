/// <summary>
/// ユーザー累計ログインボーナス情報クラス.
/// </summary>
public class uUserLoginBonus : APIResponseBase
{
	/// <summary>
	/// 累積ボーナス.
	/// </summary>
	public uLoginBonus loginBonus;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the previous login bonus.
		masterDataManager.Instance.Loginbonus = this;
	}
}
