    
/// <summary>
/// One raid boss area collection entry; status is a raw integer here.
/// </summary>
public class uRaidbossAreaDictionaryData : APIResponseBase
{
	public int raidbossId;	//! レイドボスID
	public int status;	//! ステータス
}
