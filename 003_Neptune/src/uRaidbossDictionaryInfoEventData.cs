/// <summary>
/// イベント情報
/// </summary>
public class uRaidbossDictionaryInfoEventData : APIResponseBase
{
	/// <summary>
	/// Event phase. IsEventOpen treats only OPEN as running, so START_NAVI and CLOSE_NAVI count as
	/// not open.
	/// </summary>
	public enum STATUS{
		CLOSE = 0,     
		START_NAVI = 1,
		OPEN = 2,      
		CLOSE_NAVI = 3,
	}
	public uRaidbossDictionaryInfoEventData.STATUS status;
    /// <summary>
    /// イベント中
    /// </summary>
    public bool IsEventOpen()
    {
        return status == STATUS.OPEN;
    }

	public int              rareRaidbossEventId;  //! レアレイドボスイベントＩＤ
    public string           rareRaidbossEventName;//! レアレイドボスイベント名
    public int              gachaPointItemId;     //! ガチャポイントアイテムＩＤ
    public int              encountLot;           //! 遭遇確率  ※％に直した値になっていること 
    public string           openTime;             //! 開催告知日時
    public string           startTime;            //! 開催日時
    public string           endTime;              //! 終了日時
    public string           closeTime;            //! 終了告知日時
	/// <summary>
	/// A separate integer that IsEventOpen does not read; that method checks status instead.
	/// </summary>
	public int 				isOpen;	//!開催状態

}
