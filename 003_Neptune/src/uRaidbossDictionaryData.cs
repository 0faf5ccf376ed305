    
/// <summary>
/// One raid boss collection entry; status is a raw integer here.
/// </summary>
public class uRaidbossDictionaryData : APIResponseBase
{
	public int raidbossId;	//! レイドボスID
	public int status;	//! ステータス

}
