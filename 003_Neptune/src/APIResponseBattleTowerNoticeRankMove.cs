/// <summary>
/// バトルタワー：ランク変動通知の取得結果
/// </summary>
public class APIResponseBattleTowerNoticeRankMove : APIResponseBase {
	/// <summary>
	/// No member has the value 0, which is the default of an unset field.
	/// </summary>
	public enum CALLSTATUS {
		/// <summary>通知が有効かつ未開封</summary>
		FIRST = 1,
		/// <summary>通知が有効で開封済み</summary>
		NOTICED = 2,
	};

	public CALLSTATUS callStatus ;
	/// <summary>変動前のランク</summary>
	public int beforeRank ;
	/// <summary>変動後のランク</summary>
	public int afterRank ;

	/// <summary>
	/// PostProc makes this response the shared BattleTowerNoticeRankMove entry on
	/// masterDataManager.Instance.
	/// </summary>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.BattleTowerNoticeRankMove = this;
	}
}
