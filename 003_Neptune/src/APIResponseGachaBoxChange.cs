using UnityEngine;

public class APIResponseGachaBoxChange : APIResponseBase 
{
	
	// レスポンスから参照
    /// <summary>現在のボックス番号</summary>
	public int boxNum;
	
	// 共通
	/// <summary>
	/// レスポンスを受け取った後の処理
	/// </summary>
	/// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		// Only the new box number is kept in the shared manager.
		masterDataManager.Instance.GachaBoxChange = this;
	}
}
