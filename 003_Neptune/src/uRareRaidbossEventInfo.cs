/// <summary>
/// レアレイドボスイベント情報を取得
/// </summary>
public class uRareRaidbossEventInfo : APIResponseBase
{

	public uRareRaidbossEvent rareRaidbossEvent;     //! レイドボスイベント情報    
	public uRareRaidbossProgressData rareRaidbossProgressData;   //! ユーザーレアレイドボス進行データ
	public int              rareRaidbossLeagueId;     //! 発見したリーグID
	public uRareRaidbossData rareRaidData;            //! 発見状態

	#region APIResponseBase
	/// <summary>
	/// Stores this instance as RareRaidbossEventInfo; the nested event, progress and discovery
	/// objects are kept as received.
	/// </summary>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.RareRaidbossEventInfo = this;
	}
	#endregion
}
