/// <summary>
/// レイドボス図鑑詳細
/// </summary>
public class uRaidbossDictionaryInfo : APIResponseBase
{
	
	
	public uRaidbossDictionaryInfoEventData		 eventData;      		//! イベント情報
	/// <summary>
	/// Both nested objects are kept as received.
	/// </summary>
	public uRaidbossDictionaryInfoRankingData	 rankingData;    		//! ランキング想定仮獲得データ
	public int			 raidbossId;			 //! レイドボスＩＤ
    public int           totalWinCount;          //! レアレイドボス発見数
	public bool isOpMovieView; //!	オープニングムービーを見たかどうか
	public bool isEdMovieView; //!	エンディングムービーを見たかどうか
	#region APIResponseBase
	/// <summary>
	/// Stores this instance as RaidbossDictionaryInfo; IsEventOpen on eventData reads its status
	/// field.
	/// </summary>
	public override void PostProc(string activityId)
	{

		masterDataManager.Instance.RaidbossDictionaryInfo = this;
	}
	#endregion
}
