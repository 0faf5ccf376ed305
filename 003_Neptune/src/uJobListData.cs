/// <summary>
/// ユーザージョブ情報クラス.
/// </summary>
public class uJobListData : APIResponseBase
{
	public string name;
	/// <summary>
	/// ユーザー管理番号.
	/// </summary>
	public int userJobId{ get; set; }
	/// <summary>
	/// クラスID.
	/// </summary>
	public int jobId{ get; set; }
	/// <summary>
	/// クラスレベル.
	/// </summary>
	public int level{ get; set; }
	/// <summary>
	/// クラスEXP.
	/// </summary>
	public int exp{ get; set; }
	/// <summary>
	/// クラス装備フラグ.
	/// </summary>
	public int equipFlg{ get; set; }
	/// <summary>
	/// ジョブアバターマスタID.
	/// </summary>
	public int jobAvatarId{ get; set; }
	/// <summary>
	/// クラスNEWマーク必要なフラグ.
	/// </summary>
	public int statusFlg{ get; set; }
	/// <summary>
	/// クラス装備 ジョブアバターマスタID.
	/// </summary>
	public int pvpAvatarId{ get; set; }

	/// <summary>
	/// 解放クラスNEWマーク状態が未チェック.
	/// </summary>
	public bool IsNewMark()
	{
		// New while the HAVE_JOB bit is clear. Example: statusFlg 2 gives true, statusFlg 3 gives
		// false.
		return (this.statusFlg & (int)uJobStatusListData.eJobStatus.HAVE_JOB) == 0;
	}

	/// <summary>
	/// 作成日時.
	/// </summary>
	public string createTime{ get; set; }
}
