/*
 * Holds the raid boss collection list; PostProc stores it as RaidbossDictionary on
 * masterDataManager.
 */
using System.Collections.Generic;
    
public class uRaidbossDictionary : APIResponseBase
{
	public List<uRaidbossDictionaryData> collectionList;	//! 表示画面情報リスト


	#region APIResponseBase
	public override void PostProc(string activityId)
	{

		masterDataManager.Instance.RaidbossDictionary = this;
	}
	#endregion
}
