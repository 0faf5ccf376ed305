/*
 * Response carrying the user's item entries, with ids and remaining life; PostProc stores it as
 * masterDataManager.UserItemList.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;
#region 実際にDLするデータ構造
public class uUserItemList : APIResponseBase
{
	public List<uUserItemListData> userItemList;
    
    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.UserItemList = this;	
    }
}

public class uUserItemListData : APIResponseBase
{
	public int userItemId;
	public int itemId;
	public int itemLife;
}
#endregion
