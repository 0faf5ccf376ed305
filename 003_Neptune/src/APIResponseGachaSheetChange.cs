using UnityEngine;

public class APIResponseGachaSheetChange : APIResponseBase 
{
	
	// レスポンスから参照
	/// <summary>現在のシート番号</summary>
	public int sheetNum;
	
	// 共通
	/// <summary>
	/// レスポンスを受け取った後の処理
	/// </summary>
	/// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		// Only the new sheet number is kept in the shared manager.
		masterDataManager.Instance.GachaSheetChange = this;
	}
}
