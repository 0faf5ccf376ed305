/// <summary>
/// Rare raid boss event definition; times stay strings, while status and allKnightFlg stay raw
/// integers with no enum mapping here.
/// </summary>
public class uRareRaidbossEvent : APIResponseBase
{
	public int         rareRaidbossEventId;  //! レイドイベントＩＤ
	public string      rareRaidbossEventName;//! 名前
	public int         encountLot;           //! 出現確率
	public int         allKnightFlg;         //! 討伐どちら？
	public string      openTime;             //! 告知開始日時    
	public string      startTime;            //! 開始日時      
	public string      endTime;              //! 終了日時      
	public string      closeTime;            //! 終了告知日時          
	public int         status;
	public int         allKnightDefeatCount; //! 全体討伐数
}
