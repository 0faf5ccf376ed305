/*
 * Response wrapper for the raid boss area collection list, with no PostProc override.
 */
using System.Collections.Generic;
    
public class uRaidbossAreaDictionary : APIResponseBase
{
	public List<uRaidbossAreaDictionaryData> collectionList;	//! 表示画面情報リスト
}
